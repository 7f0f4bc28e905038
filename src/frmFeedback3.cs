using System.Collections.Generic;
using System.Windows.Forms;

namespace SecureDataOrganizerApp
{
    // SKELETON: to be written.
    class frmFeedback3 : Form
    {
        public frmFeedback3()
        {
        }
    }
}
