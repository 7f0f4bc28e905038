using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using N = System.Windows.Forms.Control.ControlCollection;
using System.Linq;
using SecureDataOrganizerApp.Properties;
using System.Security.Cryptography;
using System.Security.Permissions;
using Microsoft.Win32;
using SecureDataOrganizerApp;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Security.Principal;
using System.Web;
using F = System.Windows.Forms.TableLayoutStyle;
using System.Runtime.InteropServices;
using System.Media;
using System.Management;
using System.Security.Cryptography.X509Certificates;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Security.Policy;
using System.Security.AccessControl;
namespace SecureDataOrganizerApp
{
    internal static class RandomPasswordGenerator2
    {
        #region "Private Methods"

        /// <summary>
        /// This method acts as a wrapper around the non-deterministic cryptographic
        /// random number generator. In cryptograpic or security-critical situations, or
        /// if you simply want a better random number sequence, you want to use a
        /// non-deterministic random number generator. The cryptographic provider takes
        /// entropy from the system to generate random bits. You cannot set the seed
        /// because the pseudo-random number generator (PRNG) is not exposed via the
        /// provider.
        /// </summary>
        /// <param name="lBound">The lower bound used in the cryptographic random number generator (RNGCryptoServiceProvider).</param>
        /// <param name="uBound">The upper bound used in the cryptographic random number generator (RNGCryptoServiceProvider)</param>
        /// <returns>A random integer within a min (lBound) and max (uBound) range.</returns>

        private static int GetCryptographicRandomNumber(int lBound, int uBound)
        {
            // Assumes lBound >= 0 && lBound < uBound
            // returns an int >= lBound and < uBound
            uint urndnum;
            byte[] rndnum = new byte[4];
            // A range of one needs no random draw; returning early also keeps the modulo below
            // from running on a range of one.
            if (lBound == uBound - 1)
            {
                // test for degenerate case where only lBound can be returned
                return lBound;
            }

            // Largest multiple of the range that fits in a uint; values at or above it are redrawn
            // so every result is equally likely. Example: range 10 gives 4294967295 - 5 =
            // 4294967290, so only the top 6 values are rejected.
            uint xcludeRndBase = (uint.MaxValue - (uint.MaxValue % (uint)(uBound - lBound)));

            // Each pass fills four fresh bytes and reads them as one unsigned 32-bit value; the
            // loop ends on the first value below the rejection limit.
            do
            {
                rng.GetBytes(rndnum);
                urndnum = System.BitConverter.ToUInt32(rndnum, 0);
            } while (urndnum >= xcludeRndBase);
                // discard results to avoid modulo-bias

            return (int)(urndnum % (uBound - lBound)) + lBound;
        }

        /// <summary>
        /// Picks a character from the array with equal chance for each entry; an empty array would
        /// ask for a number in an empty range.
        /// </summary>
        private static char GetRandomCharacter(char[] pwdCharArray)
        {
            return pwdCharArray[GetCryptographicRandomNumber(0, pwdCharArray.Length)];
        }

        #endregion

        #region "Public Methods"

        /// <summary>
        /// Generate a hexadecimal password.
        /// </summary>
        /// <param name="passwordLength">The total length of the password to generate.</param>
        /// <returns>A, possibly pseudo-random, hexadecimal password.</returns>
        /// <remarks>
        /// A hexadecimal number is a positional numeral system with a radix, or base, of 16.
        /// It uses sixteen distinct symbols, most often the symbols "0"–“9” to represent values
        /// 0 to 9, and "A"–"F" (or alternatively "a"–"f") to represent 10 to 15.
        /// This version uses the GetCryptographicRandomNumber method to ensure better randomness.
        /// </remarks>
        public static string GenerateHexadecimalPassword(int passwordLength)
        {
            char[] pwdCharArray;
            // Lowercase hexadecimal digits only; each character carries 4 random bits, so a length
            // of 32 gives 128 bits.
            pwdCharArray = "0123456789abcdef".ToCharArray();

            System.Text.StringBuilder password = new System.Text.StringBuilder(passwordLength);

            // A length of zero or less gives an empty string.
            for (int loopCtr = 0; loopCtr < passwordLength; loopCtr++)
            {
                password.Append(GetRandomCharacter(pwdCharArray));
            }

            return password.ToString();
        }

