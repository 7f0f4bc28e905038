using System.IO;
using System.Linq;
using System.Windows.Forms;
using SecureDataOrganizerApp;
using Xunit;

namespace SecureDataOrganizer.Tests
{
    [Collection("Program")]
    public class ToolsImportTests : ToolsSession
    {
        /// <summary>
        /// Clicks Choose Import File and opens the file in the file dialog, as a user does.
        /// </summary>
        private static void chooseImportFile(frmImport form, string file)
        {
            ((OpenFileDialog)TestProgram.Field(form, "openFileDialog1")).FileName = file;
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "DialogForm" && f.Visible).ToList())
                {
                    timer.Stop();
                    dialog.AcceptButton.PerformClick();
                }
            };
            timer.Start();
            ClickLink(Find<LinkLabel>(form, "llBrowseForImportFile"));
            timer.Dispose();
        }

        [Fact]
        public void AFileThatFailsToOpenAfterAnotherLeavesNothingToImport()
        {
            SecureDataOrganizerUser otherUser = LogOnNewUser("Bank");
            LogOnNewUser("Mail");
            string brokenFile = Path.Combine(TestEnvironment.NewFolder(), "broken.xml");
            File.WriteAllText(brokenFile, "not a records file");
            TestProgram.TakeMessages();
            using (frmImport form = new frmImport())
            {
                form.Show(TestProgram.MainForm);
                ListView records = Find<ListView>(form, "lvSecureDataRecords");
                Button import = Find<Button>(form, "btnImport");
                chooseImportFile(form, otherUser.RecordsDataFilePath);
                records.Items.Cast<ListViewItem>().Single(item => item.Text == "Bank").Checked = true;
                Assert.True(import.Enabled);

                chooseImportFile(form, brokenFile);
                Assert.Contains("corrupt, invalid", TestProgram.TakeMessages().Single());
                Assert.Empty(records.Items);
                Assert.False(import.Enabled);
            }
        }
    }
}
