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
        public void GeneratedPasswordHonoursItsOptions()
        {
            for (int i = 0; i < 50; i++)
            {
                string password = RandomPasswordGenerator2.GenerateStandardPassword(12, true, false, true, true, false, false);

                Assert.Equal(12, password.Length);
                Assert.True(password.All(c => char.IsLower(c) || char.IsDigit(c) || PasswordStrengthScorer.SPECIAL_CHARACTERS.Contains(c)), password);
                Assert.True(password.Any(char.IsLower) && password.Any(char.IsDigit) && password.Any(PasswordStrengthScorer.SPECIAL_CHARACTERS.Contains), password);
                Assert.Equal(12, password.Distinct().Count());
            }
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
        public void RememberedMasterPasswordPassesTheHashCheckUntilForgotten()
        {
            // Characters outside the basic plane and a lone surrogate: the hash and the remembered
            // password both come from the string's bytes.
            string typed = "p\u00e4ss \U0001F511 \uD800";
            byte[] salt = EncryptionManager.GenerateRandomSaltBytes(EncryptionManager.SALT_SIZE_BYTES);
            byte[] hash = EncryptionManager.HashData(salt, typed);
            try
            {
                SavedPasswordManager.SavedPassword = StringBytesConversionManager.convertByteArrayToString(StringBytesConversionManager.convertStringToByteArray(typed));
                SavedPasswordManager.setPasswordExpireTimer(SavedPasswordManager.PASSWORD_SAVE_DURATIONS.psd__5_MINUTES);
                Assert.True(EncryptionManager.ArrayCompare(EncryptionManager.HashData(salt, SavedPasswordManager.SavedPassword), hash));

                SavedPasswordManager.ForgetPassword(SavedPasswordManager.FORGET_PASSWORD_REASONS.fpr__SELECTED_MENU_OPTION);

                Assert.Null(SavedPasswordManager.SavedPassword);
                Assert.Null(SavedPasswordManager.getActivePasswordSaveDuration());
                Assert.Equal(SavedPasswordManager.FORGET_PASSWORD_REASONS.fpr__SELECTED_MENU_OPTION, SavedPasswordManager.ForgetPasswordReason);
            }
            finally
            {
                SavedPasswordManager.Close();
            }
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
