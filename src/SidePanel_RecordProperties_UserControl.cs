using System.Collections.Generic;
using System.Windows.Forms;

namespace SecureDataOrganizerApp
{
    /// <summary>
    /// Lists a record's dates, the IDs of the record and of the data sets that created, changed
    /// or imported it, and the platforms it was created and last changed on.
    /// </summary>
    class SidePanel_RecordProperties_UserControl : SidePanel_RecordBase_UserControl
    {
        #region Windows Form Designer generated code
        private ListView lvProperties;

        private void InitializeComponent()
        {
            this.lvProperties = new ListView();
            this.SuspendLayout();
            // 
            // lvProperties
            // 
            this.lvProperties.Columns.Add("Property", 140);
            this.lvProperties.Columns.Add("Value", 400);
            this.lvProperties.FullRowSelect = true;
            this.lvProperties.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.lvProperties.Height = 380;
            this.lvProperties.Name = "lvProperties";
            this.lvProperties.View = View.Details;
            addToStack(this.lvProperties);
            // 
            // SidePanel_RecordProperties_UserControl
            // 
            this.Name = "SidePanel_RecordProperties_UserControl";
            this.ResumeLayout(false);
        }
        #endregion

        public SidePanel_RecordProperties_UserControl(SecureDataRecord secureDataRecord, Dictionary<SecureDataOrganizerParameters.SECURE_DATA_MANAGER_PARAMETERS, object> parameters)
            : base(secureDataRecord, parameters)
        {
            ErrorManager.Assert(secureDataRecord != null);
            InitializeComponent();
            showProperties();
        }

        private void showProperties()
        {
            lblHeading.Text = m_secureDataRecord.Name;
            lvProperties.Items.Clear();
            addProperty("Type", SecureDataRecordTypeManager.translateSecureDataRecordType(m_secureDataRecord.Type));
            addProperty("Secret Data Items", m_secureDataRecord.EncryptedDataItems.Count.ToString());
            addProperty("Created", formatDate(m_secureDataRecord.CreatedOn));
            addProperty("Modified", formatDate(m_secureDataRecord.ModifiedOn));
            addProperty("Accessed", formatDate(m_secureDataRecord.AccessedOn));
            addProperty("Decrypted", formatDate(m_secureDataRecord.DecryptedOn));
            addProperty("Decryption Attempted", formatDate(m_secureDataRecord.DecryptionAttemptedOn));
            addProperty("Printed", formatDate(m_secureDataRecord.PrintedOn));
            addProperty("Exported", formatDate(m_secureDataRecord.ExportedOn));
            addProperty("Imported", formatDate(m_secureDataRecord.ImportedOn));
            addProperty("Record ID", m_secureDataRecord.ID);
            addProperty("Created by Data Set", m_secureDataRecord.CreatedByDataSetID);
            addProperty("Modified by Data Set", m_secureDataRecord.ModifiedByDataSetID);
            addProperty("Imported from Data Set", m_secureDataRecord.ImportedFromDataSetID);
            addProperty("Created on Platform", m_secureDataRecord.CreatedByPlatformInfo);
            addProperty("Modified on Platform", m_secureDataRecord.ModifiedByPlatformInfo);
        }

        private void addProperty(string name, string value)
        {
            lvProperties.Items.Add(new ListViewItem(new string[] { name, value }));
        }

        /// <summary>
        /// A rename also changes the record's modified date, so every property is shown again.
        /// </summary>
        protected override void handleShownRecordRenamed()
        {
            showProperties();
        }

        public override void handlePostUnlockWindowActions()
        {
            lvProperties.Focus();
        }

        public override string getHelpText()
        {
            return "These are the dates and identifiers that Secure Data Organizer keeps for this\n" +
                   "Secure Data Record. They cannot be edited.";
        }
    }
}
