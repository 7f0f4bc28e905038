using System;
using System.Windows.Forms;

namespace SecureDataOrganizerApp
{
    /// <summary>
    /// Changes the display name of a user in the users file.
    /// </summary>
    class frmChangeDisplayName : Form
    {
        #region Windows Form Designer generated code
        private Label lblDisplayName;
        private TextBox txtDisplayName;
        private Button btnOK;
        private Button btnCancel;

        private void InitializeComponent()
        {
            this.lblDisplayName = new Label();
            this.txtDisplayName = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // lblDisplayName
            // 
            this.lblDisplayName.AutoSize = true;
            this.lblDisplayName.Location = new System.Drawing.Point(12, 17);
            this.lblDisplayName.Name = "lblDisplayName";
            this.lblDisplayName.TabIndex = 0;
            this.lblDisplayName.Text = "&Display Name:";
            // 
            // txtDisplayName
            // 
            this.txtDisplayName.Location = new System.Drawing.Point(100, 14);
            this.txtDisplayName.Name = "txtDisplayName";
            this.txtDisplayName.Size = new System.Drawing.Size(244, 20);
            this.txtDisplayName.TabIndex = 1;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(158, 48);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(90, 25);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(254, 48);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(90, 25);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            // 
            // frmChangeDisplayName
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(360, 86);
            this.Controls.Add(this.lblDisplayName);
            this.Controls.Add(this.txtDisplayName);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmChangeDisplayName";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Change Display Name";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private readonly SecureDataOrganizerUser m_user;

        public frmChangeDisplayName(SecureDataOrganizerUser user)
        {
            InitializeComponent();
            m_user = user;
            txtDisplayName.Text = user.DisplayName;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            m_user.DisplayName = txtDisplayName.Text.Trim();
            UserManager.updateSecureDataOrganizerUser(m_user);
            DialogResult = DialogResult.OK;
        }
    }
}
