using System.Windows.Forms;
namespace SecureDataOrganizerApp
{
    // SKELETON
    class frmNewUser : Form
    {
        public frmNewUser(out SecureDataOrganizerUser userAdded) { userAdded = null; }
    }
}
