using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SecureDataOrganizerApp;
using Xunit;

namespace SecureDataOrganizer.Tests
{
    [Collection("Program")]
    public class ToolsExportTests : ToolsSession
    {
        private static frmExport exportForm(string exportFile, params string[] recordNames)
        {
            frmExport form = new frmExport();
            form.Show(TestProgram.MainForm);
            foreach (ListViewItem item in Find<ListView>(form, "lvSecureDataRecords").Items)
            {
                item.Checked = recordNames.Contains(item.Text);
            }
            Find<TextBox>(form, "txtExportFile").Text = exportFile;
            return form;
        }

        [Fact]
        public void ExportsTheChosenRecordsAsADataSetExportedFromTheUsersOne()
        {
            SecureDataOrganizerUser user = LogOnNewUser("Bank", "Mail", "Shop");
            string userDataSetID = SecureDataRecordsDataInterface.GetSecureDataRecordsDataInterface().DataSetID;
            string exportFile = Path.Combine(TestEnvironment.NewFolder(), "export.xml");
            TestProgram.TakeMessages();
            using (frmExport form = exportForm(exportFile, "Bank", "Mail"))
            {
                Find<Button>(form, "btnExport").PerformClick();
            }
            Assert.Contains("2 Secure Data Record(s) were exported", TestProgram.TakeMessages().Single());
            Assert.NotEqual(DateTime.MinValue, Record("Bank").ExportedOn);
            Assert.Equal(DateTime.MinValue, Record("Shop").ExportedOn);

            SecureDataRecordsDataInterface exported;
            SecureDataRecord[] records = ReadRecordsFile(exportFile, out exported).OrderBy(record => record.Name).ToArray();
            Assert.Equal(new[] { Record("Bank").ID, Record("Mail").ID }, records.Select(record => record.ID));
            Assert.Equal("user of Bank|password of Bank", Decrypt(records[0], UserRecords.MasterPassword));
            Assert.Equal(user.MasterPasswordHashBytes, exported.DataSetMasterPasswordHashBytes);
            Assert.NotEqual(userDataSetID, exported.DataSetID);
            exported.CloseInstance();
            string exportedXml = File.ReadAllText(exportFile);
            Assert.Contains("<IsExportedDataSet>true</IsExportedDataSet>", exportedXml);
            Assert.Contains("<ExportedFromDataSetID>" + userDataSetID + "</ExportedFromDataSetID>", exportedXml);
        }

        [Fact]
        public void NeverWritesOverAnExistingFile()
        {
            SecureDataOrganizerUser user = LogOnNewUser("Bank");
            DateTime recordsFileWritten = File.GetLastWriteTimeUtc(user.RecordsDataFilePath);
            TestProgram.TakeMessages();
            using (frmExport form = exportForm(user.RecordsDataFilePath, "Bank"))
            {
                Find<Button>(form, "btnExport").PerformClick();
            }
            Assert.Contains("already exists", TestProgram.TakeMessages().Single());
            Assert.Equal(recordsFileWritten, File.GetLastWriteTimeUtc(user.RecordsDataFilePath));
        }
    }
}
