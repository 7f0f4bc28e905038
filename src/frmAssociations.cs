using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SecureDataOrganizerApp
{
    /// <summary>
    /// Lists, adds, edits and deletes the website and password-window associations of one record,
    /// or of every record when opened without one. Each association keys on the page title and/or
    /// URL, or on the password window's caption and/or domain text, and names the action taken
    /// when a window matches.
    /// </summary>
    class frmAssociations : Form
    {
        #region Windows Form Designer generated code
        private Label lblAssociations;
        private ListView lvAssociations;
        private ColumnHeader chRecord;
        private ColumnHeader chAssociation;
        private ColumnHeader chAction;
        private Button btnAddWebsite;
        private Button btnAddPasswordWindow;
        private Button btnDelete;
        private GroupBox grpAssociation;
        private Label lblRecord;
        private ComboBox cmbRecord;
        private CheckBox chkKey1;
        private ComboBox cmbKey1SearchType;
        private ComboBox cmbKey1SearchString;
        private CheckBox chkKey2;
        private ComboBox cmbKey2SearchType;
        private ComboBox cmbKey2SearchString;
        private Label lblAction;
        private ComboBox cmbAction;
        private Button btnSave;
        private Button btnClose;

        private void InitializeComponent()
        {
            this.lblAssociations = new Label();
            this.lvAssociations = new ListView();
            this.chRecord = new ColumnHeader();
            this.chAssociation = new ColumnHeader();
            this.chAction = new ColumnHeader();
            this.btnAddWebsite = new Button();
            this.btnAddPasswordWindow = new Button();
            this.btnDelete = new Button();
            this.grpAssociation = new GroupBox();
            this.lblRecord = new Label();
            this.cmbRecord = new ComboBox();
            this.chkKey1 = new CheckBox();
            this.cmbKey1SearchType = new ComboBox();
            this.cmbKey1SearchString = new ComboBox();
            this.chkKey2 = new CheckBox();
            this.cmbKey2SearchType = new ComboBox();
            this.cmbKey2SearchString = new ComboBox();
            this.lblAction = new Label();
            this.cmbAction = new ComboBox();
            this.btnSave = new Button();
            this.btnClose = new Button();
            this.grpAssociation.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblAssociations
            // 
            this.lblAssociations.AutoSize = true;
            this.lblAssociations.Location = new System.Drawing.Point(12, 12);
            this.lblAssociations.Name = "lblAssociations";
            // 
            // lvAssociations
            // 
            this.chRecord.Text = "Secure Data Record";
            this.chRecord.Width = 140;
            this.chAssociation.Text = "Association";
            this.chAssociation.Width = 180;
            this.chAction.Text = "Action";
            this.chAction.Width = 235;
            this.lvAssociations.Columns.AddRange(new ColumnHeader[] { this.chRecord, this.chAssociation, this.chAction });
            this.lvAssociations.FullRowSelect = true;
            this.lvAssociations.HideSelection = false;
            this.lvAssociations.Location = new System.Drawing.Point(12, 32);
            this.lvAssociations.MultiSelect = false;
            this.lvAssociations.Name = "lvAssociations";
            this.lvAssociations.Size = new System.Drawing.Size(566, 150);
            this.lvAssociations.TabIndex = 0;
            this.lvAssociations.View = View.Details;
            this.lvAssociations.SelectedIndexChanged += new EventHandler(this.lvAssociations_SelectedIndexChanged);
            // 
            // btnAddWebsite, btnAddPasswordWindow, btnDelete
            // 
            addButton(this.btnAddWebsite, "Add &Website", new System.Drawing.Point(12, 190), 130, 1);
            addButton(this.btnAddPasswordWindow, "Add &Password Window", new System.Drawing.Point(150, 190), 150, 2);
            addButton(this.btnDelete, "&Delete", new System.Drawing.Point(488, 190), 90, 3);
            this.btnAddWebsite.Click += new EventHandler(this.btnAddWebsite_Click);
            this.btnAddPasswordWindow.Click += new EventHandler(this.btnAddPasswordWindow_Click);
            this.btnDelete.Click += new EventHandler(this.btnDelete_Click);
            // 
            // grpAssociation: the record, two keys (text to match and how), the action
            // 
            this.lblRecord.AutoSize = true;
            this.lblRecord.Location = new System.Drawing.Point(10, 25);
            this.lblRecord.Text = "Secure Data &Record:";
            this.cmbRecord.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbRecord.Location = new System.Drawing.Point(130, 22);
            this.cmbRecord.Name = "cmbRecord";
            this.cmbRecord.Size = new System.Drawing.Size(420, 21);
            this.cmbRecord.TabIndex = 1;
            addKeyRow(this.chkKey1, this.cmbKey1SearchType, this.cmbKey1SearchString, 52, 2);
            addKeyRow(this.chkKey2, this.cmbKey2SearchType, this.cmbKey2SearchString, 80, 5);
            this.lblAction.AutoSize = true;
            this.lblAction.Location = new System.Drawing.Point(10, 111);
            this.lblAction.Text = "&Action:";
            this.cmbAction.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbAction.Location = new System.Drawing.Point(130, 108);
            this.cmbAction.Name = "cmbAction";
            this.cmbAction.Size = new System.Drawing.Size(320, 21);
            this.cmbAction.TabIndex = 9;
            this.btnSave.Location = new System.Drawing.Point(460, 106);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(90, 25);
            this.btnSave.TabIndex = 10;
            this.btnSave.Text = "&Save";
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            this.grpAssociation.Controls.AddRange(new Control[] { this.lblRecord, this.cmbRecord, this.lblAction, this.cmbAction, this.btnSave });
            this.grpAssociation.Location = new System.Drawing.Point(12, 226);
            this.grpAssociation.Name = "grpAssociation";
            this.grpAssociation.Size = new System.Drawing.Size(566, 142);
            this.grpAssociation.TabIndex = 4;
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = DialogResult.Cancel;
            addButton(this.btnClose, "Close", new System.Drawing.Point(488, 378), 90, 5);
            // 
            // frmAssociations
            // 
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(590, 414);
            this.Controls.Add(this.lblAssociations);
            this.Controls.Add(this.lvAssociations);
            this.Controls.Add(this.grpAssociation);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAssociations";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.grpAssociation.ResumeLayout(false);
            this.grpAssociation.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private void addButton(Button button, string text, System.Drawing.Point location, int width, int tabIndex)
        {
            button.Location = location;
            button.Size = new System.Drawing.Size(width, 25);
            button.TabIndex = tabIndex;
            button.Text = text;
            this.Controls.Add(button);
        }

        private void addKeyRow(CheckBox checkBox, ComboBox searchType, ComboBox searchString, int top, int tabIndex)
        {
            checkBox.AutoSize = true;
            checkBox.Location = new System.Drawing.Point(10, top + 2);
            checkBox.TabIndex = tabIndex;
            checkBox.CheckedChanged += new EventHandler(this.chkKey_CheckedChanged);
            searchType.DropDownStyle = ComboBoxStyle.DropDownList;
            searchType.Items.AddRange(SEARCH_TYPE_TEXTS);
            searchType.Location = new System.Drawing.Point(130, top);
            searchType.Size = new System.Drawing.Size(100, 21);
            searchType.TabIndex = tabIndex + 1;
            searchString.Location = new System.Drawing.Point(236, top);
            searchString.Size = new System.Drawing.Size(314, 21);
            searchString.TabIndex = tabIndex + 2;
            this.grpAssociation.Controls.AddRange(new Control[] { checkBox, searchType, searchString });
        }

        /// <summary>
        /// In the order of STRING_COMPARISON_TYPES from sct__EQUALS on.
        /// </summary>
        private static readonly string[] SEARCH_TYPE_TEXTS = { "Equals", "Contains", "Starts With", "Ends With" };

        /// <summary>
        /// The actions offered, and their texts in the same order.
        /// </summary>
        private static readonly ActionCriterion.POPUP_ACTIONS[] ACTIONS =
        {
            ActionCriterion.POPUP_ACTIONS.pa__OPEN_POPUP_WINDOW,
            ActionCriterion.POPUP_ACTIONS.pa__DISPLAY_NOTIFICATION,
            ActionCriterion.POPUP_ACTIONS.PA__OPEN_SECURE_DATA_MANAGER,
            ActionCriterion.POPUP_ACTIONS.PA__DO_NOTHING
        };
        private static readonly string[] ACTION_TEXTS =
        {
            "Show the record beside the window",
            "Show a notification in the system tray",
            "Open the record in Secure Data Organizer",
            "Do nothing"
        };

        /// <summary>
        /// The record whose associations are shown; null for every record.
        /// </summary>
        private readonly SecureDataRecord m_secureDataRecord;

        /// <summary>
        /// The association in the editor: one of the list, or a new one (ID still null) that Save
        /// adds. Null while nothing is being edited.
        /// </summary>
        private ActionCriterion m_editedActionCriterion = null;

        private readonly List<SecureDataRecord> m_records = new List<SecureDataRecord>();

        public frmAssociations(SecureDataRecord secureDataRecord)
        {
            InitializeComponent();
            m_secureDataRecord = secureDataRecord;
            cmbAction.Items.AddRange(ACTION_TEXTS);

            if (secureDataRecord == null)
            {
                Text = "Manage Website Associations";
                lblAssociations.Text = "Website and password window associations of all Secure Data Records:";
                List<SecureDataRecord>.Enumerator records = SecureDataRecordsDataInterface.GetSecureDataRecordsDataInterface().getAllSecureDataRecordsEnumerator(true);
                while (records.MoveNext())
                {
                    m_records.Add(records.Current);
                }
            }
            else
            {
                Text = "Website Associations - " + secureDataRecord.Name;
                lblAssociations.Text = "Website and password window associations of \"" + secureDataRecord.Name + "\":";
                m_records.Add(secureDataRecord);
                lvAssociations.Columns.Remove(chRecord);
                chAssociation.Width += chRecord.Width;
            }
            foreach (SecureDataRecord record in m_records)
            {
                cmbRecord.Items.Add(record.Name);
            }

            refreshList();
            showInEditor(null);
        }

        private static AssociationsDataInterface associations
        {
            get { return AssociationsDataInterface.GetAssociationsDataInterface(); }
        }

        private void refreshList()
        {
            lvAssociations.Items.Clear();
            foreach (ActionCriterion actionCriterion in associations.GetAllActionCriterion())
            {
                if ((m_secureDataRecord != null) && !m_secureDataRecord.ID.Equals(actionCriterion.SecureDataRecordID))
                {
                    continue;
                }
                ListViewItem item = new ListViewItem(actionCriterion.ToCustomStringForAssociationsForm());
                if (m_secureDataRecord == null)
                {
                    SecureDataRecord record = SecureDataRecordsDataInterface.GetSecureDataRecordsDataInterface().getSecureDataRecordById(actionCriterion.SecureDataRecordID);
                    item.Text = (record == null) ? string.Empty : record.Name;
                    item.SubItems.Add(actionCriterion.ToCustomStringForAssociationsForm());
                }
                int actionIndex = Array.IndexOf(ACTIONS, actionCriterion.Action);
                item.SubItems.Add((actionIndex < 0) ? string.Empty : ACTION_TEXTS[actionIndex]);
                item.Tag = actionCriterion;
                lvAssociations.Items.Add(item);
                if (actionCriterion == m_editedActionCriterion)
                {
                    item.Selected = true;
                }
            }
            btnDelete.Enabled = (lvAssociations.SelectedItems.Count > 0);
        }

        /// <summary>
        /// Fills the editor from the association, or empties and disables it for null.
        /// </summary>
        private void showInEditor(ActionCriterion actionCriterion)
        {
            m_editedActionCriterion = actionCriterion;
            grpAssociation.Enabled = (actionCriterion != null);
            cmbKey1SearchString.Items.Clear();
            cmbKey2SearchString.Items.Clear();
            if (actionCriterion == null)
            {
                grpAssociation.Text = "Association";
                chkKey1.Text = "Title";
                chkKey2.Text = "URL";
                chkKey1.Checked = chkKey2.Checked = false;
                cmbKey1SearchType.SelectedIndex = cmbKey2SearchType.SelectedIndex = -1;
                cmbKey1SearchString.Text = cmbKey2SearchString.Text = string.Empty;
                cmbRecord.SelectedIndex = cmbAction.SelectedIndex = -1;
                return;
            }

            bool isNew = (actionCriterion.ID == null);
            if (actionCriterion is WebsiteActionCriterion)
            {
                WebsiteActionCriterion website = (WebsiteActionCriterion)actionCriterion;
                grpAssociation.Text = isNew ? "New Website Association" : "Website Association";
                chkKey1.Text = "Page &Title";
                chkKey2.Text = "&URL";
                showKey(chkKey1, cmbKey1SearchType, cmbKey1SearchString, website.DoKeyOnWebsiteTitle, website.WebsiteTitleSearchType, website.WebsiteTitleSearchString);
                showKey(chkKey2, cmbKey2SearchType, cmbKey2SearchString, website.DoKeyOnWebsiteUrl, website.WebsiteUrlSearchType, website.WebsiteUrlSearchString);
            }
            else
            {
                DialogActionCriterion dialog = (DialogActionCriterion)actionCriterion;
                grpAssociation.Text = isNew ? "New Password Window Association" : "Password Window Association";
                chkKey1.Text = "Window &Title";
                chkKey2.Text = "D&omain";
                showKey(chkKey1, cmbKey1SearchType, cmbKey1SearchString, dialog.DoKeyOnDialogCaption, dialog.DialogCaptionSearchType, dialog.DialogCaptionSearchString);
                showKey(chkKey2, cmbKey2SearchType, cmbKey2SearchString, dialog.DoKeyOnDomainItemText, dialog.DomainItemSearchType, dialog.DomainItemSearchString);
                // The password windows open now are offered to pick from.
                cmbKey1SearchString.Items.AddRange(PasswordWindowPoller.getAllOpenPasswordWindowsDialogCaptions().ToArray());
                cmbKey2SearchString.Items.AddRange(PasswordWindowPoller.getAllOpenPasswordWindowsDomainItemText().ToArray());
            }

            cmbRecord.SelectedIndex = findRecordIndex(actionCriterion.SecureDataRecordID);
            cmbRecord.Enabled = (m_secureDataRecord == null);
            cmbAction.SelectedIndex = Math.Max(0, Array.IndexOf(ACTIONS, actionCriterion.Action));
        }

        /// <summary>
        /// The position in m_records of the record with the given ID, or -1 when none has it.
        /// </summary>
        private int findRecordIndex(string secureDataRecordId)
        {
            for (int i = 0; i < m_records.Count; i++)
            {
                if (m_records[i].ID.Equals(secureDataRecordId))
                {
                    return i;
                }
            }
            return -1;
        }

        private static void showKey(CheckBox checkBox, ComboBox searchType, ComboBox searchString, bool doKeyOn, ActionCriterion.STRING_COMPARISON_TYPES stringComparisonType, string text)
        {
            checkBox.Checked = doKeyOn;
            searchType.SelectedIndex = (stringComparisonType == ActionCriterion.STRING_COMPARISON_TYPES.sct__UNDEFINED)
                ? (int)ActionCriterion.STRING_COMPARISON_TYPES.sct__CONTAINS - 1
                : (int)stringComparisonType - 1;
            searchString.Text = text;
            searchType.Enabled = searchString.Enabled = doKeyOn;
        }

        private void chkKey_CheckedChanged(object sender, EventArgs e)
        {
            cmbKey1SearchType.Enabled = cmbKey1SearchString.Enabled = chkKey1.Checked;
            cmbKey2SearchType.Enabled = cmbKey2SearchString.Enabled = chkKey2.Checked;
        }

        private void lvAssociations_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnDelete.Enabled = (lvAssociations.SelectedItems.Count > 0);
            if (lvAssociations.SelectedItems.Count > 0)
            {
                showInEditor((ActionCriterion)lvAssociations.SelectedItems[0].Tag);
            }
        }

        private void btnAddWebsite_Click(object sender, EventArgs e)
        {
            WebsiteActionCriterion website = new WebsiteActionCriterion();
            website.DoKeyOnWebsiteTitle = true;
            startNew(website);
        }

        private void btnAddPasswordWindow_Click(object sender, EventArgs e)
        {
            DialogActionCriterion dialog = new DialogActionCriterion();
            dialog.DoKeyOnDomainItemText = true;
            startNew(dialog);
        }

        private void startNew(ActionCriterion actionCriterion)
        {
            lvAssociations.SelectedItems.Clear();
            actionCriterion.Action = ActionCriterion.POPUP_ACTIONS.pa__OPEN_POPUP_WINDOW;
            actionCriterion.SecureDataRecordID = (m_secureDataRecord == null) ? null : m_secureDataRecord.ID;
            showInEditor(actionCriterion);
            (chkKey1.Checked ? cmbKey1SearchString : cmbKey2SearchString).Focus();
        }

        /// <summary>
        /// Stores the editor's association, adding it when new. It is refused without a record or
        /// without text to match; the texts of keys turned off are kept too, never null.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            bool hasTextToMatch = (chkKey1.Checked || chkKey2.Checked)
                && !(chkKey1.Checked && (cmbKey1SearchString.Text.Trim().Length == 0))
                && !(chkKey2.Checked && (cmbKey2SearchString.Text.Trim().Length == 0));
            if (cmbRecord.SelectedIndex < 0)
            {
                refuse("Please choose the Secure Data Record for this association.", cmbRecord);
                return;
            }
            if (!hasTextToMatch)
            {
                refuse("Please check what this association matches (" + chkKey1.Text.Replace("&", "") + ", " + chkKey2.Text.Replace("&", "")
                    + " or both) and enter the text to look for in each part checked.", chkKey1.Checked ? cmbKey1SearchString : cmbKey2SearchString);
                return;
            }

            ActionCriterion.STRING_COMPARISON_TYPES key1SearchType = (ActionCriterion.STRING_COMPARISON_TYPES)(cmbKey1SearchType.SelectedIndex + 1);
            ActionCriterion.STRING_COMPARISON_TYPES key2SearchType = (ActionCriterion.STRING_COMPARISON_TYPES)(cmbKey2SearchType.SelectedIndex + 1);
            if (m_editedActionCriterion is WebsiteActionCriterion)
            {
                WebsiteActionCriterion website = (WebsiteActionCriterion)m_editedActionCriterion;
                website.DoKeyOnWebsiteTitle = chkKey1.Checked;
                website.WebsiteTitleSearchType = key1SearchType;
                website.WebsiteTitleSearchString = cmbKey1SearchString.Text;
                website.DoKeyOnWebsiteUrl = chkKey2.Checked;
                website.WebsiteUrlSearchType = key2SearchType;
                website.WebsiteUrlSearchString = cmbKey2SearchString.Text;
            }
            else
            {
                DialogActionCriterion dialog = (DialogActionCriterion)m_editedActionCriterion;
                dialog.DoKeyOnDialogCaption = chkKey1.Checked;
                dialog.DialogCaptionSearchType = key1SearchType;
                dialog.DialogCaptionSearchString = cmbKey1SearchString.Text;
                dialog.DoKeyOnDomainItemText = chkKey2.Checked;
                dialog.DomainItemSearchType = key2SearchType;
                dialog.DomainItemSearchString = cmbKey2SearchString.Text;
            }
            m_editedActionCriterion.SecureDataRecordID = m_records[cmbRecord.SelectedIndex].ID;
            m_editedActionCriterion.Action = ACTIONS[cmbAction.SelectedIndex];

            if (m_editedActionCriterion.ID == null)
            {
                associations.AddActionCriterion(m_editedActionCriterion);
            }
            else
            {
                associations.UpdateActionCriterion(m_editedActionCriterion);
            }
            // The list selects the stored association again, which shows it in the editor.
            refreshList();
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            ActionCriterion actionCriterion = (ActionCriterion)lvAssociations.SelectedItems[0].Tag;
            DialogResult answer = MessageBox.Show(this, "Delete the association \"" + actionCriterion.ToCustomStringForAssociationsForm() + "\"?",
                "Confirm Delete", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
            if (answer == DialogResult.OK)
            {
                associations.DeleteActionCriterion(actionCriterion);
                showInEditor(null);
                refreshList();
            }
        }

        private void refuse(string message, Control controlToFocus)
        {
            MessageBox.Show(this, message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            controlToFocus.Focus();
        }
    }
}
