using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace SecureDataOrganizerApp
{
    /// <summary>
    /// Writes the checked records of the active user to a new records file headed as an exported
    /// data set, which Import reads. The records keep their IDs and stay encrypted under the
    /// user's master password.
    /// </summary>
    class frmExport : Form
    {
        #region Windows Form Designer generated code
        private Label lblInstructions;
        private ListView lvSecureDataRecords;
        private ColumnHeader columnHeaderName;
        private ColumnHeader columnHeaderType;
        private ColumnHeader columnHeaderModifiedOn;
        private CheckBox chkSelectAll;
        private Label lblExportFile;
        private TextBox txtExportFile;
        private Button btnBrowse;
        private Button btnExport;
        private Button btnClose;

        private void InitializeComponent()
        {
            this.lblInstructions = new Label();
            this.lvSecureDataRecords = new ListView();
            this.columnHeaderName = new ColumnHeader();
            this.columnHeaderType = new ColumnHeader();
            this.columnHeaderModifiedOn = new ColumnHeader();
            this.chkSelectAll = new CheckBox();
            this.lblExportFile = new Label();
            this.txtExportFile = new TextBox();
            this.btnBrowse = new Button();
            this.btnExport = new Button();
            this.btnClose = new Button();
            this.SuspendLayout();
            // 
            // lblInstructions
            // 
            this.lblInstructions.Location = new Point(12, 12);
            this.lblInstructions.Name = "lblInstructions";
            this.lblInstructions.Size = new Size(456, 30);
            this.lblInstructions.Text = "Check the Secure Data Records to export. Their secret data stays encrypted under your master password; whoever imports them needs it.";
            // 
            // lvSecureDataRecords
            // 
            this.lvSecureDataRecords.CheckBoxes = true;
            this.lvSecureDataRecords.Columns.AddRange(new ColumnHeader[] { this.columnHeaderName, this.columnHeaderType, this.columnHeaderModifiedOn });
            this.lvSecureDataRecords.FullRowSelect = true;
            this.lvSecureDataRecords.Location = new Point(12, 46);
            this.lvSecureDataRecords.Name = "lvSecureDataRecords";
            this.lvSecureDataRecords.Size = new Size(456, 200);
            this.lvSecureDataRecords.Sorting = SortOrder.Ascending;
            this.lvSecureDataRecords.TabIndex = 0;
            this.lvSecureDataRecords.View = View.Details;
            this.columnHeaderName.Text = "Name";
            this.columnHeaderName.Width = 180;
            this.columnHeaderType.Text = "Type";
            this.columnHeaderType.Width = 130;
            this.columnHeaderModifiedOn.Text = "Date Modified";
            this.columnHeaderModifiedOn.Width = 120;
            // 
            // chkSelectAll
            // 
            this.chkSelectAll.AutoSize = true;
            this.chkSelectAll.Location = new Point(12, 252);
            this.chkSelectAll.Name = "chkSelectAll";
            this.chkSelectAll.TabIndex = 1;
            this.chkSelectAll.Text = "Select &all";
            this.chkSelectAll.CheckedChanged += new EventHandler(this.chkSelectAll_CheckedChanged);
            // 
            // lblExportFile
            // 
            this.lblExportFile.AutoSize = true;
            this.lblExportFile.Location = new Point(12, 285);
            this.lblExportFile.Name = "lblExportFile";
            this.lblExportFile.TabIndex = 2;
            this.lblExportFile.Text = "Export &file:";
            // 
            // txtExportFile
            // 
            this.txtExportFile.Location = new Point(90, 282);
            this.txtExportFile.Name = "txtExportFile";
            this.txtExportFile.Size = new Size(292, 20);
            this.txtExportFile.TabIndex = 3;
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new Point(388, 280);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new Size(80, 25);
            this.btnBrowse.TabIndex = 4;
            this.btnBrowse.Text = "B&rowse...";
            this.btnBrowse.Click += new EventHandler(this.btnBrowse_Click);
            // 
            // btnExport
            // 
            this.btnExport.Location = new Point(282, 320);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new Size(90, 25);
            this.btnExport.TabIndex = 5;
            this.btnExport.Text = "&Export Now";
            this.btnExport.Click += new EventHandler(this.btnExport_Click);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Location = new Point(378, 320);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(90, 25);
            this.btnClose.TabIndex = 6;
            this.btnClose.Text = "Close";
            // 
            // frmExport
            // 
            this.AcceptButton = this.btnExport;
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(480, 357);
            this.Controls.Add(this.lblInstructions);
            this.Controls.Add(this.lvSecureDataRecords);
            this.Controls.Add(this.chkSelectAll);
            this.Controls.Add(this.lblExportFile);
            this.Controls.Add(this.txtExportFile);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.btnExport);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmExport";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Export";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        public frmExport()
        {
            InitializeComponent();
            lvSecureDataRecords.SmallImageList = ImageListManager.SmallImageList;
            List<SecureDataRecord>.Enumerator recordEnumerator = SecureDataRecordsDataInterface.GetSecureDataRecordsDataInterface().getAllSecureDataRecordsEnumerator();
            while (recordEnumerator.MoveNext())
            {
                SecureDataRecord secureDataRecord = recordEnumerator.Current;
                ListViewItem item = new ListViewItem(string.IsNullOrEmpty(secureDataRecord.Name) ? "(No Name)" : secureDataRecord.Name);
                item.SubItems.Add(SecureDataRecordTypeManager.translateSecureDataRecordType(secureDataRecord.Type));
                item.SubItems.Add(secureDataRecord.ModifiedOn.ToShortDateString() + " " + secureDataRecord.ModifiedOn.ToShortTimeString());
                item.ImageIndex = ImageListManager.GetImageIndexByType(secureDataRecord.Type);
                item.Tag = secureDataRecord;
                lvSecureDataRecords.Items.Add(item);
            }
        }

        private void chkSelectAll_CheckedChanged(object sender, EventArgs e)
        {
            foreach (ListViewItem item in lvSecureDataRecords.Items)
            {
                item.Checked = chkSelectAll.Checked;
            }
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "Secure Data Organizer Data Files (*.xml)|*.xml|All Files (*.*)|*.*";
            saveFileDialog.OverwritePrompt = false;
            saveFileDialog.Title = "Export To...";
            if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                txtExportFile.Text = saveFileDialog.FileName;
            }
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            List<SecureDataRecord> secureDataRecordsToExport = new List<SecureDataRecord>();
            foreach (ListViewItem item in lvSecureDataRecords.CheckedItems)
            {
                secureDataRecordsToExport.Add((SecureDataRecord)item.Tag);
            }
            string exportFile = txtExportFile.Text.Trim();
            if (secureDataRecordsToExport.Count == 0)
            {
                refuse("Please check the Secure Data Records to export.");
            }
            else if (exportFile.Length == 0)
            {
                refuse("Please choose the file to export to.");
            }
            else if (File.Exists(exportFile))
            {
                // Export only ever makes a new file, so no data file can be overwritten.
                refuse("The file \"" + exportFile + "\" already exists. Please choose a new file name.");
            }
            else
            {
                try
                {
                    exportSecureDataRecords(exportFile, secureDataRecordsToExport);
                }
                catch (Exception ex)
                {
                    if (!(ex is IOException || ex is UnauthorizedAccessException))
                    {
                        throw;
                    }
                    MessageBox.Show(this, "The Secure Data Records could not be exported to \"" + exportFile + "\":\n\n" + ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                MessageBox.Show(this, secureDataRecordsToExport.Count + " Secure Data Record(s) were exported to \"" + exportFile + "\".", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                DialogResult = DialogResult.OK;
            }
        }

        private void refuse(string message)
        {
            MessageBox.Show(this, message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// The file is headed as a data set of its own, exported from the user's; its records are
        /// written as they are, after their ExportedOn date is stamped in the user's file.
        /// </summary>
        private static void exportSecureDataRecords(string exportFile, List<SecureDataRecord> secureDataRecordsToExport)
        {
            SecureDataRecordsDataInterface secureDataRecordsDataInterface = SecureDataRecordsDataInterface.GetSecureDataRecordsDataInterface();
            SecureDataOrganizerUser activeUser = UserManager.ActiveUser;
            // The hint stays out of a file meant for other people.
            SecureDataRecordsDataInterface.createBlankSecureDataRecordsFile(exportFile, activeUser.ID,
                Base64Manager.base64Encode(activeUser.MasterPasswordHashBytes), Base64Manager.base64Encode(activeUser.MasterPasswordSaltBytes),
                string.Empty, activeUser.DisplayName, GeneralUtilities.GetProductCode(), GeneralUtilities.GetSecureDataOrganizerVersionString(),
                true, GeneralUtilities.generateRandomGuid().ToString("D"), secureDataRecordsDataInterface.DataSetID);

            SecureDataRecordsDataInterface exportSecureDataRecordsDataInterface = SecureDataRecordsDataInterface.getSpecialInstanceSecureDataRecordsDataInterfaceForExport(exportFile);
            foreach (SecureDataRecord secureDataRecord in secureDataRecordsToExport)
            {
                secureDataRecordsDataInterface.updateSecureDataRecordDatePropertyToNow(secureDataRecord, SecureDataRecordsDataInterface.DATE_PROPERTY_TYPES.dpt__EXPORTEDON);
                exportSecureDataRecordsDataInterface.infuseExistingSecureDataRecordWithoutModifyingIt(secureDataRecord, false);
            }
            exportSecureDataRecordsDataInterface.SaveDataSetToXML();
            exportSecureDataRecordsDataInterface.CloseInstance();
            secureDataRecordsDataInterface.SaveDataSetToXML();
        }
    }
}
