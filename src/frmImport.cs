/*
 * Lets the user pick an exported XML file of Secure Data Records, lists the file's records with
 * checkboxes, and copies the checked ones into the user's own data set. Choosing a file opens a
 * special import data interface, then fills the list view. Each record object is kept in its
 * item's Tag, so the import step reads records straight from the list. Check events keep a shared
 * count in step with the Import button, the status bar and a tri-state select-all box. A flag
 * mutes these events during batch changes. Import takes one of two paths, fixed when the file
 * loads: a direct copy if the file's Master Password hash equals the active user's, or decrypt
 * with the exporter's password and re-encrypt with the user's own.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace SecureDataOrganizerApp
{
    /// <summary>
    /// The designer-built fields and InitializeComponent sit alongside hand-written state and
    /// handlers; the import data interface opened here is closed again when a new file replaces it
    /// and when the form closes.
    /// </summary>
    internal class frmImport : Form
    {
        /// <summary>
        /// Designer container for non-control components; Dispose releases it when it has been
        /// created.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.StatusStrip statusStrip1;

        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;

        private System.Windows.Forms.Button btnCancel;

        private System.Windows.Forms.Button btnImport;

        private System.Windows.Forms.Label label9;

        private System.Windows.Forms.PictureBox pictureBox3;

        private System.Windows.Forms.Label label11;

        private System.Windows.Forms.LinkLabel llBrowseForImportFile;

        private System.Windows.Forms.Label llSelectedFileCaption;

        private System.Windows.Forms.Label llUserNameCaption;

        /// <summary>
        /// Filter offers *.xml first and all files second, so a file of any extension can still be
        /// chosen and is then judged by the import interface.
        /// </summary>
        private System.Windows.Forms.OpenFileDialog openFileDialog1;

        private System.Windows.Forms.Label lblSelectedImportFile;

        private System.Windows.Forms.Label lblImportFileUserName;

        private System.Windows.Forms.GroupBox gbImport;

        private System.Windows.Forms.Label lblNote;

        private System.Windows.Forms.PictureBox pbNote;

        private System.Windows.Forms.Label label2;

        private System.Windows.Forms.PictureBox pictureBox1;

        private System.Windows.Forms.Label lblNoteCaption;

        private System.Windows.Forms.Label label1;

        /// <summary>
        /// Checkable detail list whose items carry the SecureDataRecord in Tag; its height and top
        /// are changed at run time depending on whether the Master Password note is shown.
        /// </summary>
        private System.Windows.Forms.ListView lvSecureDataRecords;

        private System.Windows.Forms.ColumnHeader columnHeader1;

        private System.Windows.Forms.ColumnHeader columnHeader2;

        private System.Windows.Forms.ColumnHeader columnHeader3;

        private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar1;

        /// <summary>
        /// Select-all box whose state mirrors the checked count: unchecked for none, checked for
        /// all, indeterminate for some.
        /// </summary>
        private System.Windows.Forms.CheckBox chkSelectUnselectAllRecords;

        // protected override void Dispose(bool disposing) 
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit dispose, not when called from a
            // finalizer.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // The base call disposes the form's child controls and window handle.
            base.Dispose(disposing);
        }

        // private void InitializeComponent() 
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmImport));
            System.Windows.Forms.ListViewGroup listViewGroup1 = new System.Windows.Forms.ListViewGroup("ListViewGroup", System.Windows.Forms.HorizontalAlignment.Left);
            System.Windows.Forms.ListViewGroup listViewGroup2 = new System.Windows.Forms.ListViewGroup("ListViewGroup", System.Windows.Forms.HorizontalAlignment.Left);
            statusStrip1 = new System.Windows.Forms.StatusStrip();
            toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            toolStripProgressBar1 = new System.Windows.Forms.ToolStripProgressBar();
            btnCancel = new System.Windows.Forms.Button();
            btnImport = new System.Windows.Forms.Button();
            label9 = new System.Windows.Forms.Label();
            pictureBox3 = new System.Windows.Forms.PictureBox();
            label11 = new System.Windows.Forms.Label();
            llBrowseForImportFile = new System.Windows.Forms.LinkLabel();
            llSelectedFileCaption = new System.Windows.Forms.Label();
            llUserNameCaption = new System.Windows.Forms.Label();
            openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            lblSelectedImportFile = new System.Windows.Forms.Label();
            lblImportFileUserName = new System.Windows.Forms.Label();
            gbImport = new System.Windows.Forms.GroupBox();
            lblNote = new System.Windows.Forms.Label();
            pbNote = new System.Windows.Forms.PictureBox();
            label2 = new System.Windows.Forms.Label();
            pictureBox1 = new System.Windows.Forms.PictureBox();
            lblNoteCaption = new System.Windows.Forms.Label();
            label1 = new System.Windows.Forms.Label();
            lvSecureDataRecords = new System.Windows.Forms.ListView();
            columnHeader1 = new System.Windows.Forms.ColumnHeader();
            columnHeader2 = new System.Windows.Forms.ColumnHeader();
            columnHeader3 = new System.Windows.Forms.ColumnHeader();
            chkSelectUnselectAllRecords = new System.Windows.Forms.CheckBox();
            statusStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(pictureBox3)).BeginInit();
            gbImport.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(pbNote)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBox1)).BeginInit();
            SuspendLayout();
            // 
            // statusStrip1
            // 
            statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { toolStripStatusLabel1, toolStripProgressBar1 });
            statusStrip1.Location = new System.Drawing.Point(0, 478);
            statusStrip1.Name = "statusStrip1";
            statusStrip1.Size = new System.Drawing.Size(641, 22);
            statusStrip1.TabIndex = 102;
            statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            toolStripStatusLabel1.Size = new System.Drawing.Size(172, 17);
            toolStripStatusLabel1.Text = "Choose a file to import to continue";
            // 
            // toolStripProgressBar1
            // 
            toolStripProgressBar1.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            toolStripProgressBar1.Name = "toolStripProgressBar1";
            toolStripProgressBar1.Size = new System.Drawing.Size(200, 16);
            toolStripProgressBar1.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            toolStripProgressBar1.Visible = false;
            // 
            // btnCancel
            // 
            btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            btnCancel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            btnCancel.Location = new System.Drawing.Point(551, 444);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(78, 23);
            btnCancel.TabIndex = 101;
            btnCancel.Text = "C&ancel";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnImport
            // 
            btnImport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            btnImport.Enabled = false;
            btnImport.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            btnImport.Location = new System.Drawing.Point(467, 444);
            btnImport.Name = "btnImport";
            btnImport.Size = new System.Drawing.Size(78, 23);
            btnImport.TabIndex = 100;
            btnImport.Text = "&Import Now";
            btnImport.UseVisualStyleBackColor = true;
            btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // label9
            // 
            label9.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            label9.AutoEllipsis = true;
            label9.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label9.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(70)))), ((int)(((byte)(213)))));
            label9.Location = new System.Drawing.Point(70, 21);
            label9.Name = "label9";
            label9.Size = new System.Drawing.Size(550, 36);
            label9.TabIndex = 108;
            label9.Text = "You can import one or more Secure Data Records from a file that was exported from " +
                "Secure Data Organizer. To begin, click below to choose a file containing the Sec" +
                "ure Data Record(s) you want to import.";
            // 
            // pictureBox3
            // 
            pictureBox3.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox3.Image")));
            pictureBox3.Location = new System.Drawing.Point(12, 21);
            pictureBox3.Name = "pictureBox3";
            pictureBox3.Size = new System.Drawing.Size(16, 16);
            pictureBox3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            pictureBox3.TabIndex = 110;
            pictureBox3.TabStop = false;
            // 
            // label11
            // 
            label11.AutoEllipsis = true;
            label11.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label11.Location = new System.Drawing.Point(30, 21);
            label11.Name = "label11";
            label11.Size = new System.Drawing.Size(28, 16);
            label11.TabIndex = 106;
            label11.Text = "Tip:";
            // 
            // llBrowseForImportFile
            // 
            llBrowseForImportFile.ActiveLinkColor = System.Drawing.Color.Blue;
            llBrowseForImportFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            llBrowseForImportFile.AutoEllipsis = true;
            llBrowseForImportFile.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            llBrowseForImportFile.Image = ((System.Drawing.Image)(resources.GetObject("llBrowseForImportFile.Image")));
            llBrowseForImportFile.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            llBrowseForImportFile.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            llBrowseForImportFile.Location = new System.Drawing.Point(68, 57);
            llBrowseForImportFile.Name = "llBrowseForImportFile";
            llBrowseForImportFile.Padding = new System.Windows.Forms.Padding(21, 4, 0, 0);
            llBrowseForImportFile.Size = new System.Drawing.Size(542, 22);
            llBrowseForImportFile.TabIndex = 111;
            llBrowseForImportFile.TabStop = true;
            llBrowseForImportFile.Text = "Choose Import File...";
            llBrowseForImportFile.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llBrowseForImportFile_LinkClicked);
            // 
            // llSelectedFileCaption
            // 
            llSelectedFileCaption.AutoEllipsis = true;
            llSelectedFileCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            llSelectedFileCaption.Location = new System.Drawing.Point(68, 90);
            llSelectedFileCaption.Name = "llSelectedFileCaption";
            llSelectedFileCaption.Size = new System.Drawing.Size(126, 19);
            llSelectedFileCaption.TabIndex = 112;
            llSelectedFileCaption.Text = "Selected Import File:";
            llSelectedFileCaption.TextAlign = System.Drawing.ContentAlignment.TopRight;
            llSelectedFileCaption.Visible = false;
            // 
            // llUserNameCaption
            // 
            llUserNameCaption.AutoEllipsis = true;
            llUserNameCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            llUserNameCaption.Location = new System.Drawing.Point(68, 109);
            llUserNameCaption.Name = "llUserNameCaption";
            llUserNameCaption.Size = new System.Drawing.Size(126, 19);
            llUserNameCaption.TabIndex = 112;
            llUserNameCaption.Text = "User Name:";
            llUserNameCaption.TextAlign = System.Drawing.ContentAlignment.TopRight;
            llUserNameCaption.Visible = false;
            // 
            // openFileDialog1
            // 
            openFileDialog1.DefaultExt = "xml";
            openFileDialog1.Filter = "Secure Data Record Data Files (*.xml)|*.xml|All Files *.*)|*.*";
            openFileDialog1.Title = "Open Secure Data Records Data File...";
            // 
            // lblSelectedImportFile
            // 
            lblSelectedImportFile.AutoEllipsis = true;
            lblSelectedImportFile.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblSelectedImportFile.ForeColor = System.Drawing.Color.Blue;
            lblSelectedImportFile.Location = new System.Drawing.Point(200, 90);
            lblSelectedImportFile.Name = "lblSelectedImportFile";
            lblSelectedImportFile.Size = new System.Drawing.Size(403, 19);
            lblSelectedImportFile.TabIndex = 112;
            lblSelectedImportFile.Text = "{ import file }";
            lblSelectedImportFile.Visible = false;
            // 
            // lblImportFileUserName
            // 
            lblImportFileUserName.AutoEllipsis = true;
            lblImportFileUserName.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblImportFileUserName.ForeColor = System.Drawing.Color.Blue;
            lblImportFileUserName.Location = new System.Drawing.Point(200, 109);
            lblImportFileUserName.Name = "lblImportFileUserName";
            lblImportFileUserName.Size = new System.Drawing.Size(403, 19);
            lblImportFileUserName.TabIndex = 112;
            lblImportFileUserName.Text = "{ username }";
            lblImportFileUserName.Visible = false;
            // 
            // gbImport
            // 
            gbImport.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            gbImport.Controls.Add(lblNote);
            gbImport.Controls.Add(pbNote);
            gbImport.Controls.Add(label2);
            gbImport.Controls.Add(pictureBox1);
            gbImport.Controls.Add(lblNoteCaption);
            gbImport.Controls.Add(label1);
            gbImport.Controls.Add(lvSecureDataRecords);
            gbImport.Location = new System.Drawing.Point(15, 136);
            gbImport.Name = "gbImport";
            gbImport.Size = new System.Drawing.Size(614, 296);
            gbImport.TabIndex = 113;
            gbImport.TabStop = false;
            gbImport.Text = "Secure Data Records Available for Import";
            gbImport.Visible = false;
            // 
            // lblNote
            // 
            lblNote.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            lblNote.AutoEllipsis = true;
            lblNote.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblNote.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(70)))), ((int)(((byte)(213)))));
            lblNote.Location = new System.Drawing.Point(66, 73);
            lblNote.Name = "lblNote";
            lblNote.Size = new System.Drawing.Size(536, 46);
            lblNote.TabIndex = 115;
            lblNote.Text = resources.GetString("lblNote.Text");
            lblNote.Visible = false;
            // 
            // pbNote
            // 
            pbNote.Image = ((System.Drawing.Image)(resources.GetObject("pbNote.Image")));
            pbNote.Location = new System.Drawing.Point(8, 73);
            pbNote.Name = "pbNote";
            pbNote.Size = new System.Drawing.Size(16, 16);
            pbNote.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            pbNote.TabIndex = 118;
            pbNote.TabStop = false;
            pbNote.Visible = false;
            // 
            // label2
            // 
            label2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            label2.AutoEllipsis = true;
            label2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(70)))), ((int)(((byte)(213)))));
            label2.Location = new System.Drawing.Point(66, 27);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(536, 46);
            label2.TabIndex = 116;
            label2.Text = "The file you chose to import contains one or more Secure Data Records, shown belo" +
                "w. Select one or more of these Secure Data Records to import by checking the bo" +
                "xes on the left. Then, click \"Import.\"";
            // 
            // pictureBox1
            // 
            pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            pictureBox1.Location = new System.Drawing.Point(8, 27);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new System.Drawing.Size(16, 16);
            pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            pictureBox1.TabIndex = 117;
            pictureBox1.TabStop = false;
            // 
            // lblNoteCaption
            // 
            lblNoteCaption.AutoEllipsis = true;
            lblNoteCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblNoteCaption.Location = new System.Drawing.Point(26, 73);
            lblNoteCaption.Name = "lblNoteCaption";
            lblNoteCaption.Size = new System.Drawing.Size(39, 18);
            lblNoteCaption.TabIndex = 114;
            lblNoteCaption.Text = "Note:";
            lblNoteCaption.Visible = false;
            // 
            // label1
            // 
            label1.AutoEllipsis = true;
            label1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label1.Location = new System.Drawing.Point(26, 27);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(28, 16);
            label1.TabIndex = 113;
            label1.Text = "Tip:";
            // 
            // lvSecureDataRecords
            // 
            lvSecureDataRecords.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            lvSecureDataRecords.CheckBoxes = true;
            lvSecureDataRecords.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { columnHeader1, columnHeader2, columnHeader3 });
            lvSecureDataRecords.Cursor = System.Windows.Forms.Cursors.Default;
            lvSecureDataRecords.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lvSecureDataRecords.FullRowSelect = true;
            listViewGroup1.Header = "ListViewGroup";
            listViewGroup1.Name = "listViewGroup1";
            listViewGroup2.Header = "ListViewGroup";
            listViewGroup2.Name = "listViewGroup2";
            lvSecureDataRecords.Groups.AddRange(new System.Windows.Forms.ListViewGroup[] { listViewGroup1, listViewGroup2 });
            lvSecureDataRecords.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            lvSecureDataRecords.Location = new System.Drawing.Point(9, 128);
            lvSecureDataRecords.MultiSelect = false;
            lvSecureDataRecords.Name = "lvSecureDataRecords";
            lvSecureDataRecords.ShowGroups = false;
            lvSecureDataRecords.Size = new System.Drawing.Size(593, 157);
            lvSecureDataRecords.Sorting = System.Windows.Forms.SortOrder.Ascending;
            lvSecureDataRecords.TabIndex = 110;
            lvSecureDataRecords.UseCompatibleStateImageBehavior = false;
            lvSecureDataRecords.View = System.Windows.Forms.View.Details;
            lvSecureDataRecords.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lvSecureDataRecords_ItemChecked);
            // 
            // columnHeader1
            // 
            columnHeader1.Name = "columnHeader1";
            columnHeader1.Text = "Name";
            columnHeader1.Width = 218;
            // 
            // columnHeader2
            // 
            columnHeader2.Name = "columnHeader2";
            columnHeader2.Text = "Type";
            columnHeader2.Width = 174;
            // 
            // columnHeader3
            // 
            columnHeader3.Name = "columnHeader3";
            columnHeader3.Text = "Date Modified";
            columnHeader3.Width = 157;
            // 
            // chkSelectUnselectAllRecords
            // 
            chkSelectUnselectAllRecords.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            chkSelectUnselectAllRecords.AutoEllipsis = true;
            chkSelectUnselectAllRecords.Cursor = System.Windows.Forms.Cursors.Hand;
            chkSelectUnselectAllRecords.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            chkSelectUnselectAllRecords.ForeColor = System.Drawing.Color.Blue;
            chkSelectUnselectAllRecords.Location = new System.Drawing.Point(15, 448);
            chkSelectUnselectAllRecords.Name = "chkSelectUnselectAllRecords";
            chkSelectUnselectAllRecords.Size = new System.Drawing.Size(440, 17);
            chkSelectUnselectAllRecords.TabIndex = 114;
            chkSelectUnselectAllRecords.Text = "Select / Unselect All Secure Data Records";
            chkSelectUnselectAllRecords.UseVisualStyleBackColor = true;
            chkSelectUnselectAllRecords.Visible = false;
            chkSelectUnselectAllRecords.CheckedChanged += new System.EventHandler(this.chkSelectUnselectAllRecords_CheckedChanged);
            // 
            // frmImport
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(641, 500);
            Controls.Add(chkSelectUnselectAllRecords);
            Controls.Add(gbImport);
            Controls.Add(llUserNameCaption);
            Controls.Add(lblImportFileUserName);
            Controls.Add(lblSelectedImportFile);
            Controls.Add(llSelectedFileCaption);
            Controls.Add(llBrowseForImportFile);
            Controls.Add(label9);
            Controls.Add(pictureBox3);
            Controls.Add(label11);
            Controls.Add(statusStrip1);
            Controls.Add(btnCancel);
            Controls.Add(btnImport);
            DoubleBuffered = true;
            Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            Name = "frmImport";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Import";
            Shown += new System.EventHandler(this.frmImport_Shown);
            FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmImport_FormClosing);
            statusStrip1.ResumeLayout(false);
            statusStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(pictureBox3)).EndInit();
            gbImport.ResumeLayout(false);
            gbImport.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(pbNote)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBox1)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Open interface over the chosen import file, or null before a file loads or after a file
        /// is rejected; any previous instance is closed before this is replaced.
        /// </summary>
        private SecureDataRecordsDataInterface m_importSdrdi = null;
        /// <summary>
        /// Set each time a file loads; handleImportNow uses it to choose between the direct copy
        /// and the decrypt-and-re-encrypt path.
        /// </summary>
        private bool m_masterPasswordsMatch = false;

        /// <summary>
        /// Starts true so check events raised while the form is built and before it is shown are
        /// ignored; batch operations set it true so each item change does not trigger a full
        /// recount.
        /// </summary>
        private bool m_suppressItemCheckProcessing = true;
        /// <summary>
        /// True while the list view sits in its lower, shorter layout below the note. The designer
        /// places it there, so the flag starts true.
        /// </summary>
        private bool m_listviewIsReducedSize = true;
        /// <summary>
        /// Designer top of the list view inside the group box, captured when the form is first
        /// shown; it is the position the shorter layout returns to.
        /// </summary>
        private int m_listviewOriginalTop = 0;
        /// <summary>
        /// Height added when the list grew into the note's space, kept so the exact amount can be
        /// removed later. Example: original top 128 and note icon top 73 give 55, so height 157
        /// becomes 212.
        /// </summary>
        private int m_listviewHeightIncrease = 0;


        // public frmImport() 
        public frmImport()
        {
            // Must run first, since every later line uses controls it creates.
            InitializeComponent();

            // Turns on form double buffering and extends it to the list view to reduce flicker
            // while items are refilled.
            enableDoubleBuffering();

            // Shares the main window's small image list, so indices from
            // ImageListManager.GetImageIndexByType show the same icons here.
            lvSecureDataRecords.SmallImageList = GeneralUtilities.MainForm.lvSecureDataRecords.SmallImageList;
            // Shows the ascending sort arrow on the Name column, which matches the list's Sorting
            // setting.
            GeneralUtilities.SetListViewHeaderSortIcon(lvSecureDataRecords, 0, true);
            // Highlights the Name column as the sorted column; this needs the list's window
            // handle, which reading Handle creates if needed.
            GeneralUtilities.SetListviewSelectedColumn(lvSecureDataRecords.Handle, 0);

        }   // end of frmImport constructor


        // private void btnCancel_Click(object sender, EventArgs e) 
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Closing raises FormClosing, which releases the open import interface.
            Close();

        }   // end of btnCancel_Click(...)


        // private void llBrowseForImportFile_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) 
        private void llBrowseForImportFile_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Only a left-button click starts the browse; other buttons do nothing.
            if (e.Button == MouseButtons.Left)
            {
                handleBrowseForImportFile();
            }

        }   // end of llBrowseForImportFile_LinkClicked(...)


        // private void handleBrowseForImportFile() 
        private void handleBrowseForImportFile()
        {
            // Modal to this form; only a Cancel result is treated as backing out.
            DialogResult drOpenFileResult = openFileDialog1.ShowDialog(this);
            // Repaints the area the dialog covered and pumps messages before the file load, which
            // can be slow and would otherwise leave a blank region.
            this.Refresh();
            Application.DoEvents();

            // Any result other than Cancel, normally OK, carries on with the chosen file name.
            if (drOpenFileResult != DialogResult.Cancel)
            {
                // Get the filename of the import file

                string importFileName = openFileDialog1.FileName;

                // The wait cursor is set and messages pumped so it shows before the file is
                // opened.
                this.Cursor = Cursors.WaitCursor;
                this.UseWaitCursor = true;
                Application.DoEvents();

                // The old file's interface is closed before its reference is overwritten;
                // otherwise it would stay open until the form is collected.
                if (m_importSdrdi != null)
                {
                    m_importSdrdi.CloseInstance();
                }

                // Test if the import file is a valid file

                m_importSdrdi = SecureDataRecordsDataInterface.getSpecialInstanceSecureDataRecordsDataInterfaceForImport(importFileName);
                // A null result means the file could not be opened or was not accepted as an
                // export; m_importSdrdi stays null after this branch.
                if (m_importSdrdi == null)
                {
                    this.Cursor = Cursors.Default;
                    this.UseWaitCursor = false;

                    // The previous file is closed already, so its records leave the list and
                    // nothing is left to import.
                    GeneralUtilities.clearAllListViewItemTags(lvSecureDataRecords);
                    // Tags are cleared first so no item still holds a record from the closed file.
                    lvSecureDataRecords.Items.Clear();
                    // With the list empty the count is zero, which disables Import and shows the
                    // "No Secure Data Records selected" status.
                    updateStatusBarByCount(handleEnableImportButton());
                    // Zero clears the select-all box.
                    updateTriStateCheckboxState(0);

                    MessageBox.Show(this, "The selected Secure Data Records import file is either corrupt, invalid, or unable to be accessed.",
                        "Invalid File", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    // Returning here skips updating the file caption, so the labels keep whatever
                    // they showed before.
                    return;
                }

                // The path is set only after the file is accepted.
                lblSelectedImportFile.Text = importFileName;

                // Loads the list and lays out the note area for the newly opened file.
                proceedWithGoodInputFile();

                this.Cursor = Cursors.Default;
                this.UseWaitCursor = false;
            }

        }   // end of handleBrowseForImportFile()


        // private void proceedWithGoodInputFile() 
        private void proceedWithGoodInputFile()
        {
            // Precondition: handleBrowseForImportFile only calls this after a non-null interface
            // is obtained.
            ErrorManager.Assert(m_importSdrdi != null, 82343423);

            // Shows the data set's display name from the import file, with the caption labels that
            // were hidden in the designer.
            lblImportFileUserName.Text = m_importSdrdi.DataSetDisplayName;
            lblImportFileUserName.Visible = true;
            lblSelectedImportFile.Visible = true;
            chkSelectUnselectAllRecords.Visible = true;
            llSelectedFileCaption.Visible = true;
            llUserNameCaption.Visible = true;

            // Must run before the count below so the count reflects the new, fully unchecked item
            // set.
            populateRecordsFromImportDataInterface();

            // Newly loaded items are all unchecked, so the count starts at zero, Import is disabled
            // and the select-all box is cleared.
            updateStatusBarByCount(handleEnableImportButton()); // 0 items selected to start off with
            updateTriStateCheckboxState(0);

            // Test if the file Master Password is the same as the user's

            m_masterPasswordsMatch = EncryptionManager.ArrayCompare(m_importSdrdi.DataSetMasterPasswordHashBytes, UserManager.ActiveUserMasterPasswordHashBytes);
            // The match is decided by byte-comparing the file's stored Master Password hash with
            // the active user's hash; a match means the records' secret data can be copied as is.
            if (m_masterPasswordsMatch)
            {
                // Master Passwords are the same

                lblNote.Visible = false;
                lblNoteCaption.Visible = false;
                pbNote.Visible = false;

                // With the note hidden, the list moves up to the note icon's row and takes over
                // its space.
                lvSecureDataRecords.Top = pbNote.Top;

                // Resize the list view to be taller
                if (m_listviewIsReducedSize)
                {
                    // Worked amount: original top 128 minus new top 73 gives 55 pixels of extra
                    // height.
                    m_listviewHeightIncrease = m_listviewOriginalTop - lvSecureDataRecords.Top;

                    // Growing only while the flag says reduced keeps repeated matching files from
                    // adding the increase more than once.
                    lvSecureDataRecords.Height = lvSecureDataRecords.Height + m_listviewHeightIncrease;
                }

                // Records the taller layout so a later non-matching file knows to shrink it back.
                m_listviewIsReducedSize = false;
            }
            else
            {
                // Master Passwords are different

                lblNote.Visible = true;
                lblNoteCaption.Visible = true;

                // Returns the list to its designer position below the note.
                lvSecureDataRecords.Top = m_listviewOriginalTop;

                // Resize the list view to be shorter
                if (!m_listviewIsReducedSize)
                {
                    // Removes exactly the height added earlier, then zeroes the stored increase so
                    // it cannot be subtracted twice.
                    lvSecureDataRecords.Height = lvSecureDataRecords.Height - m_listviewHeightIncrease;
                    m_listviewHeightIncrease = 0;
                }

                // The icon is shown after the layout change along with the caption and note text,
                // which warn that the exporter's password will be needed.
                pbNote.Visible = true;
                m_listviewIsReducedSize = true;
            }

            // The group box starts hidden and is shown from the first good file on.
            gbImport.Visible = true;

        }   // end of proceedWithGoodInputFile()


        // private void populateRecordsFromImportDataInterface() 
        private void populateRecordsFromImportDataInterface()
        {
            // Precondition: a valid import interface must be open.
            ErrorManager.Assert(m_importSdrdi != null, 298374);

            // Muted so adding items does not fire the count and status updates once per item.
            m_suppressItemCheckProcessing = true;

            // BeginUpdate stops repainting during the clear and bulk add; it is paired with
            // EndUpdate below.
            lvSecureDataRecords.BeginUpdate();
            lvSecureDataRecords.SuspendLayout();

            // Drops record references from the old items before they are removed.
            GeneralUtilities.clearAllListViewItemTags(lvSecureDataRecords);
            lvSecureDataRecords.Items.Clear();        // clear all list view items
            // Removes the two placeholder groups from the designer; groups are not shown anyway.
            lvSecureDataRecords.Groups.Clear();       // clear all groups

            int numRecords = 0;

            // We create the enumerator first, because it tells us the number of records...

            List<SecureDataRecord>.Enumerator secureDataRecordsEnumerator = m_importSdrdi.getAllSecureDataRecordsEnumerator(out numRecords);

            // .. which we need to create our array of items for appending

            ListViewItem[] listViewItems = new ListViewItem[numRecords];
            // The interface returns the record count alongside the enumerator, so the array is
            // sized before any item is built.
            SecureDataRecord secureDataRecord = null;

            // Convert the secure data record into a list view item

            int i = 0;

            // Fills the array in enumeration order; the list's ascending sort then reorders the
            // items by name text.
            while (secureDataRecordsEnumerator.MoveNext())
            {
                secureDataRecord = secureDataRecordsEnumerator.Current;

                // Each record handed out by the interface is expected to be non-null.
                ErrorManager.Assert(secureDataRecord != null, 98751283);

                // Create a new list view item, and set up its sub items

                ListViewItem newListViewItem = populateListViewItemWithSecureDataRecord(secureDataRecord);

                // The icon is chosen by record type from the shared image list set in the
                // constructor.
                newListViewItem.ImageIndex = ImageListManager.GetImageIndexByType(secureDataRecord.Type);

                listViewItems[i] = (newListViewItem);
                i++;
            }

            // One AddRange call adds all items in a single batch instead of one insert per record.
            lvSecureDataRecords.Items.AddRange(listViewItems);

            lvSecureDataRecords.EndUpdate();
            lvSecureDataRecords.ResumeLayout();

            // Check events are live again once the list is complete; every new item starts
            // unchecked.
            m_suppressItemCheckProcessing = false;

        }   // end of populateRecordsFromImportDataInterface()


        // private static ListViewItem populateListViewItemWithSecureDataRecord(SecureDataRecord secureDataRecord) 
        private static ListViewItem populateListViewItemWithSecureDataRecord(SecureDataRecord secureDataRecord)
        {
            // The item's Text is column 0 (Name); the two added subitems give indices 1 and 2 for
            // Type and Date Modified.
            ListViewItem newItem = new ListViewItem();

            // Set the array of subitem count to the number of columns

            newItem.SubItems.Add(String.Empty);
            // Without both of these, writing SubItems[1] and SubItems[2] below would be out of
            // range.
            newItem.SubItems.Add(String.Empty);

            // Set the subitem for name item

            if (String.IsNullOrEmpty(secureDataRecord.Name))
            {
                // A null or empty name shows as "(No Name)", so the row is never blank.
                newItem.Text = "(No Name)";
            }
            else
            {
                newItem.Text = secureDataRecord.Name;
            }

            // Set the subitem for Type item

            newItem.SubItems[1].Text = SecureDataRecordTypeManager.translateSecureDataRecordType(secureDataRecord.Type);

            // Set the subitem for Date Modified item

            DateTime modifiedOn = secureDataRecord.ModifiedOn;
            // Date and time are formatted with the current culture's short patterns, joined by a
            // space.
            newItem.SubItems[2].Text = modifiedOn.ToShortDateString() + " " + modifiedOn.ToShortTimeString();
            newItem.SubItems[2].Tag = String.Empty;         // sort using .Text field, not Tag

            // Set the tag attribute of the new item to the secure data record object

            newItem.Tag = secureDataRecord;

            // Tag holds the live record object; both import paths cast it back from the checked
            // items.
            return newItem;

        }   // end of populateListViewItemWithSecureDataRecord(...)


        // private void lvSecureDataRecords_ItemChecked(object sender, ItemCheckedEventArgs e) 
        private void lvSecureDataRecords_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            // Ignored while a batch change or programmatic update is running; those callers
            // refresh the button, status and box themselves.
            if (!m_suppressItemCheckProcessing)
            {
                // Toggle the enabled status of the import button based on the number on list view items checked

                int numberCheckedItems = handleEnableImportButton();

                // The single count from handleEnableImportButton feeds both the status text and
                // the select-all box, so the list is scanned only once per event.
                updateStatusBarByCount(numberCheckedItems);

                // Example: checking 2 of 5 items makes the select-all box indeterminate.
                updateTriStateCheckboxState(numberCheckedItems);
            }

        }   // end of lvSecureDataRecords_ItemChecked(...)


        // private int handleEnableImportButton() 
        private int handleEnableImportButton()
        {
            // We don't enable the import button until something is selected

            int numberCheckedItems = getCheckedListViewItemCount();

            // Import is enabled only when at least one item is checked; zero disables it.
            btnImport.Enabled = (numberCheckedItems > 0);

            // Returns the count so callers can reuse it without another scan.
            return numberCheckedItems;

        }   // end of handleEnableImportButton()


        // private int getCheckedListViewItemCount() 
        private int getCheckedListViewItemCount()
        {
            // Walks the full item list on each call, so the cost grows with the number of records.
            int numberItemsChecked = 0;

            // Iterate over the list of import items to count the number of them that are checked

            foreach (ListViewItem item in lvSecureDataRecords.Items)
            {
                // Null entries are skipped and not counted.
                if (item != null && item.Checked)
                {
                    numberItemsChecked++;
                }
            }

            return numberItemsChecked;

        }   // end of getCheckedListViewItemCount()


        // private void updateStatusBarByCount(int count) 
        private void updateStatusBarByCount(int count)
        {
            // Zero gets its own message rather than "0 ... selected".
            if (count == 0)
            {
                toolStripStatusLabel1.Text = "No Secure Data Records selected for import";
                return;
            }

            // Worked examples: 1 gives "1 Secure Data Record selected for import"; 3 gives "3
            // Secure Data Records selected for import".
            string pluralityModifier = (count == 1) ? String.Empty : "s";

            toolStripStatusLabel1.Text = count.ToString() + " Secure Data Record" + pluralityModifier + " selected for import";

        }   // end of updateStatusBarByCount(...)


        // private void llSelectAllRecords_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) 
        private void llSelectAllRecords_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Left-button only; checks every record in the list.
            if (e.Button == MouseButtons.Left)
            {
                handleCheckOrUncheckAllRecords(true);
            }

        }   // end of llSelectAllRecords_LinkClicked(...)


        // private void handleCheckOrUncheckAllRecords(bool doCheck) 
        private void handleCheckOrUncheckAllRecords(bool doCheck)
        {
            // Muted so setting each item's Checked does not trigger a full recount and a
            // select-all box update for every item.
            m_suppressItemCheckProcessing = true;

            // Iterate over the list of import items

            foreach (ListViewItem item in lvSecureDataRecords.Items)
            {
                if (item != null)
                {
                    // Every non-null item gets the same state, whatever it was before.
                    item.Checked = doCheck; // mark this item as checked or unchecked
                }
            }

            // Turned back on before the single recount, which then enables or disables Import and
            // sets the status text once for the whole batch.
            m_suppressItemCheckProcessing = false;

            // Toggle the enabled status of the import button based on the number on list view items checked

            updateStatusBarByCount(handleEnableImportButton());

        }   // end of handleCheckOrUncheckAllRecords(...)


        // private void llClearAllSelections_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) 
        private void llClearAllSelections_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Left-button only; unchecks every record.
            if (e.Button == MouseButtons.Left)
            {
                handleCheckOrUncheckAllRecords(false);
            }

        }   // end of llClearAllSelections_LinkClicked(...)


        // private void btnImport_Click(object sender, EventArgs e) 
        private void btnImport_Click(object sender, EventArgs e)
        {
            // Which import path runs depends on the password match worked out when the file
            // loaded.
            handleImportNow();

        }   // end of btnImport_Click(...)


        // private void enableDoubleBuffering() 
        private void enableDoubleBuffering()
        {
            // Set self double buffering

            DoubleBuffered = true;
            // With the two SetStyle calls, all painting happens in WM_PAINT into an off-screen
            // buffer.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

            // Set buffering for all controls

            GeneralUtilities.SetDoubleBuffer(lvSecureDataRecords);

        }   // end of enableDoubleBuffering()


        // private void doImportWithSameMasterPassword() 
        private void doImportWithSameMasterPassword()
        {
            // Messages are pumped so the wait cursor shows before the import loop runs.
            this.Cursor = Cursors.WaitCursor;
            this.UseWaitCursor = true;
            Application.DoEvents();

            // The 5 is only an initial capacity; the list grows with any number of duplicates.
            List<SecureDataRecord> duplicatesList = new List<SecureDataRecord>(5);

            // The user's own data set, which is the import target.
            SecureDataRecordsDataInterface localSdrdi = SecureDataRecordsDataInterface.GetSecureDataRecordsDataInterface();
            ErrorManager.Assert(localSdrdi != null, 29387523);

            // Get the dataset ID of the secure data records import file

            string importFileDataSetID = m_importSdrdi.DataSetID;

            // Iterate over the list of import items

            int numberOfRecordsImported = 0;
            // The import file's data set ID is passed with each imported record.
            SecureDataRecord importSecureDataRecord;

            // Only checked, non-null items are imported; each item's Tag supplies the record
            // object.
            foreach (ListViewItem item in lvSecureDataRecords.Items)
            {
                if (item != null && item.Checked)
                {
                    importSecureDataRecord = (SecureDataRecord)item.Tag;
                    ErrorManager.Assert(importSecureDataRecord != null, 94214092);

                    // Make sure we aren't importing a duplicate

                    if (localSdrdi.doesRecordWithIDExist(importSecureDataRecord.ID))
                    {
                        // We know there's a record in our current data file that has the same ID as the one we're
                        // trying to import, so we can't import it without user intervention. Let's keep track
                        // of this particular one and report it at the end.

                        duplicatesList.Add(importSecureDataRecord);
                        // A duplicate is one whose ID already exists locally; it is skipped and
                        // listed at the end rather than overwriting the local record.
                        continue;
                    }

                    // If we haven't encountered a duplicate, we can import this record

                    localSdrdi.importSecureDataRecord(importSecureDataRecord, importFileDataSetID, true, true);
                    // Counts only records actually handed to the local data interface, not
                    // duplicates.
                    numberOfRecordsImported++;
                }
            }

            // The local file is saved and the change event raised only when at least one record
            // went in, and then only once for the whole batch.
            if (numberOfRecordsImported > 0)
            {
                localSdrdi.SaveDataSetToXML();
                // One batch-wide notification replaces per-record change events, so views of the
                // data model refresh once.
                localSdrdi.ForceOnDataModelChangedEventForAddOrImportBatchOperation();
            }

            // Generate a list of the duplicates

            StringBuilder duplicatesListSB = new StringBuilder();

            // Each duplicate is listed as one line of its ToString text.
            foreach (SecureDataRecord duplicateSecureDataRecord in duplicatesList)
            {
                duplicatesListSB.AppendLine(duplicateSecureDataRecord.ToString());
            }

            // When there are no duplicates this segment is empty and the message ends after the
            // count.
            string duplicatesMessageSegment = (duplicatesList.Count == 0) ? String.Empty :
                "\n\nThe following Secure Data Records were not imported, because they were identified as duplicates " +
                "of records in your current Secure Data Records data file:\n\n" + duplicatesListSB.ToString();

            // Example: 1 gives "1 Secure Data Record", any other count including 0 gives
            // "Records".
            string pluralityModifier = (numberOfRecordsImported == 1) ? String.Empty : "s";

            // The Cancel button keeps its Cancel dialog result but is relabelled, since the import
            // has already run.
            btnCancel.Text = "Close";
            btnCancel.Focus();

            this.Cursor = Cursors.Default;
            this.UseWaitCursor = false;

            // The count and any duplicate list appear in one message, e.g. "2 Secure Data Records"
            // followed by the names of the skipped duplicates.
            MessageBox.Show(this, "You have successfully imported " + numberOfRecordsImported.ToString() + " Secure Data Record" +
                pluralityModifier + " into your Secure Data Records data file." + duplicatesMessageSegment,
                "Import Successful", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }


        // private void doImportWithDifferentMasterPassword() 
        private void doImportWithDifferentMasterPassword()
        {
            // When the import file's user's Master Password is different from ours, we must obtain the "external user's" Master Password,
            // which we will call "External Master Password," whereas our own Master Password we will call "Local Master Password," in
            // order to decrypt the Secret Data of the selected import records. User's are not required to share their Master Passwords,
            // so this mechanism requires that the user inputting the file knows the Master Password of the exporter.

            byte[] externalMasterPasswordBytes = GeneralUtilities.ShowSynchronousMasterPasswordRequestForRetrieveExternalMasterPassword(this,
                "The Master Password of the owner of the Secure Data Records you're trying to import, " +
                m_importSdrdi.DataSetDisplayName + ", is required.",
                false, m_importSdrdi.DataSetMasterPasswordHashBytes, m_importSdrdi.DataSetMasterPasswordSaltBytes);

            // A null result means the exporter's password was not supplied; nothing is decrypted
            // and the else branch explains why.
            if (externalMasterPasswordBytes != null)
            {
                // The user's own Master Password is asked for only after the exporter's was
                // obtained; it is the key for re-encryption.
                byte[] localMasterPasswordBytes = GeneralUtilities.ShowSynchronousMasterPasswordRequestForRetrieveMasterPassword(this,
                    "Your Master Password is now required to import the selected Secure Data Records.", false);

                // Without the local password nothing can be re-encrypted, so the else branch
                // imports nothing.
                if (localMasterPasswordBytes != null)
                {
                    this.Cursor = Cursors.WaitCursor;
                    this.UseWaitCursor = true;
                    Application.DoEvents();

                    // Two separate lists, so skipped records can be reported by reason: duplicate
                    // ID or failed decryption.
                    List<SecureDataRecord> duplicatesList = new List<SecureDataRecord>(5);
                    List<SecureDataRecord> passwordFailuresList = new List<SecureDataRecord>(5);

                    // Target data set for the re-encrypted records.
                    SecureDataRecordsDataInterface localSdrdi = SecureDataRecordsDataInterface.GetSecureDataRecordsDataInterface();
                    ErrorManager.Assert(localSdrdi != null, 12929129);

                    // Get the dataset ID of the secure data records import file

                    string importFileDataSetID = m_importSdrdi.DataSetID;

                    int numberOfRecordsImported = 0;
                    int currentRecordNumberVisited = 0;

                    // The bar is hidden while reset, then shown with a maximum equal to every
                    // item, checked or not.
                    toolStripProgressBar1.Visible = false;
                    toolStripProgressBar1.Value = 0;
                    // The maximum counts all items because the visit counter below advances for
                    // each one, so the bar reaches the end when the loop does.
                    toolStripProgressBar1.Maximum = lvSecureDataRecords.Items.Count;
                    toolStripProgressBar1.Visible = true;

                    // Iterate over the list of import items

                    SecureDataRecord importSecureDataRecord;
                    bool decryptionSuccess;
                    DecryptionCompleteEventArgs decryptionArgs;
                    EncryptionCompleteEventArgs encryptionArgs;

                    // Every item advances progress; only checked, non-null items are considered
                    // for import.
                    foreach (ListViewItem item in lvSecureDataRecords.Items)
                    {
                        // A null item still counts as visited for the progress bar.
                        if (item != null)
                        {
                            // Unchecked items are passed over but still move the bar.
                            if (item.Checked)
                            {
                                importSecureDataRecord = (SecureDataRecord)item.Tag;
                                ErrorManager.Assert(importSecureDataRecord != null, 57231331);

                                // Make sure we aren't importing a duplicate
                                if (localSdrdi.doesRecordWithIDExist(importSecureDataRecord.ID))
                                {
                                    // We know there's a record in our current data file that has the same ID as the one we're
                                    // trying to import, so we can't import it without user intervention. Let's keep track
                                    // of this particular one and report it at the end.

                                    duplicatesList.Add(importSecureDataRecord);
                                }
                                else
                                {
                                    // Assumed true, so a record already in decrypted form goes
                                    // straight to re-encryption.
                                    decryptionSuccess = true;

                                    // Only records not yet decrypted are decrypted with the
                                    // exporter's password.
                                    if (!importSecureDataRecord.HasBeenDecrypted)
                                    {
                                        // Decrypt using External Master Password

                                        decryptionArgs = MasterPasswordManagementUtilities.doDecryptSecureDataRecord(importSecureDataRecord, externalMasterPasswordBytes, false);

                                        // Any exception reported in the result marks the record as
                                        // failed; it is listed with the password failures and not
                                        // imported.
                                        if (decryptionArgs.Exception != null)
                                        {
                                            decryptionSuccess = false;
                                        }
                                        else
                                        {
                                            // Decryption is expected to fill in the same record
                                            // object, not return a new one.
                                            ErrorManager.Assert(decryptionArgs.DecryptedSecureDataRecord == importSecureDataRecord, 42394234);
                                        }
                                    }

                                    // Reached for records that decrypted now or were already
                                    // decrypted.
                                    if (decryptionSuccess)
                                    {
                                        // Encrypt using Local Master Password

                                        ErrorManager.Assert(importSecureDataRecord.HasBeenDecrypted, 8784347);

                                        // The decrypted items are encrypted under the local Master
                                        // Password, which also produces a fresh salt for key
                                        // derivation.
                                        encryptionArgs = MasterPasswordManagementUtilities.doEncryptDecryptedDataItems(importSecureDataRecord.DecryptedDataItemsBytes,
                                            localMasterPasswordBytes, false);

                                        // The new ciphertext and its salt replace the exporter's,
                                        // so the record can be opened with the local password.
                                        importSecureDataRecord.EncryptedDataItems = encryptionArgs.EncryptedDataItems;
                                        importSecureDataRecord.RandomSaltBytesUsedForKeyDerivation = encryptionArgs.RandomSaltBytesUsedForKeyDerivation;
                                        // The plaintext is cleared before the record is handed to
                                        // the local data set.
                                        importSecureDataRecord.clearDecryptedData();

                                        localSdrdi.importSecureDataRecord(importSecureDataRecord, importFileDataSetID, true, true);
                                        // Counted only after a successful decrypt, re-encrypt and
                                        // import.
                                        numberOfRecordsImported++;
                                    }
                                    else
                                    {
                                        // Something went wrong upon decryption. We'll keep track of this individual as one that we could not import.

                                        passwordFailuresList.Add(importSecureDataRecord);
                                    }
                                }
                            }
                        }

                        // Advanced after each item whatever its outcome, so Value never exceeds
                        // the Maximum set above.
                        currentRecordNumberVisited++;
                        toolStripProgressBar1.Value = currentRecordNumberVisited;
                    }

                    // Both password buffers are wiped once the loop has finished and the
                    // references dropped.
                    EncryptionManager.ClearByteArray(externalMasterPasswordBytes);
                    EncryptionManager.ClearByteArray(localMasterPasswordBytes);
                    externalMasterPasswordBytes = null;
                    localMasterPasswordBytes = null;

                    // The bar is hidden again once all items have been visited.
                    toolStripProgressBar1.Visible = false;

                    // As in the same-password path, a save and one batch change event happen only
                    // when something was imported.
                    if (numberOfRecordsImported > 0)
                    {
                        localSdrdi.SaveDataSetToXML();
                        localSdrdi.ForceOnDataModelChangedEventForAddOrImportBatchOperation();
                    }

                    // Generate a list of the duplicates

                    StringBuilder duplicatesListSB = new StringBuilder();

                    foreach (SecureDataRecord duplicateSecureDataRecord in duplicatesList)
                    {
                        duplicatesListSB.AppendLine(duplicateSecureDataRecord.ToString());
                    }

                    // Empty when no duplicates, otherwise a heading and one line per skipped
                    // record.
                    string duplicatesMessageSegment = (duplicatesList.Count == 0) ? String.Empty :
                        "\n\nThe following Secure Data Records were not imported, because they were identified as duplicates " +
                        "of records in your current Secure Data Records data file:\n\n" + duplicatesListSB.ToString();

                    // Generate a list of the password failures

                    StringBuilder passwordFailuresListSB = new StringBuilder();

                    foreach (SecureDataRecord passwordFailureSecureDataRecord in passwordFailuresList)
                    {
                        passwordFailuresListSB.AppendLine(passwordFailureSecureDataRecord.ToString());
                    }

                    // Kept apart from duplicates so the user sees which records failed to decrypt
                    // with the password given.
                    string passwordFailuresMessageSegment = (passwordFailuresList.Count == 0) ? String.Empty :
                        "\n\nThe following Secure Data Records were not imported, because decryption of their Secret " +
                        "Data failed using the Master Password you provided:\n\n" + passwordFailuresListSB.ToString();

                    string pluralityModifier = (numberOfRecordsImported == 1) ? String.Empty : "s";

                    // Relabelled to Close, since the import has already run.
                    btnCancel.Text = "Close";
                    btnCancel.Focus();

                    this.UseWaitCursor = false;
                    this.Cursor = Cursors.Default;

                    // Both segments follow the count, duplicates first, then decryption failures;
                    // either may be empty.
                    MessageBox.Show(this, "You have successfully imported " + numberOfRecordsImported.ToString() + " Secure Data Record" +
                        pluralityModifier + " into your Secure Data Records data file." + duplicatesMessageSegment + passwordFailuresMessageSegment,
                        "Import Successful", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    // The local Master Password was not provided, so it's an essential piece of data missing.

                    EncryptionManager.ClearByteArray(externalMasterPasswordBytes);

                    // Only the exporter's password was wiped here, as the local one was never
                    // returned.
                    this.UseWaitCursor = false;
                    this.Cursor = Cursors.Default;

                    // Nothing was changed, since no record is touched before both passwords are in
                    // hand.
                    MessageBox.Show(this, "You did not provide your Master Password, which is required to import Secure Data Records " +
                        "exported by another user. Therefore, no records were imported.", "No Records Imported",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            else
            {
                // The external Master Password was not provided, so it's an essential piece of data missing.

                EncryptionManager.ClearByteArray(externalMasterPasswordBytes);

                // Resets the cursor state before the warning.
                this.Cursor = Cursors.Default;
                this.UseWaitCursor = false;

                // Nothing was changed: without the exporter's password no record can be decrypted.
                MessageBox.Show(this, "The Master Password for the Secure Data Records you requested to import was not provided. Therefore, " +
                    "no records were imported.", "No Records Imported", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        // private void handleImportNow() 
        private void handleImportNow()
        {
            // Choose the import path depending on whether the import file shares our Master Password

            if (m_masterPasswordsMatch)
            {
                // Copies records as they are, since they are already encrypted under the user's
                // Master Password.
                doImportWithSameMasterPassword();
            }
            else
            {
                // Asks for both passwords and re-encrypts each record before importing it.
                doImportWithDifferentMasterPassword();
            }

        }   // end of handleImportNow()


        // private void frmImport_Shown(object sender, EventArgs e) 
        private void frmImport_Shown(object sender, EventArgs e)
        {
            // We store the original top of the SDR list view because we will resize it appropriately

            m_listviewOriginalTop = lvSecureDataRecords.Top;

            // Only now do check events take effect; this matches the flag starting true, so no
            // work runs before the form is on screen.
            m_suppressItemCheckProcessing = false;

        }   // end of frmImport_Shown(...)


        // private void frmImport_FormClosing(object sender, FormClosingEventArgs e) 
        private void frmImport_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs on every close, whether from Cancel, Close or the window's close box; it is
            // skipped when no file was accepted.
            if (m_importSdrdi != null)
            {
                // Releases the import file's interface so it does not outlive the dialog.
                m_importSdrdi.CloseInstance();
            }

        }   // end of frmImport_FormClosing(...)


        // private void chkSelectUnselectAllRecords_CheckedChanged(object sender, EventArgs e) 
        private void chkSelectUnselectAllRecords_CheckedChanged(object sender, EventArgs e)
        {
            // Skipped while updateTriStateCheckboxState sets the box itself; otherwise that
            // programmatic change would check or uncheck every item.
            if (!m_suppressItemCheckProcessing)
            {
                // A click that checks the box checks all items; one that unchecks it clears them
                // all.
                handleCheckOrUncheckAllRecords(chkSelectUnselectAllRecords.Checked);
            }

        }   // end of chkSelectUnselectAllRecords_CheckedChanged(...)


        // private void updateTriStateCheckboxState(int numCheckedItems) 
        private void updateTriStateCheckboxState(int numCheckedItems)
        {
            // If we're already suppressing item checking, we don't want to turn it off, because we're
            // probably in the middle of another operation (undoing a check action will result in a check action).
            // If we're not suppressing, we should be, because turning off/on checkboxes results in item checking

            bool suppressAlreadyOn = m_suppressItemCheckProcessing;

            // The flag is only raised here and lowered at the end if it was off on entry, so an
            // outer batch keeps its muting.
            if (!suppressAlreadyOn)
            {
                m_suppressItemCheckProcessing = true;
            }

            // Zero wins even for an empty list, where zero also equals the item count, so an empty
            // list shows unchecked.
            if (numCheckedItems == 0)
            {
                chkSelectUnselectAllRecords.Checked = false;
                chkSelectUnselectAllRecords.CheckState = CheckState.Unchecked;
            }
            else if (numCheckedItems == lvSecureDataRecords.Items.Count)
            {
                // Every item checked, e.g. 5 of 5, shows a full check; setting Checked would fire
                // CheckedChanged, which the muting flag swallows.
                chkSelectUnselectAllRecords.Checked = true;
                chkSelectUnselectAllRecords.CheckState = CheckState.Checked;
            }
            else
            {
                // Some but not all checked, e.g. 2 of 5, shows the mixed state.
                chkSelectUnselectAllRecords.CheckState = CheckState.Indeterminate;
            }

            // Lowered again only if this method raised it.
            if (!suppressAlreadyOn)
            {
                m_suppressItemCheckProcessing = false;
            }

        }   // end of updateTriStateCheckboxState(...)


    }   // end of class frmImport

}   // end of namespace SecureDataOrganizerApp
