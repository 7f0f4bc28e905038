using System.Drawing;
using System.Windows.Forms;

namespace SecureDataOrganizerApp
{
    /// <summary>
    /// The product's name and version, and the registration the registry holds.
    /// </summary>
    class frmAbout : Form
    {
        #region Windows Form Designer generated code
        private Label lblProductName;
        private Label lblVersion;
        private Label lblRegistration;
        private Button btnOK;

        private void InitializeComponent()
        {
            this.lblProductName = new Label();
            this.lblVersion = new Label();
            this.lblRegistration = new Label();
            this.btnOK = new Button();
            this.SuspendLayout();
            // 
            // lblProductName
            // 
            this.lblProductName.AutoSize = true;
            this.lblProductName.Font = new Font("Tahoma", 15.75F, FontStyle.Bold);
            this.lblProductName.ForeColor = Color.FromArgb(0, 70, 213);
            this.lblProductName.Location = new Point(12, 12);
            this.lblProductName.Name = "lblProductName";
            this.lblProductName.Text = "Secure Data Organizer";
            // 
            // lblVersion
            // 
            this.lblVersion.AutoSize = true;
            this.lblVersion.Location = new Point(14, 48);
            this.lblVersion.Name = "lblVersion";
            // 
            // lblRegistration
            // 
            this.lblRegistration.Location = new Point(14, 76);
            this.lblRegistration.Name = "lblRegistration";
            this.lblRegistration.Size = new Size(326, 76);
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(250, 160);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(90, 25);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "OK";
            // 
            // frmAbout
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnOK;
            this.ClientSize = new Size(352, 197);
            this.Controls.Add(this.lblProductName);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.lblRegistration);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAbout";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "About Secure Data Organizer";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        public frmAbout()
        {
            InitializeComponent();
            lblVersion.Text = "Version " + GeneralUtilities.GetSecureDataOrganizerVersionString();

            string registrationCode = RegistryManager.readRegistryKeyString(RegistryManager.KEY__REGISTRATIONCODE, RegistryManager.DEFAULT__REGISTRATIONCODE);
            if (registrationCode.Length == 0)
            {
                lblRegistration.Text = "This copy is not registered.";
            }
            else
            {
                lblRegistration.Text = "Registered to: " + RegistryManager.readRegistryKeyString(RegistryManager.KEY__LICENSEDTOUSER, RegistryManager.DEFAULT__LICENSEDTOUSER) +
                    "\nCompany: " + RegistryManager.readRegistryKeyString(RegistryManager.KEY__LICENSEDTOCOMPANY, RegistryManager.DEFAULT__LICENSEDTOCOMPANY) +
                    "\nRegistration code: " + registrationCode +
                    "\nRegistered on: " + RegistryManager.readRegistryKeyString(RegistryManager.KEY__REGISTRATIONDATE, RegistryManager.DEFAULT__REGISTRATIONDATE);
            }
        }
    }
}
