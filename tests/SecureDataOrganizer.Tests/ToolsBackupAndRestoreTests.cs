using System.IO;
using System.Linq;
using System.Windows.Forms;
using SecureDataOrganizerApp;
using Xunit;

namespace SecureDataOrganizer.Tests
{
    [Collection("Program")]
    public class ToolsBackupAndRestoreTests : ToolsSession
    {
        private static void backUpOrRestore(string folder, string buttonName)
        {
            ClickMenu("mnuBackupAndRestore");
            Find<TextBox>(ActiveView, "txtFolder").Text = folder;
            Find<Button>(ActiveView, buttonName).PerformClick();
        }

        private static string[] listedRecords()
        {
            return TestProgram.MainForm.lvSecureDataRecords.Items.Cast<ListViewItem>().Select(item => item.Text).OrderBy(name => name).ToArray();
        }

        [Fact]
        public void RestoresTheBackedUpRecordsAndHintAfterARecordWasDeleted()
        {
            SecureDataOrganizerUser user = LogOnNewUser("Bank", "Mail");
            UserManager.ActiveUserMasterPasswordHint = "the hint";
            string folder = TestEnvironment.NewFolder();
            backUpOrRestore(folder, "btnBackup");
            Assert.Equal(3, Directory.GetFiles(folder, "*.bak").Length);

            SecureDataRecordsDataInterface.GetSecureDataRecordsDataInterface().deleteSecureDataRecord(Record("Mail"));
            UserManager.ActiveUserMasterPasswordHint = "changed since";
            Assert.Equal(new[] { "Bank" }, listedRecords());
            TestProgram.TakeMessages();

            backUpOrRestore(folder, "btnRestore");
            Assert.Equal(2, TestProgram.TakeMessages().Count);
            Assert.Same(user, UserManager.ActiveUser);
            Assert.Equal(new[] { "Bank", "Mail" }, listedRecords());
            Assert.Equal("the hint", user.MasterPasswordHint);
        }

        [Fact]
        public void RefusesToRestoreAnotherUsersBackup()
        {
            LogOnNewUser("Other");
            string folder = TestEnvironment.NewFolder();
            backUpOrRestore(folder, "btnBackup");
            LogOnNewUser("Mine");
            TestProgram.TakeMessages();

            backUpOrRestore(folder, "btnRestore");
            Assert.Contains("holds no backup of your data", TestProgram.TakeMessages().Single());
            Assert.Equal(new[] { "Mine" }, listedRecords());
        }
    }
}
