using System.Collections.Generic;
using System.Windows.Forms;

namespace SecureDataOrganizerApp
{
    // SKELETON: to be written.
    class SidePanel_PasswordGenerator_UserControl : UserControl, ISidePanel
    {
        public SidePanel_PasswordGenerator_UserControl(Dictionary<SecureDataOrganizerParameters.SECURE_DATA_MANAGER_PARAMETERS, object> parameters)
        {
        }

        public bool requestClose() { return true; }
        public void prepareToBeClosed() { }
        public void handlePostShowActions() { }
        public void handlePostUnlockWindowActions() { }
        public void handleRecordRenamed(SecureDataRecord secureDataRecord) { }
        public bool processEscape() { return false; }
        public void reactivate() { }
        public int getEnforcedMininumWidth() { return 0; }
        public void setParameter(SecureDataOrganizerParameters.SECURE_DATA_MANAGER_PARAMETERS parameter, object propertyValue) { }
        public string getHelpText() { return string.Empty; }
    }
}
