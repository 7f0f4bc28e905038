using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SecureDataOrganizerApp
{
    /// <summary>
    /// Shows a record: its name, type, description and date, and, after the master password, its
    /// secret data items. The secret data hides again on request or, when the user's settings say
    /// so, after some seconds; it shows as stars unless the actual data is asked for. Opened beside
    /// a password window, the panel fills that window's user name and password in once the secret
    /// data is shown, if the user chose to in the master password request.
    /// </summary>
    class SidePanel_ViewRecord_UserControl : SidePanel_RecordBase_UserControl
    {
        #region Windows Form Designer generated code
        private Label lblAssociatedWindow;
        private Label lblType;
        private TextBox txtDescription;
        private Label lblModifiedOn;
        private Label lblSecretData;
        private CheckBox chkShowActualData;
        private Label lblAutoHide;
        private Button btnShowHideSecretData;
        private Timer timerAutoHide;

        private void InitializeComponent()
        {
            this.lblAssociatedWindow = new Label();
            this.txtDescription = new TextBox();
            this.chkShowActualData = new CheckBox();
            this.btnShowHideSecretData = new Button();
            this.timerAutoHide = new Timer();
            this.SuspendLayout();
            // 
            // lblAssociatedWindow, shown only for a record opened beside another window
            // 
            this.lblAssociatedWindow.AutoEllipsis = true;
            this.lblAssociatedWindow.Name = "lblAssociatedWindow";
            // 
            // lblType
            // 
            this.lblType = addValueLabel("lblType");
            // 
            // txtDescription
            // 
            addCaption("Description:", false);
            this.txtDescription.Multiline = true;
            this.txtDescription.Height = 60;
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.ReadOnly = true;
            this.txtDescription.ScrollBars = ScrollBars.Vertical;
            addToStack(this.txtDescription);
            // 
            // lblModifiedOn
            // 
            this.lblModifiedOn = addValueLabel("lblModifiedOn");
            this.lblSecretData = addCaption("Secret Data", true);
            // 
            // chkShowActualData
            // 
            this.chkShowActualData.AutoSize = true;
            this.chkShowActualData.Checked = RegistryManager.readRegistryKeyBoolForActiveUser(RegistryManager.KEY__SECRETDATAPANEL__DOSHOWACTUALDATA, RegistryManager.DEFAULT__SECRETDATAPANEL__DOSHOWACTUALDATA);
            this.chkShowActualData.Name = "chkShowActualData";
            this.chkShowActualData.Text = "Show the &actual data";
            this.chkShowActualData.CheckedChanged += new EventHandler(this.chkShowActualData_CheckedChanged);
            addToStack(this.chkShowActualData);
            // 
            // lblAutoHide
            // 
            this.lblAutoHide = addValueLabel("lblAutoHide");
            // 
            // btnShowHideSecretData
            // 
            this.btnShowHideSecretData.Name = "btnShowHideSecretData";
            this.btnShowHideSecretData.Text = "&Show Secret Data";
            this.btnShowHideSecretData.Click += new EventHandler(this.btnShowHideSecretData_Click);
            addButtonRow(this.btnShowHideSecretData);
            // 
            // timerAutoHide
            // 
            this.timerAutoHide.Interval = 1000;
            this.timerAutoHide.Tick += new EventHandler(this.timerAutoHide_Tick);
            // 
            // SidePanel_ViewRecord_UserControl
            // 
            this.Name = "SidePanel_ViewRecord_UserControl";
            this.ResumeLayout(false);
        }
        #endregion

        private PasswordWindowInfo m_associatedPasswordWindowInfo;
        private bool m_isSecretDataShown;
        private int m_secondsUntilAutoHide;

        public SidePanel_ViewRecord_UserControl(SecureDataRecord secureDataRecord, Dictionary<SecureDataOrganizerParameters.SECURE_DATA_MANAGER_PARAMETERS, object> parameters)
            : base(secureDataRecord, parameters)
        {
            ErrorManager.Assert(secureDataRecord != null);
            InitializeComponent();

            if (isParameterSet(SecureDataOrganizerParameters.SECURE_DATA_MANAGER_PARAMETERS.sdmp__IS_ASSOCIATED_WITH_PASSWORD_WINDOW))
            {
                m_associatedPasswordWindowInfo = (PasswordWindowInfo)getParameter(SecureDataOrganizerParameters.SECURE_DATA_MANAGER_PARAMETERS.sdmp__ASSOCIATED_PASSWORD_WINDOW_INFO);
                showAssociatedWindow(m_associatedPasswordWindowInfo.DialogCaption);
            }
            else if (isParameterSet(SecureDataOrganizerParameters.SECURE_DATA_MANAGER_PARAMETERS.sdmp__IS_ASSOCIATED_WITH_BROWSER_WINDOW))
            {
                showAssociatedWindow(((BrowserWindowInfo)getParameter(SecureDataOrganizerParameters.SECURE_DATA_MANAGER_PARAMETERS.sdmp__ASSOCIATED_BROWSER_WINDOW_INFO)).ProcessedCaption);
            }

            showRecord();
            // Saved with the other date stamps when the data file is next written or closed.
            SecureDataRecordsDataInterface.GetSecureDataRecordsDataInterface().updateSecureDataRecordDatePropertyToNow(m_secureDataRecord, SecureDataRecordsDataInterface.DATE_PROPERTY_TYPES.dpt__ACCESSEDON);
        }

        public SecureDataRecord getSecureDataRecord()
        {
            return m_secureDataRecord;
        }

        private void showAssociatedWindow(string windowCaption)
        {
            lblAssociatedWindow.Text = "For \"" + windowCaption + "\"";
            insertIntoStack(1, lblAssociatedWindow);
        }

        private void showRecord()
        {
            lblHeading.Text = m_secureDataRecord.Name;
            lblType.Text = "Type: " + SecureDataRecordTypeManager.translateSecureDataRecordType(m_secureDataRecord.Type);
            txtDescription.Text = m_secureDataRecord.Description;
            lblModifiedOn.Text = "Modified: " + formatDate(m_secureDataRecord.ModifiedOn);
            buildSecretDataItemRows(m_secureDataRecord.Type, getStackIndex(lblSecretData) + 1, true);
        }

        /// <summary>
        /// Already decrypted data shows at once; otherwise the master password is asked for unless
        /// the parameters say not to.
        /// </summary>
        public override void handlePostUnlockWindowActions()
        {
            if (isParameterSet(SecureDataOrganizerParameters.SECURE_DATA_MANAGER_PARAMETERS.sdmp__SHOW_CONFIRMATION_BALLOON_ON_TRANSITION_TO_VIEW_FROM_ADD)
                || isParameterSet(SecureDataOrganizerParameters.SECURE_DATA_MANAGER_PARAMETERS.sdmp__SHOW_CONFIRMATION_BALLOON_ON_TRANSITION_TO_VIEW_FROM_EDIT))
            {
                TooltipManager.ShowTooltip(ttBalloon, ToolTipIcon.Info, "Secure Data Record Saved", "\"" + m_secureDataRecord.Name + "\" was saved.", lblHeading, 20, lblHeading.Height, 5000);
            }

            bool isAutoRequestSuppressed = isParameterSet(SecureDataOrganizerParameters.SECURE_DATA_MANAGER_PARAMETERS.sdmp__SUPPRESS_AUTO_REQUEST_SHOW_SECRET_DATA)
                || (isParameterSet(SecureDataOrganizerParameters.SECURE_DATA_MANAGER_PARAMETERS.sdmp__SUPPRESS_AUTO_REQUEST_SHOW_SECRET_DATA_ONLY_IF_MASTER_PASSWORD_REQUIRED)
                    && !SavedPasswordManager.IsPasswordSaved);
            if (m_secureDataRecord.HasBeenDecrypted || !isAutoRequestSuppressed)
            {
                doShowSecretData();
            }
        }

        private void btnShowHideSecretData_Click(object sender, EventArgs e)
        {
            if (m_isSecretDataShown)
            {
                doHideSecretData();
            }
            else
            {
                doShowSecretData();
            }
        }

        private void doShowSecretData()
        {
            bool doAutoFill, doAutoSubmit;
            if (!requestSecretData("Your Master Password is required to show the Secret Data of \"" + m_secureDataRecord.Name + "\".",
                m_associatedPasswordWindowInfo != null, out doAutoFill, out doAutoSubmit))
            {
                if (isParameterSet(SecureDataOrganizerParameters.SECURE_DATA_MANAGER_PARAMETERS.sdmp__RESTORE_FOCUS_TO_LISTVIEW_UPON_MASTER_PASSWORD_REQUEST_CANCEL))
                {
                    GeneralUtilities.MainForm.lvSecureDataRecords.Focus();
                }
                return;
            }

            m_isSecretDataShown = true;
            showSecretDataItems(chkShowActualData.Checked);
            btnShowHideSecretData.Text = "&Hide Secret Data";
            if (RegistryManager.readRegistryKeyBoolForActiveUser(RegistryManager.KEY__SECRETDATAPANEL__DOAUTOHIDE, RegistryManager.DEFAULT__SECRETDATAPANEL__DOAUTOHIDE))
            {
                m_secondsUntilAutoHide = RegistryManager.readRegistryKeyIntForActiveUser(RegistryManager.KEY__SECRETDATAPANEL__AUTOHIDESECONDS, RegistryManager.DEFAULT__SECRETDATAPANEL__AUTOHIDESECONDS);
                showAutoHideCountdown();
                timerAutoHide.Start();
            }

            if ((m_associatedPasswordWindowInfo != null) && doAutoFill)
            {
                PasswordWindowDataPopulator.populateUsernameAndPassword(getDecryptedItemText(ITEM_USER_NAME), getDecryptedItemText(ITEM_PASSWORD),
                    m_associatedPasswordWindowInfo, m_associatedPasswordWindowInfo.OKButtonHandle, doAutoSubmit);
            }
        }

        /// <summary>
        /// Hiding also wipes the record's decrypted bytes, so showing again asks for the master
        /// password.
        /// </summary>
        private void doHideSecretData()
        {
            timerAutoHide.Stop();
            m_isSecretDataShown = false;
            clearSecretDataItems();
            m_secureDataRecord.clearDecryptedData();
            lblAutoHide.Text = string.Empty;
            btnShowHideSecretData.Text = "&Show Secret Data";
        }

        private void timerAutoHide_Tick(object sender, EventArgs e)
        {
            m_secondsUntilAutoHide--;
            if (m_secondsUntilAutoHide <= 0)
            {
                doHideSecretData();
            }
            else
            {
                showAutoHideCountdown();
            }
        }

        private void showAutoHideCountdown()
        {
            lblAutoHide.Text = "The Secret Data hides in " + m_secondsUntilAutoHide + " seconds.";
        }

        private void chkShowActualData_CheckedChanged(object sender, EventArgs e)
        {
            RegistryManager.writeRegistryKeyBoolForActiveUser(RegistryManager.KEY__SECRETDATAPANEL__DOSHOWACTUALDATA, chkShowActualData.Checked);
            if (m_isSecretDataShown)
            {
                showSecretDataItems(chkShowActualData.Checked);
            }
        }

        public override void prepareToBeClosed()
        {
            doHideSecretData();
        }

        public override void reactivate()
        {
            btnShowHideSecretData.Focus();
        }

        public override string getHelpText()
        {
            return "Click \"Show Secret Data\" and enter your Master Password to see the Secret Data.\n" +
                   "It hides again when you click \"Hide Secret Data\" or after the time set in your options.\n" +
                   "Uncheck \"Show the actual data\" to see stars in place of the characters.";
        }
    }
}
