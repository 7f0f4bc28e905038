using System.Windows.Forms;
using SecureDataOrganizerApp;
using Xunit;
using static SecureDataOrganizer.Tests.ToolsSession;

namespace SecureDataOrganizer.Tests
{
    [Collection("Tools")]
    public class ToolsHelpTests
    {
        [Fact]
        public void GettingStartedOpensAfterLogonWithoutRecordsAndLeadsToTheBackup()
        {
            LogOnNewUser("pw");
            Assert.IsType<SidePanel_GettingStarted_UserControl>(ActiveView);

            ClickLink(Find<LinkLabel>(ActiveView, "llBackup"));
            Assert.IsType<SidePanel_BackupAndRestore_UserControl>(ActiveView);
        }

        [Fact]
        public void HelpShowsTheTextOfTheChosenTopic()
        {
            LogOnNewUser("pw", "Bank");
            ClickMenu("mnuHelpSecureDataOrganizerHelp");
            ComboBox topics = Find<ComboBox>(ActiveView, "cmbTopic");
            topics.SelectedItem = "Backup and Restore";

            Assert.Equal(SidePanel_Help_UserControl.HELP_BACKUP_AND_RESTORE, Find<TextBox>(ActiveView, "txtHelp").Text);
        }
    }
}
