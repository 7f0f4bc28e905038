using System.Collections.Generic;
using System.Windows.Forms;

namespace SecureDataOrganizerApp
{
    // SKELETON: to be written.
    class frmChangeMasterPasswordOrHint : Form
    {
        public frmChangeMasterPasswordOrHint(bool isHintOnly)
        {
        }
    }
}
