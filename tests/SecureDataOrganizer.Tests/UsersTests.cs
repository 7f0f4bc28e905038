using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SecureDataOrganizerApp;
using Xunit;

namespace SecureDataOrganizer.Tests
{
    /// <summary>
    /// The users file, opened by the main window at start (UserManager.initialize runs once per
    /// process).
    /// </summary>
    [Collection("Program")]
    public class UsersTests : ToolsSession
    {
        static readonly string s_usersFile = Path.Combine(TestEnvironment.Home, ".config", "Secure Data Organizer", "SecureDataOrganizerUsers.xml");

        [Fact]
        public void UsersAddedAndMadeDefaultAreSavedInTheUsersFile()
        {
            SecureDataOrganizerUser first = TestProgram.LogOnNewUser("First", UserRecords.MasterPassword);
            SecureDataOrganizerUser second = TestProgram.LogOnNewUser("Second", UserRecords.MasterPassword);
            Assert.True(File.Exists(s_usersFile));
            using (frmUsers form = new frmUsers())
            {
                form.Show(TestProgram.MainForm);
                foreach (SecureDataOrganizerUser user in new[] { first, second })
                {
                    Find<ListView>(form, "lvUsers").Items.Cast<ListViewItem>().Single(item => item.Tag == user).Selected = true;
                    ClickLink(Find<LinkLabel>(form, "llSetAsDefaultUser"));
                }
                form.Close();
            }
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
