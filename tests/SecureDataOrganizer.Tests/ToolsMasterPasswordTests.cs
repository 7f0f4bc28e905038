using System.IO;
using System.Windows.Forms;
using SecureDataOrganizerApp;
using Xunit;
using static SecureDataOrganizer.Tests.ToolsSession;

namespace SecureDataOrganizer.Tests
{
    [Collection("Tools")]
    public class ToolsMasterPasswordTests
    {
        private static frmChangeMasterPasswordOrHint changeMasterPassword(string currentMasterPassword, string newMasterPassword, string confirmation)
        {
            frmChangeMasterPasswordOrHint form = new frmChangeMasterPasswordOrHint(false);
            form.Show(MainWindow);
            Find<TextBox>(form, "txtCurrentMasterPassword").Text = currentMasterPassword;
            Find<TextBox>(form, "txtNewMasterPassword").Text = newMasterPassword;
            Find<TextBox>(form, "txtConfirmNewMasterPassword").Text = confirmation;
            return form;
        }

        private static bool isMasterPassword(SecureDataOrganizerUser user, string masterPassword)
        {
            return EncryptionManager.ArrayCompare(EncryptionManager.HashData(user.MasterPasswordSaltBytes, masterPassword), user.MasterPasswordHashBytes);
        }

        [Fact]
        public void ChangesTheMasterPasswordEncryptsEveryRecordAgainAndForgetsTheSavedOne()
        {
            SecureDataOrganizerUser user = LogOnNewUser("old", "Bank", "Mail");
            SavedPasswordManager.SavedPassword = "old";
            using (frmChangeMasterPasswordOrHint form = changeMasterPassword("old", "new", "new"))
            {
                Find<Button>(form, "btnOK").PerformClick();
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }
            Assert.False(SavedPasswordManager.IsPasswordSaved);
            LogOut();

            Assert.True(isMasterPassword(user, "new"));
            Assert.False(isMasterPassword(user, "old"));
            SecureDataRecordsDataInterface header;
            foreach (SecureDataRecord record in ReadRecordsFile(user.RecordsDataFilePath, out header))
            {
                Assert.Equal("user of " + record.Name + "|password of " + record.Name, Decrypt(record, "new"));
            }
            Assert.Equal(user.MasterPasswordHashBytes, header.DataSetMasterPasswordHashBytes);
            header.CloseInstance();
        }

        [Fact]
        public void AWrongCurrentMasterPasswordChangesNothing()
        {
            SecureDataOrganizerUser user = LogOnNewUser("old", "Bank");
            System.DateTime recordsFileWrittenBefore = File.GetLastWriteTimeUtc(user.RecordsDataFilePath);
            using (frmChangeMasterPasswordOrHint form = changeMasterPassword("wrong", "new", "new"))
            {
                Assert.Single(Answering("OK", Find<Button>(form, "btnOK").PerformClick));
                Assert.NotEqual(DialogResult.OK, form.DialogResult);
            }
            Assert.True(isMasterPassword(user, "old"));
            Assert.Equal(recordsFileWrittenBefore, File.GetLastWriteTimeUtc(user.RecordsDataFilePath));
        }

        [Fact]
        public void ChangesTheHintInTheUsersFileAndTheRecordsFile()
        {
            SecureDataOrganizerUser user = LogOnNewUser("pw");
            using (frmChangeMasterPasswordOrHint form = new frmChangeMasterPasswordOrHint(true))
            {
                form.Show(MainWindow);
                Assert.Equal("the hint", Find<TextBox>(form, "txtMasterPasswordHint").Text);
                Find<TextBox>(form, "txtMasterPasswordHint").Text = "a new hint";
                Find<Button>(form, "btnOK").PerformClick();
            }
            Assert.Equal("a new hint", UserManager.ActiveUserMasterPasswordHint);
            LogOut();
            Assert.Contains("<MasterPasswordHint>a new hint</MasterPasswordHint>", File.ReadAllText(user.RecordsDataFilePath));
        }
    }
}