        /// <summary>
        /// Generate a pseudo-random standard password based on several inputs.
        /// </summary>
        /// <param name="passwordLength">The total length of the password to generate.</param>
        /// <param name="includeLowercaseLetters">To include lowercase letters in the password, set to True.</param>
        /// <param name="includeUppercaseLetters">To include uppercase letters in the password, set to True.</param>
        /// <param name="includeNumbers">To include numbers in the password, set to True.</param>
        /// <param name="includeSpecialCharacters">To include special characters in the password, set to True.</param>
        /// <param name="allowRepeatedConsecutiveCharacters">To allow repeated consecutive characters, set to True.</param>
        /// <param name="allowDuplicateCharacters">To allow duplicates in the password, set to True.</param>
        /// <returns>A, possibly pseudo-random, password.</returns>
        /// <remarks>
        /// This method calls the DoGenerateStandardPassword method. If the requirements for this
        /// password are such that there must be one or more of selected fields/options, it will guarantee
        /// the password contains the requested number of these fields/options. If it generates a password
        /// without the selected fields/options then it will retry and build a password in this manner.
        /// 
        /// This version uses the GetCryptographicRandomNumber method to ensure better randomness.
        /// </remarks>
        public static string GenerateStandardPassword(int passwordLength,
            bool includeLowercaseLetters, bool includeUppercaseLetters,
            bool includeNumbers, bool includeSpecialCharacters,
            bool allowRepeatedConsecutiveCharacters,
            bool allowDuplicateCharacters)
        {
            // Counts the chosen kinds of character; the password must be at least this long before
            // every kind can be demanded.
            int allowedOptions = 0; //keep track of how many selections were made

            if (includeLowercaseLetters)
                ++allowedOptions;

            if (includeUppercaseLetters)
                ++allowedOptions;

            if (includeNumbers)
                ++allowedOptions;

            if (includeSpecialCharacters)
                ++allowedOptions;

            // Checking for every chosen kind only makes sense when the password has room for one
            // of each; with length 2 and three kinds it is skipped and the first result is
            // returned.
            bool mustContainAllowedOptions = (passwordLength >= allowedOptions);
            string pwd = string.Empty;

            // Keeps generating until the password holds at least one character from every chosen
            // kind; a password missing any kind is thrown away whole and a new one drawn.
            while (true)
            {
                pwd = DoGenerateStandardPassword(passwordLength,
                    includeLowercaseLetters, includeUppercaseLetters,
                    includeNumbers, includeSpecialCharacters,
                    allowRepeatedConsecutiveCharacters,
                    allowDuplicateCharacters);

                if (!mustContainAllowedOptions)
                    break;

                if (includeLowercaseLetters)
                    if (pwd.IndexOfAny(PasswordStrengthScorer.LOWERCASE_LETTERS) == -1)
                        continue;

                if (includeUppercaseLetters)
                    if (pwd.IndexOfAny(PasswordStrengthScorer.UPPERCASE_LETTERS) == -1)
                        continue;

                if (includeNumbers)
                    if (pwd.IndexOfAny(PasswordStrengthScorer.NUMBERS) == -1)
                        continue;

                if (includeSpecialCharacters)
                    if (pwd.IndexOfAny(PasswordStrengthScorer.SPECIAL_CHARACTERS) == -1)
                        continue;

                break;
            }

            return pwd;
        }

