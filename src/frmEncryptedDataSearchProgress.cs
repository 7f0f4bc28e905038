using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SecureDataOrganizerApp
{
    /// <summary>
    /// Runs the main window's search of the records' secret data once it is shown, showing which
    /// record is being decrypted, and closes when the search ends. Cancel stops the search after
    /// the record in hand.
    /// </summary>
    class frmEncryptedDataSearchProgress : Form
    {
        #region Windows Form Designer generated code
        private Label lblSearching;
        private Label lblRecordName;
        private ProgressBar pbProgress;
        private Button btnCancel;

        private void InitializeComponent()
        {
            this.lblSearching = new Label();
            this.lblRecordName = new Label();
            this.pbProgress = new ProgressBar();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // lblSearching
            // 
            this.lblSearching.AutoSize = true;
            this.lblSearching.Location = new System.Drawing.Point(12, 14);
            this.lblSearching.Name = "lblSearching";
            this.lblSearching.Text = "Searching the Secret Data of the Secure Data Records...";
            // 
            // lblRecordName
            // 
            this.lblRecordName.AutoEllipsis = true;
            this.lblRecordName.Location = new System.Drawing.Point(12, 36);
            this.lblRecordName.Name = "lblRecordName";
            this.lblRecordName.Size = new System.Drawing.Size(356, 18);
            // 
            // pbProgress
            // 
            this.pbProgress.Location = new System.Drawing.Point(12, 60);
            this.pbProgress.Name = "pbProgress";
            this.pbProgress.Size = new System.Drawing.Size(356, 20);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(278, 92);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(90, 25);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // frmEncryptedDataSearchProgress
            // 
            this.ClientSize = new System.Drawing.Size(380, 128);
            this.ControlBox = false;
            this.Controls.Add(this.lblSearching);
            this.Controls.Add(this.lblRecordName);
            this.Controls.Add(this.pbProgress);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "frmEncryptedDataSearchProgress";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Searching Secret Data";
            this.Shown += new EventHandler(this.frmEncryptedDataSearchProgress_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private List<ListViewItem> m_listViewItemsSearchStorage;
        private byte[] m_masterPasswordCleartextBytes;
        private ListViewGroup m_secretDataFoundGroup;
        private ListViewGroup m_bothFoundGroup;
        private string[] m_searchStrings;
        private bool m_wasCancelled;
        private int m_secretDataFoundCount;

        public frmEncryptedDataSearchProgress(List<ListViewItem> storage, byte[] masterPasswordCleartextBytes, ListViewGroup secretDataFoundGroup, ListViewGroup bothFoundGroup, string[] searchStrings)
        {
            InitializeComponent();
            m_listViewItemsSearchStorage = storage;
            m_masterPasswordCleartextBytes = masterPasswordCleartextBytes;
            m_secretDataFoundGroup = secretDataFoundGroup;
            m_bothFoundGroup = bothFoundGroup;
            m_searchStrings = searchStrings;
            pbProgress.Maximum = Math.Max(storage.Count, 1);
        }

        public bool WasCancelled { get { return m_wasCancelled; } }
        public int SecretDataFoundCount { get { return m_secretDataFoundCount; } }

        /// <summary>
        /// Called before each record is decrypted. Lets the window paint and the Cancel button
        /// be clicked between records.
        /// </summary>
        public void UpdateProgress(string recordName)
        {
            lblRecordName.Text = recordName;
            if (pbProgress.Value < pbProgress.Maximum)
            {
                pbProgress.Value++;
            }
            Application.DoEvents();
        }

        private void frmEncryptedDataSearchProgress_Shown(object sender, EventArgs e)
        {
            Application.DoEvents();
            // The main window clears the master password bytes once the search ends.
            m_wasCancelled = GeneralUtilities.MainForm.DoSearchSecretDataExternal(this, m_listViewItemsSearchStorage, m_masterPasswordCleartextBytes,
                m_secretDataFoundGroup, m_bothFoundGroup, m_searchStrings, out m_secretDataFoundCount);
            m_masterPasswordCleartextBytes = null;
            this.DialogResult = m_wasCancelled ? DialogResult.Cancel : DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            m_wasCancelled = true;
            btnCancel.Enabled = false;
        }
    }
}
