using System;
using System.Drawing;
using System.Windows.Forms;

namespace SecureDataOrganizerApp
{
    /// <summary>
    /// The active user's preferences, read from and written to the user's registry settings.
    /// </summary>
    class frmOptions : Form
    {
        #region Windows Form Designer generated code
        private GroupBox gbSecurity;
        private CheckBox chkRequireMasterPasswordToDeleteRecord;
        private CheckBox chkRequireMasterPasswordToEditNonSecretData;
        private GroupBox gbSecretDataPanel;
        private CheckBox chkAutoHideSecretDataPanel;
        private NumericUpDown nudAutoHideSeconds;
        private Label lblAutoHideSeconds;
        private CheckBox chkShowActualData;
        private GroupBox gbAutoFill;
        private CheckBox chkDoAutoFill;
        private CheckBox chkDoAutoSubmit;
        private GroupBox gbGeneral;
        private CheckBox chkCheckForNewVersionOnStartup;
        private CheckBox chkEnableFeedbackWithSound;
        private Button btnOK;
        private Button btnCancel;

        private void InitializeComponent()
        {
            this.gbSecurity = new GroupBox();
            this.chkRequireMasterPasswordToDeleteRecord = new CheckBox();
            this.chkRequireMasterPasswordToEditNonSecretData = new CheckBox();
            this.gbSecretDataPanel = new GroupBox();
            this.chkAutoHideSecretDataPanel = new CheckBox();
            this.nudAutoHideSeconds = new NumericUpDown();
            this.lblAutoHideSeconds = new Label();
            this.chkShowActualData = new CheckBox();
            this.gbAutoFill = new GroupBox();
            this.chkDoAutoFill = new CheckBox();
            this.chkDoAutoSubmit = new CheckBox();
            this.gbGeneral = new GroupBox();
            this.chkCheckForNewVersionOnStartup = new CheckBox();
            this.chkEnableFeedbackWithSound = new CheckBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.nudAutoHideSeconds)).BeginInit();
            this.SuspendLayout();
            // 
            // group boxes and their check boxes, one row each
            // 
            addGroup(this.gbSecurity, "Master Password", 0);
            addCheckBox(this.gbSecurity, this.chkRequireMasterPasswordToDeleteRecord, "chkRequireMasterPasswordToDeleteRecord", "Ask for my master password before a record is &deleted", 0);
            addCheckBox(this.gbSecurity, this.chkRequireMasterPasswordToEditNonSecretData, "chkRequireMasterPasswordToEditNonSecretData", "Ask for it before a record's name, type or description is &edited", 1);
            addGroup(this.gbSecretDataPanel, "Secret Data Panel", 1);
            addCheckBox(this.gbSecretDataPanel, this.chkAutoHideSecretDataPanel, "chkAutoHideSecretDataPanel", "&Hide the secret data after", 0);
            addCheckBox(this.gbSecretDataPanel, this.chkShowActualData, "chkShowActualData", "Show the secret data itself, not &asterisks", 1);
            addGroup(this.gbAutoFill, "Password Windows and Web Pages", 2);
            addCheckBox(this.gbAutoFill, this.chkDoAutoFill, "chkDoAutoFill", "&Fill in my user name and password", 0);
            addCheckBox(this.gbAutoFill, this.chkDoAutoSubmit, "chkDoAutoSubmit", "Then &submit them", 1);
            addGroup(this.gbGeneral, "General", 3);
            addCheckBox(this.gbGeneral, this.chkCheckForNewVersionOnStartup, "chkCheckForNewVersionOnStartup", "Look for a &newer version at start-up", 0);
            addCheckBox(this.gbGeneral, this.chkEnableFeedbackWithSound, "chkEnableFeedbackWithSound", "&Play sounds", 1);
            this.chkAutoHideSecretDataPanel.CheckedChanged += new EventHandler(this.dependentOption_Changed);
            this.chkDoAutoFill.CheckedChanged += new EventHandler(this.dependentOption_Changed);
            // 
            // nudAutoHideSeconds
            // 
            this.nudAutoHideSeconds.Location = new Point(190, 19);
            this.nudAutoHideSeconds.Maximum = 3600;
            this.nudAutoHideSeconds.Minimum = 5;
            this.nudAutoHideSeconds.Name = "nudAutoHideSeconds";
            this.nudAutoHideSeconds.Size = new Size(60, 20);
            this.nudAutoHideSeconds.TabIndex = 1;
            this.nudAutoHideSeconds.Value = 60;
            this.gbSecretDataPanel.Controls.Add(this.nudAutoHideSeconds);
            // 
            // lblAutoHideSeconds
            // 
            this.lblAutoHideSeconds.AutoSize = true;
            this.lblAutoHideSeconds.Location = new Point(256, 21);
            this.lblAutoHideSeconds.Name = "lblAutoHideSeconds";
            this.lblAutoHideSeconds.Text = "seconds";
            this.gbSecretDataPanel.Controls.Add(this.lblAutoHideSeconds);
            // 
            // btnOK
            // 
            this.btnOK.Location = new Point(252, 336);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(90, 25);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(350, 336);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(90, 25);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            // 
            // frmOptions
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(452, 373);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmOptions";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Options";
            ((System.ComponentModel.ISupportInitialize)(this.nudAutoHideSeconds)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private void addGroup(GroupBox groupBox, string text, int index)
        {
            groupBox.Location = new Point(12, 12 + index * 80);
            groupBox.Size = new Size(428, 74);
            groupBox.TabIndex = index;
            groupBox.Text = text;
            this.Controls.Add(groupBox);
        }

        private void addCheckBox(GroupBox groupBox, CheckBox checkBox, string name, string text, int row)
        {
            checkBox.AutoSize = true;
            checkBox.Location = new Point(12, 20 + row * 24);
            checkBox.Name = name;
            checkBox.TabIndex = row * 2;
            checkBox.Text = text;
            groupBox.Controls.Add(checkBox);
        }

        public frmOptions()
        {
            InitializeComponent();
            chkRequireMasterPasswordToDeleteRecord.Checked = RegistryManager.readRegistryKeyBoolForActiveUser(RegistryManager.KEY__REQUIREMASTERPASSWORDTODELETERECORD, RegistryManager.DEFAULT__REQUIREMASTERPASSWORDTODELETERECORD);
            chkRequireMasterPasswordToEditNonSecretData.Checked = RegistryManager.readRegistryKeyBoolForActiveUser(RegistryManager.KEY__REQUIREMASTERPASSWORDFOREDITNONSECRETDATA, RegistryManager.DEFAULT__REQUIREMASTERPASSWORDFOREDITNONSECRETDATA);
            chkAutoHideSecretDataPanel.Checked = RegistryManager.readRegistryKeyBoolForActiveUser(RegistryManager.KEY__SECRETDATAPANEL__DOAUTOHIDE, RegistryManager.DEFAULT__SECRETDATAPANEL__DOAUTOHIDE);
            nudAutoHideSeconds.Value = Math.Min(Math.Max(RegistryManager.readRegistryKeyIntForActiveUser(RegistryManager.KEY__SECRETDATAPANEL__AUTOHIDESECONDS, RegistryManager.DEFAULT__SECRETDATAPANEL__AUTOHIDESECONDS), nudAutoHideSeconds.Minimum), nudAutoHideSeconds.Maximum);
            chkShowActualData.Checked = RegistryManager.readRegistryKeyBoolForActiveUser(RegistryManager.KEY__SECRETDATAPANEL__DOSHOWACTUALDATA, RegistryManager.DEFAULT__SECRETDATAPANEL__DOSHOWACTUALDATA);
            chkDoAutoFill.Checked = RegistryManager.readRegistryKeyBoolForActiveUser(RegistryManager.KEY__DOAUTOFILL, RegistryManager.DEFAULT__DOAUTOFILL);
            chkDoAutoSubmit.Checked = RegistryManager.readRegistryKeyBoolForActiveUser(RegistryManager.KEY__DOAUTOSUBMIT, RegistryManager.DEFAULT__DOAUTOSUBMIT);
            chkCheckForNewVersionOnStartup.Checked = RegistryManager.readRegistryKeyBoolForActiveUser(RegistryManager.KEY__CHECKFORNEWVERSIONONSTARTUP, RegistryManager.DEFAULT__CHECKFORNEWVERSIONONSTARTUP);
            chkEnableFeedbackWithSound.Checked = RegistryManager.readRegistryKeyBoolForActiveUser(RegistryManager.KEY__ENABLE_FEEDBACK_WITH_SOUND, RegistryManager.DEFAULT__ENABLE_FEEDBACK_WITH_SOUND);
            dependentOption_Changed(this, EventArgs.Empty);
        }

        /// <summary>
        /// The seconds count only when the panel hides itself, and submitting only follows filling
        /// in, as in the master password request.
        /// </summary>
        private void dependentOption_Changed(object sender, EventArgs e)
        {
            nudAutoHideSeconds.Enabled = chkAutoHideSecretDataPanel.Checked;
            chkDoAutoSubmit.Enabled = chkDoAutoFill.Checked;
            if (!chkDoAutoFill.Checked)
            {
                chkDoAutoSubmit.Checked = false;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            RegistryManager.writeRegistryKeyBoolForActiveUser(RegistryManager.KEY__REQUIREMASTERPASSWORDTODELETERECORD, chkRequireMasterPasswordToDeleteRecord.Checked);
            RegistryManager.writeRegistryKeyBoolForActiveUser(RegistryManager.KEY__REQUIREMASTERPASSWORDFOREDITNONSECRETDATA, chkRequireMasterPasswordToEditNonSecretData.Checked);
            RegistryManager.writeRegistryKeyBoolForActiveUser(RegistryManager.KEY__SECRETDATAPANEL__DOAUTOHIDE, chkAutoHideSecretDataPanel.Checked);
            RegistryManager.writeRegistryKeyIntForActiveUser(RegistryManager.KEY__SECRETDATAPANEL__AUTOHIDESECONDS, (int)nudAutoHideSeconds.Value);
            RegistryManager.writeRegistryKeyBoolForActiveUser(RegistryManager.KEY__SECRETDATAPANEL__DOSHOWACTUALDATA, chkShowActualData.Checked);
            RegistryManager.writeRegistryKeyBoolForActiveUser(RegistryManager.KEY__DOAUTOFILL, chkDoAutoFill.Checked);
            RegistryManager.writeRegistryKeyBoolForActiveUser(RegistryManager.KEY__DOAUTOSUBMIT, chkDoAutoSubmit.Checked);
            RegistryManager.writeRegistryKeyBoolForActiveUser(RegistryManager.KEY__CHECKFORNEWVERSIONONSTARTUP, chkCheckForNewVersionOnStartup.Checked);
            RegistryManager.writeRegistryKeyBoolForActiveUser(RegistryManager.KEY__ENABLE_FEEDBACK_WITH_SOUND, chkEnableFeedbackWithSound.Checked);
            SoundManager.UpdateMasterMuteFromRegistry();
            DialogResult = DialogResult.OK;
        }
    }
}
