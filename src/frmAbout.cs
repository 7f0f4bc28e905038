using System.Collections.Generic;
using System.Windows.Forms;

namespace SecureDataOrganizerApp
{
    // SKELETON: to be written.
    class frmAbout : Form
    {
        public frmAbout()
        {
        }
    }
}
