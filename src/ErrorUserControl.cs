using System;
using System.Drawing;
using System.Windows.Forms;

namespace SecureDataOrganizerApp
{
    /// <summary>
    /// The error screen: fills the main window after an error the program cannot go on from.
    /// Shows the error's text and offers to exit or to restart.
    /// </summary>
    class ErrorUserControl : UserControl
    {
        #region Windows Form Designer generated code
        private Label lblTitle;
        private Label lblExplanation;
        private TextBox txtErrorDetails;
        private Button btnRestart;
        private Button btnExit;

        private void InitializeComponent()
        {
            this.lblTitle = new Label();
            this.lblExplanation = new Label();
            this.txtErrorDetails = new TextBox();
            this.btnRestart = new Button();
            this.btnExit = new Button();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new Font("Tahoma", 12F, FontStyle.Bold);
            this.lblTitle.Location = new Point(20, 20);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Text = "Secure Data Organizer Has Encountered an Error";
            // 
            // lblExplanation
            // 
            this.lblExplanation.Location = new Point(22, 52);
            this.lblExplanation.Name = "lblExplanation";
            this.lblExplanation.Size = new Size(560, 58);
            this.lblExplanation.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblExplanation.Text = "Secure Data Organizer cannot continue. Your data files were closed when the error occurred. Restart Secure Data Organizer to continue working, or exit. The details below describe the error.";
            // 
            // txtErrorDetails
            // 
            this.txtErrorDetails.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.txtErrorDetails.Location = new Point(24, 114);
            this.txtErrorDetails.Multiline = true;
            this.txtErrorDetails.Name = "txtErrorDetails";
            this.txtErrorDetails.ReadOnly = true;
            this.txtErrorDetails.ScrollBars = ScrollBars.Both;
            this.txtErrorDetails.Size = new Size(560, 246);
            this.txtErrorDetails.TabIndex = 2;
            this.txtErrorDetails.WordWrap = false;
            // 
            // btnRestart
            // 
            this.btnRestart.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnRestart.Location = new Point(334, 372);
            this.btnRestart.Name = "btnRestart";
            this.btnRestart.Size = new Size(150, 25);
            this.btnRestart.TabIndex = 0;
            this.btnRestart.Text = "&Restart";
            this.btnRestart.Click += new EventHandler(this.btnRestart_Click);
            // 
            // btnExit
            // 
            this.btnExit.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnExit.Location = new Point(494, 372);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new Size(90, 25);
            this.btnExit.TabIndex = 1;
            this.btnExit.Text = "E&xit";
            this.btnExit.Click += new EventHandler(this.btnExit_Click);
            // 
            // ErrorUserControl
            // 
            this.BackColor = Color.White;
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lblExplanation);
            this.Controls.Add(this.txtErrorDetails);
            this.Controls.Add(this.btnRestart);
            this.Controls.Add(this.btnExit);
            this.Name = "ErrorUserControl";
            this.Size = new Size(608, 412);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        public ErrorUserControl(SecureDataOrganizerError error)
        {
            InitializeComponent();
            txtErrorDetails.Text = error.ToString().Replace("\n", Environment.NewLine);
            Application.Idle += enableErrorScreen;
        }

        /// <summary>
        /// The main window shows this screen modally. Under Mono a window shown modally after
        /// being shown modeless is itself disabled too, so it is enabled again once modal.
        /// </summary>
        private void enableErrorScreen(object sender, EventArgs e)
        {
            Form mainForm = FindForm();
            if ((mainForm != null) && mainForm.Modal)
            {
                Application.Idle -= enableErrorScreen;
                mainForm.Enabled = true;
            }
        }

        private void btnRestart_Click(object sender, EventArgs e)
        {
            // The data files are already closed, so this copy ends at once and starts again.
            GeneralUtilities.RestartFlag = true;
            Program.DoImmediateShutdown();
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            GeneralUtilities.MainForm.doExit(false, true);
        }
    }
}
