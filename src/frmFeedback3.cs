using System;
using System.Windows.Forms;

namespace SecureDataOrganizerApp
{
    /// <summary>
    /// Sends a message and an optional e-mail address to the client interface, with the program and
    /// platform versions, and shows the server's answer.
    /// </summary>
    class frmFeedback3 : Form
    {
        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.Label lblEmail;
        private System.Windows.Forms.TextBox txtMessage;
        private System.Windows.Forms.TextBox txtEmail;
        private System.Windows.Forms.Button btnSend;
        private System.Windows.Forms.Button btnCancel;

        private void InitializeComponent()
        {
            lblMessage = new System.Windows.Forms.Label();
            lblEmail = new System.Windows.Forms.Label();
            txtMessage = new System.Windows.Forms.TextBox();
            txtEmail = new System.Windows.Forms.TextBox();
            btnSend = new System.Windows.Forms.Button();
            btnCancel = new System.Windows.Forms.Button();
            SuspendLayout();
            // 
            // lblMessage, txtMessage
            // 
            lblMessage.Location = new System.Drawing.Point(12, 12);
            lblMessage.Size = new System.Drawing.Size(396, 20);
            lblMessage.Text = "Your &message to the developers of Secure Data Organizer:";
            txtMessage.AcceptsReturn = true;
            txtMessage.Location = new System.Drawing.Point(12, 35);
            txtMessage.Multiline = true;
            txtMessage.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            txtMessage.Size = new System.Drawing.Size(396, 150);
            txtMessage.TabIndex = 0;
            // 
            // lblEmail, txtEmail
            // 
            lblEmail.Location = new System.Drawing.Point(12, 197);
            lblEmail.Size = new System.Drawing.Size(130, 20);
            lblEmail.Text = "&E-mail (optional):";
            txtEmail.Location = new System.Drawing.Point(148, 194);
            txtEmail.Size = new System.Drawing.Size(260, 20);
            txtEmail.TabIndex = 1;
            // 
            // btnSend
            // 
            btnSend.Location = new System.Drawing.Point(252, 228);
            btnSend.Size = new System.Drawing.Size(75, 23);
            btnSend.TabIndex = 2;
            btnSend.Text = "&Send";
            btnSend.Click += new System.EventHandler(this.btnSend_Click);
            // 
            // btnCancel
            // 
            btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            btnCancel.Location = new System.Drawing.Point(333, 228);
            btnCancel.Size = new System.Drawing.Size(75, 23);
            btnCancel.TabIndex = 3;
            btnCancel.Text = "Cancel";
            // 
            // frmFeedback3
            // 
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(420, 263);
            Controls.AddRange(new System.Windows.Forms.Control[] { lblMessage, txtMessage, lblEmail, txtEmail, btnSend, btnCancel });
            Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Send Feedback";
            ResumeLayout(false);
            PerformLayout();

        }   // end of InitializeComponent()


        public frmFeedback3()
        {
            InitializeComponent();

        }   // end of frmFeedback3 constructor


        private void btnSend_Click(object sender, EventArgs e)
        {
            if (txtMessage.Text.Trim().Length == 0)
            {
                MessageBox.Show(this, "Please type a message.", "Send Feedback", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtMessage.Focus();
                return;
            }

            Cursor = Cursors.WaitCursor;
            string details;
            bool isSent = GeneralUtilities.SendFeedback(txtMessage.Text, txtEmail.Text.Trim(), out details);
            Cursor = Cursors.Default;

            // On failure the form stays open so the message is not lost.
            if (isSent)
            {
                MessageBox.Show(this, "Your feedback was sent.\n\n" + details, "Send Feedback", MessageBoxButtons.OK, MessageBoxIcon.Information);
                DialogResult = DialogResult.OK;
            }
            else
            {
                MessageBox.Show(this, "Your feedback could not be sent.\n\n" + details, "Send Feedback", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

        }   // end of btnSend_Click(...)
    }
}
