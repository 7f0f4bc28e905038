using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SecureDataOrganizerApp;
using Xunit;

namespace SecureDataOrganizer.Tests
{
    [Collection("Program")]
    public class ToolsMasterPasswordTests : ToolsSession
    {
        private static frmChangeMasterPasswordOrHint changeMasterPassword(string currentMasterPassword, string newMasterPassword)
        {
            frmChangeMasterPasswordOrHint form = new frmChangeMasterPasswordOrHint(false);
            form.Show(TestProgram.MainForm);
            Find<TextBox>(form, "txtCurrentMasterPassword").Text = currentMasterPassword;
            Find<TextBox>(form, "txtNewMasterPassword").Text = newMasterPassword;
            Find<TextBox>(form, "txtConfirmNewMasterPassword").Text = newMasterPassword;
            return form;
        }

        private static bool isMasterPassword(SecureDataOrganizerUser user, string masterPassword)
        {
            return EncryptionManager.ArrayCompare(EncryptionManager.HashData(user.MasterPasswordSaltBytes, masterPassword), user.MasterPasswordHashBytes);
        }

        [Fact]
        public void ChangesTheMasterPasswordEncryptsEveryRecordAgainAndForgetsTheSavedOne()
        {
            SecureDataOrganizerUser user = LogOnNewUser("Bank", "Mail");
            SavedPasswordManager.SavedPassword = UserRecords.MasterPassword;
            using (frmChangeMasterPasswordOrHint form = changeMasterPassword(UserRecords.MasterPassword, "new"))
            {
                Find<Button>(form, "btnOK").PerformClick();
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }
            Assert.False(SavedPasswordManager.IsPasswordSaved);
            TestProgram.LogOut();

            Assert.True(isMasterPassword(user, "new"));
            Assert.False(isMasterPassword(user, UserRecords.MasterPassword));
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
            SecureDataOrganizerUser user = LogOnNewUser("Bank");
            DateTime recordsFileWritten = File.GetLastWriteTimeUtc(user.RecordsDataFilePath);
            TestProgram.TakeMessages();
            using (frmChangeMasterPasswordOrHint form = changeMasterPassword("wrong", "new"))
            {
                Find<Button>(form, "btnOK").PerformClick();
                Assert.NotEqual(DialogResult.OK, form.DialogResult);
            }
            Assert.Contains("not correct", TestProgram.TakeMessages().Single());
            Assert.True(isMasterPassword(user, UserRecords.MasterPassword));
            Assert.Equal(recordsFileWritten, File.GetLastWriteTimeUtc(user.RecordsDataFilePath));
        }

        [Fact]
        public void ChangesTheHintInTheUsersFileAndTheRecordsFile()
        {
            SecureDataOrganizerUser user = LogOnNewUser();
            using (frmChangeMasterPasswordOrHint form = new frmChangeMasterPasswordOrHint(true))
            {
                form.Show(TestProgram.MainForm);
                Find<TextBox>(form, "txtMasterPasswordHint").Text = "a new hint";
                Find<Button>(form, "btnOK").PerformClick();
            }
            Assert.Equal("a new hint", UserManager.ActiveUserMasterPasswordHint);
            TestProgram.LogOut();
            Assert.Contains("<MasterPasswordHint>a new hint</MasterPasswordHint>", File.ReadAllText(user.RecordsDataFilePath));
        }

        [Fact]
        public void ClearSavedPasswordForgetsTheRememberedPasswordAndHidesTheStatusLabel()
        {
            LogOnNewUser();
            ToolStripItem statusLabel = Find<StatusStrip>(TestProgram.MainForm, "statusStripMain").Items["statusBarLabelMasterPasswordIsSaved"];
            SavedPasswordManager.SavedPassword = UserRecords.MasterPassword;
            SavedPasswordManager.setPasswordExpireTimer(SavedPasswordManager.PASSWORD_SAVE_DURATIONS.psd__5_MINUTES);
            Application.DoEvents();
            Assert.True(statusLabel.Visible);

            ClickMenu("mnuToolsForgetSavedPassword");
            Application.DoEvents();
            Assert.False(SavedPasswordManager.IsPasswordSaved);
            Assert.Null(SavedPasswordManager.getActivePasswordSaveDuration());
            Assert.False(statusLabel.Visible);
        }
    }
}
