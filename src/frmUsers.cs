////////////////////////////////////////////////////////
#region Using directives
////////////////////////////////////////////////////////
using System;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Collections.Generic;
#endregion Using directives



namespace SecureDataOrganizerApp {
    /// <summary>
    /// Windows Forms dialog that lists every user UserManager knows and offers tasks on the
    /// selected one: rename, mark as default, move or open the data file, delete, or add a new
    /// user. The constructor subscribes handleUserDataChanged to the static
    /// UserManager.EventUserDataChanged and fills the list once with refreshListView. After that,
    /// rows are added, repainted or removed in handleUserDataChanged when UserManager raises that
    /// event, not in the task handlers. Each row's Tag holds its SecureDataOrganizerUser, and rows
    /// are found by reference comparison against that Tag. Selection changes enable or disable the
    /// task links, and FormClosing removes the event handler again.
    /// </summary>
    class frmUsers : Form {

        #region Windows Form Designer generated code
        /// <summary>
        /// Container that owns the designer components built with it (the image list and both
        /// context menus), so disposing it in Dispose releases them together.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Owned components are released only on an explicit Dispose (disposing true); the null
            // check covers a form whose InitializeComponent never created the container.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
		
        /// <summary>
        /// Designer layout. Among its settings: lvUsers allows a single selection and sorts
        /// ascending by row text, imlSmall holds the check image at index 0, llClose is the form's
        /// CancelButton, and each link and menu item is wired to its handler here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmUsers));
            this.imlSmall = new System.Windows.Forms.ImageList(this.components);
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.statusLabelMain = new System.Windows.Forms.ToolStripStatusLabel();
            this.ctxmnuNoUsersSelectedPopup = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuPopupNewUser = new System.Windows.Forms.ToolStripMenuItem();
            this.panelContainerPanel = new System.Windows.Forms.Panel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.panelTasksPanel = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.label3 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.lblSelectedUserName = new System.Windows.Forms.Label();
            this.panelHorizDividerAfterName = new System.Windows.Forms.Panel();
            this.llClose = new System.Windows.Forms.LinkLabel();
            this.label1 = new System.Windows.Forms.Label();
            this.llAddNewUser = new System.Windows.Forms.LinkLabel();
            this.llChangeDisplayName = new System.Windows.Forms.LinkLabel();
            this.llDeleteUser = new System.Windows.Forms.LinkLabel();
            this.llOpenDataFileContainingFolder = new System.Windows.Forms.LinkLabel();
            this.llViewDataFile = new System.Windows.Forms.LinkLabel();
            this.llChangeDataFileLocation = new System.Windows.Forms.LinkLabel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.llSetAsDefaultUser = new System.Windows.Forms.LinkLabel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panelSecretDataCaption = new System.Windows.Forms.Panel();
            this.label12 = new System.Windows.Forms.Label();
            this.panelTasks = new System.Windows.Forms.Panel();
            this.lvUsers = new System.Windows.Forms.ListView();
            this.chName = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader2 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader4 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.mnuPopupChangeDisplayName = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuPopupSetDefaultUser = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuPopupChangeDataFileLocation = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuPopupOpenDataFileContainingFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuPopupViewDataFile = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuPopupDeleteUser = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxmnuUsersPopup = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.statusStrip1.SuspendLayout();
            this.ctxmnuNoUsersSelectedPopup.SuspendLayout();
            this.panelContainerPanel.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panelTasksPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.panelSecretDataCaption.SuspendLayout();
            this.panelTasks.SuspendLayout();
            this.ctxmnuUsersPopup.SuspendLayout();
            this.SuspendLayout();
            // 
            // imlSmall
            // 
            this.imlSmall.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlSmall.ImageStream")));
            this.imlSmall.TransparentColor = System.Drawing.Color.Transparent;
            this.imlSmall.Images.SetKeyName(0, "Check2.png");
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.DefaultExt = "xml";
            this.openFileDialog1.FileName = "openFileDialog1";
            this.openFileDialog1.Filter = "\"Secure Data Organizer Data Files (*.xml)|*.xml|All Files (*.*)|*.*";
            this.openFileDialog1.Title = "Choose Data File...";
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusLabelMain});
            this.statusStrip1.Location = new System.Drawing.Point(0, 451);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(809, 22);
            this.statusStrip1.TabIndex = 67;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // statusLabelMain
            // 
            this.statusLabelMain.Name = "statusLabelMain";
            this.statusLabelMain.Size = new System.Drawing.Size(109, 17);
            this.statusLabelMain.Text = "toolStripStatusLabel1";
            // 
            // ctxmnuNoUsersSelectedPopup
            // 
            this.ctxmnuNoUsersSelectedPopup.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuPopupNewUser});
            this.ctxmnuNoUsersSelectedPopup.Name = "ctxmnuNoUsersSelectedPopup";
            this.ctxmnuNoUsersSelectedPopup.Size = new System.Drawing.Size(164, 26);
            // 
            // mnuPopupNewUser
            // 
            this.mnuPopupNewUser.Image = ((System.Drawing.Image)(resources.GetObject("mnuPopupNewUser.Image")));
            this.mnuPopupNewUser.Name = "mnuPopupNewUser";
            this.mnuPopupNewUser.Size = new System.Drawing.Size(163, 22);
            this.mnuPopupNewUser.Text = "Add a New User...";
            this.mnuPopupNewUser.Click += new System.EventHandler(this.mnuPopupNewUser_Click);
            // 
            // panelContainerPanel
            // 
            this.panelContainerPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(218)))), ((int)(((byte)(250)))));
            this.panelContainerPanel.Controls.Add(this.splitContainer1);
            this.panelContainerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelContainerPanel.Location = new System.Drawing.Point(0, 0);
            this.panelContainerPanel.Name = "panelContainerPanel";
            this.panelContainerPanel.Padding = new System.Windows.Forms.Padding(3);
            this.panelContainerPanel.Size = new System.Drawing.Size(809, 451);
            this.panelContainerPanel.TabIndex = 68;
            // 
            // splitContainer1
            // 
            this.splitContainer1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(218)))), ((int)(((byte)(250)))));
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Location = new System.Drawing.Point(3, 3);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(45)))), ((int)(((byte)(150)))));
            this.splitContainer1.Panel1.Controls.Add(this.panelTasksPanel);
            this.splitContainer1.Panel1.Controls.Add(this.panelSecretDataCaption);
            this.splitContainer1.Panel1.Cursor = System.Windows.Forms.Cursors.Default;
            this.splitContainer1.Panel1.Padding = new System.Windows.Forms.Padding(1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.panelTasks);
            this.splitContainer1.Panel2.Cursor = System.Windows.Forms.Cursors.Default;
            this.splitContainer1.Size = new System.Drawing.Size(803, 445);
            this.splitContainer1.SplitterDistance = 218;
            this.splitContainer1.TabIndex = 71;
            // 
            // panelTasksPanel
            // 
            this.panelTasksPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelTasksPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(236)))), ((int)(((byte)(254)))));
            this.panelTasksPanel.Controls.Add(this.pictureBox1);
            this.panelTasksPanel.Controls.Add(this.pictureBox2);
            this.panelTasksPanel.Controls.Add(this.label3);
            this.panelTasksPanel.Controls.Add(this.panel3);
            this.panelTasksPanel.Controls.Add(this.lblSelectedUserName);
            this.panelTasksPanel.Controls.Add(this.panelHorizDividerAfterName);
            this.panelTasksPanel.Controls.Add(this.llClose);
            this.panelTasksPanel.Controls.Add(this.label1);
            this.panelTasksPanel.Controls.Add(this.llAddNewUser);
            this.panelTasksPanel.Controls.Add(this.llChangeDisplayName);
            this.panelTasksPanel.Controls.Add(this.llDeleteUser);
            this.panelTasksPanel.Controls.Add(this.llOpenDataFileContainingFolder);
            this.panelTasksPanel.Controls.Add(this.llViewDataFile);
            this.panelTasksPanel.Controls.Add(this.llChangeDataFileLocation);
            this.panelTasksPanel.Controls.Add(this.panel2);
            this.panelTasksPanel.Controls.Add(this.llSetAsDefaultUser);
            this.panelTasksPanel.Controls.Add(this.panel1);
            this.panelTasksPanel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panelTasksPanel.Location = new System.Drawing.Point(1, 27);
            this.panelTasksPanel.Name = "panelTasksPanel";
            this.panelTasksPanel.Size = new System.Drawing.Size(216, 417);
            this.panelTasksPanel.TabIndex = 30;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(8, 114);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(16, 16);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 81;
            this.pictureBox1.TabStop = false;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
            this.pictureBox2.Location = new System.Drawing.Point(8, 5);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(16, 16);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox2.TabIndex = 81;
            this.pictureBox2.TabStop = false;
            // 
            // label3
            // 
            this.label3.AutoEllipsis = true;
            this.label3.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.label3.Location = new System.Drawing.Point(31, 7);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(178, 19);
            this.label3.TabIndex = 80;
            this.label3.Text = "General Tasks";
            // 
            // panel3
            // 
            this.panel3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(123)))), ((int)(((byte)(164)))), ((int)(((byte)(224)))));
            this.panel3.Location = new System.Drawing.Point(9, 151);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(197, 1);
            this.panel3.TabIndex = 77;
            // 
            // lblSelectedUserName
            // 
            this.lblSelectedUserName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSelectedUserName.AutoEllipsis = true;
            this.lblSelectedUserName.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSelectedUserName.ForeColor = System.Drawing.Color.Blue;
            this.lblSelectedUserName.Location = new System.Drawing.Point(32, 130);
            this.lblSelectedUserName.Name = "lblSelectedUserName";
            this.lblSelectedUserName.Size = new System.Drawing.Size(161, 18);
            this.lblSelectedUserName.TabIndex = 75;
            this.lblSelectedUserName.Text = "(User Display Name)";
            // 
            // panelHorizDividerAfterName
            // 
            this.panelHorizDividerAfterName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelHorizDividerAfterName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(123)))), ((int)(((byte)(164)))), ((int)(((byte)(224)))));
            this.panelHorizDividerAfterName.Location = new System.Drawing.Point(9, 151);
            this.panelHorizDividerAfterName.Name = "panelHorizDividerAfterName";
            this.panelHorizDividerAfterName.Size = new System.Drawing.Size(197, 1);
            this.panelHorizDividerAfterName.TabIndex = 77;
            // 
            // llClose
            // 
            this.llClose.ActiveLinkColor = System.Drawing.Color.Blue;
            this.llClose.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.llClose.AutoEllipsis = true;
            this.llClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.llClose.Image = ((System.Drawing.Image)(resources.GetObject("llClose.Image")));
            this.llClose.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.llClose.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.llClose.Location = new System.Drawing.Point(8, 54);
            this.llClose.Name = "llClose";
            this.llClose.Padding = new System.Windows.Forms.Padding(20, 4, 0, 0);
            this.llClose.Size = new System.Drawing.Size(200, 19);
            this.llClose.TabIndex = 63;
            this.llClose.TabStop = true;
            this.llClose.Text = "Close";
            this.llClose.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llClose_LinkClicked);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoEllipsis = true;
            this.label1.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(31, 114);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(162, 18);
            this.label1.TabIndex = 76;
            this.label1.Text = "Tasks for Selected User";
            // 
            // llAddNewUser
            // 
            this.llAddNewUser.ActiveLinkColor = System.Drawing.Color.Blue;
            this.llAddNewUser.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.llAddNewUser.AutoEllipsis = true;
            this.llAddNewUser.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.llAddNewUser.Image = ((System.Drawing.Image)(resources.GetObject("llAddNewUser.Image")));
            this.llAddNewUser.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.llAddNewUser.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.llAddNewUser.Location = new System.Drawing.Point(8, 32);
            this.llAddNewUser.Name = "llAddNewUser";
            this.llAddNewUser.Padding = new System.Windows.Forms.Padding(20, 4, 0, 0);
            this.llAddNewUser.Size = new System.Drawing.Size(200, 22);
            this.llAddNewUser.TabIndex = 63;
            this.llAddNewUser.TabStop = true;
            this.llAddNewUser.Text = "Add a New User...";
            this.llAddNewUser.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llAddNewUser_LinkClicked);
            // 
            // llChangeDisplayName
            // 
            this.llChangeDisplayName.ActiveLinkColor = System.Drawing.Color.Blue;
            this.llChangeDisplayName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.llChangeDisplayName.AutoEllipsis = true;
            this.llChangeDisplayName.Enabled = false;
            this.llChangeDisplayName.Image = ((System.Drawing.Image)(resources.GetObject("llChangeDisplayName.Image")));
            this.llChangeDisplayName.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.llChangeDisplayName.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.llChangeDisplayName.Location = new System.Drawing.Point(8, 164);
            this.llChangeDisplayName.Name = "llChangeDisplayName";
            this.llChangeDisplayName.Padding = new System.Windows.Forms.Padding(20, 4, 0, 0);
            this.llChangeDisplayName.Size = new System.Drawing.Size(202, 22);
            this.llChangeDisplayName.TabIndex = 74;
            this.llChangeDisplayName.TabStop = true;
            this.llChangeDisplayName.Text = "Change Display Name...";
            this.llChangeDisplayName.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llChangeDisplayName_LinkClicked);
            // 
            // llDeleteUser
            // 
            this.llDeleteUser.ActiveLinkColor = System.Drawing.Color.Blue;
            this.llDeleteUser.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.llDeleteUser.AutoEllipsis = true;
            this.llDeleteUser.Enabled = false;
            this.llDeleteUser.Image = ((System.Drawing.Image)(resources.GetObject("llDeleteUser.Image")));
            this.llDeleteUser.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.llDeleteUser.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.llDeleteUser.Location = new System.Drawing.Point(8, 285);
            this.llDeleteUser.Name = "llDeleteUser";
            this.llDeleteUser.Padding = new System.Windows.Forms.Padding(20, 4, 0, 0);
            this.llDeleteUser.Size = new System.Drawing.Size(202, 26);
            this.llDeleteUser.TabIndex = 71;
            this.llDeleteUser.TabStop = true;
            this.llDeleteUser.Text = "Delete User";
            this.llDeleteUser.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llDelete_LinkClicked);
            // 
            // llOpenDataFileContainingFolder
            // 
            this.llOpenDataFileContainingFolder.ActiveLinkColor = System.Drawing.Color.Blue;
            this.llOpenDataFileContainingFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.llOpenDataFileContainingFolder.AutoEllipsis = true;
            this.llOpenDataFileContainingFolder.Enabled = false;
            this.llOpenDataFileContainingFolder.Image = ((System.Drawing.Image)(resources.GetObject("llOpenDataFileContainingFolder.Image")));
            this.llOpenDataFileContainingFolder.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.llOpenDataFileContainingFolder.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.llOpenDataFileContainingFolder.Location = new System.Drawing.Point(8, 233);
            this.llOpenDataFileContainingFolder.Name = "llOpenDataFileContainingFolder";
            this.llOpenDataFileContainingFolder.Padding = new System.Windows.Forms.Padding(20, 4, 0, 0);
            this.llOpenDataFileContainingFolder.Size = new System.Drawing.Size(202, 26);
            this.llOpenDataFileContainingFolder.TabIndex = 71;
            this.llOpenDataFileContainingFolder.TabStop = true;
            this.llOpenDataFileContainingFolder.Text = "Open Data File Containing Folder";
            this.llOpenDataFileContainingFolder.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llOpenDataFileContainingFolder_LinkClicked);
            // 
            // llViewDataFile
            // 
            this.llViewDataFile.ActiveLinkColor = System.Drawing.Color.Blue;
            this.llViewDataFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.llViewDataFile.AutoEllipsis = true;
            this.llViewDataFile.Enabled = false;
            this.llViewDataFile.Image = ((System.Drawing.Image)(resources.GetObject("llViewDataFile.Image")));
            this.llViewDataFile.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.llViewDataFile.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.llViewDataFile.Location = new System.Drawing.Point(8, 259);
            this.llViewDataFile.Name = "llViewDataFile";
            this.llViewDataFile.Padding = new System.Windows.Forms.Padding(20, 4, 0, 0);
            this.llViewDataFile.Size = new System.Drawing.Size(202, 26);
            this.llViewDataFile.TabIndex = 71;
            this.llViewDataFile.TabStop = true;
            this.llViewDataFile.Text = "View Data File";
            this.llViewDataFile.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llViewDataFile_LinkClicked);
            // 
            // llChangeDataFileLocation
            // 
            this.llChangeDataFileLocation.ActiveLinkColor = System.Drawing.Color.Blue;
            this.llChangeDataFileLocation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.llChangeDataFileLocation.AutoEllipsis = true;
            this.llChangeDataFileLocation.Enabled = false;
            this.llChangeDataFileLocation.Image = ((System.Drawing.Image)(resources.GetObject("llChangeDataFileLocation.Image")));
            this.llChangeDataFileLocation.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.llChangeDataFileLocation.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.llChangeDataFileLocation.Location = new System.Drawing.Point(8, 208);
            this.llChangeDataFileLocation.Name = "llChangeDataFileLocation";
            this.llChangeDataFileLocation.Padding = new System.Windows.Forms.Padding(20, 4, 0, 0);
            this.llChangeDataFileLocation.Size = new System.Drawing.Size(202, 25);
            this.llChangeDataFileLocation.TabIndex = 73;
            this.llChangeDataFileLocation.TabStop = true;
            this.llChangeDataFileLocation.Text = "Change Data File Location...";
            this.llChangeDataFileLocation.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llChangePasswordDataFileLocation_LinkClicked);
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(123)))), ((int)(((byte)(164)))), ((int)(((byte)(224)))));
            this.panel2.Location = new System.Drawing.Point(9, 28);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(198, 1);
            this.panel2.TabIndex = 69;
            // 
            // llSetAsDefaultUser
            // 
            this.llSetAsDefaultUser.ActiveLinkColor = System.Drawing.Color.Blue;
            this.llSetAsDefaultUser.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.llSetAsDefaultUser.AutoEllipsis = true;
            this.llSetAsDefaultUser.Enabled = false;
            this.llSetAsDefaultUser.Image = ((System.Drawing.Image)(resources.GetObject("llSetAsDefaultUser.Image")));
            this.llSetAsDefaultUser.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.llSetAsDefaultUser.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.llSetAsDefaultUser.Location = new System.Drawing.Point(8, 186);
            this.llSetAsDefaultUser.Name = "llSetAsDefaultUser";
            this.llSetAsDefaultUser.Padding = new System.Windows.Forms.Padding(20, 4, 0, 0);
            this.llSetAsDefaultUser.Size = new System.Drawing.Size(201, 22);
            this.llSetAsDefaultUser.TabIndex = 72;
            this.llSetAsDefaultUser.TabStop = true;
            this.llSetAsDefaultUser.Text = "Set as Default User";
            this.llSetAsDefaultUser.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llSetAsDefaultUser_LinkClicked);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(123)))), ((int)(((byte)(164)))), ((int)(((byte)(224)))));
            this.panel1.Location = new System.Drawing.Point(9, 28);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(198, 1);
            this.panel1.TabIndex = 69;
            // 
            // panelSecretDataCaption
            // 
            this.panelSecretDataCaption.BackColor = System.Drawing.Color.Gainsboro;
            this.panelSecretDataCaption.Controls.Add(this.label12);
            this.panelSecretDataCaption.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelSecretDataCaption.Location = new System.Drawing.Point(1, 1);
            this.panelSecretDataCaption.Name = "panelSecretDataCaption";
            this.panelSecretDataCaption.Size = new System.Drawing.Size(216, 25);
            this.panelSecretDataCaption.TabIndex = 29;
            // 
            // label12
            // 
            this.label12.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label12.AutoEllipsis = true;
            this.label12.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label12.Location = new System.Drawing.Point(4, 2);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(203, 18);
            this.label12.TabIndex = 42;
            this.label12.Text = "Tasks";
            this.label12.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // panelTasks
            // 
            this.panelTasks.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(45)))), ((int)(((byte)(150)))));
            this.panelTasks.Controls.Add(this.lvUsers);
            this.panelTasks.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelTasks.Location = new System.Drawing.Point(0, 0);
            this.panelTasks.Name = "panelTasks";
            this.panelTasks.Padding = new System.Windows.Forms.Padding(1);
            this.panelTasks.Size = new System.Drawing.Size(581, 445);
            this.panelTasks.TabIndex = 71;
            // 
            // lvUsers
            // 
            this.lvUsers.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lvUsers.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chName,
            this.columnHeader2,
            this.columnHeader4});
            this.lvUsers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvUsers.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lvUsers.FullRowSelect = true;
            this.lvUsers.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvUsers.HideSelection = false;
            this.lvUsers.Location = new System.Drawing.Point(1, 1);
            this.lvUsers.MultiSelect = false;
            this.lvUsers.Name = "lvUsers";
            this.lvUsers.Size = new System.Drawing.Size(579, 443);
            this.lvUsers.SmallImageList = this.imlSmall;
            this.lvUsers.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvUsers.TabIndex = 1;
            this.lvUsers.UseCompatibleStateImageBehavior = false;
            this.lvUsers.View = System.Windows.Forms.View.Details;
            this.lvUsers.SelectedIndexChanged += new System.EventHandler(this.lvUsers_SelectedIndexChanged);
            this.lvUsers.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lvUsers_MouseUp);
            // 
            // chName
            // 
            this.chName.Name = "chName";
            this.chName.Text = "Display Name";
            this.chName.Width = 121;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Name = "columnHeader2";
            this.columnHeader2.Text = "Date Created";
            this.columnHeader2.Width = 107;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Name = "columnHeader4";
            this.columnHeader4.Text = "Data File Path";
            this.columnHeader4.Width = 331;
            // 
            // mnuPopupChangeDisplayName
            // 
            this.mnuPopupChangeDisplayName.Image = ((System.Drawing.Image)(resources.GetObject("mnuPopupChangeDisplayName.Image")));
            this.mnuPopupChangeDisplayName.Name = "mnuPopupChangeDisplayName";
            this.mnuPopupChangeDisplayName.Size = new System.Drawing.Size(232, 22);
            this.mnuPopupChangeDisplayName.Text = "Change Display Name";
            this.mnuPopupChangeDisplayName.Click += new System.EventHandler(this.mnuPopupChangeDisplayName_Click);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new System.Drawing.Size(229, 6);
            // 
            // mnuPopupSetDefaultUser
            // 
            this.mnuPopupSetDefaultUser.Image = ((System.Drawing.Image)(resources.GetObject("mnuPopupSetDefaultUser.Image")));
            this.mnuPopupSetDefaultUser.Name = "mnuPopupSetDefaultUser";
            this.mnuPopupSetDefaultUser.Size = new System.Drawing.Size(232, 22);
            this.mnuPopupSetDefaultUser.Text = "Set as Default User";
            this.mnuPopupSetDefaultUser.Click += new System.EventHandler(this.mnuPopupSetDefaultUser_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(229, 6);
            // 
            // mnuPopupChangeDataFileLocation
            // 
            this.mnuPopupChangeDataFileLocation.Image = ((System.Drawing.Image)(resources.GetObject("mnuPopupChangeDataFileLocation.Image")));
            this.mnuPopupChangeDataFileLocation.Name = "mnuPopupChangeDataFileLocation";
            this.mnuPopupChangeDataFileLocation.Size = new System.Drawing.Size(232, 22);
            this.mnuPopupChangeDataFileLocation.Text = "Change Data File Location";
            this.mnuPopupChangeDataFileLocation.Click += new System.EventHandler(this.mnuPopupChangeDataFileLocation_Click);
            // 
            // mnuPopupOpenDataFileContainingFolder
            // 
            this.mnuPopupOpenDataFileContainingFolder.Image = ((System.Drawing.Image)(resources.GetObject("mnuPopupOpenDataFileContainingFolder.Image")));
            this.mnuPopupOpenDataFileContainingFolder.Name = "mnuPopupOpenDataFileContainingFolder";
            this.mnuPopupOpenDataFileContainingFolder.Size = new System.Drawing.Size(232, 22);
            this.mnuPopupOpenDataFileContainingFolder.Text = "Open Data File Containing Folder";
            this.mnuPopupOpenDataFileContainingFolder.Click += new System.EventHandler(this.mnuPopupOpenDataFileContainingFolder_Click);
            // 
            // mnuPopupViewDataFile
            // 
            this.mnuPopupViewDataFile.Image = ((System.Drawing.Image)(resources.GetObject("mnuPopupViewDataFile.Image")));
            this.mnuPopupViewDataFile.Name = "mnuPopupViewDataFile";
            this.mnuPopupViewDataFile.Size = new System.Drawing.Size(232, 22);
            this.mnuPopupViewDataFile.Text = "View Data File (XML)";
            this.mnuPopupViewDataFile.Click += new System.EventHandler(this.mnuPopupViewDataFile_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(229, 6);
            // 
            // mnuPopupDeleteUser
            // 
            this.mnuPopupDeleteUser.Image = ((System.Drawing.Image)(resources.GetObject("mnuPopupDeleteUser.Image")));
            this.mnuPopupDeleteUser.Name = "mnuPopupDeleteUser";
            this.mnuPopupDeleteUser.Size = new System.Drawing.Size(232, 22);
            this.mnuPopupDeleteUser.Text = "Delete User";
            this.mnuPopupDeleteUser.Click += new System.EventHandler(this.mnuPopupDeleteUser_Click);
            // 
            // ctxmnuUsersPopup
            // 
            this.ctxmnuUsersPopup.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuPopupChangeDisplayName,
            this.toolStripMenuItem5,
            this.mnuPopupSetDefaultUser,
            this.toolStripMenuItem3,
            this.mnuPopupChangeDataFileLocation,
            this.mnuPopupOpenDataFileContainingFolder,
            this.mnuPopupViewDataFile,
            this.toolStripMenuItem4,
            this.mnuPopupDeleteUser});
            this.ctxmnuUsersPopup.Name = "ctxmnuUsersPopup";
            this.ctxmnuUsersPopup.Size = new System.Drawing.Size(233, 154);
            // 
            // frmUsers
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.llClose;
            this.ClientSize = new System.Drawing.Size(809, 473);
            this.Controls.Add(this.panelContainerPanel);
            this.Controls.Add(this.statusStrip1);
            this.DoubleBuffered = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmUsers";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Manage Users";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmUsers_FormClosing);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ctxmnuNoUsersSelectedPopup.ResumeLayout(false);
            this.panelContainerPanel.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.panelTasksPanel.ResumeLayout(false);
            this.panelTasksPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.panelSecretDataCaption.ResumeLayout(false);
            this.panelTasks.ResumeLayout(false);
            this.ctxmnuUsersPopup.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        private System.Windows.Forms.LinkLabel llDeleteUser;
        /// <summary>
        /// Image list for lvUsers rows; populateListViewItemWithSecureDataOrganizerUser uses index
        /// 0 to mark the default user and -1 for no image.
        /// </summary>
        private System.Windows.Forms.ImageList imlSmall;
        private System.Windows.Forms.Panel panelContainerPanel;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panelSecretDataCaption;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Panel panelTasks;
        private System.Windows.Forms.Panel panelTasksPanel;
        /// <summary>
        /// Shows the selected row's text, or "(No Selected User)"; handleChangeDisplayName also
        /// sets it after a rename.
        /// </summary>
        private System.Windows.Forms.Label lblSelectedUserName;
        /// <summary>
        /// User rows. MultiSelect is off, so SelectedItems holds at most one item, and each item's
        /// Tag is the SecureDataOrganizerUser shown in that row.
        /// </summary>
        private System.Windows.Forms.ListView lvUsers;
        private System.Windows.Forms.ColumnHeader chName;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.LinkLabel llOpenDataFileContainingFolder;
        private System.Windows.Forms.LinkLabel llAddNewUser;
        private System.Windows.Forms.LinkLabel llChangeDisplayName;
        private System.Windows.Forms.LinkLabel llChangeDataFileLocation;
        private System.Windows.Forms.LinkLabel llClose;
        private System.Windows.Forms.LinkLabel llSetAsDefaultUser;
        /// <summary>
        /// Context menu shown on right-click when no row is selected; its one entry adds a user.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip ctxmnuNoUsersSelectedPopup;
        private System.Windows.Forms.ToolStripMenuItem mnuPopupNewUser;
        /// <summary>
        /// Context menu shown on right-click when a row is selected; every entry acts on that row's
        /// user.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip ctxmnuUsersPopup;
        private System.Windows.Forms.ToolStripMenuItem mnuPopupChangeDisplayName;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem5;
        private System.Windows.Forms.ToolStripMenuItem mnuPopupSetDefaultUser;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem mnuPopupChangeDataFileLocation;
        private System.Windows.Forms.ToolStripMenuItem mnuPopupOpenDataFileContainingFolder;
        private System.Windows.Forms.ToolStripMenuItem mnuPopupViewDataFile;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem mnuPopupDeleteUser;
        private System.Windows.Forms.Panel panelHorizDividerAfterName;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.LinkLabel llViewDataFile;
        private System.Windows.Forms.StatusStrip statusStrip1;
        /// <summary>
        /// Reached through statusStrip1.Items[0] in updateStatusBarLabel, which replaces the
        /// designer placeholder text with the user count.
        /// </summary>
        private System.Windows.Forms.ToolStripStatusLabel statusLabelMain;
        /// <summary>
        /// Reused by handleChangeDataFileLocation, which presets FileName to the user's current
        /// data file path before showing it.
        /// </summary>
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private PictureBox pictureBox1;
        private PictureBox pictureBox2;
        private Label label3;
        #endregion Windows Form Designer generated code
        
        /// <summary>
        /// The delegate added to the static UserManager event. It is kept so the same instance can
        /// be removed in clearEventHandlers. It is null before construction and again after the
        /// form closes.
        /// </summary>
        UserManager.UserDataChangedHandler m_userDataChangedEventHandler;
        
        /// <summary>
        /// The order matters. Controls must exist before double buffering and the cursor are
        /// applied to them. The subscription comes before the first fill, so later user changes
        /// reach this list.
        /// </summary>
        public frmUsers() 
        {
            InitializeComponent();
            // Turns on double buffering for the form and the controls that redraw most; see
            // enableDoubleBuffering.
            this.enableDoubleBuffering();
            //
            // Ensure that we only call a frmUsers once; it doesn't make sense
            // to have this thing executing twice:
            //
            ErrorManager.Assert((m_userDataChangedEventHandler == null));
            //
            // When the user data model changes, we pay attention to it, so that
            // we can update the GUI appropriately, if necessary:
            //
            m_userDataChangedEventHandler = new UserManager.UserDataChangedHandler(handleUserDataChanged);
            // The event is static, so UserManager holds a reference to this form until
            // clearEventHandlers removes it on FormClosing.
            UserManager.EventUserDataChanged += m_userDataChangedEventHandler;
            //
            // Populate the starting GUI state with the users we already know about:
            //
            this.refreshListView();
            // With no row selected after the fill, this disables the per-user links and shows "(No
            // Selected User)".
            this.handleUpdateGUIForSelectedItem();
            //
            // Sort the ListView based on the first column:
            //
            GeneralUtilities.SetListViewHeaderSortIcon(this.lvUsers, 0, true);
            //
            // Set the ListView internally to know the columns is sorted ascending on the first column:
            //
            GeneralUtilities.SetListviewSelectedColumn(this.lvUsers.Handle, 0);
            //
            // Set the in-code defined cursor for the splitter object:
            //
            this.initializeSplitterCursor();
        }
        
        /// <summary>
        /// Loads the splitter cursor from an embedded resource stream. The Cursor constructor reads
        /// the stream, so it is closed afterward.
        /// </summary>
        private void initializeSplitterCursor()
        {
            Stream cursor_stream = GeneralUtilities.getResourceAsStream("SecureDataOrganizerApp.Resources.msenv_1103.cur");
            this.splitContainer1.Cursor = new Cursor(cursor_stream);
            cursor_stream.Close();
        }
        
        /// <summary>
        /// Like the other link handlers here, it reacts only to a left-button click. The context
        /// menu path calls the same handle method directly.
        /// </summary>
        private void llChangeDisplayName_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if ( e.Button == MouseButtons.Left )
            {
                this.handleChangeDisplayName();
            }
        }
        
        private void llSetAsDefaultUser_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if ( e.Button == MouseButtons.Left )
            {
                this.handleSetAsDefaultUser();
            }
        }
        
        private void llChangePasswordDataFileLocation_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if ( e.Button == MouseButtons.Left )
            {
                this.handleChangeDataFileLocation();
            }
        }
        
        private void llChangeMasterPasswordOrHint_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if ( e.Button == MouseButtons.Left )
            {
                this.handleChangeMasterPasswordOrHint();
            }
        }
        
        /// <summary>
        /// Left-click entry point for deleting the selected user.
        /// </summary>
        private void llDelete_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if ( e.Button == MouseButtons.Left )
            {
                this.handleDeleteUser();
            }
        }
        
        /// <summary>
        /// Requires a selected row: the per-user links are enabled only with a selection, and
        /// ctxmnuUsersPopup appears only with one. The modal dialog edits sdmUser directly;
        /// afterward the side label is read back from the object, with an empty or null name shown
        /// as "(No Name)" to match the row text.
        /// </summary>
        private void handleChangeDisplayName()
        {
            SecureDataOrganizerUser sdmUser = this.getSelectedSecureDataOrganizerUser();
            ErrorManager.Assert((sdmUser != null));
            //
            // Allow the user to change the display name of this user for the UI:
            //
            frmChangeDisplayName frmCDN = new frmChangeDisplayName(sdmUser);
            // Blocks until the rename dialog closes, so the label below shows the name as the
            // dialog left it.
            frmCDN.ShowDialog(this);
            this.lblSelectedUserName.Text = (String.IsNullOrEmpty(sdmUser.DisplayName) ? "(No Name)" : sdmUser.DisplayName);
            //
            // Set the focus on the list view to indicate that this was the last control
            // that had focus when done.
            //
            this.lvUsers.Focus();
        }
        
        /// <summary>
        /// Clears the default flag on every other user first, then flips the selected user's flag.
        /// For example, if A is the default and B is selected, A is cleared and B becomes the
        /// default. If A is selected while already default, A is cleared and no user is left as
        /// default.
        /// </summary>
        private void handleSetAsDefaultUser()
        {
            SecureDataOrganizerUser sdmUser = this.getSelectedSecureDataOrganizerUser();            
            ErrorManager.Assert((sdmUser != null));
            //
            // Implicitly ensure that no other user is the default user:
            //
            UserManager.setAllUsersAsNOTDefaultUsersExceptOne(sdmUser);
            
            if ( sdmUser.IsDefault == false )
            {
                sdmUser.IsDefault = true;
                // The row's check image changes only when handleUserDataChanged receives a
                // USER_CHANGED notice for this user and repopulates the row.
                UserManager.updateSecureDataOrganizerUser(sdmUser);
            }
            else
            {
                sdmUser.IsDefault = false;
                UserManager.updateSecureDataOrganizerUser(sdmUser);
            }
            //
            // Set the focus on the list view to indicate that this was the last control
            // that had focus when done.
            //
            this.lvUsers.Focus();
        }        
        
        /// <summary>
        /// Moves the selected user's data file reference. The file picker opens on the current
        /// path, and any result other than Cancel stores the picked file name through UserManager.
        /// The file itself is not moved or copied here.
        /// </summary>
        private void handleChangeDataFileLocation()
        {
            SecureDataOrganizerUser sdmUser = this.getSelectedSecureDataOrganizerUser();            
            ErrorManager.Assert((sdmUser != null));
            
            // Compared by reference with UserManager.ActiveUser. The logged-in user's path cannot
            // change from here, and the method returns without changing focus.
            if ( sdmUser == UserManager.ActiveUser )
            {
                MessageBox.Show(this, "Cannot change the Data File location for the user \"" + sdmUser.DisplayName + "\"; this user is currently logged in to Secure Data Organizer.\n\nTo change the Data File location for this user, first log out of Secure Data Organizer, and then select the \"Manage Users\" option from the Logon screen.", "Cannot Change Data File Location", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }        
            
            string currentDataFilePath = sdmUser.RecordsDataFilePath;
            openFileDialog1.FileName = currentDataFilePath;
            DialogResult drOpenFileResult = openFileDialog1.ShowDialog(this);
            // OpenFileDialog returns OK or Cancel, so only an explicit Cancel leaves the path
            // unchanged.
            if ( drOpenFileResult != DialogResult.Cancel )
            {
                sdmUser.RecordsDataFilePath = openFileDialog1.FileName;
                UserManager.updateSecureDataOrganizerUser(sdmUser);
            }
            //
            // Set the focus on the list view to indicate that this was the last control
            // that had focus when done.
            //
            this.lvUsers.Focus();
        }    
        
        /// <summary>
        /// Only shows a message; no user data is touched.
        /// </summary>
        private void handleChangeMasterPasswordOrHint()
        {
            MessageBox.Show(this, "Not implemented for arbitrary user--can only change master password for active user.", "Not Implemented");
        }             
                
        /// <summary>
        /// Deletes the selected user after an OK/Cancel confirmation, unless that user is the
        /// logged-in one. The confirmation names the data file path because the file stays on disk.
        /// The row itself is removed in handleExistingUserDeleted.
        /// </summary>
        private void handleDeleteUser()
        {
            SecureDataOrganizerUser sdmUser = this.getSelectedSecureDataOrganizerUser();            
            ErrorManager.Assert((sdmUser != null));
            
            if ( sdmUser == UserManager.ActiveUser )
            {
                MessageBox.Show(this, "Cannot delete the user \"" + sdmUser.DisplayName + "\"; this user is currently logged in to Secure Data Organizer.\n\nTo delete this user, first log out of Secure Data Organizer, and then select the \"Manage Users\" option from the Logon screen.", "Cannot Delete User", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }            
            else
            {
                DialogResult dr = MessageBox.Show(this,
                    "You have requested to delete the following user: " + sdmUser.DisplayName 
                    + "\n\nNote that deleting a user will NOT automatically delete an associated Data File; this must be done manually. For reference, the Data File for this particular user is located at:"
                    + "\n\n" + sdmUser.RecordsDataFilePath 
                    + "\n\nAre you sure you wish to delete this user? This operation cannot be undone.",
                    "Confirm Delete User", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                
                if ( dr == DialogResult.OK )
                {
                    // Only the user record goes through UserManager; nothing here touches
                    // RecordsDataFilePath on disk.
                    UserManager.deleteUser(sdmUser);
                }
            }
            //
            // Set the focus on the list view to indicate that this was the last control
            // that had focus when done.
            //
            this.lvUsers.Focus();
        }                
        
        /// <summary>
        /// Removes the static event subscription and nulls the field. Calling it twice trips the
        /// assertion, because the field is already null the second time.
        /// </summary>
        private void clearEventHandlers()
        {
            ErrorManager.Assert((m_userDataChangedEventHandler != null));
            
            UserManager.EventUserDataChanged -= m_userDataChangedEventHandler;
            m_userDataChangedEventHandler = null;
        }
        
        /// <summary>
        /// Shows the modal new-user dialog and disposes it, since a form shown with ShowDialog is
        /// not disposed when it closes. If the out argument came back non-null, the matching row is
        /// then selected by reference so it is highlighted.
        /// </summary>
        private void handleAddNewUser()
        {
            SecureDataOrganizerUser secureDataManagerUserAdded;
            frmNewUser frmNU = new frmNewUser(out secureDataManagerUserAdded);
            frmNU.ShowDialog(this);
            frmNU.Dispose();
            //
            // Set the new item (or existing item, if the user logged on to a user that already 
            // existed in the system, hence updating it) to be selected and have the focus in the
            // list view so that the GUI makes it obvious which user was just added/modified:
            //
            if ( secureDataManagerUserAdded != null )
            {
                //
                // Find and set select the list view item that was just added (or just updated):
                //
                foreach ( ListViewItem lvi in this.lvUsers.Items )
                {
                    // The check against lvi first guards the cast. The match is by object identity
                    // with the Tag, not by name, so two users with the same display name cannot be
                    // confused.
                    if ( (lvi != null) && (((SecureDataOrganizerUser)lvi.Tag) == secureDataManagerUserAdded) )
                    {
                        lvi.Selected = true;
                        lvi.Focused = true;
                        break;
                    }
                }
            }
            //
            // Set the focus on the list view to indicate that this was the last control
            // that had focus when done. I don't know why this setting the focus is
            // necessary--Windows ListView weirdness, but it appears to be:
            //
            this.lvUsers.Focus();            
        }
                
        /// <summary>
        /// Returns the Tag of the single selected row, or null with no selection. The assertions
        /// require every row to carry a SecureDataOrganizerUser Tag, which
        /// populateListViewItemWithSecureDataOrganizerUser always sets.
        /// </summary>
        private SecureDataOrganizerUser getSelectedSecureDataOrganizerUser()
        {
            if ( lvUsers.SelectedItems.Count > 0 )
            {
                ListViewItem lvi = lvUsers.SelectedItems[0];
                ErrorManager.Assert((lvi != null));
                ErrorManager.Assert((lvi.Tag != null));
                ErrorManager.Assert((lvi.Tag is SecureDataOrganizerUser));
                return (SecureDataOrganizerUser)(lvi.Tag);
            }
            return null;
        }
                
        /// <summary>
        /// Same lookup as getSelectedSecureDataOrganizerUser but returns the row itself, for code
        /// that needs its display text.
        /// </summary>
        private ListViewItem getSelectedListViewItem()
        {
            if ( lvUsers.SelectedItems.Count > 0 )
            {
                return lvUsers.SelectedItems[0];
            }
            return null;
        }                
        
        /// <summary>
        /// Rebuilds every row from UserManager inside BeginUpdate/EndUpdate, so the list repaints
        /// once. Clearing the items drops any selection, so the side panel and status bar are
        /// refreshed afterward to match the new, unselected state.
        /// </summary>
        private void refreshListView()
        {
            this.lvUsers.BeginUpdate();
            //
            // Because we are about to remove all ListView items, we first
            // clear all of their tags:
            //
            GeneralUtilities.clearAllListViewItemTags(this.lvUsers);
            this.lvUsers.Items.Clear();
            //
            // Iterate through all of the SecureDataOrganizerUsers in the system, adding them
            // (via conversion) to the ListView:
            //
            List<SecureDataOrganizerUser>.Enumerator secureDataManagerUserEnumerator = UserManager.getAllSecureDataOrganizerUsersEnumerator();
            SecureDataOrganizerUser user = null;
            while ( secureDataManagerUserEnumerator.MoveNext() )
            {
                user = secureDataManagerUserEnumerator.Current;
                ErrorManager.Assert((user != null));
                
                ListViewItem lvi = frmUsers.populateListViewItemWithSecureDataOrganizerUser(user);
                this.lvUsers.Items.Add(lvi);
            }
            
            // Each of the three columns is sized to its longest cell, replacing the designer
            // widths after every rebuild.
            this.lvUsers.Columns[0].AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
            this.lvUsers.Columns[1].AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
            this.lvUsers.Columns[2].AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
            this.lvUsers.EndUpdate();  
            //
            // Update the GUI components:
            //
            this.handleUpdateGUIForSelectedItem();
            this.updateStatusBarLabel();            
            //
            // Set the focus on the list view to indicate that this was the last control
            // that had focus when done.
            //
            this.lvUsers.Focus();
        }          
        
        /// <summary>
        /// Writes the row count with a plural suffix: 0 gives "0 Users", 1 gives "1 User", 3 gives
        /// "3 Users".
        /// </summary>
        private void updateStatusBarLabel()
        {
            int numUsers = lvUsers.Items.Count;
            string s = "s";
            if ( numUsers == 1 )
            {
                s = String.Empty;
            }
            this.statusStrip1.Items[0].Text = numUsers.ToString() + " User" + s;            
        }
        
        /// <summary>
        /// A new ListViewItem already holds subitem 0 for its Text. The added entries make
        /// SubItems[1] and [2] exist before the overload below writes to them by index.
        /// </summary>
        static private ListViewItem populateListViewItemWithSecureDataOrganizerUser(SecureDataOrganizerUser secureDataManagerUser)
        {
            ListViewItem lvi = new ListViewItem();
            lvi.SubItems.Add(String.Empty);
            lvi.SubItems.Add(String.Empty);
            lvi.SubItems.Add(String.Empty);
            frmUsers.populateListViewItemWithSecureDataOrganizerUser(lvi, secureDataManagerUser);
            return lvi;
        }
        
        /// <summary>
        /// Fills or refills one row from a user. This overload is shared by new rows and by rows
        /// updated in place. The Tag is set last and is the key every reference lookup in this form
        /// relies on.
        /// </summary>
        static private void populateListViewItemWithSecureDataOrganizerUser(ListViewItem lvi, SecureDataOrganizerUser secureDataManagerUser)
        {
            if ( String.IsNullOrEmpty(secureDataManagerUser.DisplayName) )
            {
                lvi.Text = "(No Name)";
            }
            else
            {
                lvi.Text = secureDataManagerUser.DisplayName;    
            }
			
            DateTime createdDateTime = secureDataManagerUser.CreatedOn;
            // Date and time use the current culture's short formats, so the column text and its
            // auto-sized width vary by locale.
            lvi.SubItems[1].Text = createdDateTime.ToShortDateString() + " " + createdDateTime.ToShortTimeString();
            lvi.SubItems[2].Text = secureDataManagerUser.RecordsDataFilePath;

            //
            // Show a check if this is the default user:
            //
            if ( secureDataManagerUser.IsDefault == true )
            {
                // Index 0 in imlSmall is the check image; -1 in the else branch clears the image
                // when a user stops being the default.
                lvi.ImageIndex = 0;
            }
            else
            {
                lvi.ImageIndex = -1;
            }
			
            //
            // Make the Tag property in the list view equivalent to this 
            // data user--this way, when clicking an item in the ListView
            // we can easily see the corresponding data item:
            //
            lvi.Tag = secureDataManagerUser;    
        }        
        
        void llRefreshList_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if ( e.Button == MouseButtons.Left )
            {
                this.handleRefresh();
            }
        }
        
        /// <summary>
        /// Full rebuild through refreshListView, which also drops the current selection.
        /// </summary>
        void handleRefresh()
        {
            this.refreshListView();
        }
        
        void llAddNewUser_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if ( e.Button == MouseButtons.Left )
            {
                this.handleAddNewUser();
            }
        }
        
        /// <summary>
        /// Applies one UserManager change to the list without a full rebuild. Window painting is
        /// locked during the change and released with IntPtr.Zero at the end. The change type picks
        /// add, update or delete, and any other type trips the assertion. The status count is
        /// refreshed afterward for all three types.
        /// </summary>
        void handleUserDataChanged(Object o, UserManager.UserDataChangedEventArgs udcea)
        {
            ErrorManager.Assert((udcea != null));
            ErrorManager.Assert((udcea.DataModelUpdateType != UserManager.UserDataChangedEventArgs.USER_DATA_CHANGED_UPDATE_TYPES.udcut__UNDEFINED));
            ErrorManager.Assert((udcea.SecureDataOrganizerUser != null));
            //
            // Save on some overhead; tell Windows to not bother redrawing this window until we are done modifying
            // it:
            //
            GeneralUtilities.DoLockWindowUpdateManual(this.Handle);
            //
            // Update this ListView iff the user data had been modified:
            //
            
            if ( udcea.DataModelUpdateType == UserManager.UserDataChangedEventArgs.USER_DATA_CHANGED_UPDATE_TYPES.udcut__USER_ADDED )
            {
                this.handleNewUserAdded(udcea.SecureDataOrganizerUser);
            } 
            else if ( udcea.DataModelUpdateType == UserManager.UserDataChangedEventArgs.USER_DATA_CHANGED_UPDATE_TYPES.udcut__USER_CHANGED )
            {
                this.handleExistingUserUpdated(udcea.SecureDataOrganizerUser);
            } 
            else if ( udcea.DataModelUpdateType == UserManager.UserDataChangedEventArgs.USER_DATA_CHANGED_UPDATE_TYPES.udcut__USER_DELETED )
            {
                this.handleExistingUserDeleted(udcea.SecureDataOrganizerUser);
            }
            else
            {
                ErrorManager.Assert(false);
            }
            //
            // Always update the status bar label, as the count might have changed this way:
            //
            this.updateStatusBarLabel();
            //
            // For some reason, setting the focus explicitly creates more consistent redraw-ing.
            //
            this.lvUsers.Focus();
            //
            // Return the Windows lock to the GUI so that it will redraw itself properly
            // based on the new contents (via manual "LockWindowUpdate(...)" call):
            //
            GeneralUtilities.DoLockWindowUpdateManual(IntPtr.Zero);
        }
        
        /// <summary>
        /// Appends a row for the new user. Because Sorting is Ascending, the row lands in name
        /// order rather than at the end. Selecting it raises SelectedIndexChanged, which updates
        /// the side panel and enables the per-user links.
        /// </summary>
        private void handleNewUserAdded(SecureDataOrganizerUser secureDataManagerUserThatWasAdded)
        {
            ErrorManager.Assert((secureDataManagerUserThatWasAdded != null));
            ListViewItem lvi = frmUsers.populateListViewItemWithSecureDataOrganizerUser(secureDataManagerUserThatWasAdded);
            this.lvUsers.Items.Add(lvi);
            //
            // Highlight this new row in the GUI:
            //
            lvi.Selected = true;
            lvi.Focused = true;
        }
        
        /// <summary>
        /// Finds the row whose Tag is the same object as the updated user and rewrites its cells in
        /// place. Throws SecureDataOrganizerException when no row matches.
        /// </summary>
        private void handleExistingUserUpdated(SecureDataOrganizerUser secureDataManagerUserThatWasUpdated)
        {
            ErrorManager.Assert((secureDataManagerUserThatWasUpdated != null));
            bool foundUpdatedRow = false;
            //
            // First, find the item in the ListView:
            //
            foreach ( ListViewItem lvi in this.lvUsers.Items )
            {
                if ( ((SecureDataOrganizerUser) lvi.Tag) == secureDataManagerUserThatWasUpdated )
                {
                    //
                    // update this list view item with information from the Document:
                    //
                    frmUsers.populateListViewItemWithSecureDataOrganizerUser(lvi, secureDataManagerUserThatWasUpdated);
                    foundUpdatedRow = true;
                    break;
                }
            }
            //
            // Then re-layout the display, as certain updated child data (e.g. Data file Path) might cause the
            // entire ListView to need to scroll to the right, for instance:
            //
            if ( foundUpdatedRow == true )
            {
                // Re-sorts because a rename can move the row. For example, renaming "Zed" to "Amy"
                // moves that row to the top.
                this.lvUsers.Sort();
            }
            else
            {
                //
                // We should always be able to find the row that was updated:
                //
                throw new SecureDataOrganizerException("ERROR: Unable to find updated row.");
            }        
        }
        
        /// <summary>
        /// Removes the row whose Tag is the deleted user and plays the delete sound. Throws
        /// SecureDataOrganizerException when no row matches.
        /// </summary>
        private void handleExistingUserDeleted(SecureDataOrganizerUser secureDataManagerUserThatWasDeleted)
        {
            ErrorManager.Assert((secureDataManagerUserThatWasDeleted != null));
            bool foundDeletedRow = false;
            //
            // First, find which item in the ListView was just deleted:
            //
            foreach ( ListViewItem lvi in this.lvUsers.Items )
            {
                if ( ((SecureDataOrganizerUser)lvi.Tag) == secureDataManagerUserThatWasDeleted )
                {
                    SoundManager.PlaySound(SoundManager.SDM_SOUNDS.ls__DELETE1);
                    //
                    // The mapping between list view item and database entry can be
                    // determined because the tags of the list view item are the same
                    // as the tag of the deleted element--which we removed, so the
                    // element will not appear:
                    //
                    this.lvUsers.Items.Remove(lvi);
                    foundDeletedRow = true;
                    break;
                }
            }
            
            if ( foundDeletedRow == false )
            {
                //
                // We should always be able to find the row that was deleted:
                //
                throw new SecureDataOrganizerException("ERROR: Unable to find updated row.");
            }      
        }
        
        /// <summary>
        /// Selects and focuses the row whose Tag is this exact user; the assertion trips when no
        /// row matches.
        /// </summary>
        private void selectListViewItemBySecureDataOrganizerUser(SecureDataOrganizerUser secureDataManagerUser)
        {
            ErrorManager.Assert((secureDataManagerUser != null));
            
            bool foundDesiredItemAlreadyInView = false;
            //
            // First, find the item in the ListView:
            //
            foreach ( ListViewItem lvi in lvUsers.Items )
            {
                if ( ((SecureDataOrganizerUser)lvi.Tag) == secureDataManagerUser )
                {
                    //
                    // Select and set the focus on this row in the GUI View Model:
                    //
                    lvi.Selected = true;
                    lvi.Focused = true;
                    foundDesiredItemAlreadyInView = true;
                    break;
                }
            }     
            
            if ( foundDesiredItemAlreadyInView == false )
            {
                ErrorManager.Assert(false);
            }
        }
        
        // Performs GUI logic to effectively deselect all items,
        // and clear the SelectedItems collection.
        public void deselectAllItems()
        {
            // Clears Selected and Focused on each row, then empties SelectedItems. Each
            // deselection raises SelectedIndexChanged, which leaves the side panel in its
            // no-selection state.
            foreach ( ListViewItem lvi in this.lvUsers.Items )
            {
                lvi.Selected = false;
                lvi.Focused = false;
            }
            
            this.lvUsers.SelectedItems.Clear();
        }
        
        /// <summary>
        /// Also reached through llClose, which the designer sets as the form's CancelButton.
        /// </summary>
        private void handleClose() 
        {
            // Closing the dialog, rather than disposing it while it is shown, ends ShowDialog
            // and gives the owner window back its input.
            this.Close();
        }
        
        private void frmUsers_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The static UserManager event holds a reference to this form. Removing the handler
            // as the form closes keeps later user changes from reaching handleUserDataChanged on
            // closed controls.
            this.clearEventHandlers();
        }
        
        private void lvUsers_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Runs on every selection change, including those made in code by handleNewUserAdded
            // and the add-user path.
            this.handleUpdateGUIForSelectedItem();
        }
        
        /// <summary>
        /// Reads the label text from the row rather than the user object, so an unnamed user shows
        /// "(No Name)" here too.
        /// </summary>
        private void handleUpdateGUIForSelectedItem()
        {
            if ( lvUsers.SelectedItems.Count > 0 )
            {
                this.handleEnableItemsForSeletedSecureDataOrganizerUserItem(true);
                ListViewItem lvi = this.getSelectedListViewItem();
                ErrorManager.Assert((lvi != null));
                this.lblSelectedUserName.Text = lvi.Text;
            }
            else
            {
                this.handleEnableItemsForSeletedSecureDataOrganizerUserItem(false);
                this.lblSelectedUserName.Text = "(No Selected User)";
            }
        }
        
        /// <summary>
        /// Toggles only the per-user task links; llAddNewUser and llClose stay enabled at all
        /// times.
        /// </summary>
        private void handleEnableItemsForSeletedSecureDataOrganizerUserItem(bool doEnable)
        {
            this.llChangeDisplayName.Enabled = doEnable;
            this.llChangeDataFileLocation.Enabled = doEnable;
            this.llViewDataFile.Enabled = doEnable;
            this.llSetAsDefaultUser.Enabled = doEnable;
            this.llOpenDataFileContainingFolder.Enabled = doEnable;
            this.llViewDataFile.Enabled = doEnable;
            this.llDeleteUser.Enabled = doEnable;
        }
        
        /// <summary>
        /// On right-button release, picks the menu from the selection at that moment: the per-user
        /// menu with a selected row, otherwise the add-user menu. It is shown at the mouse position
        /// relative to lvUsers.
        /// </summary>
        private void lvUsers_MouseUp(object sender, MouseEventArgs e)
        {
            if ( e.Button == MouseButtons.Right )
            {
                if (lvUsers.SelectedItems.Count > 0)
                {
                    this.ctxmnuUsersPopup.Show(this.lvUsers, e.X, e.Y);
                }
                else
                {
                    this.ctxmnuNoUsersSelectedPopup.Show(this.lvUsers, e.X, e.Y);
                }
            }
        }
        
        private void mnuPopupSetDefaultUser_Click(object sender, EventArgs e)
        {
            // Context menu entries skip the left-button check the links use. These entries live
            // only in ctxmnuUsersPopup, which appears only with a selection, so the handler's null
            // assertion holds.
            this.handleSetAsDefaultUser();
        }
        
        private void mnuPopupChangeDisplayName_Click(object sender, EventArgs e)
        {
            this.handleChangeDisplayName();
        }
        
        private void mnuPopupChangeDataFileLocation_Click(object sender, EventArgs e)
        {
            this.handleChangeDataFileLocation();
        }
        
        private void mnuPopupChangeMasterPasswordOrHint_Click(object sender, EventArgs e)
        {
            this.handleChangeMasterPasswordOrHint();
        }
        
        private void mnuPopupDeleteUser_Click(object sender, EventArgs e)
        {
            this.handleDeleteUser();
        }
        
        /// <summary>
        /// The add-user entry is in the no-selection menu and needs no selected row.
        /// </summary>
        private void mnuPopupNewUser_Click(object sender, EventArgs e)
        {
            this.handleAddNewUser();
        }
        
        private void mnuPopupRefresh_Click(object sender, EventArgs e)
        {
            this.handleRefresh();
        }
        
        private void llClose_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.handleClose();
        }
        
        /////////////////////////////////////////////////////
        // enableDoubleBuffering:
        // Enables double-buffering on this form & all components,
        // for smoother, less flashy rendering.
        //
        // This method's logic is as follows:
        // 1. Enables double buffered rendering on this Form
        //
        // 2. For each component whose rendering must be smoothed
        // out, enable double buffered rendering on that component.
        /////////////////////////////////////////////////////
        void enableDoubleBuffering() 
        {
            //
            // Enable double buffering on this Form:
            //
            this.DoubleBuffered = true;       
            // AllPaintingInWmPaint with OptimizedDoubleBuffer draws the form's background and
            // content in one buffered pass.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);           
            //
            // Enable controls that excessively render/flicker upon window redrawing/moving
            // to use double buffering.
            //   
            GeneralUtilities.SetDoubleBuffer(this.lvUsers);
            // A form's own DoubleBuffered setting does not reach its child controls, so each
            // flicker-prone child is switched on here one by one.
            GeneralUtilities.SetDoubleBuffer(this.panelTasksPanel);
            GeneralUtilities.SetDoubleBuffer(this.panelContainerPanel);
            GeneralUtilities.SetDoubleBuffer(this.splitContainer1.Panel1);
            GeneralUtilities.SetDoubleBuffer(this.splitContainer1.Panel2);
            GeneralUtilities.SetDoubleBuffer(this.splitContainer1);
            GeneralUtilities.SetDoubleBuffer(this.panelTasks);
        }
        private void llViewDataFile_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if ( e.Button == MouseButtons.Left )
            {
                this.handleViewDataFile();
            }
        }
        
        private void llOpenDataFileContainingFolder_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if ( e.Button == MouseButtons.Left )
            {
                this.handleOpenDataFileContainingFolder();
            }
        }
        
        /// <summary>
        /// Opens the selected user's data file with the program the shell associates with it,
        /// unless that user is logged in. UseShellExecute true lets the shell choose the program.
        /// On Unix the path is quoted and passed as an argument to xdg-open.
        /// </summary>
        private void handleViewDataFile()
        {            
            SecureDataOrganizerUser sdmUser = this.getSelectedSecureDataOrganizerUser();            
            ErrorManager.Assert((sdmUser != null));
            
            if ( sdmUser == UserManager.ActiveUser )
            {
                MessageBox.Show(this, "Cannot view the Data File for the user \"" + sdmUser.DisplayName + "\"; this user is currently logged in to Secure Data Organizer and therefore their Date File is locked.\n\nTo view this user's Data File, first log out of Secure Data Organizer, and then select the \"Manage Users\" option from the Logon screen.", "Cannot View Data File", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }      
            
            // Don't handle exceptions in this regard; if anything bad would happen, the static
            // ErrorManager exception handler will take care of it:
            System.Diagnostics.Process p = new System.Diagnostics.Process();
            p.StartInfo.RedirectStandardOutput  = false;
            // The raw stored path is used as-is; if the file is missing, Start throws and the
            // exception propagates out of this method.
            p.StartInfo.FileName               = sdmUser.RecordsDataFilePath;
            p.StartInfo.UseShellExecute         = true;         
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                // Mono on Linux cannot open a file itself; the desktop's opener opens it.
                p.StartInfo.Arguments = "\"" + p.StartInfo.FileName + "\"";
                p.StartInfo.FileName = "xdg-open";
            }
            p.Start();         
            // Disposing releases only this Process object; the launched viewer keeps running.
            p.Dispose();
        }       
        
        private void handleOpenDataFileContainingFolder()
        {             
            SecureDataOrganizerUser sdmUser = this.getSelectedSecureDataOrganizerUser();            
            ErrorManager.Assert((sdmUser != null));
            
            // Don't handle exceptions in this regard; if anything bad would happen, the static
            // ErrorManager exception handler will take care of it:
            System.Diagnostics.Process p = new System.Diagnostics.Process();
            p.StartInfo.RedirectStandardOutput  = false;
            // Path.GetDirectoryName drops the file name, leaving only the folder for the shell to
            // open.
            p.StartInfo.FileName               = Path.GetDirectoryName(sdmUser.RecordsDataFilePath);
            p.StartInfo.UseShellExecute         = true;         
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                // Mono on Linux cannot open a folder itself; the desktop's opener opens it.
                p.StartInfo.Arguments = "\"" + p.StartInfo.FileName + "\"";
                p.StartInfo.FileName = "xdg-open";
            }
            p.Start();                    
            p.Dispose();
        }         
        
        /// <summary>
        /// Shown only in the per-user menu, so a selected user exists when this runs.
        /// </summary>
        private void mnuPopupOpenDataFileContainingFolder_Click(object sender, EventArgs e)
        {
            this.handleOpenDataFileContainingFolder();
        }
        
        private void mnuPopupViewDataFile_Click(object sender, EventArgs e)
        {
            this.handleViewDataFile();
        }
    }
}
