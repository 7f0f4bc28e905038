using System;
using System.Drawing;
using System.Windows.Forms;

namespace SecureDataOrganizerApp
{
    /// <summary>
    /// Shows what happens to secret data: a text is encrypted with a key derived from a password,
    /// as record items are, and decrypted again, with the bytes of each step.
    /// </summary>
    class frmEncryptionDemonstration : Form
    {
        #region Windows Form Designer generated code
        private TextBox txtText;
        private TextBox txtPassword;
        private Button btnEncryptAndDecrypt;
        private TextBox txtTextBytes;
        private TextBox txtSaltBytes;
        private TextBox txtKeyBytes;
        private TextBox txtIVBytes;
        private TextBox txtEncryptedBytes;
        private TextBox txtDecryptedText;
        private Button btnClose;

        private void InitializeComponent()
        {
            this.txtText = new TextBox();
            this.txtPassword = new TextBox();
            this.btnEncryptAndDecrypt = new Button();
            this.txtTextBytes = new TextBox();
            this.txtSaltBytes = new TextBox();
            this.txtKeyBytes = new TextBox();
            this.txtIVBytes = new TextBox();
            this.txtEncryptedBytes = new TextBox();
            this.txtDecryptedText = new TextBox();
            this.btnClose = new Button();
            this.SuspendLayout();
            // 
            // labels and fields, one row each; the results are read-only
            // 
            addRow("&Text to encrypt:", this.txtText, "txtText", 0);
            addRow("&Password:", this.txtPassword, "txtPassword", 1);
            addRow("Text as bytes:", this.txtTextBytes, "txtTextBytes", 3);
            addRow("Salt:", this.txtSaltBytes, "txtSaltBytes", 4);
            addRow("Key from the password:", this.txtKeyBytes, "txtKeyBytes", 5);
            addRow("Initialization vector:", this.txtIVBytes, "txtIVBytes", 6);
            addRow("Encrypted bytes:", this.txtEncryptedBytes, "txtEncryptedBytes", 7);
            addRow("Decrypted text:", this.txtDecryptedText, "txtDecryptedText", 8);
            // 
            // btnEncryptAndDecrypt
            // 
            this.btnEncryptAndDecrypt.Location = new Point(160, 68);
            this.btnEncryptAndDecrypt.Name = "btnEncryptAndDecrypt";
            this.btnEncryptAndDecrypt.Size = new Size(150, 25);
            this.btnEncryptAndDecrypt.TabIndex = 4;
            this.btnEncryptAndDecrypt.Text = "&Encrypt and Decrypt";
            this.btnEncryptAndDecrypt.Click += new EventHandler(this.btnEncryptAndDecrypt_Click);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Location = new Point(470, 262);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(90, 25);
            this.btnClose.TabIndex = 20;
            this.btnClose.Text = "Close";
            // 
            // frmEncryptionDemonstration
            // 
            this.AcceptButton = this.btnEncryptAndDecrypt;
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(572, 299);
            this.Controls.Add(this.btnEncryptAndDecrypt);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmEncryptionDemonstration";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Encryption Demonstration";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private void addRow(string labelText, TextBox textBox, string textBoxName, int row)
        {
            Label label = new Label();
            label.AutoSize = true;
            label.Location = new Point(12, 17 + row * 28);
            label.Text = labelText;
            label.TabIndex = row * 2;
            textBox.Location = new Point(160, 14 + row * 28);
            textBox.Name = textBoxName;
            textBox.ReadOnly = (row > 1);
            textBox.Size = new Size(400, 20);
            textBox.TabIndex = row * 2 + 1;
            this.Controls.Add(label);
            this.Controls.Add(textBox);
        }

        public frmEncryptionDemonstration()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The key is derived with a new random salt each time, so the same text and password give
        /// other encrypted bytes every time.
        /// </summary>
        private void btnEncryptAndDecrypt_Click(object sender, EventArgs e)
        {
            byte[] textBytes = StringBytesConversionManager.convertStringToByteArray(txtText.Text);
            byte[] passwordBytes = StringBytesConversionManager.convertStringToByteArray(txtPassword.Text);
            byte[] saltBytes;
            byte[] keyBytes = EncryptionManager.DerivePasswordBytesWithRandomSalt(passwordBytes, EncryptionManager.RIJNDAEL_KEYSIZE_BYTES, EncryptionManager.SALT_SIZE_BYTES, out saltBytes);
            byte[] ivBytes;
            byte[] encryptedBytes = EncryptionManager.EncryptData(textBytes, keyBytes, out ivBytes);

            txtTextBytes.Text = BitConverter.ToString(textBytes);
            txtSaltBytes.Text = BitConverter.ToString(saltBytes);
            txtKeyBytes.Text = BitConverter.ToString(keyBytes);
            txtIVBytes.Text = BitConverter.ToString(ivBytes);
            txtEncryptedBytes.Text = BitConverter.ToString(encryptedBytes);
            txtDecryptedText.Text = StringBytesConversionManager.convertByteArrayToString(EncryptionManager.DecryptData(encryptedBytes, keyBytes, ivBytes));
            EncryptionManager.ClearByteArray(passwordBytes);
            EncryptionManager.ClearByteArray(keyBytes);
        }
    }
}
