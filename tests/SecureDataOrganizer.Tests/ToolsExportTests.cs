using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SecureDataOrganizerApp;
using Xunit;
using static SecureDataOrganizer.Tests.ToolsSession;

namespace SecureDataOrganizer.Tests
{
    [Collection("Tools")]
    public class ToolsExportTests
    {
        private static frmExport exportForm(string exportFile, params string[] recordNames)
        {
            frmExport form = new frmExport();
            form.Show(MainWindow);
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
            SecureDataOrganizerUser user = LogOnNewUser("pw", "Bank", "Mail", "Shop");
            string userDataSetID = SecureDataRecordsDataInterface.GetSecureDataRecordsDataInterface().DataSetID;
            string exportFile = Path.Combine(TestEnvironment.NewFolder(), "export.xml");
            using (frmExport form = exportForm(exportFile, "Bank", "Mail"))
            {
                Assert.Equal(new[] { "Export" }, Answering("OK", Find<Button>(form, "btnExport").PerformClick));
            }
            Assert.NotEqual(DateTime.MinValue, Record("Bank").ExportedOn);
            Assert.Equal(DateTime.MinValue, Record("Shop").ExportedOn);

            SecureDataRecordsDataInterface exported;
            SecureDataRecord[] records = ReadRecordsFile(exportFile, out exported).OrderBy(record => record.Name).ToArray();
            Assert.Equal(new[] { Record("Bank").ID, Record("Mail").ID }, records.Select(record => record.ID));
            Assert.Equal("user of Bank|password of Bank", Decrypt(records[0], "pw"));
            Assert.Equal(user.MasterPasswordHashBytes, exported.DataSetMasterPasswordHashBytes);
            Assert.NotEqual(userDataSetID, exported.DataSetID);
            exported.CloseInstance();
            string header = File.ReadAllText(exportFile);
            Assert.Contains("<IsExportedDataSet>true</IsExportedDataSet>", header);
            Assert.Contains("<ExportedFromDataSetID>" + userDataSetID + "</ExportedFromDataSetID>", header);
        }

        [Fact]
        public void NeverWritesOverAnExistingFile()
        {
            SecureDataOrganizerUser user = LogOnNewUser("pw", "Bank");
            DateTime recordsFileWrittenBefore = File.GetLastWriteTimeUtc(user.RecordsDataFilePath);
            using (frmExport form = exportForm(user.RecordsDataFilePath, "Bank"))
            {
                Assert.Single(Answering("OK", Find<Button>(form, "btnExport").PerformClick));
            }
            Assert.Equal(recordsFileWrittenBefore, File.GetLastWriteTimeUtc(user.RecordsDataFilePath));
        }
    }
}
