using System.Collections.Generic;
using System.Windows.Forms;

namespace SecureDataOrganizerApp
{
    // SKELETON: to be written.
    class frmAssociations : Form
    {
        public frmAssociations(SecureDataRecord secureDataRecord)
        {
        }
    }
}
