using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace SecureDataOrganizerApp
{
    /// <summary>
    /// Generates a password with RandomPasswordGenerator2 and copies it to the clipboard. The
    /// options are the active user's PasswordGenerator settings, saved as they change.
    /// </summary>
    class SidePanel_PasswordGenerator_UserControl : ToolsSidePanel
    {
        #region Windows Form Designer generated code
        private Label lblPasswordType;
        private ComboBox cmbPasswordType;
        private Label lblPasswordLength;
        private NumericUpDown nudPasswordLength;
        private CheckBox chkIncludeLowercase;
        private CheckBox chkIncludeUppercase;
        private CheckBox chkIncludeNumbers;
        private CheckBox chkIncludeSpecialCharacters;
        private CheckBox chkAllowDuplicateCharacters;
        private CheckBox chkAllowRepeatedCharacters;
        private CheckBox chkShowPassword;
        private Button btnGenerate;
        private TextBox txtPassword;
        private Label lblStatus;

        private void InitializeComponent()
        {
            this.lblPasswordType = new Label();
            this.cmbPasswordType = new ComboBox();
            this.lblPasswordLength = new Label();
            this.nudPasswordLength = new NumericUpDown();
            this.chkIncludeLowercase = new CheckBox();
            this.chkIncludeUppercase = new CheckBox();
            this.chkIncludeNumbers = new CheckBox();
            this.chkIncludeSpecialCharacters = new CheckBox();
            this.chkAllowDuplicateCharacters = new CheckBox();
            this.chkAllowRepeatedCharacters = new CheckBox();
            this.chkShowPassword = new CheckBox();
            this.btnGenerate = new Button();
            this.txtPassword = new TextBox();
            this.lblStatus = new Label();
            ((System.ComponentModel.ISupportInitialize)(this.nudPasswordLength)).BeginInit();
            this.SuspendLayout();
            // 
            // lblPasswordType
            // 
            this.lblPasswordType.AutoSize = true;
            this.lblPasswordType.Location = new Point(8, 13);
            this.lblPasswordType.Name = "lblPasswordType";
            this.lblPasswordType.Text = "&Type:";
            // 
            // cmbPasswordType
            // 
            this.cmbPasswordType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbPasswordType.Items.AddRange(new object[] { "Standard", "Hexadecimal" });
            this.cmbPasswordType.Location = new Point(80, 10);
            this.cmbPasswordType.Name = "cmbPasswordType";
            this.cmbPasswordType.Size = new Size(120, 21);
            this.cmbPasswordType.TabIndex = 0;
            // 
            // lblPasswordLength
            // 
            this.lblPasswordLength.AutoSize = true;
            this.lblPasswordLength.Location = new Point(8, 42);
            this.lblPasswordLength.Name = "lblPasswordLength";
            this.lblPasswordLength.Text = "&Length:";
            // 
            // nudPasswordLength
            // 
            this.nudPasswordLength.Location = new Point(80, 40);
            this.nudPasswordLength.Maximum = 128;
            this.nudPasswordLength.Minimum = 4;
            this.nudPasswordLength.Name = "nudPasswordLength";
            this.nudPasswordLength.Size = new Size(60, 20);
            this.nudPasswordLength.TabIndex = 1;
            this.nudPasswordLength.Value = 8;
            // 
            // option check boxes, one row each
            // 
            addCheckBox(this.chkIncludeLowercase, "chkIncludeLowercase", "Lowercase letters (a-z)", 0);
            addCheckBox(this.chkIncludeUppercase, "chkIncludeUppercase", "Uppercase letters (A-Z)", 1);
            addCheckBox(this.chkIncludeNumbers, "chkIncludeNumbers", "Numbers (0-9)", 2);
            addCheckBox(this.chkIncludeSpecialCharacters, "chkIncludeSpecialCharacters", "Special characters", 3);
            addCheckBox(this.chkAllowDuplicateCharacters, "chkAllowDuplicateCharacters", "Allow duplicates", 4);
            addCheckBox(this.chkAllowRepeatedCharacters, "chkAllowRepeatedCharacters", "Allow consecutive repeats", 5);
            addCheckBox(this.chkShowPassword, "chkShowPassword", "Show the password", 6);
            // 
            // btnGenerate
            // 
            this.btnGenerate.Location = new Point(8, 246);
            this.btnGenerate.Name = "btnGenerate";
            this.btnGenerate.Size = new Size(90, 25);
            this.btnGenerate.TabIndex = 9;
            this.btnGenerate.Text = "&Generate";
            this.btnGenerate.Click += new EventHandler(this.btnGenerate_Click);
            // 
            // txtPassword
            // 
            this.txtPassword.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtPassword.Font = new Font(FontFamily.GenericMonospace, 10F);
            this.txtPassword.Location = new Point(8, 280);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.ReadOnly = true;
            this.txtPassword.Size = new Size(244, 22);
            this.txtPassword.TabIndex = 10;
            // 
            // lblStatus
            // 
            this.lblStatus.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblStatus.Location = new Point(8, 308);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new Size(244, 40);
            // 
            // SidePanel_PasswordGenerator_UserControl
            // 
            this.Controls.Add(this.lblPasswordType);
            this.Controls.Add(this.cmbPasswordType);
            this.Controls.Add(this.lblPasswordLength);
            this.Controls.Add(this.nudPasswordLength);
            this.Controls.Add(this.btnGenerate);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.lblStatus);
            this.Name = "SidePanel_PasswordGenerator_UserControl";
            ((System.ComponentModel.ISupportInitialize)(this.nudPasswordLength)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private void addCheckBox(CheckBox checkBox, string name, string text, int row)
        {
            checkBox.AutoSize = true;
            checkBox.Location = new Point(8, 70 + row * 24);
            checkBox.Name = name;
            checkBox.TabIndex = 2 + row;
            checkBox.Text = text;
            this.Controls.Add(checkBox);
        }

        private const int PASSWORD_TYPE_STANDARD = 0;

        public SidePanel_PasswordGenerator_UserControl(Dictionary<SecureDataOrganizerParameters.SECURE_DATA_MANAGER_PARAMETERS, object> parameters)
        {
            InitializeComponent();

            cmbPasswordType.SelectedIndex = Math.Min(Math.Max(RegistryManager.readRegistryKeyIntForActiveUser(RegistryManager.KEY__PASSWORDGEN_PASSWORD_TYPE, RegistryManager.DEFAULT__PASSWORDGEN_PASSWORD_TYPE), 0), 1);
            nudPasswordLength.Value = Math.Min(Math.Max(RegistryManager.readRegistryKeyIntForActiveUser(RegistryManager.KEY__PASSWORDGEN_PASSWORD_LENGTH, RegistryManager.DEFAULT__PASSWORDGEN_PASSWORD_LENGTH), nudPasswordLength.Minimum), nudPasswordLength.Maximum);
            chkIncludeLowercase.Checked = RegistryManager.readRegistryKeyBoolForActiveUser(RegistryManager.KEY__PASSWORDGEN_INCLUDE_LOWERCASE, RegistryManager.DEFAULT__PASSWORDGEN_INCLUDE_LOWERCASE);
            chkIncludeUppercase.Checked = RegistryManager.readRegistryKeyBoolForActiveUser(RegistryManager.KEY__PASSWORDGEN_INCLUDE_UPPERCASE, RegistryManager.DEFAULT__PASSWORDGEN_INCLUDE_UPPERCASE);
            chkIncludeNumbers.Checked = RegistryManager.readRegistryKeyBoolForActiveUser(RegistryManager.KEY__PASSWORDGEN_INCLUDE_NUMBERS, RegistryManager.DEFAULT__PASSWORDGEN_INCLUDE_NUMBERS);
            chkIncludeSpecialCharacters.Checked = RegistryManager.readRegistryKeyBoolForActiveUser(RegistryManager.KEY__PASSWORDGEN_INCLUDE_SPECIALCHARACTERS, RegistryManager.DEFAULT__PASSWORDGEN_INCLUDE_SPECIAL_CHARACTERS);
            chkAllowDuplicateCharacters.Checked = RegistryManager.readRegistryKeyBoolForActiveUser(RegistryManager.KEY__PASSWORDGEN_ALLOW_DUPLICATE_CHARACTERS, RegistryManager.DEFAULT__PASSWORDGEN_ALLOW_DUPLICATE_CHARACTERS);
            chkAllowRepeatedCharacters.Checked = RegistryManager.readRegistryKeyBoolForActiveUser(RegistryManager.KEY__PASSWORDGEN_ALLOW_REPEATED_CONSECUTIVE_CHARACTERS, RegistryManager.DEFAULT__PASSWORDGEN_ALLOW_REPEATED_CHARACTERS);
            chkShowPassword.Checked = RegistryManager.readRegistryKeyBoolForActiveUser(RegistryManager.KEY__PASSWORDGEN_SHOW_PASSWORD, RegistryManager.DEFAULT__PASSWORDGEN_SHOW_PASSWORD);
            applyOptionsToControls();

            // Wired only now, so that loading the options above does not write them back.
            EventHandler optionChangedHandler = new EventHandler(this.option_Changed);
            cmbPasswordType.SelectedIndexChanged += optionChangedHandler;
            nudPasswordLength.ValueChanged += optionChangedHandler;
            foreach (CheckBox checkBox in new CheckBox[] { chkIncludeLowercase, chkIncludeUppercase, chkIncludeNumbers, chkIncludeSpecialCharacters, chkAllowDuplicateCharacters, chkAllowRepeatedCharacters, chkShowPassword })
            {
                checkBox.CheckedChanged += optionChangedHandler;
            }
        }

        /// <summary>
        /// A hexadecimal password is made of hexadecimal digits only, so the character options
        /// apply to standard passwords alone.
        /// </summary>
        private void applyOptionsToControls()
        {
            bool isStandard = (cmbPasswordType.SelectedIndex == PASSWORD_TYPE_STANDARD);
            chkIncludeLowercase.Enabled = chkIncludeUppercase.Enabled = chkIncludeNumbers.Enabled = isStandard;
            chkIncludeSpecialCharacters.Enabled = chkAllowDuplicateCharacters.Enabled = chkAllowRepeatedCharacters.Enabled = isStandard;
            txtPassword.UseSystemPasswordChar = !chkShowPassword.Checked;
        }

        private void option_Changed(object sender, EventArgs e)
        {
            applyOptionsToControls();
            RegistryManager.writeRegistryKeyIntForActiveUser(RegistryManager.KEY__PASSWORDGEN_PASSWORD_TYPE, cmbPasswordType.SelectedIndex);
            RegistryManager.writeRegistryKeyIntForActiveUser(RegistryManager.KEY__PASSWORDGEN_PASSWORD_LENGTH, (int)nudPasswordLength.Value);
            RegistryManager.writeRegistryKeyBoolForActiveUser(RegistryManager.KEY__PASSWORDGEN_INCLUDE_LOWERCASE, chkIncludeLowercase.Checked);
            RegistryManager.writeRegistryKeyBoolForActiveUser(RegistryManager.KEY__PASSWORDGEN_INCLUDE_UPPERCASE, chkIncludeUppercase.Checked);
            RegistryManager.writeRegistryKeyBoolForActiveUser(RegistryManager.KEY__PASSWORDGEN_INCLUDE_NUMBERS, chkIncludeNumbers.Checked);
            RegistryManager.writeRegistryKeyBoolForActiveUser(RegistryManager.KEY__PASSWORDGEN_INCLUDE_SPECIALCHARACTERS, chkIncludeSpecialCharacters.Checked);
            RegistryManager.writeRegistryKeyBoolForActiveUser(RegistryManager.KEY__PASSWORDGEN_ALLOW_DUPLICATE_CHARACTERS, chkAllowDuplicateCharacters.Checked);
            RegistryManager.writeRegistryKeyBoolForActiveUser(RegistryManager.KEY__PASSWORDGEN_ALLOW_REPEATED_CONSECUTIVE_CHARACTERS, chkAllowRepeatedCharacters.Checked);
            RegistryManager.writeRegistryKeyBoolForActiveUser(RegistryManager.KEY__PASSWORDGEN_SHOW_PASSWORD, chkShowPassword.Checked);
        }

        private void btnGenerate_Click(object sender, EventArgs e)
        {
            string password;
            if (cmbPasswordType.SelectedIndex == PASSWORD_TYPE_STANDARD)
            {
                if (!(chkIncludeLowercase.Checked || chkIncludeUppercase.Checked || chkIncludeNumbers.Checked || chkIncludeSpecialCharacters.Checked))
                {
                    MessageBox.Show(this, "Please choose at least one kind of character for the password.", "Password Generator", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                password = RandomPasswordGenerator2.GenerateStandardPassword((int)nudPasswordLength.Value,
                    chkIncludeLowercase.Checked, chkIncludeUppercase.Checked, chkIncludeNumbers.Checked, chkIncludeSpecialCharacters.Checked,
                    chkAllowRepeatedCharacters.Checked, chkAllowDuplicateCharacters.Checked);
            }
            else
            {
                password = RandomPasswordGenerator2.GenerateHexadecimalPassword((int)nudPasswordLength.Value);
            }
            txtPassword.Text = password;
            Clipboard.SetText(password);
            lblStatus.Text = "The password was copied to the clipboard.";
        }

        public override string getHelpText()
        {
            return SidePanel_Help_UserControl.HELP_PASSWORD_GENERATOR;
        }
    }
}
