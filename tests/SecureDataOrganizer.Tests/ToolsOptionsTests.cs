using System.Windows.Forms;
using SecureDataOrganizerApp;
using Xunit;

namespace SecureDataOrganizer.Tests
{
    [Collection("Program")]
    public class ToolsOptionsTests : ToolsSession
    {
        [Fact]
        public void KeepsTheOptionsForTheUserAndDeletesWithoutTheMasterPasswordWhenSoChosen()
        {
            LogOnNewUser("Bank");
            using (frmOptions form = new frmOptions())
            {
                form.Show(TestProgram.MainForm);
                Find<CheckBox>(form, "chkRequireMasterPasswordToDeleteRecord").Checked = false;
                Find<CheckBox>(form, "chkDoAutoFill").Checked = false;
                Find<Button>(form, "btnOK").PerformClick();
            }
            Assert.False(RegistryManager.readRegistryKeyBoolForActiveUser(RegistryManager.KEY__REQUIREMASTERPASSWORDTODELETERECORD, true));
            Assert.False(RegistryManager.readRegistryKeyBoolForActiveUser(RegistryManager.KEY__DOAUTOSUBMIT, true));
            TestProgram.TakeMessages();

            TestProgram.MainForm.lvSecureDataRecords.Items[0].Selected = true;
            ClickMenu("mnuFileDelete");
            Assert.Contains("Are you sure you wish to delete", Assert.Single(TestProgram.TakeMessages()));
            Assert.Empty(TestProgram.MainForm.lvSecureDataRecords.Items);

            LogOnNewUser();
            using (frmOptions form = new frmOptions())
            {
                Assert.True(Find<CheckBox>(form, "chkRequireMasterPasswordToDeleteRecord").Checked);
            }
        }
    }
}
