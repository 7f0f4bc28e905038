using System;
using System.IO;
using System.Windows.Forms;

namespace SecureDataOrganizerApp
{
    /// <summary>
    /// Creates a user: display name, master password entered twice, hint and default-user flag.
    /// The user gets a records file and an associations file of its own in the application data
    /// folder, and joins the users file.
    /// </summary>
    class frmNewUser : Form
    {
        #region Windows Form Designer generated code
        private Label lblDisplayName;
        private TextBox txtDisplayName;
        private Label lblMasterPassword;
        private UnpeekableTextBox txtMasterPassword;
        private Label lblConfirmMasterPassword;
        private UnpeekableTextBox txtConfirmMasterPassword;
        private Label lblMasterPasswordHint;
        private TextBox txtMasterPasswordHint;
        private CheckBox chkIsDefault;
        private Button btnCreate;
        private Button btnCancel;

        private void InitializeComponent()
        {
            this.lblDisplayName = new Label();
            this.txtDisplayName = new TextBox();
            this.lblMasterPassword = new Label();
            this.txtMasterPassword = new UnpeekableTextBox();
            this.lblConfirmMasterPassword = new Label();
            this.txtConfirmMasterPassword = new UnpeekableTextBox();
            this.lblMasterPasswordHint = new Label();
            this.txtMasterPasswordHint = new TextBox();
            this.chkIsDefault = new CheckBox();
            this.btnCreate = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // labels and fields, one row each
            // 
            addRow(this.lblDisplayName, "&Display Name:", this.txtDisplayName, 0);
            addRow(this.lblMasterPassword, "&Master Password:", this.txtMasterPassword, 1);
            addRow(this.lblConfirmMasterPassword, "C&onfirm Master Password:", this.txtConfirmMasterPassword, 2);
            addRow(this.lblMasterPasswordHint, "Master Password &Hint:", this.txtMasterPasswordHint, 3);
            this.txtMasterPassword.UseSystemPasswordChar = true;
            this.txtConfirmMasterPassword.UseSystemPasswordChar = true;
            // 
            // chkIsDefault
            // 
            this.chkIsDefault.AutoSize = true;
            this.chkIsDefault.Location = new System.Drawing.Point(172, 132);
            this.chkIsDefault.Name = "chkIsDefault";
            this.chkIsDefault.TabIndex = 8;
            this.chkIsDefault.Text = "&Log on as this user automatically at start-up";
            // 
            // btnCreate
            // 
            this.btnCreate.Location = new System.Drawing.Point(252, 166);
            this.btnCreate.Name = "btnCreate";
            this.btnCreate.Size = new System.Drawing.Size(90, 25);
            this.btnCreate.TabIndex = 9;
            this.btnCreate.Text = "Create User";
            this.btnCreate.Click += new System.EventHandler(this.btnCreate_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(350, 166);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(90, 25);
            this.btnCancel.TabIndex = 10;
            this.btnCancel.Text = "Cancel";
            // 
            // frmNewUser
            // 
            this.AcceptButton = this.btnCreate;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(456, 204);
            this.Controls.Add(this.chkIsDefault);
            this.Controls.Add(this.btnCreate);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmNewUser";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "New User";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private void addRow(Label label, string labelText, TextBox textBox, int row)
        {
            label.AutoSize = true;
            label.Location = new System.Drawing.Point(12, 17 + row * 28);
            label.Text = labelText;
            label.TabIndex = row * 2;
            textBox.Location = new System.Drawing.Point(172, 14 + row * 28);
            textBox.Size = new System.Drawing.Size(268, 20);
            textBox.TabIndex = row * 2 + 1;
            this.Controls.Add(label);
            this.Controls.Add(textBox);
        }

        private const string APPLICATION_FOLDER_NAME = "Secure Data Organizer";

        /// <summary>
        /// The user handed to the caller at construction; it joins the users file only once
        /// created.
        /// </summary>
        private readonly SecureDataOrganizerUser m_newUser = new SecureDataOrganizerUser();

        public frmNewUser(out SecureDataOrganizerUser userAdded)
        {
            InitializeComponent();
            userAdded = m_newUser;
        }

        private void btnCreate_Click(object sender, EventArgs e)
        {
            string masterPassword = txtMasterPassword.UnpeekableText;
            if (masterPassword.Length == 0)
            {
                refuse("Please enter a master password for the new user.", txtMasterPassword);
            }
            else if (!masterPassword.Equals(txtConfirmMasterPassword.UnpeekableText))
            {
                refuse("The master password and its confirmation do not match. Please enter them again.", txtMasterPassword);
                txtConfirmMasterPassword.Clear();
            }
            else
            {
                createUser(txtDisplayName.Text.Trim(), masterPassword, txtMasterPasswordHint.Text, chkIsDefault.Checked);
                DialogResult = DialogResult.OK;
            }
        }

        private void refuse(string message, TextBox textBoxToFocus)
        {
            MessageBox.Show(this, message, "New User", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            textBoxToFocus.Focus();
        }

        /// <summary>
        /// Writes the user's data files, each headed with the user's ID and master password hash,
        /// then adds the user under that ID.
        /// </summary>
        private void createUser(string displayName, string masterPassword, string masterPasswordHint, bool isDefault)
        {
            string userID = GeneralUtilities.generateRandomGuid().ToString("D");
            byte[] saltBytes = EncryptionManager.GenerateRandomSaltBytes(EncryptionManager.SALT_SIZE_BYTES);
            byte[] hashBytes = EncryptionManager.HashData(saltBytes, masterPassword);

            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), APPLICATION_FOLDER_NAME);
            string recordsDataFilePath = Path.Combine(folder, "SecureDataRecords_" + userID + ".xml");
            string associationsDataFilePath = Path.Combine(folder, "SecureDataOrganizerAssociations_" + userID + ".xml");

            SecureDataRecordsDataInterface.createBlankSecureDataRecordsFile(recordsDataFilePath, userID,
                Base64Manager.base64Encode(hashBytes), Base64Manager.base64Encode(saltBytes), masterPasswordHint, displayName,
                GeneralUtilities.GetProductCode(), GeneralUtilities.GetSecureDataOrganizerVersionString(), false,
                GeneralUtilities.generateRandomGuid().ToString("D"), null);
            AssociationsDataInterface.CreateBlankSecureDataOrganizerAssociationsFile(associationsDataFilePath, userID,
                GeneralUtilities.GetProductCode(), GeneralUtilities.GetSecureDataOrganizerVersionString());

            m_newUser.DisplayName = displayName;
            m_newUser.RecordsDataFilePath = recordsDataFilePath;
            m_newUser.AssociationsDataFilePath = associationsDataFilePath;
            m_newUser.MasterPasswordSaltBytes = saltBytes;
            m_newUser.MasterPasswordHashBytes = hashBytes;
            m_newUser.MasterPasswordHint = masterPasswordHint;
            if (isDefault)
            {
                UserManager.setAllUsersAsNOTDefaultUsers();
            }
            m_newUser.IsDefault = isDefault;
            UserManager.addNewSecureDataOrganizerUser(m_newUser, userID);
        }
    }
}
