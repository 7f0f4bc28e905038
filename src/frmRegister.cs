using System;
using System.Windows.Forms;

namespace SecureDataOrganizerApp
{
    /// <summary>
    /// Registration before the main window: posts name, company and e-mail to the client interface
    /// and shows the server's answer. Only a registration the server confirms is stored.
    /// </summary>
    class frmRegister : Form
    {
        private System.Windows.Forms.Label lblIntro;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.Label lblCompany;
        private System.Windows.Forms.Label lblEmail;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.TextBox txtCompany;
        private System.Windows.Forms.TextBox txtEmail;
        private System.Windows.Forms.Button btnRegister;
        private System.Windows.Forms.Button btnCancel;

        private void InitializeComponent()
        {
            lblIntro = new System.Windows.Forms.Label();
            lblName = new System.Windows.Forms.Label();
            lblCompany = new System.Windows.Forms.Label();
            lblEmail = new System.Windows.Forms.Label();
            txtName = new System.Windows.Forms.TextBox();
            txtCompany = new System.Windows.Forms.TextBox();
            txtEmail = new System.Windows.Forms.TextBox();
            btnRegister = new System.Windows.Forms.Button();
            btnCancel = new System.Windows.Forms.Button();
            SuspendLayout();
            // 
            // lblIntro
            // 
            lblIntro.Location = new System.Drawing.Point(12, 12);
            lblIntro.Size = new System.Drawing.Size(356, 32);
            lblIntro.Text = "Registration is free and is required for Secure Data Organizer to run. Please enter your details.";
            // 
            // lblName, txtName
            // 
            lblName.Location = new System.Drawing.Point(12, 55);
            lblName.Size = new System.Drawing.Size(80, 20);
            lblName.Text = "&Name:";
            txtName.Location = new System.Drawing.Point(98, 52);
            txtName.Size = new System.Drawing.Size(270, 20);
            txtName.TabIndex = 0;
            // 
            // lblCompany, txtCompany
            // 
            lblCompany.Location = new System.Drawing.Point(12, 83);
            lblCompany.Size = new System.Drawing.Size(80, 20);
            lblCompany.Text = "&Company:";
            txtCompany.Location = new System.Drawing.Point(98, 80);
            txtCompany.Size = new System.Drawing.Size(270, 20);
            txtCompany.TabIndex = 1;
            // 
            // lblEmail, txtEmail
            // 
            lblEmail.Location = new System.Drawing.Point(12, 111);
            lblEmail.Size = new System.Drawing.Size(80, 20);
            lblEmail.Text = "&E-mail:";
            txtEmail.Location = new System.Drawing.Point(98, 108);
            txtEmail.Size = new System.Drawing.Size(270, 20);
            txtEmail.TabIndex = 2;
            // 
            // btnRegister
            // 
            btnRegister.Location = new System.Drawing.Point(212, 144);
            btnRegister.Size = new System.Drawing.Size(75, 23);
            btnRegister.TabIndex = 3;
            btnRegister.Text = "&Register";
            btnRegister.Click += new System.EventHandler(this.btnRegister_Click);
            // 
            // btnCancel
            // 
            btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            btnCancel.Location = new System.Drawing.Point(293, 144);
            btnCancel.Size = new System.Drawing.Size(75, 23);
            btnCancel.TabIndex = 4;
            btnCancel.Text = "Cancel";
            // 
            // frmRegister
            // 
            AcceptButton = btnRegister;
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(380, 179);
            Controls.AddRange(new System.Windows.Forms.Control[] { lblIntro, lblName, txtName, lblCompany, txtCompany, lblEmail, txtEmail, btnRegister, btnCancel });
            Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "Secure Data Organizer Registration";
            ResumeLayout(false);
            PerformLayout();

        }   // end of InitializeComponent()


        public frmRegister()
        {
            InitializeComponent();

        }   // end of frmRegister constructor


        private void btnRegister_Click(object sender, EventArgs e)
        {
            if (txtName.Text.Trim().Length == 0)
            {
                MessageBox.Show(this, "Please enter your name.", "Registration", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtName.Focus();
                return;
            }

            Cursor = Cursors.WaitCursor;
            string details;
            bool isConfirmed = GeneralUtilities.RegisterProduct(txtName.Text.Trim(), txtCompany.Text.Trim(), txtEmail.Text.Trim(), out details);
            Cursor = Cursors.Default;

            // Either answer ends the form; Program.Main then asks the server (IsProductRegistered).
            if (isConfirmed)
            {
                MessageBox.Show(this, "Thank you, the registration was confirmed.\n\nRegistration code: " + details, "Registration", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show(this, "The registration was not confirmed.\n\n" + details, "Registration", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            DialogResult = isConfirmed ? DialogResult.OK : DialogResult.Cancel;

        }   // end of btnRegister_Click(...)
    }
}
