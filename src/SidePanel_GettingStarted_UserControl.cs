using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace SecureDataOrganizerApp
{
    /// <summary>
    /// The first steps for a new user: add a record, then make a backup. The main window opens it
    /// by itself after logon while the user has no records.
    /// </summary>
    class SidePanel_GettingStarted_UserControl : ToolsSidePanel
    {
        #region Windows Form Designer generated code
        private Label lblWelcome;
        private LinkLabel llAddNewRecord;
        private Label lblAddNewRecord;
        private LinkLabel llBackup;
        private Label lblBackup;

        private void InitializeComponent()
        {
            this.lblWelcome = new Label();
            this.llAddNewRecord = new LinkLabel();
            this.lblAddNewRecord = new Label();
            this.llBackup = new LinkLabel();
            this.lblBackup = new Label();
            this.SuspendLayout();
            // 
            // lblWelcome
            // 
            this.lblWelcome.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblWelcome.Location = new Point(8, 8);
            this.lblWelcome.Name = "lblWelcome";
            this.lblWelcome.Size = new Size(244, 112);
            this.lblWelcome.Text = "Secure Data Organizer keeps your passwords and other secrets in Secure Data Records, encrypted under your master password.";
            // 
            // llAddNewRecord
            // 
            this.llAddNewRecord.AutoSize = true;
            this.llAddNewRecord.Location = new Point(8, 124);
            this.llAddNewRecord.Name = "llAddNewRecord";
            this.llAddNewRecord.TabIndex = 0;
            this.llAddNewRecord.Text = "1. Add a new record";
            this.llAddNewRecord.LinkClicked += new LinkLabelLinkClickedEventHandler(this.llAddNewRecord_LinkClicked);
            // 
            // lblAddNewRecord
            // 
            this.lblAddNewRecord.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblAddNewRecord.Location = new Point(20, 146);
            this.lblAddNewRecord.Name = "lblAddNewRecord";
            this.lblAddNewRecord.Size = new Size(232, 64);
            this.lblAddNewRecord.Text = "Give it a name, choose its type and type in its secret data.";
            // 
            // llBackup
            // 
            this.llBackup.AutoSize = true;
            this.llBackup.Location = new Point(8, 214);
            this.llBackup.Name = "llBackup";
            this.llBackup.TabIndex = 1;
            this.llBackup.Text = "2. Back up your data";
            this.llBackup.LinkClicked += new LinkLabelLinkClickedEventHandler(this.llBackup_LinkClicked);
            // 
            // lblBackup
            // 
            this.lblBackup.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblBackup.Location = new Point(20, 236);
            this.lblBackup.Name = "lblBackup";
            this.lblBackup.Size = new Size(232, 64);
            this.lblBackup.Text = "Keep a copy of your data in a safe place, such as a removable drive.";
            // 
            // SidePanel_GettingStarted_UserControl
            // 
            this.Controls.Add(this.lblWelcome);
            this.Controls.Add(this.llAddNewRecord);
            this.Controls.Add(this.lblAddNewRecord);
            this.Controls.Add(this.llBackup);
            this.Controls.Add(this.lblBackup);
            this.Name = "SidePanel_GettingStarted_UserControl";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        public SidePanel_GettingStarted_UserControl(Dictionary<SecureDataOrganizerParameters.SECURE_DATA_MANAGER_PARAMETERS, object> parameters)
        {
            InitializeComponent();
        }

        private void llAddNewRecord_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            GeneralUtilities.MainForm.doNewFromGettingStarted();
        }

        private void llBackup_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            GeneralUtilities.MainForm.externalOpenBackupSidePanel();
        }

        public override string getHelpText()
        {
            return SidePanel_Help_UserControl.HELP_GETTING_STARTED;
        }
    }
}
