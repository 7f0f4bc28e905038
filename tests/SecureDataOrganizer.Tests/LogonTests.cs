using System.IO;
using SecureDataOrganizerApp;
using Xunit;

namespace SecureDataOrganizer.Tests
{
    [Collection("Program")]
    public class LogonTests
    {
        [Fact]
        public void NewUserLogsOnWithTheirMasterPasswordAndLogsOut()
        {
            SecureDataOrganizerUser user = TestProgram.LogOnNewUser("Alice", "alice's secret");

            Assert.Same(user, UserManager.ActiveUser);
            Assert.True(File.Exists(user.RecordsDataFilePath));
            Assert.True(File.Exists(user.AssociationsDataFilePath));
            Assert.Equal("Secure Data Records - Alice", ((System.Windows.Forms.Label)TestProgram.Field(TestProgram.MainForm, "lblSecureDataRecordsCaption")).Text);

            TestProgram.LogOut();
            Assert.Null(UserManager.ActiveUser);
            Assert.NotNull(TestProgram.Field(TestProgram.MainForm, "m_logonUserControl"));
        }

        [Fact]
        public void WrongOrEmptyMasterPasswordIsRefused()
        {
            SecureDataOrganizerUser user = TestProgram.LogOnNewUser("Bob", "bob's secret");
            TestProgram.TakeMessages();

            TestProgram.LogOn(user, "not bob's secret");
            Assert.Null(UserManager.ActiveUser);
            TestProgram.LogOn(user, "");
            Assert.Null(UserManager.ActiveUser);

            Assert.Collection(TestProgram.TakeMessages(),
                message => Assert.Contains("not correct", message),
                message => Assert.Contains("enter your master password", message));
        }

        [Fact]
        public void MissingDataFileReturnsToTheLogonScreen()
        {
            SecureDataOrganizerUser user = TestProgram.LogOnNewUser("Carol", "carol's secret");
            TestProgram.LogOut();
            File.Move(user.RecordsDataFilePath, user.RecordsDataFilePath + ".moved");
            TestProgram.TakeMessages();
            TestProgram.MessageBoxAnswer = System.Windows.Forms.DialogResult.No;
            try
            {
                TestProgram.LogOn(user, "carol's secret");
            }
            finally
            {
                TestProgram.MessageBoxAnswer = System.Windows.Forms.DialogResult.OK;
            }

            Assert.Null(UserManager.ActiveUser);
            Assert.Contains("unable to load", TestProgram.TakeMessages()[0]);
            Assert.NotNull(TestProgram.Field(TestProgram.MainForm, "m_logonUserControl"));
        }

        [Fact]
        public void ChangedDisplayNameIsSavedInTheUsersFile()
        {
            SecureDataOrganizerUser user = TestProgram.LogOnNewUser("Dave", "dave's secret");
            TestProgram.LogOut();

            using (frmChangeDisplayName form = new frmChangeDisplayName(user))
            {
                TestProgram.Set(form, "txtDisplayName", "David");
                TestProgram.Invoke(form, "btnOK_Click", null, System.EventArgs.Empty);
            }

            string backupFolder = TestEnvironment.NewFolder();
            UserManager.makeBackupCopy(Path.Combine(backupFolder, "backup"));
            Assert.Contains("<DisplayName>David</DisplayName>", File.ReadAllText(Path.Combine(backupFolder, "SecureDataOrganizerUsers.xml.bak")));
        }
    }
}
