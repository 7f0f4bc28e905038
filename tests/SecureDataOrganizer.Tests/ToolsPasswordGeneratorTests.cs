using System.Linq;
using System.Windows.Forms;
using SecureDataOrganizerApp;
using Xunit;

namespace SecureDataOrganizer.Tests
{
    [Collection("Program")]
    public class ToolsPasswordGeneratorTests : ToolsSession
    {
        [Fact]
        public void GeneratesByTheChosenOptionsCopiesThePasswordAndKeepsTheOptionsForTheUser()
        {
            SecureDataOrganizerUser user = LogOnNewUser();
            ClickMenu("mnuToolsPasswordGenerator");
            Find<NumericUpDown>(ActiveView, "nudPasswordLength").Value = 40;
            Find<CheckBox>(ActiveView, "chkIncludeNumbers").Checked = false;
            Find<CheckBox>(ActiveView, "chkIncludeSpecialCharacters").Checked = true;
            Find<Button>(ActiveView, "btnGenerate").PerformClick();

            string password = Find<TextBox>(ActiveView, "txtPassword").Text;
            Assert.Equal(40, password.Length);
            Assert.Equal(40, password.Distinct().Count());
            Assert.DoesNotContain(password, char.IsDigit);
            Assert.Contains(password, c => PasswordStrengthScorer.SPECIAL_CHARACTERS.Contains(c));
            Assert.Equal(password, Clipboard.GetText());

            TestProgram.LogOn(user, UserRecords.MasterPassword);
            ClickMenu("mnuToolsPasswordGenerator");
            Assert.Equal(40, Find<NumericUpDown>(ActiveView, "nudPasswordLength").Value);
            Assert.True(Find<CheckBox>(ActiveView, "chkIncludeSpecialCharacters").Checked);

            LogOnNewUser();
            ClickMenu("mnuToolsPasswordGenerator");
            Assert.Equal(RegistryManager.DEFAULT__PASSWORDGEN_PASSWORD_LENGTH, Find<NumericUpDown>(ActiveView, "nudPasswordLength").Value);
        }

        [Fact]
        public void RefusesToGenerateWithoutAnyKindOfCharacter()
        {
            LogOnNewUser();
            ClickMenu("mnuToolsPasswordGenerator");
            foreach (string kind in new[] { "chkIncludeLowercase", "chkIncludeUppercase", "chkIncludeNumbers", "chkIncludeSpecialCharacters" })
            {
                Find<CheckBox>(ActiveView, kind).Checked = false;
            }
            Clipboard.SetText("before");
            TestProgram.TakeMessages();

            Find<Button>(ActiveView, "btnGenerate").PerformClick();
            Assert.Equal(new[] { "Please choose at least one kind of character for the password." }, TestProgram.TakeMessages());
            Assert.Equal(string.Empty, Find<TextBox>(ActiveView, "txtPassword").Text);
            Assert.Equal("before", Clipboard.GetText());
        }
    }
}
