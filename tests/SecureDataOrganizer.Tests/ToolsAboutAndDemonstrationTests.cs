using System.Linq;
using System.Windows.Forms;
using SecureDataOrganizerApp;
using Xunit;

namespace SecureDataOrganizer.Tests
{
    [Collection("Program")]
    public class ToolsAboutAndDemonstrationTests : ToolsSession
    {
        [Fact]
        public void AboutShowsThatThisCopyIsNotRegistered()
        {
            LogOnNewUser();
            string shown = null;
            TestProgram.MainForm.BeginInvoke((MethodInvoker)delegate
            {
                frmAbout about = Application.OpenForms.OfType<frmAbout>().Single();
                shown = Find<Label>(about, "lblRegistration").Text;
                about.Close();
            });
            ClickMenu("mnuHelpAbout");

            Assert.Equal("This copy is not registered.", shown);
        }

        [Fact]
        public void TheDemonstrationDecryptsWhatItEncryptedWithThePassword()
        {
            using (frmEncryptionDemonstration form = new frmEncryptionDemonstration())
            {
                form.Show();
                Find<TextBox>(form, "txtText").Text = "a secret";
                Find<TextBox>(form, "txtPassword").Text = "pw";
                Find<Button>(form, "btnEncryptAndDecrypt").PerformClick();

                Assert.Equal("a secret", Find<TextBox>(form, "txtDecryptedText").Text);
                Assert.Equal(EncryptionManager.SALT_SIZE_BYTES * 3 - 1, Find<TextBox>(form, "txtSaltBytes").Text.Length);
                Assert.NotEqual(Find<TextBox>(form, "txtTextBytes").Text, Find<TextBox>(form, "txtEncryptedBytes").Text);
            }
        }
    }
}
