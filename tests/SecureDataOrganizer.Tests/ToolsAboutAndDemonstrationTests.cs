using System.Windows.Forms;
using SecureDataOrganizerApp;
using Xunit;

namespace SecureDataOrganizer.Tests
{
    [Collection("Program")]
    public class ToolsAboutAndDemonstrationTests : ToolsSession
    {
        [Fact]
        public void AboutShowsTheRegistrationTheRegistryHolds()
        {
            using (frmAbout form = new frmAbout())
            {
                Assert.Equal("This copy is not registered.", Find<Label>(form, "lblRegistration").Text);
            }
            RegistryManager.writeRegistryKeyString(RegistryManager.KEY__LICENSEDTOUSER, "Ada Example");
            RegistryManager.writeRegistryKeyString(RegistryManager.KEY__REGISTRATIONCODE, "CODE-1234");
            try
            {
                using (frmAbout form = new frmAbout())
                {
                    Assert.Contains("Registered to: Ada Example", Find<Label>(form, "lblRegistration").Text);
                    Assert.Contains("Registration code: CODE-1234", Find<Label>(form, "lblRegistration").Text);
                }
            }
            finally
            {
                RegistryManager.writeRegistryKeyString(RegistryManager.KEY__LICENSEDTOUSER, string.Empty);
                RegistryManager.writeRegistryKeyString(RegistryManager.KEY__REGISTRATIONCODE, string.Empty);
            }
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
