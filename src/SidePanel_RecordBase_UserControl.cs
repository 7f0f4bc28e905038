using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace SecureDataOrganizerApp
{
    /// <summary>
    /// What the four record side panels share: the record and the parameters they were opened
    /// with, a heading, controls stacked from the top at the panel's width, the rows of the secret
    /// data items that a record type holds, and the master password request that decrypts them.
    /// </summary>
    abstract class SidePanel_RecordBase_UserControl : UserControl, ISidePanel
    {
        private const int MARGIN = 10;
        private const int ROW_SPACING = 4;
        private const int MINIMUM_WIDTH = 300;
        private const int MULTILINE_ITEM_HEIGHT = 110;

        /// <summary>
        /// The item names that autofill of a password window looks for.
        /// </summary>
        protected const string ITEM_USER_NAME = "User Name";
        protected const string ITEM_PASSWORD = "Password";

        protected SecureDataRecord m_secureDataRecord;
        protected Label lblHeading;
        protected ToolTip ttBalloon;
        /// <summary>
        /// One text box per secret data item, in the order the items are stored.
        /// </summary>
        protected List<TextBox> m_secretDataItemTextBoxes = new List<TextBox>();

        private Dictionary<SecureDataOrganizerParameters.SECURE_DATA_MANAGER_PARAMETERS, object> m_parameters = new Dictionary<SecureDataOrganizerParameters.SECURE_DATA_MANAGER_PARAMETERS, object>();
        private List<Control> m_stackedControls = new List<Control>();
        private List<Label> m_secretDataItemLabels = new List<Label>();

        protected SidePanel_RecordBase_UserControl(SecureDataRecord secureDataRecord, Dictionary<SecureDataOrganizerParameters.SECURE_DATA_MANAGER_PARAMETERS, object> parameters)
        {
            m_secureDataRecord = secureDataRecord;
            foreach (KeyValuePair<SecureDataOrganizerParameters.SECURE_DATA_MANAGER_PARAMETERS, object> parameter in parameters)
            {
                setParameter(parameter.Key, parameter.Value);
            }

            this.ttBalloon = new ToolTip();
            this.lblHeading = new Label();
            this.lblHeading.AutoEllipsis = true;
            this.lblHeading.Font = new Font("Tahoma", 11.25F, FontStyle.Bold);
            this.lblHeading.ForeColor = Color.FromArgb(0, 70, 213);
            this.lblHeading.Height = 24;
            this.lblHeading.Name = "lblHeading";
            this.AutoScroll = true;
            this.BackColor = SystemColors.Window;
            this.Size = new Size(MINIMUM_WIDTH, 400);
            addToStack(this.lblHeading);
        }

        #region ISidePanel
        public virtual bool requestClose() { return true; }
        public void handlePostShowActions() { }
        public virtual void handlePostUnlockWindowActions() { }
        public virtual bool processEscape() { return false; }
        public virtual void reactivate() { }
        public abstract string getHelpText();

        /// <summary>
        /// The secret data shown, and the record's decrypted bytes, do not outlive the panel.
        /// </summary>
        public virtual void prepareToBeClosed()
        {
            clearSecretDataItems();
            if (m_secureDataRecord != null)
            {
                m_secureDataRecord.clearDecryptedData();
            }
        }

        public int getEnforcedMininumWidth()
        {
            return MINIMUM_WIDTH;
        }

        public void handleRecordRenamed(SecureDataRecord secureDataRecord)
        {
            if ((secureDataRecord != null) && (secureDataRecord == m_secureDataRecord))
            {
                handleShownRecordRenamed();
            }
        }

        public void setParameter(SecureDataOrganizerParameters.SECURE_DATA_MANAGER_PARAMETERS parameter, object propertyValue)
        {
            m_parameters[parameter] = propertyValue;
        }
        #endregion

        /// <summary>
        /// Runs when the record this panel shows was renamed in the list.
        /// </summary>
        protected virtual void handleShownRecordRenamed()
        {
            lblHeading.Text = m_secureDataRecord.Name;
        }

        /// <summary>
        /// True for a flag parameter that was passed as true.
        /// </summary>
        protected bool isParameterSet(SecureDataOrganizerParameters.SECURE_DATA_MANAGER_PARAMETERS parameter)
        {
            object value;
            return m_parameters.TryGetValue(parameter, out value) && (value is bool) && (bool)value;
        }

        protected object getParameter(SecureDataOrganizerParameters.SECURE_DATA_MANAGER_PARAMETERS parameter)
        {
            object value;
            m_parameters.TryGetValue(parameter, out value);
            return value;
        }

        #region Stacked layout
        protected void addToStack(Control control)
        {
            insertIntoStack(m_stackedControls.Count, control);
        }

        protected void insertIntoStack(int index, Control control)
        {
            m_stackedControls.Insert(index, control);
            this.Controls.Add(control);
            layoutStack();
        }

        protected void removeFromStack(Control control)
        {
            m_stackedControls.Remove(control);
            this.Controls.Remove(control);
            layoutStack();
        }

        protected int getStackIndex(Control control)
        {
            return m_stackedControls.IndexOf(control);
        }

        /// <summary>
        /// A label above a control, such as "Description:", or above a section, in the heading's
        /// colour.
        /// </summary>
        protected Label addCaption(string text, bool isSectionCaption)
        {
            Label caption = new Label();
            caption.AutoSize = true;
            caption.Text = text;
            if (isSectionCaption)
            {
                caption.ForeColor = lblHeading.ForeColor;
            }
            addToStack(caption);
            return caption;
        }

        /// <summary>
        /// A row of buttons aligned to the right edge of the panel, the first button rightmost.
        /// </summary>
        protected FlowLayoutPanel addButtonRow(params Button[] buttons)
        {
            FlowLayoutPanel buttonRow = new FlowLayoutPanel();
            buttonRow.FlowDirection = FlowDirection.RightToLeft;
            buttonRow.Height = 32;
            foreach (Button button in buttons)
            {
                button.AutoSize = true;
                buttonRow.Controls.Add(button);
            }
            addToStack(buttonRow);
            return buttonRow;
        }

        /// <summary>
        /// A one-line label whose text is cut short with an ellipsis at the panel's width.
        /// </summary>
        protected Label addValueLabel(string name)
        {
            Label valueLabel = new Label();
            valueLabel.AutoEllipsis = true;
            valueLabel.Height = 20;
            valueLabel.Name = name;
            addToStack(valueLabel);
            return valueLabel;
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            layoutStack();
        }

        private void layoutStack()
        {
            int top = MARGIN + this.AutoScrollPosition.Y;
            int width = this.ClientSize.Width - 2 * MARGIN;
            foreach (Control control in m_stackedControls)
            {
                control.Location = new Point(MARGIN + this.AutoScrollPosition.X, top);
                if (!(control is Label) || !((Label)control).AutoSize)
                {
                    control.Width = width;
                }
                top += control.Height + ROW_SPACING;
            }
        }
        #endregion

        #region Secret data items
        /// <summary>
        /// The secret data items a type holds, in the order they are stored: the user name comes
        /// before the password.
        /// </summary>
        protected static string[] getSecretDataItemNames(SecureDataRecordTypeManager.RECORD_TYPES recordType)
        {
            switch (recordType)
            {
                case SecureDataRecordTypeManager.RECORD_TYPES.rt__USERNAME_AND_PASSWORD:
                    return new string[] { ITEM_USER_NAME, ITEM_PASSWORD };
                case SecureDataRecordTypeManager.RECORD_TYPES.rt__USERNAMEONLY:
                    return new string[] { ITEM_USER_NAME };
                case SecureDataRecordTypeManager.RECORD_TYPES.rt__PASSWORDONLY:
                    return new string[] { ITEM_PASSWORD };
                case SecureDataRecordTypeManager.RECORD_TYPES.rt__CREDITCARD:
                    return new string[] { "Card Number", "Expiration Date", "Security Code" };
                case SecureDataRecordTypeManager.RECORD_TYPES.rt__ACCOUNTNUMBER:
                    return new string[] { "Account Number" };
                case SecureDataRecordTypeManager.RECORD_TYPES.rt__CODEORCOMBINATION:
                    return new string[] { "Code or Combination" };
                case SecureDataRecordTypeManager.RECORD_TYPES.rt__GENERALTEXT:
                    return new string[] { "Text" };
                case SecureDataRecordTypeManager.RECORD_TYPES.rt__OTHERITEM:
                    return new string[] { "Data" };
                default:
                    return new string[0];
            }
        }

        /// <summary>
        /// Puts a caption and a text box for each item of the type into the stack at the given
        /// position, replacing the rows there were.
        /// </summary>
        protected void buildSecretDataItemRows(SecureDataRecordTypeManager.RECORD_TYPES recordType, int stackIndex, bool isReadOnly)
        {
            removeSecretDataItemRows();
            bool isMultiline = (recordType == SecureDataRecordTypeManager.RECORD_TYPES.rt__GENERALTEXT)
                            || (recordType == SecureDataRecordTypeManager.RECORD_TYPES.rt__OTHERITEM);
            foreach (string itemName in getSecretDataItemNames(recordType))
            {
                Label itemLabel = new Label();
                itemLabel.AutoSize = true;
                itemLabel.Text = itemName + ":";
                TextBox itemTextBox = new TextBox();
                itemTextBox.ReadOnly = isReadOnly;
                itemTextBox.Multiline = isMultiline;
                if (isMultiline)
                {
                    itemTextBox.AcceptsReturn = true;
                    itemTextBox.ScrollBars = ScrollBars.Vertical;
                    itemTextBox.Height = MULTILINE_ITEM_HEIGHT;
                }
                insertIntoStack(stackIndex++, itemLabel);
                insertIntoStack(stackIndex++, itemTextBox);
                m_secretDataItemLabels.Add(itemLabel);
                m_secretDataItemTextBoxes.Add(itemTextBox);
            }
        }

        protected void removeSecretDataItemRows()
        {
            foreach (Control itemControl in m_secretDataItemLabels.ToArray())
            {
                removeFromStack(itemControl);
                itemControl.Dispose();
            }
            foreach (Control itemControl in m_secretDataItemTextBoxes.ToArray())
            {
                removeFromStack(itemControl);
                itemControl.Dispose();
            }
            m_secretDataItemLabels.Clear();
            m_secretDataItemTextBoxes.Clear();
        }

        /// <summary>
        /// Fills the item boxes from the record's decrypted items; masked data shows one '*' per
        /// character.
        /// </summary>
        protected void showSecretDataItems(bool doShowActualData)
        {
            List<byte[]> decryptedDataItemsBytes = m_secureDataRecord.DecryptedDataItemsBytes;
            for (int i = 0; i < m_secretDataItemTextBoxes.Count; i++)
            {
                string itemText = string.Empty;
                if ((i < decryptedDataItemsBytes.Count) && (decryptedDataItemsBytes[i] != null))
                {
                    itemText = StringBytesConversionManager.convertByteArrayToString(decryptedDataItemsBytes[i]);
                }
                m_secretDataItemTextBoxes[i].Text = doShowActualData ? itemText : new string('*', itemText.Length);
            }
        }

        protected void clearSecretDataItems()
        {
            foreach (TextBox itemTextBox in m_secretDataItemTextBoxes)
            {
                itemTextBox.Clear();
            }
        }

        /// <summary>
        /// The decrypted text of the named item, or an empty string when the type has no such item.
        /// </summary>
        protected string getDecryptedItemText(string itemName)
        {
            int index = Array.IndexOf(getSecretDataItemNames(m_secureDataRecord.Type), itemName);
            if ((index < 0) || (index >= m_secureDataRecord.DecryptedDataItemsBytes.Count) || (m_secureDataRecord.DecryptedDataItemsBytes[index] == null))
            {
                return string.Empty;
            }
            return StringBytesConversionManager.convertByteArrayToString(m_secureDataRecord.DecryptedDataItemsBytes[index]);
        }

        /// <summary>
        /// Decrypts the record's secret data unless it already is; false when the master password
        /// request was cancelled. The autofill choices are asked for only when doShowAutoFillPrompts.
        /// </summary>
        protected bool requestSecretData(string reason, bool doShowAutoFillPrompts, out bool doAutoFill, out bool doAutoSubmit)
        {
            if (m_secureDataRecord.HasBeenDecrypted)
            {
                doAutoFill = doShowAutoFillPrompts && RegistryManager.readRegistryKeyBoolForActiveUser(RegistryManager.KEY__DOAUTOFILL, RegistryManager.DEFAULT__DOAUTOFILL);
                doAutoSubmit = doAutoFill && RegistryManager.readRegistryKeyBoolForActiveUser(RegistryManager.KEY__DOAUTOSUBMIT, RegistryManager.DEFAULT__DOAUTOSUBMIT);
                return true;
            }
            using (frmEnhancedMasterPasswordRequest masterPasswordRequest = new frmEnhancedMasterPasswordRequest())
            {
                DecryptionCompleteEventArgs decryption = masterPasswordRequest.ShowDialogForDecryption(this.FindForm(), m_secureDataRecord, reason,
                    isParameterSet(SecureDataOrganizerParameters.SECURE_DATA_MANAGER_PARAMETERS.sdmp__SUPPRESS_MASTER_PASSWORD_REQUEST_OPEN_SOUND),
                    doShowAutoFillPrompts, RegistryManager.DEFAULT__DOAUTOFILL, out doAutoFill,
                    doShowAutoFillPrompts, RegistryManager.DEFAULT__DOAUTOSUBMIT, out doAutoSubmit);
                return (decryption != null) && (decryption.Exception == null);
            }
        }

        protected bool requestSecretData(string reason)
        {
            bool doAutoFill, doAutoSubmit;
            return requestSecretData(reason, false, out doAutoFill, out doAutoSubmit);
        }
        #endregion

        /// <summary>
        /// A date for display; the "never" value shows as "Never".
        /// </summary>
        protected static string formatDate(DateTime date)
        {
            if (date.Year <= 1)
            {
                return "Never";
            }
            return date.ToShortDateString() + " " + date.ToShortTimeString();
        }
    }
}
