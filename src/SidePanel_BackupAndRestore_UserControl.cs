using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace SecureDataOrganizerApp
{
    /// <summary>
    /// Backs up the active user's records and associations files and the users file into a
    /// folder, and restores such a backup. The users file is read once per run and kept in
    /// memory, so restoring it means giving the user back the entry the backup holds (master
    /// password, hint and display name); the other users' entries stay as they are.
    /// </summary>
    class SidePanel_BackupAndRestore_UserControl : ToolsSidePanel
    {
        #region Windows Form Designer generated code
        private Label lblBackup;
        private Label lblFolder;
        private TextBox txtFolder;
        private Button btnBrowse;
        private Button btnBackup;
        private Label lblRestore;
        private Button btnRestore;
        private Label lblStatus;

        private void InitializeComponent()
        {
            this.lblBackup = new Label();
            this.lblFolder = new Label();
            this.txtFolder = new TextBox();
            this.btnBrowse = new Button();
            this.btnBackup = new Button();
            this.lblRestore = new Label();
            this.btnRestore = new Button();
            this.lblStatus = new Label();
            this.SuspendLayout();
            // 
            // lblBackup
            // 
            this.lblBackup.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblBackup.Location = new Point(8, 8);
            this.lblBackup.Name = "lblBackup";
            this.lblBackup.Size = new Size(244, 76);
            this.lblBackup.Text = "Copy your Secure Data Records, website associations and the list of users into a folder.";
            // 
            // lblFolder
            // 
            this.lblFolder.AutoSize = true;
            this.lblFolder.Location = new Point(8, 88);
            this.lblFolder.Name = "lblFolder";
            this.lblFolder.Text = "&Folder:";
            // 
            // txtFolder
            // 
            this.txtFolder.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtFolder.Location = new Point(8, 106);
            this.txtFolder.Name = "txtFolder";
            this.txtFolder.Size = new Size(160, 20);
            this.txtFolder.TabIndex = 0;
            // 
            // btnBrowse
            // 
            this.btnBrowse.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnBrowse.Location = new Point(174, 104);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new Size(78, 25);
            this.btnBrowse.TabIndex = 1;
            this.btnBrowse.Text = "B&rowse...";
            this.btnBrowse.Click += new EventHandler(this.btnBrowse_Click);
            // 
            // btnBackup
            // 
            this.btnBackup.Location = new Point(8, 138);
            this.btnBackup.Name = "btnBackup";
            this.btnBackup.Size = new Size(180, 25);
            this.btnBackup.TabIndex = 2;
            this.btnBackup.Text = "&Back Up Now";
            this.btnBackup.Click += new EventHandler(this.btnBackup_Click);
            // 
            // lblRestore
            // 
            this.lblRestore.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblRestore.Location = new Point(8, 178);
            this.lblRestore.Name = "lblRestore";
            this.lblRestore.Size = new Size(244, 76);
            this.lblRestore.Text = "Put back the records, associations, master password and hint of the backup in the folder.";
            // 
            // btnRestore
            // 
            this.btnRestore.Location = new Point(8, 258);
            this.btnRestore.Name = "btnRestore";
            this.btnRestore.Size = new Size(180, 25);
            this.btnRestore.TabIndex = 3;
            this.btnRestore.Text = "&Restore From Backup";
            this.btnRestore.Click += new EventHandler(this.btnRestore_Click);
            // 
            // lblStatus
            // 
            this.lblStatus.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblStatus.Location = new Point(8, 298);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new Size(244, 64);
            // 
            // SidePanel_BackupAndRestore_UserControl
            // 
            this.Controls.Add(this.lblBackup);
            this.Controls.Add(this.lblFolder);
            this.Controls.Add(this.txtFolder);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.btnBackup);
            this.Controls.Add(this.lblRestore);
            this.Controls.Add(this.btnRestore);
            this.Controls.Add(this.lblStatus);
            this.Name = "SidePanel_BackupAndRestore_UserControl";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        /// <summary>
        /// makeBackupCopy names each copy after its data file with this ending; the users file is
        /// SecureDataOrganizerUsers.xml.
        /// </summary>
        private const string BACKUP_COPY_EXTENSION = ".bak";
        private const string USERS_BACKUP_COPY_FILE_NAME = "SecureDataOrganizerUsers.xml" + BACKUP_COPY_EXTENSION;

        public SidePanel_BackupAndRestore_UserControl(Dictionary<SecureDataOrganizerParameters.SECURE_DATA_MANAGER_PARAMETERS, object> parameters)
        {
            InitializeComponent();
            txtFolder.Text = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
            folderBrowserDialog.Description = "Choose the folder for the backup.";
            folderBrowserDialog.SelectedPath = txtFolder.Text;
            if (folderBrowserDialog.ShowDialog(this) == DialogResult.OK)
            {
                txtFolder.Text = folderBrowserDialog.SelectedPath;
            }
        }

        /// <summary>
        /// The folder typed or chosen, or null, after a warning, when there is no such folder.
        /// </summary>
        private string getChosenFolder()
        {
            string folder = txtFolder.Text.Trim();
            if (folder.Length == 0 || !Directory.Exists(folder))
            {
                MessageBox.Show(this, "Please choose an existing folder.", "Backup and Restore", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtFolder.Focus();
                return null;
            }
            return folder;
        }

        private void btnBackup_Click(object sender, EventArgs e)
        {
            string folder = getChosenFolder();
            if (folder == null)
            {
                return;
            }
            // Each makeBackupCopy drops the last segment of the path it is given, so the path ends
            // with a separator.
            string backupLocation = folder + Path.DirectorySeparatorChar;
            try
            {
                SecureDataRecordsDataInterface.GetSecureDataRecordsDataInterface().makeBackupCopy(backupLocation);
                AssociationsDataInterface.GetAssociationsDataInterface().makeBackupCopy(backupLocation);
                UserManager.makeBackupCopy(backupLocation);
            }
            catch (Exception ex)
            {
                if (!(ex is IOException || ex is UnauthorizedAccessException))
                {
                    throw;
                }
                MessageBox.Show(this, "Your data could not be backed up to \"" + folder + "\":\n\n" + ex.Message, "Backup and Restore", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            lblStatus.Text = "Your data was backed up to \"" + folder + "\" on " + DateTime.Now.ToString("g") + ".";
        }

        private void btnRestore_Click(object sender, EventArgs e)
        {
            string folder = getChosenFolder();
            if (folder == null)
            {
                return;
            }
            SecureDataOrganizerUser user = UserManager.ActiveUser;
            string recordsBackupFile = Path.Combine(folder, Path.GetFileName(user.RecordsDataFilePath) + BACKUP_COPY_EXTENSION);
            string associationsBackupFile = Path.Combine(folder, Path.GetFileName(user.AssociationsDataFilePath) + BACKUP_COPY_EXTENSION);
            SecureDataOrganizerUser backedUpUser = readBackedUpUser(Path.Combine(folder, USERS_BACKUP_COPY_FILE_NAME), user.ID);
            if (backedUpUser == null || !File.Exists(associationsBackupFile) || !isBackupOfActiveDataSet(recordsBackupFile))
            {
                MessageBox.Show(this, "The folder \"" + folder + "\" holds no backup of your data made with Back Up Now.", "Backup and Restore", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (MessageBox.Show(this, "Your Secure Data Records and website associations will be replaced with the backup's, as they were on " + File.GetLastWriteTime(recordsBackupFile).ToString("g") +
                ", and your master password and hint with those you had then. Changes made since the backup will be lost.\n\nYou will be logged out and logged in again while your data is restored.",
                "Restore From Backup", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) != DialogResult.OK)
            {
                return;
            }

            // This panel is closed by the logout; only local variables and the restore's own
            // state are used from here on.
            BackupRestore backupRestore = new BackupRestore(user, backedUpUser, recordsBackupFile, associationsBackupFile);
            GeneralUtilities.MainForm.externalReplaceDataFilesOfActiveUser(new Action(backupRestore.replaceDataFiles));
            string failure = backupRestore.Failure;
            MessageBox.Show(GeneralUtilities.MainForm, failure == null ? "Your data was restored from the backup in \"" + folder + "\"." : "Your data could not be restored:\n\n" + failure,
                "Restore From Backup", MessageBoxButtons.OK, failure == null ? MessageBoxIcon.Information : MessageBoxIcon.Error);
        }

        /// <summary>
        /// The user's entry in a backed-up users file, or null when the file is missing or has no
        /// entry for the user.
        /// </summary>
        private static SecureDataOrganizerUser readBackedUpUser(string usersBackupFile, string userID)
        {
            if (!File.Exists(usersBackupFile))
            {
                return null;
            }
            DataSet usersDataSet = new DataSet("SecureDataOrganizer_SecureDataOrganizerUsers");
            using (Stream schemaStream = GeneralUtilities.getResourceAsStream("SecureDataOrganizerApp.Schema.SecureDataOrganizerUsersSchema.xsd"))
            {
                usersDataSet.ReadXmlSchema(schemaStream);
            }
            try
            {
                usersDataSet.ReadXml(usersBackupFile);
            }
            catch (System.Xml.XmlException)
            {
                return null;
            }
            foreach (DataRow userRow in usersDataSet.Tables["SecureDataOrganizerUser"].Rows)
            {
                if (userID.Equals(userRow["ID"]))
                {
                    return SecureDataOrganizerUser.buildSecureDataOrganizerUserFromDataRow(userRow);
                }
            }
            return null;
        }

        /// <summary>
        /// True when the file is a records file of the same data set as the open one.
        /// </summary>
        private static bool isBackupOfActiveDataSet(string recordsBackupFile)
        {
            SecureDataRecordsDataInterface backupRecords = SecureDataRecordsDataInterface.getSpecialInstanceSecureDataRecordsDataInterfaceForImport(recordsBackupFile);
            if (backupRecords == null)
            {
                return false;
            }
            bool isSameDataSet = backupRecords.DataSetID == SecureDataRecordsDataInterface.GetSecureDataRecordsDataInterface().DataSetID;
            backupRecords.CloseInstance();
            return isSameDataSet;
        }

        public override string getHelpText()
        {
            return SidePanel_Help_UserControl.HELP_BACKUP_AND_RESTORE;
        }

        /// <summary>
        /// Gives the active user the backup's data files and its users file entry, while the user
        /// is logged out.
        /// </summary>
        private class BackupRestore
        {
            private readonly SecureDataOrganizerUser m_user;
            private readonly SecureDataOrganizerUser m_backedUpUser;
            private readonly string m_recordsBackupFile;
            private readonly string m_associationsBackupFile;
            private string m_failure = null;

            public BackupRestore(SecureDataOrganizerUser user, SecureDataOrganizerUser backedUpUser, string recordsBackupFile, string associationsBackupFile)
            {
                m_user = user;
                m_backedUpUser = backedUpUser;
                m_recordsBackupFile = recordsBackupFile;
                m_associationsBackupFile = associationsBackupFile;
            }

            /// <summary>
            /// Why the files could not be copied, or null when the restore was done.
            /// </summary>
            public string Failure
            {
                get { return m_failure; }
            }

            public void replaceDataFiles()
            {
                try
                {
                    GeneralUtilities.CopyFile(m_recordsBackupFile, m_user.RecordsDataFilePath);
                    GeneralUtilities.CopyFile(m_associationsBackupFile, m_user.AssociationsDataFilePath);
                }
                catch (Exception ex)
                {
                    if (!(ex is IOException || ex is UnauthorizedAccessException))
                    {
                        throw;
                    }
                    m_failure = ex.Message;
                    return;
                }
                m_user.DisplayName = m_backedUpUser.DisplayName;
                m_user.MasterPasswordHashBytes = m_backedUpUser.MasterPasswordHashBytes;
                m_user.MasterPasswordSaltBytes = m_backedUpUser.MasterPasswordSaltBytes;
                m_user.MasterPasswordHint = m_backedUpUser.MasterPasswordHint;
                UserManager.updateSecureDataOrganizerUser(m_user);
            }
        }
    }
}
