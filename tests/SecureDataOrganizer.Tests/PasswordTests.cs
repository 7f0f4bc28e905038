using System.Linq;
using SecureDataOrganizerApp;
using Xunit;

namespace SecureDataOrganizer.Tests
{
    /// <summary>
    /// The password generator and the remembered master password.
    /// </summary>
    [Collection("Program")]
    public class PasswordTests
    {
        static bool noCharacterRepeatsItsNeighbour(string password)
        {
            return Enumerable.Range(1, password.Length - 1).All(i => password[i] != password[i - 1]);
        }

        [Fact]
        public void RepeatedNeighboursAreAvoidedEvenWhenDuplicatesAreAllowed()
        {
            string password = RandomPasswordGenerator2.GenerateStandardPassword(200, false, false, true, false, false, true);

            Assert.Equal(200, password.Length);
            Assert.True(noCharacterRepeatsItsNeighbour(password), password);
        }

        [Fact]
        public void TooFewDistinctCharactersForNoDuplicatesStillGiveTheLength()
        {
            string password = RandomPasswordGenerator2.GenerateStandardPassword(15, false, false, true, false, false, false);

            Assert.Equal(15, password.Length);
            Assert.True(password.All(char.IsDigit) && noCharacterRepeatsItsNeighbour(password), password);
        }

        [Fact]
        public void HexadecimalPasswordHasTheLengthAndOnlyHexDigits()
        {
            string password = RandomPasswordGenerator2.GenerateHexadecimalPassword(64);

            Assert.Equal(64, password.Length);
            Assert.True(password.All(c => "0123456789abcdef".IndexOf(c) >= 0), password);
        }

        [Fact]
        public void ChoosingAlwaysEndsARunningCountdown()
        {
            try
            {
                SavedPasswordManager.SavedPassword = UserRecords.MasterPassword;
                SavedPasswordManager.setPasswordExpireTimer(SavedPasswordManager.PASSWORD_SAVE_DURATIONS.psd__1_MINUTE);

                SavedPasswordManager.SavedPassword = UserRecords.MasterPassword;
                SavedPasswordManager.setPasswordExpireTimer(SavedPasswordManager.PASSWORD_SAVE_DURATIONS.psd__ALWAYS);

                Assert.Null(SavedPasswordManager.getActivePasswordSaveDuration());
            }
            finally
            {
                SavedPasswordManager.ForgetPassword(SavedPasswordManager.FORGET_PASSWORD_REASONS.fpr__SELECTED_MENU_OPTION);
                SavedPasswordManager.Close();
            }
        }
    }
}
