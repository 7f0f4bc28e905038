using System.Windows.Forms;
namespace SecureDataOrganizerApp
{
    // SKELETON
    class ErrorUserControl : UserControl
    {
        public ErrorUserControl(SecureDataOrganizerError error) { }
    }
}
