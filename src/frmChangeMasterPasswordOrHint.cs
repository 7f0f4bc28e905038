using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SecureDataOrganizerApp
{
    /// <summary>
    /// Changes the active user's master password, or only its hint. A new master password needs
    /// the current one and is entered twice; every record is then encrypted again under it, and
    /// the records file's header, the users file and the saved password follow.
    /// </summary>
    class frmChangeMasterPasswordOrHint : Form
    {
        #region Windows Form Designer generated code
        private Label lblCurrentMasterPassword;
        private UnpeekableTextBox txtCurrentMasterPassword;
        private Label lblNewMasterPassword;
        private UnpeekableTextBox txtNewMasterPassword;
        private Label lblConfirmNewMasterPassword;
        private UnpeekableTextBox txtConfirmNewMasterPassword;
        private Label lblMasterPasswordHint;
        private TextBox txtMasterPasswordHint;
        private Button btnOK;
        private Button btnCancel;

        private void InitializeComponent(bool isHintOnly)
        {
            this.lblCurrentMasterPassword = new Label();
            this.txtCurrentMasterPassword = new UnpeekableTextBox();
            this.lblNewMasterPassword = new Label();
            this.txtNewMasterPassword = new UnpeekableTextBox();
            this.lblConfirmNewMasterPassword = new Label();
            this.txtConfirmNewMasterPassword = new UnpeekableTextBox();
            this.lblMasterPasswordHint = new Label();
            this.txtMasterPasswordHint = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // labels and fields, one row each
            // 
            int rowCount;
            if (isHintOnly)
            {
                addRow(this.lblMasterPasswordHint, "Master Password &Hint:", this.txtMasterPasswordHint, "txtMasterPasswordHint", 0);
                rowCount = 1;
            }
            else
            {
                addRow(this.lblCurrentMasterPassword, "&Current Master Password:", this.txtCurrentMasterPassword, "txtCurrentMasterPassword", 0);
                addRow(this.lblNewMasterPassword, "&New Master Password:", this.txtNewMasterPassword, "txtNewMasterPassword", 1);
                addRow(this.lblConfirmNewMasterPassword, "C&onfirm New Master Password:", this.txtConfirmNewMasterPassword, "txtConfirmNewMasterPassword", 2);
                this.txtCurrentMasterPassword.UseSystemPasswordChar = true;
                this.txtNewMasterPassword.UseSystemPasswordChar = true;
                this.txtConfirmNewMasterPassword.UseSystemPasswordChar = true;
                rowCount = 3;
            }
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(252, 20 + rowCount * 28);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(90, 25);
            this.btnOK.TabIndex = 6;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(350, 20 + rowCount * 28);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(90, 25);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Cancel";
            // 
            // frmChangeMasterPasswordOrHint
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(456, 58 + rowCount * 28);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmChangeMasterPasswordOrHint";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = isHintOnly ? "Change Master Password Hint" : "Change Master Password";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private void addRow(Label label, string labelText, TextBox textBox, string textBoxName, int row)
        {
            label.AutoSize = true;
            label.Location = new System.Drawing.Point(12, 17 + row * 28);
            label.Text = labelText;
            label.TabIndex = row * 2;
            textBox.Location = new System.Drawing.Point(192, 14 + row * 28);
            textBox.Name = textBoxName;
            textBox.Size = new System.Drawing.Size(248, 20);
            textBox.TabIndex = row * 2 + 1;
            this.Controls.Add(label);
            this.Controls.Add(textBox);
        }

        private readonly bool m_isHintOnly;

        public frmChangeMasterPasswordOrHint(bool isHintOnly)
        {
            InitializeComponent(isHintOnly);
            m_isHintOnly = isHintOnly;
            txtMasterPasswordHint.Text = UserManager.ActiveUserMasterPasswordHint;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (m_isHintOnly)
            {
                UserManager.ActiveUserMasterPasswordHint = txtMasterPasswordHint.Text;
                DialogResult = DialogResult.OK;
                return;
            }

            string currentMasterPassword = txtCurrentMasterPassword.UnpeekableText;
            string newMasterPassword = txtNewMasterPassword.UnpeekableText;
            byte[] currentMasterPasswordHashBytes = EncryptionManager.HashData(UserManager.ActiveUserMasterPasswordSaltBytes, currentMasterPassword);
            if (!EncryptionManager.ArrayCompare(currentMasterPasswordHashBytes, UserManager.ActiveUserMasterPasswordHashBytes))
            {
                SoundManager.PlaySound(SoundManager.SDM_SOUNDS.ls__INCORRECTPASSWORD);
                refuse("The current master password you entered is not correct. Please try again.", txtCurrentMasterPassword);
                txtCurrentMasterPassword.Clear();
            }
            else if (newMasterPassword.Length == 0)
            {
                refuse("Please enter the new master password.", txtNewMasterPassword);
            }
            else if (!newMasterPassword.Equals(txtConfirmNewMasterPassword.UnpeekableText))
            {
                refuse("The new master password and its confirmation do not match. Please enter them again.", txtNewMasterPassword);
                txtConfirmNewMasterPassword.Clear();
            }
            else if (changeMasterPassword(currentMasterPassword, newMasterPassword))
            {
                DialogResult = DialogResult.OK;
            }
        }

        private void refuse(string message, TextBox textBoxToFocus)
        {
            MessageBox.Show(this, message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            textBoxToFocus.Focus();
        }

        /// <summary>
        /// Every record is decrypted under the current master password and encrypted under the new
        /// one before any is changed, so a record that cannot be decrypted leaves all as it was.
        /// The records file is then written once, with the new hash in its header.
        /// </summary>
        private bool changeMasterPassword(string currentMasterPassword, string newMasterPassword)
        {
            SecureDataRecordsDataInterface secureDataRecordsDataInterface = SecureDataRecordsDataInterface.GetSecureDataRecordsDataInterface();
            byte[] currentMasterPasswordBytes = StringBytesConversionManager.convertStringToByteArray(currentMasterPassword);
            byte[] newMasterPasswordBytes = StringBytesConversionManager.convertStringToByteArray(newMasterPassword);
            Dictionary<SecureDataRecord, EncryptionCompleteEventArgs> reencryptedRecords = new Dictionary<SecureDataRecord, EncryptionCompleteEventArgs>();
            try
            {
                List<SecureDataRecord>.Enumerator recordEnumerator = secureDataRecordsDataInterface.getAllSecureDataRecordsEnumerator();
                while (recordEnumerator.MoveNext())
                {
                    SecureDataRecord secureDataRecord = recordEnumerator.Current;
                    if (MasterPasswordManagementUtilities.doDecryptSecureDataRecord(secureDataRecord, currentMasterPasswordBytes, false).Exception != null)
                    {
                        MessageBox.Show(this, "The secret data of the Secure Data Record \"" + secureDataRecord.Name + "\" could not be decrypted, so your master password was not changed.",
                            Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                    reencryptedRecords.Add(secureDataRecord, MasterPasswordManagementUtilities.doEncryptDecryptedDataItems(secureDataRecord.DecryptedDataItemsBytes, newMasterPasswordBytes, false));
                    secureDataRecord.clearDecryptedData();
                }
            }
            finally
            {
                EncryptionManager.ClearByteArray(currentMasterPasswordBytes);
                EncryptionManager.ClearByteArray(newMasterPasswordBytes);
            }

            foreach (KeyValuePair<SecureDataRecord, EncryptionCompleteEventArgs> reencryptedRecord in reencryptedRecords)
            {
                reencryptedRecord.Key.EncryptedDataItems = reencryptedRecord.Value.EncryptedDataItems;
                reencryptedRecord.Key.RandomSaltBytesUsedForKeyDerivation = reencryptedRecord.Value.RandomSaltBytesUsedForKeyDerivation;
                secureDataRecordsDataInterface.updateSecureDataRecord(reencryptedRecord.Key, false, true);
            }

            SecureDataOrganizerUser activeUser = UserManager.ActiveUser;
            activeUser.MasterPasswordSaltBytes = EncryptionManager.GenerateRandomSaltBytes(EncryptionManager.SALT_SIZE_BYTES);
            activeUser.MasterPasswordHashBytes = EncryptionManager.HashData(activeUser.MasterPasswordSaltBytes, newMasterPassword);
            secureDataRecordsDataInterface.updateSecureDataRecordsUserHeaderData(activeUser, true, false, null);
            UserManager.updateSecureDataOrganizerUser(activeUser);
            secureDataRecordsDataInterface.ForceOnDataModelChangedEventForUpdateRecordBatchOperation();

            SavedPasswordManager.ForgetPassword(SavedPasswordManager.FORGET_PASSWORD_REASONS.fpr__CHANGED_MASTER_PASSWORD);
            return true;
        }
    }
}
