using System.Windows.Forms;
using SecureDataOrganizerApp;
using Xunit;
using static SecureDataOrganizer.Tests.ToolsSession;

namespace SecureDataOrganizer.Tests
{
    [Collection("Tools")]
    public class ToolsOptionsTests
    {
        [Fact]
        public void KeepsTheOptionsForTheUserAndDeletesWithoutTheMasterPasswordWhenSoChosen()
        {
            SecureDataOrganizerUser user = LogOnNewUser("pw", "Bank");
            using (frmOptions form = new frmOptions())
            {
                form.Show(MainWindow);
                Find<CheckBox>(form, "chkRequireMasterPasswordToDeleteRecord").Checked = false;
                Find<CheckBox>(form, "chkDoAutoFill").Checked = false;
                Find<Button>(form, "btnOK").PerformClick();
            }
            Assert.False(RegistryManager.readRegistryKeyBoolForActiveUser(RegistryManager.KEY__REQUIREMASTERPASSWORDTODELETERECORD, true));
            Assert.False(RegistryManager.readRegistryKeyBoolForActiveUser(RegistryManager.KEY__DOAUTOSUBMIT, true));

            MainWindow.lvSecureDataRecords.Items[0].Selected = true;
            Assert.Equal(new[] { "Confirm Delete" }, Answering("OK", () => ClickMenu("mnuFileDelete")));
            Assert.Empty(MainWindow.lvSecureDataRecords.Items);

            LogOnNewUser("pw");
            using (frmOptions form = new frmOptions())
            {
                Assert.True(Find<CheckBox>(form, "chkRequireMasterPasswordToDeleteRecord").Checked);
            }
        }
    }
}
