using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SecureDataOrganizerApp
{
    /// <summary>
    /// Creates a record or edits one: name, type, description and the secret data items of the
    /// type. Saving encrypts the items under the master password and adds or updates the record;
    /// the list follows through the data model's event, and the panel turns into the record's view.
    /// An existing record's secret data is shown for editing only after its master password; left
    /// hidden, it is kept as it is.
    /// </summary>
    class SidePanel_EditRecord_UserControl : SidePanel_RecordBase_UserControl
    {
        public enum EDIT_STARTUP_MODE
        {
            esm__UNDEFINED,
            esm__EDIT,
            esm__ADD
        }

        #region Windows Form Designer generated code
        private TextBox txtName;
        private ComboBox cmbType;
        private TextBox txtDescription;
        private Label lblSecretData;
        private Button btnShowSecretData;
        private Button btnSave;
        private Button btnCancel;

        private void InitializeComponent()
        {
            this.txtName = new TextBox();
            this.cmbType = new ComboBox();
            this.txtDescription = new TextBox();
            this.btnShowSecretData = new Button();
            this.btnSave = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // txtName
            // 
            addCaption("&Name:", false);
            this.txtName.Name = "txtName";
            this.txtName.TextChanged += new EventHandler(this.handleFieldChanged);
            addToStack(this.txtName);
            // 
            // cmbType
            // 
            addCaption("&Type:", false);
            this.cmbType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbType.Name = "cmbType";
            this.cmbType.SelectedIndexChanged += new EventHandler(this.cmbType_SelectedIndexChanged);
            addToStack(this.cmbType);
            // 
            // txtDescription
            // 
            addCaption("&Description:", false);
            this.txtDescription.Multiline = true;
            this.txtDescription.Height = 60;
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.ScrollBars = ScrollBars.Vertical;
            this.txtDescription.TextChanged += new EventHandler(this.handleFieldChanged);
            addToStack(this.txtDescription);
            this.lblSecretData = addCaption("Secret Data", true);
            // 
            // btnShowSecretData
            // 
            this.btnShowSecretData.Name = "btnShowSecretData";
            this.btnShowSecretData.Text = "Show Secret Data to &Edit It...";
            this.btnShowSecretData.Click += new EventHandler(this.btnShowSecretData_Click);
            // 
            // btnSave, btnCancel
            // 
            this.btnSave.Name = "btnSave";
            this.btnSave.Text = "&Save";
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            addButtonRow(this.btnCancel, this.btnSave);
            // 
            // SidePanel_EditRecord_UserControl
            // 
            this.Name = "SidePanel_EditRecord_UserControl";
            this.ResumeLayout(false);
        }
        #endregion

        private EDIT_STARTUP_MODE m_editStartupMode;
        /// <summary>
        /// Set while the fields are filled in by the program, so that only the user's changes
        /// count as edits.
        /// </summary>
        private bool m_isLoading;
        private bool m_hasUnsavedChanges;
        /// <summary>
        /// False while an existing record's secret data stays hidden; saving then keeps it.
        /// </summary>
        private bool m_areSecretDataItemsEditable;

        public SidePanel_EditRecord_UserControl(EDIT_STARTUP_MODE editStartupMode, SecureDataRecord secureDataRecord, Dictionary<SecureDataOrganizerParameters.SECURE_DATA_MANAGER_PARAMETERS, object> parameters)
            : base(secureDataRecord, parameters)
        {
            ErrorManager.Assert((editStartupMode == EDIT_STARTUP_MODE.esm__ADD) || (secureDataRecord != null));
            m_editStartupMode = editStartupMode;
            InitializeComponent();

            m_isLoading = true;
            foreach (SecureDataRecordTypeManager.RECORD_TYPES recordType in Enum.GetValues(typeof(SecureDataRecordTypeManager.RECORD_TYPES)))
            {
                if (recordType != SecureDataRecordTypeManager.RECORD_TYPES.rt__UNDEFINED)
                {
                    cmbType.Items.Add(SecureDataRecordTypeManager.translateSecureDataRecordType(recordType));
                }
            }
            if (m_editStartupMode == EDIT_STARTUP_MODE.esm__ADD)
            {
                lblHeading.Text = "New Secure Data Record";
                m_areSecretDataItemsEditable = true;
                setSelectedType(SecureDataRecordTypeManager.RECORD_TYPES.rt__USERNAME_AND_PASSWORD);
            }
            else
            {
                lblHeading.Text = m_secureDataRecord.Name;
                txtName.Text = m_secureDataRecord.Name;
                txtDescription.Text = m_secureDataRecord.Description;
                setSelectedType(m_secureDataRecord.Type);
                // The type decides the items, so it changes only together with them.
                cmbType.Enabled = false;
                insertIntoStack(getStackIndex(lblSecretData) + 1, btnShowSecretData);
            }
            m_isLoading = false;
        }

        private SecureDataRecordTypeManager.RECORD_TYPES getSelectedType()
        {
            // The list holds every type but the undefined one, in the enum's order.
            return (SecureDataRecordTypeManager.RECORD_TYPES)(cmbType.SelectedIndex + 1);
        }

        private void setSelectedType(SecureDataRecordTypeManager.RECORD_TYPES recordType)
        {
            cmbType.SelectedIndex = (int)recordType - 1;
        }

        private void cmbType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The new type's rows take over what was typed into the old rows, item by item.
            List<string> itemTexts = new List<string>();
            foreach (TextBox itemTextBox in m_secretDataItemTextBoxes)
            {
                itemTexts.Add(itemTextBox.Text);
            }
            buildSecretDataItemRows(getSelectedType(), getStackIndex(lblSecretData) + 1, !m_areSecretDataItemsEditable);
            for (int i = 0; (i < itemTexts.Count) && (i < m_secretDataItemTextBoxes.Count); i++)
            {
                m_secretDataItemTextBoxes[i].Text = itemTexts[i];
            }
            foreach (TextBox itemTextBox in m_secretDataItemTextBoxes)
            {
                itemTextBox.TextChanged += new EventHandler(this.handleFieldChanged);
            }
            handleFieldChanged(sender, e);
        }

        private void handleFieldChanged(object sender, EventArgs e)
        {
            if (!m_isLoading)
            {
                m_hasUnsavedChanges = true;
            }
        }

        private void btnShowSecretData_Click(object sender, EventArgs e)
        {
            if (requestSecretData("Your Master Password is required to edit the Secret Data of \"" + m_secureDataRecord.Name + "\"."))
            {
                m_isLoading = true;
                removeFromStack(btnShowSecretData);
                m_areSecretDataItemsEditable = true;
                cmbType.Enabled = true;
                foreach (TextBox itemTextBox in m_secretDataItemTextBoxes)
                {
                    itemTextBox.ReadOnly = false;
                }
                showSecretDataItems(true);
                m_isLoading = false;
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            doSave();
        }

        /// <summary>
        /// An empty name is refused. A cancelled master password request leaves the record as it
        /// was.
        /// </summary>
        private void doSave()
        {
            string name = txtName.Text.Trim();
            if (name.Length == 0)
            {
                MessageBox.Show(this.FindForm(), "Please enter a name for the Secure Data Record.", "Save Secure Data Record", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtName.Focus();
                return;
            }

            EncryptionCompleteEventArgs encryption = null;
            if (m_areSecretDataItemsEditable)
            {
                // An empty item is stored as a blank item.
                List<byte[]> itemsBytes = new List<byte[]>();
                foreach (TextBox itemTextBox in m_secretDataItemTextBoxes)
                {
                    itemsBytes.Add(itemTextBox.TextLength == 0 ? null : StringBytesConversionManager.convertStringToByteArray(itemTextBox.Text));
                }
                using (frmEnhancedMasterPasswordRequest masterPasswordRequest = new frmEnhancedMasterPasswordRequest())
                {
                    encryption = masterPasswordRequest.ShowDialogForEncryption(GeneralUtilities.MainForm, m_secureDataRecord, itemsBytes,
                        "Your Master Password is required to save the Secret Data of \"" + name + "\".", false);
                }
                foreach (byte[] itemBytes in itemsBytes)
                {
                    if (itemBytes != null)
                    {
                        EncryptionManager.ClearByteArray(itemBytes);
                    }
                }
                if (encryption == null)
                {
                    return;
                }
            }
            else if (RegistryManager.readRegistryKeyBoolForActiveUser(RegistryManager.KEY__REQUIREMASTERPASSWORDFOREDITNONSECRETDATA, RegistryManager.DEFAULT__REQUIREMASTERPASSWORDFOREDITNONSECRETDATA)
                && !GeneralUtilities.ShowSynchronousMasterPasswordRequestForConfirmMasterPassword(this.FindForm(), "Your Master Password is required to save the changes to \"" + m_secureDataRecord.Name + "\".", false))
            {
                return;
            }

            SecureDataRecord secureDataRecord = (m_editStartupMode == EDIT_STARTUP_MODE.esm__ADD) ? new SecureDataRecord() : m_secureDataRecord;
            if (encryption != null)
            {
                secureDataRecord.clearDecryptedData();
                secureDataRecord.EncryptedDataItems = encryption.EncryptedDataItems;
                secureDataRecord.RandomSaltBytesUsedForKeyDerivation = encryption.RandomSaltBytesUsedForKeyDerivation;
            }
            secureDataRecord.Name = name;
            secureDataRecord.Type = getSelectedType();
            secureDataRecord.Description = txtDescription.Text;
            // The search index is kept by whoever changes the fields it is made of.
            secureDataRecord.UpdateSearchIndexValue();
            clearSecretDataItems();
            m_hasUnsavedChanges = false;

            Dictionary<SecureDataOrganizerParameters.SECURE_DATA_MANAGER_PARAMETERS, object> viewParameters = new Dictionary<SecureDataOrganizerParameters.SECURE_DATA_MANAGER_PARAMETERS, object>(2);
            viewParameters.Add(SecureDataOrganizerParameters.SECURE_DATA_MANAGER_PARAMETERS.sdmp__SUPPRESS_AUTO_REQUEST_SHOW_SECRET_DATA, true);
            if (m_editStartupMode == EDIT_STARTUP_MODE.esm__ADD)
            {
                SecureDataRecordsDataInterface.GetSecureDataRecordsDataInterface().addNewSecureDataRecord(secureDataRecord);
                viewParameters.Add(SecureDataOrganizerParameters.SECURE_DATA_MANAGER_PARAMETERS.sdmp__SHOW_CONFIRMATION_BALLOON_ON_TRANSITION_TO_VIEW_FROM_ADD, true);
            }
            else
            {
                SecureDataRecordsDataInterface.GetSecureDataRecordsDataInterface().updateSecureDataRecord(secureDataRecord, true);
                viewParameters.Add(SecureDataOrganizerParameters.SECURE_DATA_MANAGER_PARAMETERS.sdmp__SHOW_CONFIRMATION_BALLOON_ON_TRANSITION_TO_VIEW_FROM_EDIT, true);
            }
            SidePanelViewManager.getSidePanelViewManager().requestView(SidePanelViewManager.SIDE_PANEL_VIEWS.spv__VIEW, secureDataRecord, true, true, viewParameters);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            doCancel();
        }

        /// <summary>
        /// A new record started from Getting Started returns there; otherwise the panel closes.
        /// Either way the panel first asks about unsaved changes.
        /// </summary>
        private void doCancel()
        {
            if ((m_editStartupMode == EDIT_STARTUP_MODE.esm__ADD)
                && isParameterSet(SecureDataOrganizerParameters.SECURE_DATA_MANAGER_PARAMETERS.sdmp__RETURN_TO_GETTING_STARTED_IF_NEW_RECORD_WAS_CANCELLED))
            {
                SidePanelViewManager.getSidePanelViewManager().requestView(SidePanelViewManager.SIDE_PANEL_VIEWS.spv__GETTING_STARTED, null);
            }
            else
            {
                SidePanelViewManager.getSidePanelViewManager().requestCloseActiveView();
            }
        }

        public override bool requestClose()
        {
            if (!m_hasUnsavedChanges)
            {
                return true;
            }
            return MessageBox.Show(this.FindForm(), "Discard the changes you made to this Secure Data Record?", "Unsaved Changes",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes;
        }

        public override void handlePostUnlockWindowActions()
        {
            txtName.Focus();
        }

        public override bool processEscape()
        {
            doCancel();
            return true;
        }

        protected override void handleShownRecordRenamed()
        {
            base.handleShownRecordRenamed();
            m_isLoading = true;
            txtName.Text = m_secureDataRecord.Name;
            m_isLoading = false;
        }

        public override string getHelpText()
        {
            return "Enter a name, choose a type and fill in the Secret Data the type holds.\n" +
                   "The Secret Data is encrypted with your Master Password when you click Save.\n" +
                   "The name, type and description are not encrypted and can be searched.";
        }
    }
}
