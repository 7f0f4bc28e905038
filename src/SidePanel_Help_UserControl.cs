using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SecureDataOrganizerApp
{
    /// <summary>
    /// The program's help: a list of topics and the text of the chosen one. The side panels show
    /// their own topic as their help text.
    /// </summary>
    class SidePanel_Help_UserControl : ToolsSidePanel
    {
        #region Windows Form Designer generated code
        private Label lblTopic;
        private ComboBox cmbTopic;
        private TextBox txtHelp;

        private void InitializeComponent()
        {
            this.lblTopic = new Label();
            this.cmbTopic = new ComboBox();
            this.txtHelp = new TextBox();
            this.SuspendLayout();
            // 
            // lblTopic
            // 
            this.lblTopic.Dock = DockStyle.Top;
            this.lblTopic.Height = 20;
            this.lblTopic.Name = "lblTopic";
            this.lblTopic.Text = "&Topic:";
            // 
            // cmbTopic
            // 
            this.cmbTopic.Dock = DockStyle.Top;
            this.cmbTopic.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbTopic.Name = "cmbTopic";
            this.cmbTopic.TabIndex = 0;
            this.cmbTopic.SelectedIndexChanged += new EventHandler(this.cmbTopic_SelectedIndexChanged);
            // 
            // txtHelp
            // 
            this.txtHelp.BackColor = System.Drawing.SystemColors.Window;
            this.txtHelp.Dock = DockStyle.Fill;
            this.txtHelp.Multiline = true;
            this.txtHelp.Name = "txtHelp";
            this.txtHelp.ReadOnly = true;
            this.txtHelp.ScrollBars = ScrollBars.Vertical;
            this.txtHelp.TabIndex = 1;
            // 
            // SidePanel_Help_UserControl
            // 
            this.Controls.Add(this.txtHelp);
            this.Controls.Add(this.cmbTopic);
            this.Controls.Add(this.lblTopic);
            this.Name = "SidePanel_Help_UserControl";
            this.Padding = new Padding(8);
            this.ResumeLayout(false);
        }
        #endregion

        internal const string HELP_GETTING_STARTED =
            "To begin, add your first Secure Data Record: give it a name, choose its type and type in its secret data, " +
            "which is encrypted under your master password. Then make a backup of your data and keep it somewhere safe.\r\n\r\n" +
            "Help | Getting Started, or F3 while no panel is open, shows this page again.";

        internal const string HELP_PASSWORD_GENERATOR =
            "Choose the kind of password and its length; for a standard password also the characters it may hold, and " +
            "whether a character may appear more than once or twice in a row. Generate makes a new password and copies it " +
            "to the clipboard, ready to paste. Your choices are kept for the next time.";

        internal const string HELP_BACKUP_AND_RESTORE =
            "Back Up Now copies your Secure Data Records, your website associations and the list of users into the folder " +
            "you choose.\r\n\r\n" +
            "Restore From Backup puts back the Secure Data Records and website associations of a backup made that way, " +
            "and the master password and hint you had then. Changes made since the backup are lost. You are logged out " +
            "and logged in again while your data files are replaced.";

        /// <summary>
        /// The topics in the order the list shows them, each with its text.
        /// </summary>
        private static readonly string[,] TOPICS =
        {
            { "The Main Window",
              "The list shows your Secure Data Records. Double-click a record, or select it and press Enter, to view it; " +
              "its secret data is shown once you enter your master password.\r\n\r\n" +
              "The toolbar and the File menu create, view, edit, print and delete records and show their properties; F2 " +
              "renames the selected record. The View menu changes how the list looks and how it is grouped, and a click on " +
              "a column header sorts the list by that column.\r\n\r\n" +
              "The panel beside the list shows one view at a time: Escape or Ctrl+F4 closes it. File | Logout (Ctrl+L) " +
              "returns to the logon screen and File | Minimize to System Tray (Ctrl+M) hides the window." },
            { "Secure Data Records",
              "A Secure Data Record has a name, a type, a description and its secret data: user names, passwords, card " +
              "numbers, codes or notes. The name, type and description can be read and searched without your master " +
              "password; the secret data is encrypted under a key made from your master password.\r\n\r\n" +
              "File | New (Ctrl+N) creates a record, File | Edit (Ctrl+E) changes it, File | Print (Ctrl+P) prints it and " +
              "Delete deletes it. Deleting a record asks for your master password unless Tools | Options says otherwise." },
            { "Finding Records",
              "Tools | Find (Ctrl+F) shows the find bar. Type some words and press Enter: the list keeps the records whose " +
              "name, type or description holds every word. The Find Now button's menu also searches the secret data, which " +
              "needs your master password. Clear shows all records again." },
            { "The Master Password",
              "Your master password protects the secret data of your records. It is not stored anywhere, so keep it safe: " +
              "without it the secret data cannot be read.\r\n\r\n" +
              "When the master password is asked for, \"Remember My Password\" keeps it in protected memory for the time " +
              "you choose. The status bar says so while it is remembered. Tools | Clear Saved Password, or the same item in " +
              "the menu of the system tray icon, forgets it; so do logging out, exiting and changing the master " +
              "password.\r\n\r\n" +
              "Tools | Change Master Password encrypts every record again under a new master password. Tools | Change " +
              "Master Password Hint changes the hint shown when you ask for it." },
            { "Getting Started", HELP_GETTING_STARTED },
            { "Password Generator", HELP_PASSWORD_GENERATOR },
            { "Backup and Restore", HELP_BACKUP_AND_RESTORE },
            { "Import and Export",
              "Tools | Export writes the records you choose to a new file, still encrypted under your master password. " +
              "Tools | Import reads such a file into your records; records you already have are skipped. If the file was " +
              "exported under another master password, you are asked for that password and then for yours, and the " +
              "records are encrypted again under yours." },
            { "Options",
              "Tools | Options sets, for you alone: whether deleting a record or editing its non-secret data needs your " +
              "master password; how the secret data panel shows secret data and when it hides it; whether user names and " +
              "passwords are filled in and submitted for you; whether a newer version is looked for at start-up; and " +
              "whether the program plays sounds." },
            { "Users",
              "Everyone who uses Secure Data Organizer on this computer has a user of their own, with a master password " +
              "and data files of their own. Tools | Manage Users, or Manage Users on the logon screen, creates users, " +
              "changes a user's display name or data file, chooses the user logged on at start-up and deletes users." },
        };

        public SidePanel_Help_UserControl(Dictionary<SecureDataOrganizerParameters.SECURE_DATA_MANAGER_PARAMETERS, object> parameters)
        {
            InitializeComponent();
            for (int topic = 0; topic < TOPICS.GetLength(0); topic++)
            {
                cmbTopic.Items.Add(TOPICS[topic, 0]);
            }
            cmbTopic.SelectedIndex = 0;
        }

        private void cmbTopic_SelectedIndexChanged(object sender, EventArgs e)
        {
            txtHelp.Text = TOPICS[cmbTopic.SelectedIndex, 1];
        }

        public override string getHelpText()
        {
            return "Choose a topic from the list to read about it.";
        }
    }
}
