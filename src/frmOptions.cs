using System.Collections.Generic;
using System.Windows.Forms;

namespace SecureDataOrganizerApp
{
    // SKELETON: to be written.
    class frmOptions : Form
    {
        public frmOptions()
        {
        }
    }
}
