using System.Drawing;
using System.Windows.Forms;

namespace SecureDataOrganizerApp
{
    /// <summary>
    /// What the tools and help side panels share: they show no record, agree to close whenever
    /// asked and leave Escape to the side panel manager, which then closes them.
    /// </summary>
    abstract class ToolsSidePanel : UserControl, ISidePanel
    {
        /// <summary>
        /// The size is set before the panels add their controls, so that controls anchored on the
        /// right follow the panel's width.
        /// </summary>
        protected ToolsSidePanel()
        {
            BackColor = Color.White;
            Size = new Size(260, 360);
        }

        public bool requestClose() { return true; }
        public void prepareToBeClosed() { }
        public void handlePostShowActions() { }
        public void handlePostUnlockWindowActions() { }
        public void handleRecordRenamed(SecureDataRecord secureDataRecord) { }
        public bool processEscape() { return false; }
        public void reactivate() { }
        public int getEnforcedMininumWidth() { return 260; }
        public void setParameter(SecureDataOrganizerParameters.SECURE_DATA_MANAGER_PARAMETERS parameter, object propertyValue) { }
        public abstract string getHelpText();
    }
}