        /// <summary>
        /// Generate a pseudo-random standard password based on several inputs.
        /// </summary>
        /// <param name="passwordLength">The total length of the password to generate.</param>
        /// <param name="includeLowercaseLetters">To include lowercase letters in the password, set to True.</param>
        /// <param name="includeUppercaseLetters">To include uppercase letters in the password, set to True.</param>
        /// <param name="includeNumbers">To include numbers in the password, set to True.</param>
        /// <param name="includeSpecialCharacters">To include special characters in the password, set to True.</param>
        /// <param name="allowRepeatedConsecutiveCharacters">To allow repeated consecutive characters, set to True.</param>
        /// <param name="allowDuplicateCharacters">To allow duplicates in the password, set to True.</param>
        /// <returns>A, possibly pseudo-random, password.</returns>
        /// <remarks>
        /// This method DOES NOT GUARANTEE the generated password contains the requested number of
        /// selected fields/options (it only guarantees a randomly generated password will be created).
        /// Use GenerateStandardPassword, which loops until it finds a password that satisfies the
        /// requirements.
        /// 
        /// This version uses the GetCryptographicRandomNumber method to ensure better randomness.
        /// </remarks>
        private static string DoGenerateStandardPassword(int passwordLength,
            bool includeLowercaseLetters, bool includeUppercaseLetters,
            bool includeNumbers, bool includeSpecialCharacters,
            bool allowRepeatedConsecutiveCharacters,
            bool allowDuplicateCharacters)
        {
            //Validate that there are enough available characters for the password length fiven the choices selected
            if (!allowDuplicateCharacters)
            {
                int availableChars = 0;

                if (includeLowercaseLetters)
                    availableChars += PasswordStrengthScorer.LOWERCASE_LETTERS.Length;

                if (includeUppercaseLetters)
                    availableChars += PasswordStrengthScorer.UPPERCASE_LETTERS.Length;

                if (includeNumbers)
                    availableChars += PasswordStrengthScorer.NUMBERS.Length;

                if (includeSpecialCharacters)
                    availableChars += PasswordStrengthScorer.SPECIAL_CHARACTERS.Length;

                // With fewer distinct characters than the length, a no-duplicates password cannot
                // be built and the duplicate loop below would never end, so duplicates are allowed
                // instead.
                if (availableChars < passwordLength)
                    allowDuplicateCharacters = true;
            }

            //build the set of available distinct characters to draw from
            string pwdDistinctCharSetStr = string.Empty;

            if (includeLowercaseLetters)
                pwdDistinctCharSetStr += "abcdefghijklmnopqrstuvwxyz";

            if (includeUppercaseLetters)
                pwdDistinctCharSetStr += "ABCDEFGHIJKLMNOPQRSTUVWXYZ";

            if (includeNumbers)
                pwdDistinctCharSetStr += "0123456789";

            if (includeSpecialCharacters)
                pwdDistinctCharSetStr += "`~!@#$%^&*()-_=+[]{}\\|;:'\",<.>/?";

            char[] pwdCharSet = pwdDistinctCharSetStr.ToCharArray();

            // With no kind chosen there is nothing to draw from; the random index call would
            // otherwise be asked for a number in an empty range.
            if (pwdCharSet.Length == 0)
                return string.Empty;

            //generate the password
            System.Text.StringBuilder pwd = new System.Text.StringBuilder(passwordLength);

            //a non-printable character that never comes from the character set
            int dummyChar = 10;
            // Both start as a character that none of the sets contain, so the first draw never
            // counts as a repeat of the previous character.
            char newChar = (char)dummyChar;
            char lastChar = (char)dummyChar;

            for(int cnt =0; cnt < passwordLength; cnt++)
            {
                //return a random character from the set of available characters
                newChar = GetRandomCharacter(pwdCharSet);

                if (!allowRepeatedConsecutiveCharacters)
                {
                    // Redraws until the character differs from the one before. With a set of a
                    // single character this never ends, but a single kind always supplies at least
                    // ten characters.
                    while (lastChar == newChar)
                    {
                        newChar = GetRandomCharacter(pwdCharSet);
                    }
                }

                // This check runs after the consecutive check, and its redraws are not checked
                // against the previous character again; that is harmless only because a character
                // already in the password cannot be new to it.
                if (!allowDuplicateCharacters)
                {
                    // Snapshot of the characters placed so far; it does not change while this
                    // position is being redrawn.
                    string pwdStr = pwd.ToString();
                    int newCharPos = pwdStr.IndexOf(newChar);

                    // Redraws until the character is not yet in the password. As the password
                    // fills up, more draws are rejected, so later positions take more tries.
                    while (-1 != newCharPos)
                    {
                        newChar = GetRandomCharacter(pwdCharSet);
                        newCharPos = pwdStr.IndexOf(newChar);
                    }
                }

                pwd.Append(newChar);

                // Remembered so the next position can be compared against it when consecutive
                // repeats are not allowed.
                lastChar = newChar;
            }

            return pwd == null ? string.Empty : pwd.ToString();
        }

        #endregion
        #region "Private Variables"

        /// <summary>
        /// One shared provider serves every call in this class.
        /// </summary>
        private static System.Security.Cryptography.RNGCryptoServiceProvider rng = new System.Security.Cryptography.RNGCryptoServiceProvider();

        #endregion
    }
}
