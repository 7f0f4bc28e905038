using System.Data;
using System.IO;
using System.Linq;
using SecureDataOrganizerApp;
using Xunit;

namespace SecureDataOrganizer.Tests
{
    /// <summary>
    /// The users file, opened by the main window at start (UserManager.initialize runs once per
    /// process).
    /// </summary>
    [Collection("Program")]
    public class UsersTests
    {
        static readonly string s_usersFile = Path.Combine(TestEnvironment.Home, ".config", "Secure Data Organizer", "SecureDataOrganizerUsers.xml");

        static SecureDataOrganizerUser addUser(string displayName)
        {
            byte[] salt = EncryptionManager.GenerateRandomSaltBytes(EncryptionManager.SALT_SIZE_BYTES);
            SecureDataOrganizerUser user = new SecureDataOrganizerUser();
            user.DisplayName = displayName;
            user.RecordsDataFilePath = "records.xml";
            user.AssociationsDataFilePath = "associations.xml";
            user.MasterPasswordSaltBytes = salt;
            user.MasterPasswordHashBytes = EncryptionManager.HashData(salt, UserRecords.MasterPassword);
            user.MasterPasswordHint = "";
            UserManager.addNewSecureDataOrganizerUser(user, GeneralUtilities.generateRandomGuid().ToString("D"));
            return user;
        }

        /// <summary>
        /// Makes the user the only default user, as the users window does.
        /// </summary>
        static void setAsDefault(SecureDataOrganizerUser user)
        {
            UserManager.setAllUsersAsNOTDefaultUsersExceptOne(user);
            user.IsDefault = true;
            UserManager.updateSecureDataOrganizerUser(user);
        }

        [Fact]
        public void UsersAddedAndMadeDefaultAreSavedInTheUsersFile()
        {
            Assert.NotNull(TestProgram.MainForm);
            Assert.True(File.Exists(s_usersFile));
            SecureDataOrganizerUser first = addUser("First");
            SecureDataOrganizerUser second = addUser("Second");
            setAsDefault(first);
            setAsDefault(second);
            Assert.Same(second, UserManager.getDefaultUser());

            // The users file stays locked while the program runs; its backup copy shows what was saved.
            string backupFolder = TestEnvironment.NewFolder();
            UserManager.makeBackupCopy(Path.Combine(backupFolder, "chosen name"));
            DataSet users = new DataSet("SecureDataOrganizer_SecureDataOrganizerUsers");
            users.ReadXmlSchema(GeneralUtilities.getResourceAsStream("SecureDataOrganizerApp.Schema.SecureDataOrganizerUsersSchema.xsd"));
            users.ReadXml(Path.Combine(backupFolder, "SecureDataOrganizerUsers.xml.bak"));
            SecureDataOrganizerUser[] saved = users.Tables[2].Rows.Cast<DataRow>()
                .Select(SecureDataOrganizerUser.buildSecureDataOrganizerUserFromDataRow)
                .Where(u => u.DisplayName == "First" || u.DisplayName == "Second").ToArray();

            Assert.Equal(new[] { "First", "Second" }, saved.Select(u => u.DisplayName));
            Assert.Equal(new[] { false, true }, saved.Select(u => u.IsDefault));
            Assert.Equal(second.MasterPasswordHashBytes, saved[1].MasterPasswordHashBytes);
        }
    }
}
