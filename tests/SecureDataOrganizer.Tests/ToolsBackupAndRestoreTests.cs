using System.IO;
using System.Linq;
using System.Windows.Forms;
using SecureDataOrganizerApp;
using Xunit;
using static SecureDataOrganizer.Tests.ToolsSession;

namespace SecureDataOrganizer.Tests
{
    [Collection("Tools")]
    public class ToolsBackupAndRestoreTests
    {
        private static void backUpOrRestore(string folder, string buttonName)
        {
            ClickMenu("mnuBackupAndRestore");
            Find<TextBox>(ActiveView, "txtFolder").Text = folder;
            Find<Button>(ActiveView, buttonName).PerformClick();
        }

        private static string[] recordNames()
        {
            return MainWindow.lvSecureDataRecords.Items.Cast<ListViewItem>().Select(item => item.Text).OrderBy(name => name).ToArray();
        }

        [Fact]
        public void RestoresTheBackedUpRecordsAndMasterPasswordHintAfterARecordWasDeleted()
        {
            SecureDataOrganizerUser user = LogOnNewUser("pw", "Bank", "Mail");
            string folder = TestEnvironment.NewFolder();
            backUpOrRestore(folder, "btnBackup");
            Assert.Equal(3, Directory.GetFiles(folder, "*.bak").Length);

            SecureDataRecordsDataInterface.GetSecureDataRecordsDataInterface().deleteSecureDataRecord(Record("Mail"));
            UserManager.ActiveUserMasterPasswordHint = "changed since";
            Assert.Single(recordNames());

            Assert.Equal(new[] { "Restore From Backup", "Restore From Backup" }, Answering("OK", () => backUpOrRestore(folder, "btnRestore")));
            Assert.Same(user, UserManager.ActiveUser);
            Assert.Equal(new[] { "Bank", "Mail" }, recordNames());
            Assert.Equal("the hint", user.MasterPasswordHint);
        }

        [Fact]
        public void RefusesToRestoreAnotherUsersBackup()
        {
            LogOnNewUser("pw", "Other");
            string folder = TestEnvironment.NewFolder();
            backUpOrRestore(folder, "btnBackup");
            LogOnNewUser("pw", "Mine");

            Assert.Equal(new[] { "Backup and Restore" }, Answering("OK", () => backUpOrRestore(folder, "btnRestore")));
            Assert.Equal(new[] { "Mine" }, recordNames());
        }
    }
}
