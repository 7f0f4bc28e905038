using System.Windows.Forms;
namespace SecureDataOrganizerApp
{
    // SKELETON
    class LogonUserControl : UserControl
    {
        public LogonUserControl(frmMain mainForm) { }
        public void DoPostShownActions() { }
        public void handleExit() { }
    }
}
