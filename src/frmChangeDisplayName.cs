using System.Windows.Forms;
namespace SecureDataOrganizerApp
{
    // SKELETON
    class frmChangeDisplayName : Form
    {
        public frmChangeDisplayName(SecureDataOrganizerUser user) { }
    }
}
