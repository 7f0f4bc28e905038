using System.Windows.Forms;
using SecureDataOrganizerApp;
using Xunit;

namespace SecureDataOrganizer.Tests
{
    [Collection("Program")]
    public class ToolsHelpTests : ToolsSession
    {
        [Fact]
        public void GettingStartedOpensAfterLogonWithoutRecordsAndLeadsToTheBackup()
        {
            LogOnNewUser();
            Assert.IsType<SidePanel_GettingStarted_UserControl>(ActiveView);

            ClickLink(Find<LinkLabel>(ActiveView, "llBackup"));
            Assert.IsType<SidePanel_BackupAndRestore_UserControl>(ActiveView);
        }
    }
}
