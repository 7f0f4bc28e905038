using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace SecureDataOrganizerApp
{
    /// <summary>
    /// The logon screen: fills the main window while no user is logged in. Lists the users, checks
    /// the chosen user's master password against the stored hash and logs the user in; offers
    /// Manage Users and Exit.
    /// </summary>
    class LogonUserControl : UserControl
    {
        #region Windows Form Designer generated code
        private Label lblTitle;
        private Label lblInstructions;
        private ListBox lstUsers;
        private Label lblNoUsers;
        private Label lblMasterPassword;
        private UnpeekableTextBox txtMasterPassword;
        private Button btnLogon;
        private LinkLabel llManageUsers;
        private Button btnExit;

        private void InitializeComponent()
        {
            this.lblTitle = new Label();
            this.lblInstructions = new Label();
            this.lstUsers = new ListBox();
            this.lblNoUsers = new Label();
            this.lblMasterPassword = new Label();
            this.txtMasterPassword = new UnpeekableTextBox();
            this.btnLogon = new Button();
            this.llManageUsers = new LinkLabel();
            this.btnExit = new Button();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new Font("Tahoma", 15.75F, FontStyle.Bold);
            this.lblTitle.ForeColor = Color.FromArgb(0, 70, 213);
            this.lblTitle.Location = new Point(40, 36);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Text = "Secure Data Organizer";
            // 
            // lblInstructions
            // 
            this.lblInstructions.AutoSize = true;
            this.lblInstructions.Location = new Point(42, 80);
            this.lblInstructions.Name = "lblInstructions";
            this.lblInstructions.Text = "Choose your name, then enter your master password to log on.";
            // 
            // lstUsers
            // 
            this.lstUsers.Location = new Point(44, 108);
            this.lstUsers.Name = "lstUsers";
            this.lstUsers.Size = new Size(300, 134);
            this.lstUsers.TabIndex = 0;
            this.lstUsers.DoubleClick += new EventHandler(this.lstUsers_DoubleClick);
            // 
            // lblNoUsers
            // 
            this.lblNoUsers.Location = new Point(52, 140);
            this.lblNoUsers.Name = "lblNoUsers";
            this.lblNoUsers.Size = new Size(284, 60);
            this.lblNoUsers.Text = "No users exist yet. Click \"Manage Users\" to create the first one.";
            // 
            // lblMasterPassword
            // 
            this.lblMasterPassword.AutoSize = true;
            this.lblMasterPassword.Location = new Point(42, 256);
            this.lblMasterPassword.Name = "lblMasterPassword";
            this.lblMasterPassword.Text = "&Master Password:";
            // 
            // txtMasterPassword
            // 
            this.txtMasterPassword.Location = new Point(44, 274);
            this.txtMasterPassword.Name = "txtMasterPassword";
            this.txtMasterPassword.Size = new Size(300, 20);
            this.txtMasterPassword.TabIndex = 1;
            this.txtMasterPassword.UseSystemPasswordChar = true;
            this.txtMasterPassword.KeyDown += new KeyEventHandler(this.txtMasterPassword_KeyDown);
            // 
            // btnLogon
            // 
            this.btnLogon.Location = new Point(254, 306);
            this.btnLogon.Name = "btnLogon";
            this.btnLogon.Size = new Size(90, 25);
            this.btnLogon.TabIndex = 2;
            this.btnLogon.Text = "&Log On";
            this.btnLogon.Click += new EventHandler(this.btnLogon_Click);
            // 
            // llManageUsers
            // 
            this.llManageUsers.AutoSize = true;
            this.llManageUsers.Location = new Point(42, 352);
            this.llManageUsers.Name = "llManageUsers";
            this.llManageUsers.TabIndex = 3;
            this.llManageUsers.Text = "Manage Users...";
            this.llManageUsers.LinkClicked += new LinkLabelLinkClickedEventHandler(this.llManageUsers_LinkClicked);
            // 
            // btnExit
            // 
            this.btnExit.Location = new Point(254, 348);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new Size(90, 25);
            this.btnExit.TabIndex = 4;
            this.btnExit.Text = "E&xit";
            this.btnExit.Click += new EventHandler(this.btnExit_Click);
            // 
            // LogonUserControl
            // 
            this.BackColor = Color.White;
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lblInstructions);
            this.Controls.Add(this.lblNoUsers);
            this.Controls.Add(this.lstUsers);
            this.Controls.Add(this.lblMasterPassword);
            this.Controls.Add(this.txtMasterPassword);
            this.Controls.Add(this.btnLogon);
            this.Controls.Add(this.llManageUsers);
            this.Controls.Add(this.btnExit);
            this.Name = "LogonUserControl";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private readonly frmMain m_mainForm;
        /// <summary>
        /// The users in the order the list shows them.
        /// </summary>
        private readonly List<SecureDataOrganizerUser> m_listedUsers = new List<SecureDataOrganizerUser>();

        public LogonUserControl(frmMain mainForm)
        {
            InitializeComponent();
            m_mainForm = mainForm;
            refreshUserList();
        }

        /// <summary>
        /// Runs once the logon screen is showing: counts the logon screen's first two showings
        /// (the update check waits for them) and puts the focus where the user starts.
        /// </summary>
        public void DoPostShownActions()
        {
            if (FirstRunManager.IsFirstRunForActiveUser(FirstRunManager.FIRST_RUN_TYPES.frt__LOGONSCREEN))
            {
                FirstRunManager.ClearFirstRunForActiveUser(FirstRunManager.FIRST_RUN_TYPES.frt__LOGONSCREEN);
            }
            else if (FirstRunManager.IsFirstRunForActiveUser(FirstRunManager.FIRST_RUN_TYPES.frt__LOGONSCREENSECONDTIME))
            {
                FirstRunManager.ClearFirstRunForActiveUser(FirstRunManager.FIRST_RUN_TYPES.frt__LOGONSCREENSECONDTIME);
            }
            focusStartingControl();
        }

        /// <summary>
        /// The window's close box on the logon screen ends the program.
        /// </summary>
        public void handleExit()
        {
            m_mainForm.doExit(false, false);
        }

        private void refreshUserList()
        {
            m_listedUsers.Clear();
            List<SecureDataOrganizerUser>.Enumerator userEnumerator = UserManager.getAllSecureDataOrganizerUsersEnumerator();
            while (userEnumerator.MoveNext())
            {
                m_listedUsers.Add(userEnumerator.Current);
            }
            m_listedUsers.Sort(new Comparison<SecureDataOrganizerUser>(compareListNames));

            lstUsers.Items.Clear();
            foreach (SecureDataOrganizerUser user in m_listedUsers)
            {
                lstUsers.Items.Add(getListName(user));
            }
            if (lstUsers.Items.Count > 0)
            {
                lstUsers.SelectedIndex = 0;
            }
            lblNoUsers.Visible = (lstUsers.Items.Count == 0);
            lstUsers.Visible = !lblNoUsers.Visible;
            txtMasterPassword.Enabled = btnLogon.Enabled = lstUsers.Visible;
        }

        private static string getListName(SecureDataOrganizerUser user)
        {
            return string.IsNullOrEmpty(user.DisplayName) ? "(No Name)" : user.DisplayName;
        }

        private static int compareListNames(SecureDataOrganizerUser a, SecureDataOrganizerUser b)
        {
            return string.Compare(getListName(a), getListName(b), StringComparison.CurrentCultureIgnoreCase);
        }

        private void focusStartingControl()
        {
            if (txtMasterPassword.Enabled)
            {
                txtMasterPassword.Focus();
            }
            else
            {
                llManageUsers.Focus();
            }
        }

        private void handleLogon()
        {
            if (lstUsers.SelectedIndex < 0)
            {
                MessageBox.Show(m_mainForm, "Please choose a user to log on as.", "Logon", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            SecureDataOrganizerUser user = m_listedUsers[lstUsers.SelectedIndex];
            string masterPassword = txtMasterPassword.UnpeekableText;
            if (masterPassword.Length == 0)
            {
                MessageBox.Show(m_mainForm, "Please enter your master password.", "Logon", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtMasterPassword.Focus();
                return;
            }
            byte[] masterPasswordHashBytes = EncryptionManager.HashData(user.MasterPasswordSaltBytes, masterPassword);
            if (!EncryptionManager.ArrayCompare(masterPasswordHashBytes, user.MasterPasswordHashBytes))
            {
                SoundManager.PlaySound(SoundManager.SDM_SOUNDS.ls__INCORRECTPASSWORD);
                MessageBox.Show(m_mainForm, "The master password you entered is not correct. Please try again.", "Incorrect Master Password", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtMasterPassword.Clear();
                txtMasterPassword.Focus();
                return;
            }
            txtMasterPassword.Clear();
            m_mainForm.handleUserLogin(user);
        }

        private void btnLogon_Click(object sender, EventArgs e)
        {
            handleLogon();
        }

        private void lstUsers_DoubleClick(object sender, EventArgs e)
        {
            txtMasterPassword.Focus();
        }

        private void txtMasterPassword_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                e.SuppressKeyPress = true;
                handleLogon();
            }
        }

        private void llManageUsers_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            using (frmUsers frmUsers = new frmUsers())
            {
                frmUsers.ShowDialog(m_mainForm);
            }
            refreshUserList();
            focusStartingControl();
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            handleExit();
        }
    }
}
