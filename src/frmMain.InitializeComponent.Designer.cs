namespace SecureDataOrganizerApp { 
	partial class frmMain {
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
			System.Windows.Forms.ListViewGroup listViewGroup1 = new System.Windows.Forms.ListViewGroup("ListViewGroup", System.Windows.Forms.HorizontalAlignment.Left);
			System.Windows.Forms.ListViewGroup listViewGroup2 = new System.Windows.Forms.ListViewGroup("ListViewGroup", System.Windows.Forms.HorizontalAlignment.Left);
			this.notifyIconSystemTray = new System.Windows.Forms.NotifyIcon(this.components);
			this.ctxmnuSystemTray = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mnuSystrayOpenSecureDataOrganizer = new System.Windows.Forms.ToolStripMenuItem();
			this.newSecureDataRecordToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem27 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuSysTrayContextMenuClearSavedPassword = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuSystrayContextMenuMinimizeToSystemTray = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuSystrayContextMenuLogout = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem28 = new System.Windows.Forms.ToolStripSeparator();
			this.aboutSecureDataOrganizerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem29 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuSystrayExit = new System.Windows.Forms.ToolStripMenuItem();
			this.ttBubbleTooltipProvider = new System.Windows.Forms.ToolTip(this.components);
			this.toolStripFind = new System.Windows.Forms.ToolStrip();
			this.ctxmnuToolbarFind = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mnuFindToolbarFindNow = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuFindToolbarClear = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem17 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuFindToolbarMoveToBottom = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuFindToolbarMoveToTop = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem13 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuFindToolbarClose = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
			this.txtFindSearchText = new System.Windows.Forms.ToolStripTextBox();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.tbNewFindNow = new System.Windows.Forms.ToolStripSplitButton();
			this.mnuFindNowSearchNonSecretData = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuFindNowSearchSecretData = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem30 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuFindNowBeginSearch = new System.Windows.Forms.ToolStripMenuItem();
			this.tbClearSearch = new System.Windows.Forms.ToolStripButton();
			this.tbFindClose = new System.Windows.Forms.ToolStripButton();
			this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
			this.statusStripMain = new System.Windows.Forms.StatusStrip();
			this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
			this.statusBarLabelMasterPasswordIsSaved = new System.Windows.Forms.ToolStripStatusLabel();
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.pnlNoRecordsFound = new System.Windows.Forms.Panel();
			this.lblNoRecordsFound = new System.Windows.Forms.Label();
			this.pictureBox3 = new System.Windows.Forms.PictureBox();
			this.llNoRecordsFound = new System.Windows.Forms.LinkLabel();
			this.pnlNoSecureDataRecords = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.llAddNewRecord = new System.Windows.Forms.LinkLabel();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.lvSecureDataRecords = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.panelMainListviewCaption = new System.Windows.Forms.Panel();
			this.lblSecureDataRecordsCaption = new System.Windows.Forms.Label();
			this.panelSideViewContainer = new System.Windows.Forms.Panel();
			this.btnFocusHolder = new System.Windows.Forms.Button();
			this.toolStripSideView = new System.Windows.Forms.ToolStrip();
			this.tbSideViewClose = new System.Windows.Forms.ToolStripButton();
			this.tbSidePanelView = new System.Windows.Forms.ToolStripDropDownButton();
			this.mnuSidePanelView_ViewRecord = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuSidePanelView_EditRecord = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuSidePanelView_PrintRecord = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuSidePanelView_Separator1 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuSidePanelView_RecordProperties = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuSidePanelView_Separator2 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuSidePanelView_PasswordGenerator = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuSidePanelView_BackupAndRestore = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem14 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuSidePanelView_Help = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuSidePanelView_GettingStarted = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem16 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuSidePanelView_Close = new System.Windows.Forms.ToolStripMenuItem();
			this.tbTack = new System.Windows.Forms.ToolStripButton();
			this.tbSideViewHelp = new System.Windows.Forms.ToolStripButton();
			this.toolStripMain = new System.Windows.Forms.ToolStrip();
			this.ctxmnuToolbarMain = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mnuToolbarMainHide = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuToolbarMainChangeOrientation = new System.Windows.Forms.ToolStripMenuItem();
			this.tbNew = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.tbOpen = new System.Windows.Forms.ToolStripButton();
			this.tbEdit = new System.Windows.Forms.ToolStripButton();
			this.tbPrint = new System.Windows.Forms.ToolStripButton();
			this.tbProperties = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.tbFind = new System.Windows.Forms.ToolStripButton();
			this.ctxmnuSecureDataRecordItemContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mnuContextOpen = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuContextEdit = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem12 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuContextPrint = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuContextDelete = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuContextRename = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem24 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuContextEditWebsiteAssociations = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem15 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuContextProperties = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxmnuNoSecureDataRecordSelectedMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mnuContextNew = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem18 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuNoItemSelectedViewContainer = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuContextViewTiles = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuContextViewIcons = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuContextViewList = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuContextViewDetails = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuContextViewSmallIcons = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuNoItemSelectedGroupingContainer = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuContextGroupingDoNotGroup = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuContextGroupingGroupByName = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuContextGroupingGroupByType = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem22 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuContextRefresh = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuContextClearSearchDivider = new System.Windows.Forms.ToolStripSeparator();
			this.mnuContextClearSearch = new System.Windows.Forms.ToolStripMenuItem();
			this.ttGeneralTooltipProvider = new System.Windows.Forms.ToolTip(this.components);
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.fileToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuFileOpen = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuDividerBetweenOpenAndNew = new System.Windows.Forms.ToolStripSeparator();
			this.mnuFileNew = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuFileEdit = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuFilePrint = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuFileDelete = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuFileRename = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuFileProperties = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuFileEditWebsiteAssociations = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem23 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuFileLogout = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuFileMinimizeToSystemTrayToolStrip = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuFileExit = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuView = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuViewToolbar = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuViewStatusBar = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuRecordPanelLocation = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuDataPanelLocationLeft = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuDataPanelLocationRight = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem19 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuViewTiles = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuViewIcons = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuViewList = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuViewDetails = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuViewSmallIcons = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuViewDoNotGroup = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuViewGroupByName = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuViewGroupByType = new System.Windows.Forms.ToolStripMenuItem();
			this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuToolsPasswordGenerator = new System.Windows.Forms.ToolStripMenuItem();
			this.changeMasterPasswordToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuToolsChangeMasterPasswordHint = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem32 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuToolsForgetSavedPassword = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem11 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuBackupAndRestore = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuToolsUsersAndPasswords = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuOrganizeAssociations = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem10 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuToolsFind = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem9 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuToolsImport = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuToolsExport = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuToolsSynchronize = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuToolsEncryptionDemonstration = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem26 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuToolsOptions = new System.Windows.Forms.ToolStripMenuItem();
			this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuHelpSecureDataOrganizerHelp = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuHelpGettingStarted = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuHelpRegistration = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuProductRegistrationSeparator = new System.Windows.Forms.ToolStripSeparator();
			this.mnuHelpCheckForUpdatedVersion = new System.Windows.Forms.ToolStripMenuItem();
			this.sendInstantFeedbackAboutSecureDataOrganizerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem31 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuHelpAbout = new System.Windows.Forms.ToolStripMenuItem();
			this.debugToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuDebugDockView = new System.Windows.Forms.ToolStripMenuItem();
			this.txtDebugDockView = new System.Windows.Forms.ToolStripTextBox();
			this.mnuTestUsercontrolIPC = new System.Windows.Forms.ToolStripMenuItem();
			this.mnutxtUsercontrolIPC = new System.Windows.Forms.ToolStripTextBox();
			this.adjustMenuStripHeightToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.testSplitpanelChangeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem20 = new System.Windows.Forms.ToolStripSeparator();
			this.testAssertFailToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem21 = new System.Windows.Forms.ToolStripSeparator();
			this.testModalOpacityToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem25 = new System.Windows.Forms.ToolStripSeparator();
			this.testFadePanelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxmnuSystemTray.SuspendLayout();
			this.toolStripFind.SuspendLayout();
			this.ctxmnuToolbarFind.SuspendLayout();
			this.toolStripContainer1.BottomToolStripPanel.SuspendLayout();
			this.toolStripContainer1.ContentPanel.SuspendLayout();
			this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
			this.toolStripContainer1.SuspendLayout();
			this.statusStripMain.SuspendLayout();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.pnlNoRecordsFound.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
			this.pnlNoSecureDataRecords.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.panelMainListviewCaption.SuspendLayout();
			this.panelSideViewContainer.SuspendLayout();
			this.toolStripSideView.SuspendLayout();
			this.toolStripMain.SuspendLayout();
			this.ctxmnuToolbarMain.SuspendLayout();
			this.ctxmnuSecureDataRecordItemContextMenu.SuspendLayout();
			this.ctxmnuNoSecureDataRecordSelectedMenu.SuspendLayout();
			this.menuStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// notifyIconSystemTray
			// 
			this.notifyIconSystemTray.BalloonTipIcon = System.Windows.Forms.ToolTipIcon.Info;
			this.notifyIconSystemTray.ContextMenuStrip = this.ctxmnuSystemTray;
			this.notifyIconSystemTray.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIconSystemTray.Icon")));
			this.notifyIconSystemTray.Text = "Secure Data Organizer";
			this.notifyIconSystemTray.Visible = true;
			this.notifyIconSystemTray.DoubleClick += new System.EventHandler(this.notifyIcon1_DoubleClick);
			this.notifyIconSystemTray.BalloonTipClicked += new System.EventHandler(this.notifyIconSystemTray_BalloonTipClicked);
			// 
			// ctxmnuSystemTray
			// 
			this.ctxmnuSystemTray.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuSystrayOpenSecureDataOrganizer,
            this.newSecureDataRecordToolStripMenuItem,
            this.toolStripMenuItem27,
            this.mnuSysTrayContextMenuClearSavedPassword,
            this.toolStripMenuItem7,
            this.mnuSystrayContextMenuMinimizeToSystemTray,
            this.mnuSystrayContextMenuLogout,
            this.toolStripMenuItem28,
            this.aboutSecureDataOrganizerToolStripMenuItem,
            this.toolStripMenuItem29,
            this.mnuSystrayExit});
			this.ctxmnuSystemTray.Name = "ctxmnuSystemTray";
			this.ctxmnuSystemTray.Size = new System.Drawing.Size(234, 182);
			this.ctxmnuSystemTray.Opened += new System.EventHandler(this.GenericContextMenuOpenedAudioPopupHandler);
			this.ctxmnuSystemTray.Opening += new System.ComponentModel.CancelEventHandler(this.ctxmnuSystemTray_Opening);
			// 
			// mnuSystrayOpenSecureDataOrganizer
			// 
			this.mnuSystrayOpenSecureDataOrganizer.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.mnuSystrayOpenSecureDataOrganizer.Name = "mnuSystrayOpenSecureDataOrganizer";
			this.mnuSystrayOpenSecureDataOrganizer.Size = new System.Drawing.Size(233, 22);
			this.mnuSystrayOpenSecureDataOrganizer.Text = "Open Secure Data Organizer";
			this.mnuSystrayOpenSecureDataOrganizer.Click += new System.EventHandler(this.mnuSystrayOpenSecureDataOrganizer_Click);
			// 
			// newSecureDataRecordToolStripMenuItem
			// 
			this.newSecureDataRecordToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("newSecureDataRecordToolStripMenuItem.Image")));
			this.newSecureDataRecordToolStripMenuItem.Name = "newSecureDataRecordToolStripMenuItem";
			this.newSecureDataRecordToolStripMenuItem.Size = new System.Drawing.Size(233, 22);
			this.newSecureDataRecordToolStripMenuItem.Text = "New Secure Data Record";
			this.newSecureDataRecordToolStripMenuItem.Click += new System.EventHandler(this.newSecureDataRecordToolStripMenuItem_Click);
			// 
			// toolStripMenuItem27
			// 
			this.toolStripMenuItem27.Name = "toolStripMenuItem27";
			this.toolStripMenuItem27.Size = new System.Drawing.Size(230, 6);
			// 
			// mnuSysTrayContextMenuClearSavedPassword
			// 
			this.mnuSysTrayContextMenuClearSavedPassword.Image = ((System.Drawing.Image)(resources.GetObject("mnuSysTrayContextMenuClearSavedPassword.Image")));
			this.mnuSysTrayContextMenuClearSavedPassword.Name = "mnuSysTrayContextMenuClearSavedPassword";
			this.mnuSysTrayContextMenuClearSavedPassword.Size = new System.Drawing.Size(233, 22);
			this.mnuSysTrayContextMenuClearSavedPassword.Text = "Clear Saved Password";
			this.mnuSysTrayContextMenuClearSavedPassword.Click += new System.EventHandler(this.mnuSysTrayContextMenuClearSavedPassword_Click);
			// 
			// toolStripMenuItem7
			// 
			this.toolStripMenuItem7.Name = "toolStripMenuItem7";
			this.toolStripMenuItem7.Size = new System.Drawing.Size(230, 6);
			// 
			// mnuSystrayContextMenuMinimizeToSystemTray
			// 
			this.mnuSystrayContextMenuMinimizeToSystemTray.Image = ((System.Drawing.Image)(resources.GetObject("mnuSystrayContextMenuMinimizeToSystemTray.Image")));
			this.mnuSystrayContextMenuMinimizeToSystemTray.Name = "mnuSystrayContextMenuMinimizeToSystemTray";
			this.mnuSystrayContextMenuMinimizeToSystemTray.Size = new System.Drawing.Size(233, 22);
			this.mnuSystrayContextMenuMinimizeToSystemTray.Text = "Minimize to System Tray";
			this.mnuSystrayContextMenuMinimizeToSystemTray.Click += new System.EventHandler(this.mnuSystrayContextMenuMinimizeToSystemTray_Click);
			// 
			// mnuSystrayContextMenuLogout
			// 
			this.mnuSystrayContextMenuLogout.Image = ((System.Drawing.Image)(resources.GetObject("mnuSystrayContextMenuLogout.Image")));
			this.mnuSystrayContextMenuLogout.Name = "mnuSystrayContextMenuLogout";
			this.mnuSystrayContextMenuLogout.Size = new System.Drawing.Size(233, 22);
			this.mnuSystrayContextMenuLogout.Text = "Logout";
			this.mnuSystrayContextMenuLogout.Click += new System.EventHandler(this.mnuSystrayContextMenuLogout_Click);
			// 
			// toolStripMenuItem28
			// 
			this.toolStripMenuItem28.Name = "toolStripMenuItem28";
			this.toolStripMenuItem28.Size = new System.Drawing.Size(230, 6);
			// 
			// aboutSecureDataOrganizerToolStripMenuItem
			// 
			this.aboutSecureDataOrganizerToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("aboutSecureDataOrganizerToolStripMenuItem.Image")));
			this.aboutSecureDataOrganizerToolStripMenuItem.Name = "aboutSecureDataOrganizerToolStripMenuItem";
			this.aboutSecureDataOrganizerToolStripMenuItem.Size = new System.Drawing.Size(233, 22);
			this.aboutSecureDataOrganizerToolStripMenuItem.Text = "About Secure Data Organizer...";
			this.aboutSecureDataOrganizerToolStripMenuItem.Click += new System.EventHandler(this.aboutSecureDataOrganizerToolStripMenuItem_Click);
			// 
			// toolStripMenuItem29
			// 
			this.toolStripMenuItem29.Name = "toolStripMenuItem29";
			this.toolStripMenuItem29.Size = new System.Drawing.Size(230, 6);
			// 
			// mnuSystrayExit
			// 
			this.mnuSystrayExit.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.mnuSystrayExit.Name = "mnuSystrayExit";
			this.mnuSystrayExit.Size = new System.Drawing.Size(233, 22);
			this.mnuSystrayExit.Text = "Exit";
			this.mnuSystrayExit.Click += new System.EventHandler(this.mnuSystrayExit_Click);
			// 
			// ttBubbleTooltipProvider
			// 
			this.ttBubbleTooltipProvider.AutomaticDelay = 0;
			this.ttBubbleTooltipProvider.IsBalloon = true;
			this.ttBubbleTooltipProvider.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
			this.ttBubbleTooltipProvider.ToolTipTitle = "This is a tooltip.";
			// 
			// toolStripFind
			// 
			this.toolStripFind.ContextMenuStrip = this.ctxmnuToolbarFind;
			this.toolStripFind.Dock = System.Windows.Forms.DockStyle.None;
			this.toolStripFind.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStripFind.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this.txtFindSearchText,
            this.toolStripSeparator3,
            this.tbNewFindNow,
            this.tbClearSearch,
            this.tbFindClose});
			this.toolStripFind.Location = new System.Drawing.Point(0, 25);
			this.toolStripFind.Name = "toolStripFind";
			this.toolStripFind.Size = new System.Drawing.Size(792, 25);
			this.toolStripFind.Stretch = true;
			this.toolStripFind.TabIndex = 2;
			this.toolStripFind.Text = "toolStrip2";
			// 
			// ctxmnuToolbarFind
			// 
			this.ctxmnuToolbarFind.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFindToolbarFindNow,
            this.mnuFindToolbarClear,
            this.toolStripMenuItem17,
            this.mnuFindToolbarMoveToBottom,
            this.mnuFindToolbarMoveToTop,
            this.toolStripMenuItem13,
            this.mnuFindToolbarClose});
			this.ctxmnuToolbarFind.Name = "ctxmnuToolbarFind";
			this.ctxmnuToolbarFind.Size = new System.Drawing.Size(151, 126);
			this.ctxmnuToolbarFind.Opened += new System.EventHandler(this.GenericContextMenuOpenedAudioPopupHandler);
			this.ctxmnuToolbarFind.Opening += new System.ComponentModel.CancelEventHandler(this.ctxmnuToolbarFind_Opening);
			// 
			// mnuFindToolbarFindNow
			// 
			this.mnuFindToolbarFindNow.Name = "mnuFindToolbarFindNow";
			this.mnuFindToolbarFindNow.Size = new System.Drawing.Size(150, 22);
			this.mnuFindToolbarFindNow.Text = "Find Now";
			this.mnuFindToolbarFindNow.Click += new System.EventHandler(this.mnuFindToolbarFindNow_Click);
			// 
			// mnuFindToolbarClear
			// 
			this.mnuFindToolbarClear.Name = "mnuFindToolbarClear";
			this.mnuFindToolbarClear.Size = new System.Drawing.Size(150, 22);
			this.mnuFindToolbarClear.Text = "Clear";
			this.mnuFindToolbarClear.Click += new System.EventHandler(this.mnuFindToolbarClear_Click);
			// 
			// toolStripMenuItem17
			// 
			this.toolStripMenuItem17.Name = "toolStripMenuItem17";
			this.toolStripMenuItem17.Size = new System.Drawing.Size(147, 6);
			// 
			// mnuFindToolbarMoveToBottom
			// 
			this.mnuFindToolbarMoveToBottom.Image = ((System.Drawing.Image)(resources.GetObject("mnuFindToolbarMoveToBottom.Image")));
			this.mnuFindToolbarMoveToBottom.Name = "mnuFindToolbarMoveToBottom";
			this.mnuFindToolbarMoveToBottom.Size = new System.Drawing.Size(150, 22);
			this.mnuFindToolbarMoveToBottom.Text = "Move to Bottom";
			this.mnuFindToolbarMoveToBottom.Click += new System.EventHandler(this.mnuFindToolbarMoveToBottom_Click);
			// 
			// mnuFindToolbarMoveToTop
			// 
			this.mnuFindToolbarMoveToTop.Image = ((System.Drawing.Image)(resources.GetObject("mnuFindToolbarMoveToTop.Image")));
			this.mnuFindToolbarMoveToTop.Name = "mnuFindToolbarMoveToTop";
			this.mnuFindToolbarMoveToTop.Size = new System.Drawing.Size(150, 22);
			this.mnuFindToolbarMoveToTop.Text = "Move to Top";
			this.mnuFindToolbarMoveToTop.Click += new System.EventHandler(this.mnuFindToolbarMoveToTop_Click);
			// 
			// toolStripMenuItem13
			// 
			this.toolStripMenuItem13.Name = "toolStripMenuItem13";
			this.toolStripMenuItem13.Size = new System.Drawing.Size(147, 6);
			// 
			// mnuFindToolbarClose
			// 
			this.mnuFindToolbarClose.Image = ((System.Drawing.Image)(resources.GetObject("mnuFindToolbarClose.Image")));
			this.mnuFindToolbarClose.Name = "mnuFindToolbarClose";
			this.mnuFindToolbarClose.Size = new System.Drawing.Size(150, 22);
			this.mnuFindToolbarClose.Text = "Close";
			this.mnuFindToolbarClose.Click += new System.EventHandler(this.mnuFindToolbarClose_Click);
			// 
			// toolStripLabel1
			// 
			this.toolStripLabel1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripLabel1.Image")));
			this.toolStripLabel1.Margin = new System.Windows.Forms.Padding(4, 1, 0, 2);
			this.toolStripLabel1.Name = "toolStripLabel1";
			this.toolStripLabel1.Size = new System.Drawing.Size(66, 22);
			this.toolStripLabel1.Text = "Look for:";
			// 
			// txtFindSearchText
			// 
			this.txtFindSearchText.ForeColor = System.Drawing.Color.Gray;
			this.txtFindSearchText.Name = "txtFindSearchText";
			this.txtFindSearchText.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
			this.txtFindSearchText.Size = new System.Drawing.Size(200, 25);
			this.txtFindSearchText.Text = "Type text to search for";
			this.txtFindSearchText.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtFindSearchText_KeyDown);
			this.txtFindSearchText.Enter += new System.EventHandler(this.txtFindSearchText_Enter);
			this.txtFindSearchText.Leave += new System.EventHandler(this.txtFindSearchText_Leave);
			this.txtFindSearchText.MouseDown += new System.Windows.Forms.MouseEventHandler(this.txtFindSearchText_MouseDown);
			this.txtFindSearchText.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtFindSearchText_KeyPress);
			this.txtFindSearchText.TextChanged += new System.EventHandler(this.txtFindSearchText_TextChanged);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
			// 
			// tbNewFindNow
			// 
			this.tbNewFindNow.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.tbNewFindNow.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFindNowSearchNonSecretData,
            this.mnuFindNowSearchSecretData,
            this.toolStripMenuItem30,
            this.mnuFindNowBeginSearch});
			this.tbNewFindNow.Enabled = false;
			this.tbNewFindNow.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tbNewFindNow.Name = "tbNewFindNow";
			this.tbNewFindNow.Size = new System.Drawing.Size(67, 22);
			this.tbNewFindNow.Text = "Find Now";
			this.tbNewFindNow.ToolTipText = "Click to begin searching; Dropdown for options";
			this.tbNewFindNow.ButtonClick += new System.EventHandler(this.tbNewFindNow_Click);
			this.tbNewFindNow.MouseDown += new System.Windows.Forms.MouseEventHandler(this.GenericToolbarButtonMouseDown);
			// 
			// mnuFindNowSearchNonSecretData
			// 
			this.mnuFindNowSearchNonSecretData.Checked = true;
			this.mnuFindNowSearchNonSecretData.CheckOnClick = true;
			this.mnuFindNowSearchNonSecretData.CheckState = System.Windows.Forms.CheckState.Checked;
			this.mnuFindNowSearchNonSecretData.Name = "mnuFindNowSearchNonSecretData";
			this.mnuFindNowSearchNonSecretData.Size = new System.Drawing.Size(385, 22);
			this.mnuFindNowSearchNonSecretData.Text = "Include Non-Secret Data in Search (i.e., Name and Description)";
			// 
			// mnuFindNowSearchSecretData
			// 
			this.mnuFindNowSearchSecretData.CheckOnClick = true;
			this.mnuFindNowSearchSecretData.Name = "mnuFindNowSearchSecretData";
			this.mnuFindNowSearchSecretData.Size = new System.Drawing.Size(385, 22);
			this.mnuFindNowSearchSecretData.Text = "Include Secret Data in Search (Note: Master Password Required)";
			// 
			// toolStripMenuItem30
			// 
			this.toolStripMenuItem30.Name = "toolStripMenuItem30";
			this.toolStripMenuItem30.Size = new System.Drawing.Size(382, 6);
			// 
			// mnuFindNowBeginSearch
			// 
			this.mnuFindNowBeginSearch.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.mnuFindNowBeginSearch.Image = ((System.Drawing.Image)(resources.GetObject("mnuFindNowBeginSearch.Image")));
			this.mnuFindNowBeginSearch.Name = "mnuFindNowBeginSearch";
			this.mnuFindNowBeginSearch.Size = new System.Drawing.Size(385, 22);
			this.mnuFindNowBeginSearch.Text = "Begin Search";
			this.mnuFindNowBeginSearch.Click += new System.EventHandler(this.mnuFindNowBeginSearch_Click);
			// 
			// tbClearSearch
			// 
			this.tbClearSearch.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.tbClearSearch.Enabled = false;
			this.tbClearSearch.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tbClearSearch.Margin = new System.Windows.Forms.Padding(8, 1, 0, 2);
			this.tbClearSearch.Name = "tbClearSearch";
			this.tbClearSearch.Size = new System.Drawing.Size(36, 22);
			this.tbClearSearch.Text = "Clear";
			this.tbClearSearch.ToolTipText = "Clear search results";
			this.tbClearSearch.MouseDown += new System.Windows.Forms.MouseEventHandler(this.GenericToolbarButtonMouseDown);
			this.tbClearSearch.Click += new System.EventHandler(this.tbClearSearch_Click);
			// 
			// tbFindClose
			// 
			this.tbFindClose.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.tbFindClose.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tbFindClose.Image = ((System.Drawing.Image)(resources.GetObject("tbFindClose.Image")));
			this.tbFindClose.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tbFindClose.Name = "tbFindClose";
			this.tbFindClose.Size = new System.Drawing.Size(23, 22);
			this.tbFindClose.Text = "toolStripButton4";
			this.tbFindClose.MouseDown += new System.Windows.Forms.MouseEventHandler(this.GenericToolbarButtonMouseDown);
			this.tbFindClose.Click += new System.EventHandler(this.tbFindClose_Click);
			// 
			// toolStripContainer1
			// 
			// 
			// toolStripContainer1.BottomToolStripPanel
			// 
			this.toolStripContainer1.BottomToolStripPanel.Controls.Add(this.statusStripMain);
			// 
			// toolStripContainer1.ContentPanel
			// 
			this.toolStripContainer1.ContentPanel.AutoScroll = true;
			this.toolStripContainer1.ContentPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(218)))), ((int)(((byte)(250)))));
			this.toolStripContainer1.ContentPanel.Controls.Add(this.splitContainer1);
			this.toolStripContainer1.ContentPanel.Padding = new System.Windows.Forms.Padding(3);
			this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(792, 471);
			this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.toolStripContainer1.Location = new System.Drawing.Point(0, 23);
			this.toolStripContainer1.Name = "toolStripContainer1";
			this.toolStripContainer1.Size = new System.Drawing.Size(792, 543);
			this.toolStripContainer1.TabIndex = 0;
			this.toolStripContainer1.Text = "toolStripContainer1";
			// 
			// toolStripContainer1.TopToolStripPanel
			// 
			this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStripMain);
			this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStripFind);
			// 
			// statusStripMain
			// 
			this.statusStripMain.Dock = System.Windows.Forms.DockStyle.None;
			this.statusStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.statusBarLabelMasterPasswordIsSaved});
			this.statusStripMain.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
			this.statusStripMain.Location = new System.Drawing.Point(0, 0);
			this.statusStripMain.Name = "statusStripMain";
			this.statusStripMain.Size = new System.Drawing.Size(792, 22);
			this.statusStripMain.TabIndex = 7;
			this.statusStripMain.Text = "statusStrip1";
			// 
			// toolStripStatusLabel1
			// 
			this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
			this.toolStripStatusLabel1.Size = new System.Drawing.Size(109, 17);
			this.toolStripStatusLabel1.Text = "toolStripStatusLabel1";
			// 
			// statusBarLabelMasterPasswordIsSaved
			// 
			this.statusBarLabelMasterPasswordIsSaved.Image = ((System.Drawing.Image)(resources.GetObject("statusBarLabelMasterPasswordIsSaved.Image")));
			this.statusBarLabelMasterPasswordIsSaved.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.statusBarLabelMasterPasswordIsSaved.Name = "statusBarLabelMasterPasswordIsSaved";
			this.statusBarLabelMasterPasswordIsSaved.Size = new System.Drawing.Size(256, 17);
			this.statusBarLabelMasterPasswordIsSaved.Spring = true;
			this.statusBarLabelMasterPasswordIsSaved.Text = " Master Password is currently being remembered";
			this.statusBarLabelMasterPasswordIsSaved.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// splitContainer1
			// 
			this.splitContainer1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(218)))), ((int)(((byte)(250)))));
			this.splitContainer1.Cursor = System.Windows.Forms.Cursors.Default;
			this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
			this.splitContainer1.Location = new System.Drawing.Point(3, 3);
			this.splitContainer1.Name = "splitContainer1";
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(45)))), ((int)(((byte)(150)))));
			this.splitContainer1.Panel1.Controls.Add(this.pnlNoRecordsFound);
			this.splitContainer1.Panel1.Controls.Add(this.pnlNoSecureDataRecords);
			this.splitContainer1.Panel1.Controls.Add(this.lvSecureDataRecords);
			this.splitContainer1.Panel1.Controls.Add(this.panelMainListviewCaption);
			this.splitContainer1.Panel1.Cursor = System.Windows.Forms.Cursors.Default;
			this.splitContainer1.Panel1.Padding = new System.Windows.Forms.Padding(1);
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
			this.splitContainer1.Panel2.Controls.Add(this.panelSideViewContainer);
			this.splitContainer1.Panel2.Controls.Add(this.toolStripSideView);
			this.splitContainer1.Panel2.Cursor = System.Windows.Forms.Cursors.Default;
			this.splitContainer1.Size = new System.Drawing.Size(786, 465);
			this.splitContainer1.SplitterDistance = 563;
			this.splitContainer1.TabIndex = 1;
			this.splitContainer1.TabStop = false;
			this.splitContainer1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.splitContainer1_MouseDown);
			this.splitContainer1.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitContainer1_SplitterMoved);
			this.splitContainer1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.splitContainer1_MouseUp);
			// 
			// pnlNoRecordsFound
			// 
			this.pnlNoRecordsFound.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.pnlNoRecordsFound.BackColor = System.Drawing.SystemColors.Window;
			this.pnlNoRecordsFound.Controls.Add(this.lblNoRecordsFound);
			this.pnlNoRecordsFound.Controls.Add(this.pictureBox3);
			this.pnlNoRecordsFound.Controls.Add(this.llNoRecordsFound);
			this.pnlNoRecordsFound.Cursor = System.Windows.Forms.Cursors.Default;
			this.pnlNoRecordsFound.Location = new System.Drawing.Point(13, 57);
			this.pnlNoRecordsFound.Name = "pnlNoRecordsFound";
			this.pnlNoRecordsFound.Size = new System.Drawing.Size(546, 56);
			this.pnlNoRecordsFound.TabIndex = 9;
			this.pnlNoRecordsFound.Visible = false;
			// 
			// lblNoRecordsFound
			// 
			this.lblNoRecordsFound.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lblNoRecordsFound.AutoEllipsis = true;
			this.lblNoRecordsFound.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblNoRecordsFound.Location = new System.Drawing.Point(57, 4);
			this.lblNoRecordsFound.Name = "lblNoRecordsFound";
			this.lblNoRecordsFound.Size = new System.Drawing.Size(492, 14);
			this.lblNoRecordsFound.TabIndex = 6;
			this.lblNoRecordsFound.Text = "No Records Found.";
			// 
			// pictureBox3
			// 
			this.pictureBox3.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox3.Image")));
			this.pictureBox3.Location = new System.Drawing.Point(3, 3);
			this.pictureBox3.Name = "pictureBox3";
			this.pictureBox3.Size = new System.Drawing.Size(48, 48);
			this.pictureBox3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBox3.TabIndex = 0;
			this.pictureBox3.TabStop = false;
			// 
			// llNoRecordsFound
			// 
			this.llNoRecordsFound.ActiveLinkColor = System.Drawing.Color.Blue;
			this.llNoRecordsFound.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.llNoRecordsFound.AutoEllipsis = true;
			this.llNoRecordsFound.BackColor = System.Drawing.SystemColors.Window;
			this.llNoRecordsFound.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.llNoRecordsFound.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
			this.llNoRecordsFound.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
			this.llNoRecordsFound.Location = new System.Drawing.Point(57, 21);
			this.llNoRecordsFound.Name = "llNoRecordsFound";
			this.llNoRecordsFound.Size = new System.Drawing.Size(492, 18);
			this.llNoRecordsFound.TabIndex = 7;
			this.llNoRecordsFound.TabStop = true;
			this.llNoRecordsFound.Text = "Click here to revise your search...";
			this.llNoRecordsFound.MouseDown += new System.Windows.Forms.MouseEventHandler(this.GenericMouseDownPlaySoundHandler);
			this.llNoRecordsFound.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llNoRecordsFound_LinkClicked);
			// 
			// pnlNoSecureDataRecords
			// 
			this.pnlNoSecureDataRecords.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.pnlNoSecureDataRecords.BackColor = System.Drawing.SystemColors.Window;
			this.pnlNoSecureDataRecords.Controls.Add(this.label1);
			this.pnlNoSecureDataRecords.Controls.Add(this.llAddNewRecord);
			this.pnlNoSecureDataRecords.Controls.Add(this.pictureBox1);
			this.pnlNoSecureDataRecords.Cursor = System.Windows.Forms.Cursors.Default;
			this.pnlNoSecureDataRecords.Location = new System.Drawing.Point(13, 39);
			this.pnlNoSecureDataRecords.Name = "pnlNoSecureDataRecords";
			this.pnlNoSecureDataRecords.Size = new System.Drawing.Size(546, 54);
			this.pnlNoSecureDataRecords.TabIndex = 5;
			this.pnlNoSecureDataRecords.Visible = false;
			// 
			// label1
			// 
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.label1.AutoEllipsis = true;
			this.label1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label1.Location = new System.Drawing.Point(57, 4);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(492, 14);
			this.label1.TabIndex = 6;
			this.label1.Text = "Currently there are no Secure Data Records to display.";
			// 
			// llAddNewRecord
			// 
			this.llAddNewRecord.ActiveLinkColor = System.Drawing.Color.Blue;
			this.llAddNewRecord.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.llAddNewRecord.AutoEllipsis = true;
			this.llAddNewRecord.BackColor = System.Drawing.SystemColors.Window;
			this.llAddNewRecord.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.llAddNewRecord.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
			this.llAddNewRecord.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
			this.llAddNewRecord.Location = new System.Drawing.Point(57, 21);
			this.llAddNewRecord.Name = "llAddNewRecord";
			this.llAddNewRecord.Size = new System.Drawing.Size(492, 18);
			this.llAddNewRecord.TabIndex = 7;
			this.llAddNewRecord.TabStop = true;
			this.llAddNewRecord.Text = "Click here to add a &new Secure Data Record...";
			this.llAddNewRecord.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llNewSecureDataRecord_LinkClicked);
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(3, 3);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(48, 48);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBox1.TabIndex = 0;
			this.pictureBox1.TabStop = false;
			// 
			// lvSecureDataRecords
			// 
			this.lvSecureDataRecords.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lvSecureDataRecords.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.lvSecureDataRecords.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4});
			this.lvSecureDataRecords.Cursor = System.Windows.Forms.Cursors.Default;
			this.lvSecureDataRecords.FullRowSelect = true;
			listViewGroup1.Header = "ListViewGroup";
			listViewGroup1.Name = "listViewGroup1";
			listViewGroup2.Header = "ListViewGroup";
			listViewGroup2.Name = "listViewGroup2";
			this.lvSecureDataRecords.Groups.AddRange(new System.Windows.Forms.ListViewGroup[] {
            listViewGroup1,
            listViewGroup2});
			this.lvSecureDataRecords.HideSelection = false;
			this.lvSecureDataRecords.Location = new System.Drawing.Point(1, 25);
			this.lvSecureDataRecords.MultiSelect = false;
			this.lvSecureDataRecords.Name = "lvSecureDataRecords";
			this.lvSecureDataRecords.ShowGroups = false;
			this.lvSecureDataRecords.Size = new System.Drawing.Size(561, 439);
			this.lvSecureDataRecords.TabIndex = 8;
			this.lvSecureDataRecords.UseCompatibleStateImageBehavior = false;
			this.lvSecureDataRecords.View = System.Windows.Forms.View.Details;
			this.lvSecureDataRecords.ColumnWidthChanged += new System.Windows.Forms.ColumnWidthChangedEventHandler(this.lvSecureDataRecords_ColumnWidthChanged);
			this.lvSecureDataRecords.DoubleClick += new System.EventHandler(this.lvSecureDataRecords_DoubleClick_1);
			this.lvSecureDataRecords.SelectedIndexChanged += new System.EventHandler(this.lvSecureDataRecords_SelectedIndexChanged_1);
			this.lvSecureDataRecords.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lvSecureDataRecords_MouseUp);
			this.lvSecureDataRecords.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lvSecureDataRecords_KeyDown);
			this.lvSecureDataRecords.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvSecureDataRecords_ColumnClick);
			this.lvSecureDataRecords.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.lvSecureDataRecords_AfterLabelEdit);
			this.lvSecureDataRecords.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvSecureDataRecords_MouseDown);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Name = "columnHeader1";
			this.columnHeader1.Text = "Name";
			this.columnHeader1.Width = 80;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Name = "columnHeader2";
			this.columnHeader2.Text = "Type";
			this.columnHeader2.Width = 123;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Name = "columnHeader3";
			this.columnHeader3.Text = "Date Modified";
			this.columnHeader3.Width = 141;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Name = "columnHeader4";
			this.columnHeader4.Text = "Description";
			this.columnHeader4.Width = 185;
			// 
			// panelMainListviewCaption
			// 
			this.panelMainListviewCaption.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
			this.panelMainListviewCaption.Controls.Add(this.lblSecureDataRecordsCaption);
			this.panelMainListviewCaption.Cursor = System.Windows.Forms.Cursors.Default;
			this.panelMainListviewCaption.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelMainListviewCaption.Location = new System.Drawing.Point(1, 1);
			this.panelMainListviewCaption.Name = "panelMainListviewCaption";
			this.panelMainListviewCaption.Size = new System.Drawing.Size(561, 23);
			this.panelMainListviewCaption.TabIndex = 4;
			this.panelMainListviewCaption.Paint += new System.Windows.Forms.PaintEventHandler(this.panelMainListviewCaption_Paint);
			// 
			// lblSecureDataRecordsCaption
			// 
			this.lblSecureDataRecordsCaption.AutoSize = true;
			this.lblSecureDataRecordsCaption.BackColor = System.Drawing.Color.Transparent;
			this.lblSecureDataRecordsCaption.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblSecureDataRecordsCaption.ForeColor = System.Drawing.Color.White;
			this.lblSecureDataRecordsCaption.Location = new System.Drawing.Point(4, 3);
			this.lblSecureDataRecordsCaption.Name = "lblSecureDataRecordsCaption";
			this.lblSecureDataRecordsCaption.Size = new System.Drawing.Size(305, 16);
			this.lblSecureDataRecordsCaption.TabIndex = 3;
			this.lblSecureDataRecordsCaption.Text = "Secure Data Records - { NO NAME SPECIFIED }";
			// 
			// panelSideViewContainer
			// 
			this.panelSideViewContainer.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(45)))), ((int)(((byte)(150)))));
			this.panelSideViewContainer.Controls.Add(this.btnFocusHolder);
			this.panelSideViewContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelSideViewContainer.Location = new System.Drawing.Point(0, 25);
			this.panelSideViewContainer.Name = "panelSideViewContainer";
			this.panelSideViewContainer.Padding = new System.Windows.Forms.Padding(1, 0, 1, 1);
			this.panelSideViewContainer.Size = new System.Drawing.Size(219, 440);
			this.panelSideViewContainer.TabIndex = 10;
			// 
			// btnFocusHolder
			// 
			this.btnFocusHolder.Location = new System.Drawing.Point(151, 10);
			this.btnFocusHolder.Name = "btnFocusHolder";
			this.btnFocusHolder.Size = new System.Drawing.Size(61, 20);
			this.btnFocusHolder.TabIndex = 10;
			this.btnFocusHolder.Text = "button1";
			this.btnFocusHolder.UseVisualStyleBackColor = true;
			// 
			// toolStripSideView
			// 
			this.toolStripSideView.CanOverflow = false;
			this.toolStripSideView.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbSideViewClose,
            this.tbSidePanelView,
            this.tbTack,
            this.tbSideViewHelp});
			this.toolStripSideView.Location = new System.Drawing.Point(0, 0);
			this.toolStripSideView.Name = "toolStripSideView";
			this.toolStripSideView.Size = new System.Drawing.Size(219, 25);
			this.toolStripSideView.Stretch = true;
			this.toolStripSideView.TabIndex = 9;
			this.toolStripSideView.Text = "toolStrip2";
			this.toolStripSideView.Resize += new System.EventHandler(this.toolStripSideView_Resize);
			// 
			// tbSideViewClose
			// 
			this.tbSideViewClose.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.tbSideViewClose.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tbSideViewClose.Image = ((System.Drawing.Image)(resources.GetObject("tbSideViewClose.Image")));
			this.tbSideViewClose.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tbSideViewClose.Name = "tbSideViewClose";
			this.tbSideViewClose.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
			this.tbSideViewClose.Size = new System.Drawing.Size(23, 22);
			this.tbSideViewClose.Text = "Close";
			this.tbSideViewClose.MouseDown += new System.Windows.Forms.MouseEventHandler(this.GenericToolbarButtonMouseDown);
			this.tbSideViewClose.Click += new System.EventHandler(this.tbSideViewClose_Click);
			// 
			// tbSidePanelView
			// 
			this.tbSidePanelView.AutoSize = false;
			this.tbSidePanelView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuSidePanelView_ViewRecord,
            this.mnuSidePanelView_EditRecord,
            this.mnuSidePanelView_PrintRecord,
            this.mnuSidePanelView_Separator1,
            this.mnuSidePanelView_RecordProperties,
            this.mnuSidePanelView_Separator2,
            this.mnuSidePanelView_PasswordGenerator,
            this.mnuSidePanelView_BackupAndRestore,
            this.toolStripMenuItem14,
            this.mnuSidePanelView_Help,
            this.mnuSidePanelView_GettingStarted,
            this.toolStripMenuItem16,
            this.mnuSidePanelView_Close});
			this.tbSidePanelView.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.tbSidePanelView.Image = ((System.Drawing.Image)(resources.GetObject("tbSidePanelView.Image")));
			this.tbSidePanelView.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.tbSidePanelView.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tbSidePanelView.Name = "tbSidePanelView";
			this.tbSidePanelView.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
			this.tbSidePanelView.ShowDropDownArrow = false;
			this.tbSidePanelView.Size = new System.Drawing.Size(120, 22);
			this.tbSidePanelView.Text = "View Record";
			this.tbSidePanelView.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.tbSidePanelView.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
			this.tbSidePanelView.ToolTipText = "Click here for options";
			this.tbSidePanelView.DropDownOpened += new System.EventHandler(this.GenericContextMenuOpenedAudioPopupHandler);
			// 
			// mnuSidePanelView_ViewRecord
			// 
			this.mnuSidePanelView_ViewRecord.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.mnuSidePanelView_ViewRecord.Image = ((System.Drawing.Image)(resources.GetObject("mnuSidePanelView_ViewRecord.Image")));
			this.mnuSidePanelView_ViewRecord.Name = "mnuSidePanelView_ViewRecord";
			this.mnuSidePanelView_ViewRecord.Size = new System.Drawing.Size(172, 22);
			this.mnuSidePanelView_ViewRecord.Text = "&View Record";
			this.mnuSidePanelView_ViewRecord.Click += new System.EventHandler(this.mnuSidePanelView_ViewRecord_Click);
			// 
			// mnuSidePanelView_EditRecord
			// 
			this.mnuSidePanelView_EditRecord.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.mnuSidePanelView_EditRecord.Image = ((System.Drawing.Image)(resources.GetObject("mnuSidePanelView_EditRecord.Image")));
			this.mnuSidePanelView_EditRecord.Name = "mnuSidePanelView_EditRecord";
			this.mnuSidePanelView_EditRecord.Size = new System.Drawing.Size(172, 22);
			this.mnuSidePanelView_EditRecord.Text = "&Edit Record";
			this.mnuSidePanelView_EditRecord.Click += new System.EventHandler(this.mnuSidePanelView_EditRecord_Click);
			// 
			// mnuSidePanelView_PrintRecord
			// 
			this.mnuSidePanelView_PrintRecord.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.mnuSidePanelView_PrintRecord.Image = ((System.Drawing.Image)(resources.GetObject("mnuSidePanelView_PrintRecord.Image")));
			this.mnuSidePanelView_PrintRecord.Name = "mnuSidePanelView_PrintRecord";
			this.mnuSidePanelView_PrintRecord.Size = new System.Drawing.Size(172, 22);
			this.mnuSidePanelView_PrintRecord.Text = "&Print Record";
			this.mnuSidePanelView_PrintRecord.Click += new System.EventHandler(this.mnuSidePanelView_PrintRecord_Click);
			// 
			// mnuSidePanelView_Separator1
			// 
			this.mnuSidePanelView_Separator1.Name = "mnuSidePanelView_Separator1";
			this.mnuSidePanelView_Separator1.Size = new System.Drawing.Size(169, 6);
			// 
			// mnuSidePanelView_RecordProperties
			// 
			this.mnuSidePanelView_RecordProperties.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.mnuSidePanelView_RecordProperties.Image = ((System.Drawing.Image)(resources.GetObject("mnuSidePanelView_RecordProperties.Image")));
			this.mnuSidePanelView_RecordProperties.Name = "mnuSidePanelView_RecordProperties";
			this.mnuSidePanelView_RecordProperties.Size = new System.Drawing.Size(172, 22);
			this.mnuSidePanelView_RecordProperties.Text = "Record Propert&ies";
			this.mnuSidePanelView_RecordProperties.Click += new System.EventHandler(this.mnuSidePanelView_RecordProperties_Click);
			// 
			// mnuSidePanelView_Separator2
			// 
			this.mnuSidePanelView_Separator2.Name = "mnuSidePanelView_Separator2";
			this.mnuSidePanelView_Separator2.Size = new System.Drawing.Size(169, 6);
			// 
			// mnuSidePanelView_PasswordGenerator
			// 
			this.mnuSidePanelView_PasswordGenerator.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.mnuSidePanelView_PasswordGenerator.Image = ((System.Drawing.Image)(resources.GetObject("mnuSidePanelView_PasswordGenerator.Image")));
			this.mnuSidePanelView_PasswordGenerator.Name = "mnuSidePanelView_PasswordGenerator";
			this.mnuSidePanelView_PasswordGenerator.Size = new System.Drawing.Size(172, 22);
			this.mnuSidePanelView_PasswordGenerator.Text = "Password &Generator";
			this.mnuSidePanelView_PasswordGenerator.Click += new System.EventHandler(this.mnuSidePanelView_StrongPasswordGenerator_Click);
			// 
			// mnuSidePanelView_BackupAndRestore
			// 
			this.mnuSidePanelView_BackupAndRestore.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.mnuSidePanelView_BackupAndRestore.Image = ((System.Drawing.Image)(resources.GetObject("mnuSidePanelView_BackupAndRestore.Image")));
			this.mnuSidePanelView_BackupAndRestore.Name = "mnuSidePanelView_BackupAndRestore";
			this.mnuSidePanelView_BackupAndRestore.Size = new System.Drawing.Size(172, 22);
			this.mnuSidePanelView_BackupAndRestore.Text = "B&ackup and Restore";
			this.mnuSidePanelView_BackupAndRestore.Click += new System.EventHandler(this.mnuSidePanelView_BackupAndRestore_Click);
			// 
			// toolStripMenuItem14
			// 
			this.toolStripMenuItem14.Name = "toolStripMenuItem14";
			this.toolStripMenuItem14.Size = new System.Drawing.Size(169, 6);
			// 
			// mnuSidePanelView_Help
			// 
			this.mnuSidePanelView_Help.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.mnuSidePanelView_Help.Image = ((System.Drawing.Image)(resources.GetObject("mnuSidePanelView_Help.Image")));
			this.mnuSidePanelView_Help.Name = "mnuSidePanelView_Help";
			this.mnuSidePanelView_Help.Size = new System.Drawing.Size(172, 22);
			this.mnuSidePanelView_Help.Text = "&Help";
			this.mnuSidePanelView_Help.Click += new System.EventHandler(this.mnuSidePanelView_Help_Click);
			// 
			// mnuSidePanelView_GettingStarted
			// 
			this.mnuSidePanelView_GettingStarted.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.mnuSidePanelView_GettingStarted.Image = ((System.Drawing.Image)(resources.GetObject("mnuSidePanelView_GettingStarted.Image")));
			this.mnuSidePanelView_GettingStarted.Name = "mnuSidePanelView_GettingStarted";
			this.mnuSidePanelView_GettingStarted.Size = new System.Drawing.Size(172, 22);
			this.mnuSidePanelView_GettingStarted.Text = "Ge&tting Started";
			this.mnuSidePanelView_GettingStarted.Click += new System.EventHandler(this.mnuSidePanelView_GettingStarted_Click);
			// 
			// toolStripMenuItem16
			// 
			this.toolStripMenuItem16.Name = "toolStripMenuItem16";
			this.toolStripMenuItem16.Size = new System.Drawing.Size(169, 6);
			// 
			// mnuSidePanelView_Close
			// 
			this.mnuSidePanelView_Close.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.mnuSidePanelView_Close.Image = ((System.Drawing.Image)(resources.GetObject("mnuSidePanelView_Close.Image")));
			this.mnuSidePanelView_Close.Name = "mnuSidePanelView_Close";
			this.mnuSidePanelView_Close.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F4 | System.Windows.Forms.Keys.Control)));
			this.mnuSidePanelView_Close.Size = new System.Drawing.Size(172, 22);
			this.mnuSidePanelView_Close.Text = "Close";
			this.mnuSidePanelView_Close.Click += new System.EventHandler(this.mnuSidePanelView_Close_Click);
			// 
			// tbTack
			// 
			this.tbTack.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.tbTack.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tbTack.Image = ((System.Drawing.Image)(resources.GetObject("tbTack.Image")));
			this.tbTack.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tbTack.Name = "tbTack";
			this.tbTack.Size = new System.Drawing.Size(23, 22);
			this.tbTack.Text = "Untack";
			this.tbTack.Visible = false;
			// 
			// tbSideViewHelp
			// 
			this.tbSideViewHelp.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.tbSideViewHelp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tbSideViewHelp.Image = ((System.Drawing.Image)(resources.GetObject("tbSideViewHelp.Image")));
			this.tbSideViewHelp.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tbSideViewHelp.Name = "tbSideViewHelp";
			this.tbSideViewHelp.Size = new System.Drawing.Size(23, 22);
			this.tbSideViewHelp.Text = "Help";
			this.tbSideViewHelp.Visible = false;
			this.tbSideViewHelp.Click += new System.EventHandler(this.tbSideViewHelp_Click);
			// 
			// toolStripMain
			// 
			this.toolStripMain.AutoSize = false;
			this.toolStripMain.ContextMenuStrip = this.ctxmnuToolbarMain;
			this.toolStripMain.Dock = System.Windows.Forms.DockStyle.None;
			this.toolStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbNew,
            this.toolStripSeparator1,
            this.tbOpen,
            this.tbEdit,
            this.tbPrint,
            this.tbProperties,
            this.toolStripSeparator4,
            this.tbFind});
			this.toolStripMain.Location = new System.Drawing.Point(0, 0);
			this.toolStripMain.Name = "toolStripMain";
			this.toolStripMain.Padding = new System.Windows.Forms.Padding(3, 0, 1, 0);
			this.toolStripMain.ShowItemToolTips = false;
			this.toolStripMain.Size = new System.Drawing.Size(792, 25);
			this.toolStripMain.Stretch = true;
			this.toolStripMain.TabIndex = 9;
			this.toolStripMain.Text = "toolStrip1";
			// 
			// ctxmnuToolbarMain
			// 
			this.ctxmnuToolbarMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuToolbarMainHide,
            this.mnuToolbarMainChangeOrientation});
			this.ctxmnuToolbarMain.Name = "ctxmnuToolbarMain";
			this.ctxmnuToolbarMain.Size = new System.Drawing.Size(220, 48);
			this.ctxmnuToolbarMain.Opened += new System.EventHandler(this.GenericContextMenuOpenedAudioPopupHandler);
			this.ctxmnuToolbarMain.Opening += new System.ComponentModel.CancelEventHandler(this.ctxmnuToolbarMain_Opening);
			// 
			// mnuToolbarMainHide
			// 
			this.mnuToolbarMainHide.Name = "mnuToolbarMainHide";
			this.mnuToolbarMainHide.Size = new System.Drawing.Size(219, 22);
			this.mnuToolbarMainHide.Text = "Hide Toolbar";
			this.mnuToolbarMainHide.Click += new System.EventHandler(this.mnuToolbarMainHide_Click);
			// 
			// mnuToolbarMainChangeOrientation
			// 
			this.mnuToolbarMainChangeOrientation.Name = "mnuToolbarMainChangeOrientation";
			this.mnuToolbarMainChangeOrientation.Size = new System.Drawing.Size(219, 22);
			this.mnuToolbarMainChangeOrientation.Text = "Change Orientation to Vertical";
			this.mnuToolbarMainChangeOrientation.Click += new System.EventHandler(this.mnuToolbarMainChangeOrientation_Click);
			// 
			// tbNew
			// 
			this.tbNew.Image = ((System.Drawing.Image)(resources.GetObject("tbNew.Image")));
			this.tbNew.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tbNew.Name = "tbNew";
			this.tbNew.Size = new System.Drawing.Size(48, 22);
			this.tbNew.Text = "&New";
			this.tbNew.MouseDown += new System.Windows.Forms.MouseEventHandler(this.GenericToolbarButtonMouseDown);
			this.tbNew.Click += new System.EventHandler(this.tbNew_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
			// 
			// tbOpen
			// 
			this.tbOpen.Enabled = false;
			this.tbOpen.Image = ((System.Drawing.Image)(resources.GetObject("tbOpen.Image")));
			this.tbOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tbOpen.Name = "tbOpen";
			this.tbOpen.Size = new System.Drawing.Size(49, 22);
			this.tbOpen.Text = "Vie&w";
			this.tbOpen.MouseDown += new System.Windows.Forms.MouseEventHandler(this.GenericToolbarButtonMouseDown);
			this.tbOpen.Click += new System.EventHandler(this.tbOpen_Click);
			// 
			// tbEdit
			// 
			this.tbEdit.Enabled = false;
			this.tbEdit.Image = ((System.Drawing.Image)(resources.GetObject("tbEdit.Image")));
			this.tbEdit.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tbEdit.Name = "tbEdit";
			this.tbEdit.Size = new System.Drawing.Size(45, 22);
			this.tbEdit.Text = "&Edit";
			this.tbEdit.MouseDown += new System.Windows.Forms.MouseEventHandler(this.GenericToolbarButtonMouseDown);
			this.tbEdit.Click += new System.EventHandler(this.tbEdit_Click);
			// 
			// tbPrint
			// 
			this.tbPrint.Enabled = false;
			this.tbPrint.Image = ((System.Drawing.Image)(resources.GetObject("tbPrint.Image")));
			this.tbPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tbPrint.Name = "tbPrint";
			this.tbPrint.Size = new System.Drawing.Size(49, 22);
			this.tbPrint.Text = "&Print";
			this.tbPrint.MouseDown += new System.Windows.Forms.MouseEventHandler(this.GenericToolbarButtonMouseDown);
			this.tbPrint.Click += new System.EventHandler(this.tbPrint_Click);
			// 
			// tbProperties
			// 
			this.tbProperties.Enabled = false;
			this.tbProperties.Image = ((System.Drawing.Image)(resources.GetObject("tbProperties.Image")));
			this.tbProperties.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tbProperties.Name = "tbProperties";
			this.tbProperties.Size = new System.Drawing.Size(76, 22);
			this.tbProperties.Text = "Propert&ies";
			this.tbProperties.MouseDown += new System.Windows.Forms.MouseEventHandler(this.GenericToolbarButtonMouseDown);
			this.tbProperties.Click += new System.EventHandler(this.tbProperties_Click);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
			// 
			// tbFind
			// 
			this.tbFind.Checked = true;
			this.tbFind.CheckOnClick = true;
			this.tbFind.CheckState = System.Windows.Forms.CheckState.Checked;
			this.tbFind.Enabled = false;
			this.tbFind.Image = ((System.Drawing.Image)(resources.GetObject("tbFind.Image")));
			this.tbFind.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tbFind.Name = "tbFind";
			this.tbFind.Size = new System.Drawing.Size(47, 22);
			this.tbFind.Text = "&Find";
			this.tbFind.MouseDown += new System.Windows.Forms.MouseEventHandler(this.GenericToolbarButtonMouseDown);
			this.tbFind.Click += new System.EventHandler(this.tbFind_Click);
			// 
			// ctxmnuSecureDataRecordItemContextMenu
			// 
			this.ctxmnuSecureDataRecordItemContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuContextOpen,
            this.mnuContextEdit,
            this.toolStripMenuItem12,
            this.mnuContextPrint,
            this.mnuContextDelete,
            this.mnuContextRename,
            this.toolStripMenuItem24,
            this.mnuContextEditWebsiteAssociations,
            this.toolStripMenuItem15,
            this.mnuContextProperties});
			this.ctxmnuSecureDataRecordItemContextMenu.Name = "ctxmnuSecureDataRecordItemContextMenu";
			this.ctxmnuSecureDataRecordItemContextMenu.ShowItemToolTips = false;
			this.ctxmnuSecureDataRecordItemContextMenu.Size = new System.Drawing.Size(197, 176);
			this.ctxmnuSecureDataRecordItemContextMenu.Opened += new System.EventHandler(this.GenericContextMenuOpenedAudioPopupHandler);
			// 
			// mnuContextOpen
			// 
			this.mnuContextOpen.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.mnuContextOpen.Image = ((System.Drawing.Image)(resources.GetObject("mnuContextOpen.Image")));
			this.mnuContextOpen.Name = "mnuContextOpen";
			this.mnuContextOpen.Size = new System.Drawing.Size(196, 22);
			this.mnuContextOpen.Text = "Open";
			this.mnuContextOpen.Click += new System.EventHandler(this.mnuContextOpen_Click);
			// 
			// mnuContextEdit
			// 
			this.mnuContextEdit.Image = ((System.Drawing.Image)(resources.GetObject("mnuContextEdit.Image")));
			this.mnuContextEdit.Name = "mnuContextEdit";
			this.mnuContextEdit.Size = new System.Drawing.Size(196, 22);
			this.mnuContextEdit.Text = "&Edit";
			this.mnuContextEdit.Click += new System.EventHandler(this.mnuContextEdit_Click);
			// 
			// toolStripMenuItem12
			// 
			this.toolStripMenuItem12.Name = "toolStripMenuItem12";
			this.toolStripMenuItem12.Size = new System.Drawing.Size(193, 6);
			// 
			// mnuContextPrint
			// 
			this.mnuContextPrint.Image = ((System.Drawing.Image)(resources.GetObject("mnuContextPrint.Image")));
			this.mnuContextPrint.Name = "mnuContextPrint";
			this.mnuContextPrint.Size = new System.Drawing.Size(196, 22);
			this.mnuContextPrint.Text = "Print";
			this.mnuContextPrint.Click += new System.EventHandler(this.mnuContextPrint_Click);
			// 
			// mnuContextDelete
			// 
			this.mnuContextDelete.Image = ((System.Drawing.Image)(resources.GetObject("mnuContextDelete.Image")));
			this.mnuContextDelete.Name = "mnuContextDelete";
			this.mnuContextDelete.Size = new System.Drawing.Size(196, 22);
			this.mnuContextDelete.Text = "Delete";
			this.mnuContextDelete.Click += new System.EventHandler(this.mnuContextDelete_Click);
			// 
			// mnuContextRename
			// 
			this.mnuContextRename.Image = ((System.Drawing.Image)(resources.GetObject("mnuContextRename.Image")));
			this.mnuContextRename.Name = "mnuContextRename";
			this.mnuContextRename.Size = new System.Drawing.Size(196, 22);
			this.mnuContextRename.Text = "Rename";
			this.mnuContextRename.Click += new System.EventHandler(this.mnuContextRename_Click);
			// 
			// toolStripMenuItem24
			// 
			this.toolStripMenuItem24.Name = "toolStripMenuItem24";
			this.toolStripMenuItem24.Size = new System.Drawing.Size(193, 6);
			// 
			// mnuContextEditWebsiteAssociations
			// 
			this.mnuContextEditWebsiteAssociations.Image = ((System.Drawing.Image)(resources.GetObject("mnuContextEditWebsiteAssociations.Image")));
			this.mnuContextEditWebsiteAssociations.Name = "mnuContextEditWebsiteAssociations";
			this.mnuContextEditWebsiteAssociations.Size = new System.Drawing.Size(196, 22);
			this.mnuContextEditWebsiteAssociations.Text = "Edit Website Associations";
			this.mnuContextEditWebsiteAssociations.Click += new System.EventHandler(this.mnuContextEditWebsiteAssociations_Click);
			// 
			// toolStripMenuItem15
			// 
			this.toolStripMenuItem15.Name = "toolStripMenuItem15";
			this.toolStripMenuItem15.Size = new System.Drawing.Size(193, 6);
			// 
			// mnuContextProperties
			// 
			this.mnuContextProperties.Image = ((System.Drawing.Image)(resources.GetObject("mnuContextProperties.Image")));
			this.mnuContextProperties.Name = "mnuContextProperties";
			this.mnuContextProperties.Size = new System.Drawing.Size(196, 22);
			this.mnuContextProperties.Text = "Properties";
			this.mnuContextProperties.Click += new System.EventHandler(this.mnuContextProperties_Click);
			// 
			// ctxmnuNoSecureDataRecordSelectedMenu
			// 
			this.ctxmnuNoSecureDataRecordSelectedMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuContextNew,
            this.toolStripMenuItem18,
            this.mnuNoItemSelectedViewContainer,
            this.mnuNoItemSelectedGroupingContainer,
            this.toolStripMenuItem22,
            this.mnuContextRefresh,
            this.mnuContextClearSearchDivider,
            this.mnuContextClearSearch});
			this.ctxmnuNoSecureDataRecordSelectedMenu.Name = "ctxmnuNoSecureDataRecordSelectedMenu";
			this.ctxmnuNoSecureDataRecordSelectedMenu.Size = new System.Drawing.Size(136, 132);
			this.ctxmnuNoSecureDataRecordSelectedMenu.Opened += new System.EventHandler(this.GenericContextMenuOpenedAudioPopupHandler);
			this.ctxmnuNoSecureDataRecordSelectedMenu.Opening += new System.ComponentModel.CancelEventHandler(this.ctxmnuNoSecureDataRecordSelectedMenu_Opening);
			// 
			// mnuContextNew
			// 
			this.mnuContextNew.Image = ((System.Drawing.Image)(resources.GetObject("mnuContextNew.Image")));
			this.mnuContextNew.Name = "mnuContextNew";
			this.mnuContextNew.Size = new System.Drawing.Size(135, 22);
			this.mnuContextNew.Text = "New Record";
			this.mnuContextNew.Click += new System.EventHandler(this.mnuContextNew_Click);
			// 
			// toolStripMenuItem18
			// 
			this.toolStripMenuItem18.Name = "toolStripMenuItem18";
			this.toolStripMenuItem18.Size = new System.Drawing.Size(132, 6);
			// 
			// mnuNoItemSelectedViewContainer
			// 
			this.mnuNoItemSelectedViewContainer.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuContextViewTiles,
            this.mnuContextViewIcons,
            this.mnuContextViewList,
            this.mnuContextViewDetails,
            this.mnuContextViewSmallIcons});
			this.mnuNoItemSelectedViewContainer.Name = "mnuNoItemSelectedViewContainer";
			this.mnuNoItemSelectedViewContainer.Size = new System.Drawing.Size(135, 22);
			this.mnuNoItemSelectedViewContainer.Text = "View";
			// 
			// mnuContextViewTiles
			// 
			this.mnuContextViewTiles.Image = ((System.Drawing.Image)(resources.GetObject("mnuContextViewTiles.Image")));
			this.mnuContextViewTiles.Name = "mnuContextViewTiles";
			this.mnuContextViewTiles.Size = new System.Drawing.Size(130, 22);
			this.mnuContextViewTiles.Text = "Tiles";
			this.mnuContextViewTiles.Click += new System.EventHandler(this.mnuContextViewTiles_Click);
			// 
			// mnuContextViewIcons
			// 
			this.mnuContextViewIcons.Image = ((System.Drawing.Image)(resources.GetObject("mnuContextViewIcons.Image")));
			this.mnuContextViewIcons.Name = "mnuContextViewIcons";
			this.mnuContextViewIcons.Size = new System.Drawing.Size(130, 22);
			this.mnuContextViewIcons.Text = "Large Icons";
			this.mnuContextViewIcons.Click += new System.EventHandler(this.mnuContextViewIcons_Click);
			// 
			// mnuContextViewList
			// 
			this.mnuContextViewList.Image = ((System.Drawing.Image)(resources.GetObject("mnuContextViewList.Image")));
			this.mnuContextViewList.Name = "mnuContextViewList";
			this.mnuContextViewList.Size = new System.Drawing.Size(130, 22);
			this.mnuContextViewList.Text = "List";
			this.mnuContextViewList.Click += new System.EventHandler(this.mnuContextViewList_Click);
			// 
			// mnuContextViewDetails
			// 
			this.mnuContextViewDetails.Checked = true;
			this.mnuContextViewDetails.CheckState = System.Windows.Forms.CheckState.Checked;
			this.mnuContextViewDetails.Image = ((System.Drawing.Image)(resources.GetObject("mnuContextViewDetails.Image")));
			this.mnuContextViewDetails.Name = "mnuContextViewDetails";
			this.mnuContextViewDetails.Size = new System.Drawing.Size(130, 22);
			this.mnuContextViewDetails.Text = "Details";
			this.mnuContextViewDetails.Click += new System.EventHandler(this.mnuContextViewDetails_Click);
			// 
			// mnuContextViewSmallIcons
			// 
			this.mnuContextViewSmallIcons.Image = ((System.Drawing.Image)(resources.GetObject("mnuContextViewSmallIcons.Image")));
			this.mnuContextViewSmallIcons.Name = "mnuContextViewSmallIcons";
			this.mnuContextViewSmallIcons.Size = new System.Drawing.Size(130, 22);
			this.mnuContextViewSmallIcons.Text = "Small Icons";
			this.mnuContextViewSmallIcons.Click += new System.EventHandler(this.mnuContextViewSmallIcons_Click);
			// 
			// mnuNoItemSelectedGroupingContainer
			// 
			this.mnuNoItemSelectedGroupingContainer.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuContextGroupingDoNotGroup,
            this.mnuContextGroupingGroupByName,
            this.mnuContextGroupingGroupByType});
			this.mnuNoItemSelectedGroupingContainer.Name = "mnuNoItemSelectedGroupingContainer";
			this.mnuNoItemSelectedGroupingContainer.Size = new System.Drawing.Size(135, 22);
			this.mnuNoItemSelectedGroupingContainer.Text = "Grouping";
			// 
			// mnuContextGroupingDoNotGroup
			// 
			this.mnuContextGroupingDoNotGroup.Checked = true;
			this.mnuContextGroupingDoNotGroup.CheckState = System.Windows.Forms.CheckState.Checked;
			this.mnuContextGroupingDoNotGroup.Name = "mnuContextGroupingDoNotGroup";
			this.mnuContextGroupingDoNotGroup.Size = new System.Drawing.Size(148, 22);
			this.mnuContextGroupingDoNotGroup.Text = "Do Not Group";
			this.mnuContextGroupingDoNotGroup.Click += new System.EventHandler(this.mnuContextGroupingDoNotGroup_Click);
			// 
			// mnuContextGroupingGroupByName
			// 
			this.mnuContextGroupingGroupByName.Name = "mnuContextGroupingGroupByName";
			this.mnuContextGroupingGroupByName.Size = new System.Drawing.Size(148, 22);
			this.mnuContextGroupingGroupByName.Text = "Group by Name";
			this.mnuContextGroupingGroupByName.Click += new System.EventHandler(this.mnuContextGroupingGroupByName_Click);
			// 
			// mnuContextGroupingGroupByType
			// 
			this.mnuContextGroupingGroupByType.Name = "mnuContextGroupingGroupByType";
			this.mnuContextGroupingGroupByType.Size = new System.Drawing.Size(148, 22);
			this.mnuContextGroupingGroupByType.Text = "Group by Type";
			this.mnuContextGroupingGroupByType.Click += new System.EventHandler(this.mnuContextGroupingGroupByType_Click);
			// 
			// toolStripMenuItem22
			// 
			this.toolStripMenuItem22.Name = "toolStripMenuItem22";
			this.toolStripMenuItem22.Size = new System.Drawing.Size(132, 6);
			this.toolStripMenuItem22.Visible = false;
			// 
			// mnuContextRefresh
			// 
			this.mnuContextRefresh.Image = ((System.Drawing.Image)(resources.GetObject("mnuContextRefresh.Image")));
			this.mnuContextRefresh.Name = "mnuContextRefresh";
			this.mnuContextRefresh.Size = new System.Drawing.Size(135, 22);
			this.mnuContextRefresh.Text = "Refresh";
			this.mnuContextRefresh.Visible = false;
			this.mnuContextRefresh.Click += new System.EventHandler(this.mnuContextRefresh_Click);
			// 
			// mnuContextClearSearchDivider
			// 
			this.mnuContextClearSearchDivider.Name = "mnuContextClearSearchDivider";
			this.mnuContextClearSearchDivider.Size = new System.Drawing.Size(132, 6);
			this.mnuContextClearSearchDivider.Visible = false;
			// 
			// mnuContextClearSearch
			// 
			this.mnuContextClearSearch.Name = "mnuContextClearSearch";
			this.mnuContextClearSearch.Size = new System.Drawing.Size(135, 22);
			this.mnuContextClearSearch.Text = "Clear Search";
			this.mnuContextClearSearch.Click += new System.EventHandler(this.mnuContextClearSearch_Click);
			// 
			// menuStrip1
			// 
			this.menuStrip1.AutoSize = false;
			this.menuStrip1.GripMargin = new System.Windows.Forms.Padding(3, 0, 0, 2);
			this.menuStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem1,
            this.mnuView,
            this.toolsToolStripMenuItem,
            this.helpToolStripMenuItem,
            this.debugToolStripMenuItem});
			this.menuStrip1.Location = new System.Drawing.Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Padding = new System.Windows.Forms.Padding(2, 0, 1, 0);
			this.menuStrip1.Size = new System.Drawing.Size(792, 23);
			this.menuStrip1.TabIndex = 10;
			this.menuStrip1.Text = "menuStrip1";
			// 
			// fileToolStripMenuItem1
			// 
			this.fileToolStripMenuItem1.AutoSize = false;
			this.fileToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFileOpen,
            this.mnuDividerBetweenOpenAndNew,
            this.mnuFileNew,
            this.toolStripMenuItem2,
            this.mnuFileEdit,
            this.mnuFilePrint,
            this.mnuFileDelete,
            this.mnuFileRename,
            this.mnuFileProperties,
            this.toolStripMenuItem8,
            this.mnuFileEditWebsiteAssociations,
            this.toolStripMenuItem23,
            this.mnuFileLogout,
            this.mnuFileMinimizeToSystemTrayToolStrip,
            this.toolStripMenuItem6,
            this.mnuFileExit});
			this.fileToolStripMenuItem1.Name = "fileToolStripMenuItem1";
			this.fileToolStripMenuItem1.Padding = new System.Windows.Forms.Padding(0, 0, 4, 0);
			this.fileToolStripMenuItem1.Size = new System.Drawing.Size(34, 19);
			this.fileToolStripMenuItem1.Text = "&File";
			// 
			// mnuFileOpen
			// 
			this.mnuFileOpen.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.mnuFileOpen.Image = ((System.Drawing.Image)(resources.GetObject("mnuFileOpen.Image")));
			this.mnuFileOpen.Name = "mnuFileOpen";
			this.mnuFileOpen.Size = new System.Drawing.Size(229, 22);
			this.mnuFileOpen.Text = "&Open";
			this.mnuFileOpen.Click += new System.EventHandler(this.mnuFileOpen_Click);
			// 
			// mnuDividerBetweenOpenAndNew
			// 
			this.mnuDividerBetweenOpenAndNew.Name = "mnuDividerBetweenOpenAndNew";
			this.mnuDividerBetweenOpenAndNew.Size = new System.Drawing.Size(226, 6);
			// 
			// mnuFileNew
			// 
			this.mnuFileNew.Image = ((System.Drawing.Image)(resources.GetObject("mnuFileNew.Image")));
			this.mnuFileNew.Name = "mnuFileNew";
			this.mnuFileNew.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.N | System.Windows.Forms.Keys.Control)));
			this.mnuFileNew.Size = new System.Drawing.Size(229, 22);
			this.mnuFileNew.Text = "&New";
			this.mnuFileNew.Click += new System.EventHandler(this.mnuFileNew_Click);
			// 
			// toolStripMenuItem2
			// 
			this.toolStripMenuItem2.Name = "toolStripMenuItem2";
			this.toolStripMenuItem2.Size = new System.Drawing.Size(226, 6);
			// 
			// mnuFileEdit
			// 
			this.mnuFileEdit.Image = ((System.Drawing.Image)(resources.GetObject("mnuFileEdit.Image")));
			this.mnuFileEdit.Name = "mnuFileEdit";
			this.mnuFileEdit.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.E | System.Windows.Forms.Keys.Control)));
			this.mnuFileEdit.Size = new System.Drawing.Size(229, 22);
			this.mnuFileEdit.Text = "&Edit";
			this.mnuFileEdit.Click += new System.EventHandler(this.mnuFileEdit_Click);
			// 
			// mnuFilePrint
			// 
			this.mnuFilePrint.Image = ((System.Drawing.Image)(resources.GetObject("mnuFilePrint.Image")));
			this.mnuFilePrint.Name = "mnuFilePrint";
			this.mnuFilePrint.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.P | System.Windows.Forms.Keys.Control)));
			this.mnuFilePrint.Size = new System.Drawing.Size(229, 22);
			this.mnuFilePrint.Text = "&Print...";
			this.mnuFilePrint.Click += new System.EventHandler(this.mnuFilePrint_Click);
			// 
			// mnuFileDelete
			// 
			this.mnuFileDelete.Image = ((System.Drawing.Image)(resources.GetObject("mnuFileDelete.Image")));
			this.mnuFileDelete.Name = "mnuFileDelete";
			this.mnuFileDelete.ShortcutKeyDisplayString = "Del";
			this.mnuFileDelete.Size = new System.Drawing.Size(229, 22);
			this.mnuFileDelete.Text = "&Delete";
			this.mnuFileDelete.Click += new System.EventHandler(this.mnuFileDelete_Click);
			// 
			// mnuFileRename
			// 
			this.mnuFileRename.Image = ((System.Drawing.Image)(resources.GetObject("mnuFileRename.Image")));
			this.mnuFileRename.Name = "mnuFileRename";
			this.mnuFileRename.ShortcutKeys = System.Windows.Forms.Keys.F2;
			this.mnuFileRename.Size = new System.Drawing.Size(229, 22);
			this.mnuFileRename.Text = "&Rename";
			this.mnuFileRename.Click += new System.EventHandler(this.mnuFileRename_Click);
			// 
			// mnuFileProperties
			// 
			this.mnuFileProperties.Image = ((System.Drawing.Image)(resources.GetObject("mnuFileProperties.Image")));
			this.mnuFileProperties.Name = "mnuFileProperties";
			this.mnuFileProperties.Size = new System.Drawing.Size(229, 22);
			this.mnuFileProperties.Text = "Propert&ies";
			this.mnuFileProperties.Click += new System.EventHandler(this.mnuFileProperties_Click);
			// 
			// toolStripMenuItem8
			// 
			this.toolStripMenuItem8.Name = "toolStripMenuItem8";
			this.toolStripMenuItem8.Size = new System.Drawing.Size(226, 6);
			// 
			// mnuFileEditWebsiteAssociations
			// 
			this.mnuFileEditWebsiteAssociations.Image = ((System.Drawing.Image)(resources.GetObject("mnuFileEditWebsiteAssociations.Image")));
			this.mnuFileEditWebsiteAssociations.Name = "mnuFileEditWebsiteAssociations";
			this.mnuFileEditWebsiteAssociations.Size = new System.Drawing.Size(229, 22);
			this.mnuFileEditWebsiteAssociations.Text = "Edit Website Associations...";
			this.mnuFileEditWebsiteAssociations.Click += new System.EventHandler(this.mnuFileEditWebsiteAssociations_Click);
			// 
			// toolStripMenuItem23
			// 
			this.toolStripMenuItem23.Name = "toolStripMenuItem23";
			this.toolStripMenuItem23.Size = new System.Drawing.Size(226, 6);
			// 
			// mnuFileLogout
			// 
			this.mnuFileLogout.Image = ((System.Drawing.Image)(resources.GetObject("mnuFileLogout.Image")));
			this.mnuFileLogout.Name = "mnuFileLogout";
			this.mnuFileLogout.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.L | System.Windows.Forms.Keys.Control)));
			this.mnuFileLogout.Size = new System.Drawing.Size(229, 22);
			this.mnuFileLogout.Text = "&Logout";
			this.mnuFileLogout.Click += new System.EventHandler(this.mnuFileLogout_Click);
			// 
			// mnuFileMinimizeToSystemTrayToolStrip
			// 
			this.mnuFileMinimizeToSystemTrayToolStrip.Image = ((System.Drawing.Image)(resources.GetObject("mnuFileMinimizeToSystemTrayToolStrip.Image")));
			this.mnuFileMinimizeToSystemTrayToolStrip.Name = "mnuFileMinimizeToSystemTrayToolStrip";
			this.mnuFileMinimizeToSystemTrayToolStrip.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.M | System.Windows.Forms.Keys.Control)));
			this.mnuFileMinimizeToSystemTrayToolStrip.Size = new System.Drawing.Size(229, 22);
			this.mnuFileMinimizeToSystemTrayToolStrip.Text = "&Minimize to System Tray";
			this.mnuFileMinimizeToSystemTrayToolStrip.Click += new System.EventHandler(this.mnuFileMinimizeToSystemTrayToolStrip_Click);
			// 
			// toolStripMenuItem6
			// 
			this.toolStripMenuItem6.Name = "toolStripMenuItem6";
			this.toolStripMenuItem6.Size = new System.Drawing.Size(226, 6);
			// 
			// mnuFileExit
			// 
			this.mnuFileExit.Name = "mnuFileExit";
			this.mnuFileExit.Size = new System.Drawing.Size(229, 22);
			this.mnuFileExit.Text = "E&xit";
			this.mnuFileExit.Click += new System.EventHandler(this.mnuFileExit_Click);
			// 
			// mnuView
			// 
			this.mnuView.AutoSize = false;
			this.mnuView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuViewToolbar,
            this.mnuViewStatusBar,
            this.toolStripMenuItem5,
            this.mnuRecordPanelLocation,
            this.toolStripMenuItem19,
            this.mnuViewTiles,
            this.mnuViewIcons,
            this.mnuViewList,
            this.mnuViewDetails,
            this.mnuViewSmallIcons,
            this.toolStripMenuItem3,
            this.mnuViewDoNotGroup,
            this.mnuViewGroupByName,
            this.mnuViewGroupByType});
			this.mnuView.Name = "mnuView";
			this.mnuView.Size = new System.Drawing.Size(34, 19);
			this.mnuView.Text = "&View";
			// 
			// mnuViewToolbar
			// 
			this.mnuViewToolbar.Checked = true;
			this.mnuViewToolbar.CheckState = System.Windows.Forms.CheckState.Checked;
			this.mnuViewToolbar.Name = "mnuViewToolbar";
			this.mnuViewToolbar.Size = new System.Drawing.Size(180, 22);
			this.mnuViewToolbar.Text = "&Toolbar";
			this.mnuViewToolbar.Click += new System.EventHandler(this.mnuViewToolbar_Click);
			// 
			// mnuViewStatusBar
			// 
			this.mnuViewStatusBar.Checked = true;
			this.mnuViewStatusBar.CheckState = System.Windows.Forms.CheckState.Checked;
			this.mnuViewStatusBar.Name = "mnuViewStatusBar";
			this.mnuViewStatusBar.Size = new System.Drawing.Size(180, 22);
			this.mnuViewStatusBar.Text = "Status &Bar";
			this.mnuViewStatusBar.Click += new System.EventHandler(this.mnuViewStatusBar_Click);
			// 
			// toolStripMenuItem5
			// 
			this.toolStripMenuItem5.Name = "toolStripMenuItem5";
			this.toolStripMenuItem5.Size = new System.Drawing.Size(177, 6);
			// 
			// mnuRecordPanelLocation
			// 
			this.mnuRecordPanelLocation.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuDataPanelLocationLeft,
            this.mnuDataPanelLocationRight});
			this.mnuRecordPanelLocation.Name = "mnuRecordPanelLocation";
			this.mnuRecordPanelLocation.Size = new System.Drawing.Size(180, 22);
			this.mnuRecordPanelLocation.Text = "Record Panel Location";
			// 
			// mnuDataPanelLocationLeft
			// 
			this.mnuDataPanelLocationLeft.Name = "mnuDataPanelLocationLeft";
			this.mnuDataPanelLocationLeft.Size = new System.Drawing.Size(99, 22);
			this.mnuDataPanelLocationLeft.Text = "Left";
			this.mnuDataPanelLocationLeft.Click += new System.EventHandler(this.mnuDataPanelLocationLeft_Click);
			// 
			// mnuDataPanelLocationRight
			// 
			this.mnuDataPanelLocationRight.Checked = true;
			this.mnuDataPanelLocationRight.CheckState = System.Windows.Forms.CheckState.Checked;
			this.mnuDataPanelLocationRight.Name = "mnuDataPanelLocationRight";
			this.mnuDataPanelLocationRight.Size = new System.Drawing.Size(99, 22);
			this.mnuDataPanelLocationRight.Text = "Right";
			this.mnuDataPanelLocationRight.Click += new System.EventHandler(this.mnuDataPanelLocationRight_Click);
			// 
			// toolStripMenuItem19
			// 
			this.toolStripMenuItem19.Name = "toolStripMenuItem19";
			this.toolStripMenuItem19.Size = new System.Drawing.Size(177, 6);
			// 
			// mnuViewTiles
			// 
			this.mnuViewTiles.Image = ((System.Drawing.Image)(resources.GetObject("mnuViewTiles.Image")));
			this.mnuViewTiles.Name = "mnuViewTiles";
			this.mnuViewTiles.Size = new System.Drawing.Size(180, 22);
			this.mnuViewTiles.Text = "Tile&s";
			this.mnuViewTiles.Click += new System.EventHandler(this.mnuViewTiles_Click);
			// 
			// mnuViewIcons
			// 
			this.mnuViewIcons.Image = ((System.Drawing.Image)(resources.GetObject("mnuViewIcons.Image")));
			this.mnuViewIcons.Name = "mnuViewIcons";
			this.mnuViewIcons.Size = new System.Drawing.Size(180, 22);
			this.mnuViewIcons.Text = "Large &Icons";
			this.mnuViewIcons.Click += new System.EventHandler(this.mnuViewIcons_Click);
			// 
			// mnuViewList
			// 
			this.mnuViewList.Image = ((System.Drawing.Image)(resources.GetObject("mnuViewList.Image")));
			this.mnuViewList.Name = "mnuViewList";
			this.mnuViewList.Size = new System.Drawing.Size(180, 22);
			this.mnuViewList.Text = "&List";
			this.mnuViewList.Click += new System.EventHandler(this.mnuViewList_Click);
			// 
			// mnuViewDetails
			// 
			this.mnuViewDetails.Checked = true;
			this.mnuViewDetails.CheckState = System.Windows.Forms.CheckState.Checked;
			this.mnuViewDetails.Image = ((System.Drawing.Image)(resources.GetObject("mnuViewDetails.Image")));
			this.mnuViewDetails.Name = "mnuViewDetails";
			this.mnuViewDetails.Size = new System.Drawing.Size(180, 22);
			this.mnuViewDetails.Text = "&Details";
			this.mnuViewDetails.Click += new System.EventHandler(this.mnuViewDetails_Click);
			// 
			// mnuViewSmallIcons
			// 
			this.mnuViewSmallIcons.Image = ((System.Drawing.Image)(resources.GetObject("mnuViewSmallIcons.Image")));
			this.mnuViewSmallIcons.Name = "mnuViewSmallIcons";
			this.mnuViewSmallIcons.Size = new System.Drawing.Size(180, 22);
			this.mnuViewSmallIcons.Text = "S&mall Icons";
			this.mnuViewSmallIcons.Click += new System.EventHandler(this.mnuViewSmallIcons_Click);
			// 
			// toolStripMenuItem3
			// 
			this.toolStripMenuItem3.Name = "toolStripMenuItem3";
			this.toolStripMenuItem3.Size = new System.Drawing.Size(177, 6);
			// 
			// mnuViewDoNotGroup
			// 
			this.mnuViewDoNotGroup.Checked = true;
			this.mnuViewDoNotGroup.CheckState = System.Windows.Forms.CheckState.Checked;
			this.mnuViewDoNotGroup.Name = "mnuViewDoNotGroup";
			this.mnuViewDoNotGroup.Size = new System.Drawing.Size(180, 22);
			this.mnuViewDoNotGroup.Text = "Do &Not Group";
			this.mnuViewDoNotGroup.Click += new System.EventHandler(this.mnuViewDoNotGroup_Click_1);
			// 
			// mnuViewGroupByName
			// 
			this.mnuViewGroupByName.Name = "mnuViewGroupByName";
			this.mnuViewGroupByName.Size = new System.Drawing.Size(180, 22);
			this.mnuViewGroupByName.Text = "Group by &Name";
			this.mnuViewGroupByName.Click += new System.EventHandler(this.mnuViewGroupByName_Click_1);
			// 
			// mnuViewGroupByType
			// 
			this.mnuViewGroupByType.Name = "mnuViewGroupByType";
			this.mnuViewGroupByType.Size = new System.Drawing.Size(180, 22);
			this.mnuViewGroupByType.Text = "&Group by Type";
			this.mnuViewGroupByType.Click += new System.EventHandler(this.mnuViewGroupByType_Click_1);
			// 
			// toolsToolStripMenuItem
			// 
			this.toolsToolStripMenuItem.AutoSize = false;
			this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuToolsPasswordGenerator,
            this.changeMasterPasswordToolStripMenuItem,
            this.mnuToolsChangeMasterPasswordHint,
            this.toolStripMenuItem32,
            this.mnuToolsForgetSavedPassword,
            this.toolStripMenuItem11,
            this.mnuBackupAndRestore,
            this.toolStripMenuItem4,
            this.mnuToolsUsersAndPasswords,
            this.mnuOrganizeAssociations,
            this.toolStripMenuItem10,
            this.mnuToolsFind,
            this.toolStripMenuItem9,
            this.mnuToolsImport,
            this.mnuToolsExport,
            this.mnuToolsSynchronize,
            this.toolStripSeparator2,
            this.mnuToolsEncryptionDemonstration,
            this.toolStripMenuItem26,
            this.mnuToolsOptions});
			this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
			this.toolsToolStripMenuItem.Size = new System.Drawing.Size(41, 19);
			this.toolsToolStripMenuItem.Text = "&Tools";
			this.toolsToolStripMenuItem.DropDownOpening += new System.EventHandler(this.toolsToolStripMenuItem_DropDownOpening);
			// 
			// mnuToolsPasswordGenerator
			// 
			this.mnuToolsPasswordGenerator.Image = ((System.Drawing.Image)(resources.GetObject("mnuToolsPasswordGenerator.Image")));
			this.mnuToolsPasswordGenerator.Name = "mnuToolsPasswordGenerator";
			this.mnuToolsPasswordGenerator.Size = new System.Drawing.Size(230, 22);
			this.mnuToolsPasswordGenerator.Text = "&Password Generator";
			this.mnuToolsPasswordGenerator.Click += new System.EventHandler(this.mnuToolsPasswordGenerator_Click);
			// 
			// changeMasterPasswordToolStripMenuItem
			// 
			this.changeMasterPasswordToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("changeMasterPasswordToolStripMenuItem.Image")));
			this.changeMasterPasswordToolStripMenuItem.Name = "changeMasterPasswordToolStripMenuItem";
			this.changeMasterPasswordToolStripMenuItem.Size = new System.Drawing.Size(230, 22);
			this.changeMasterPasswordToolStripMenuItem.Text = "&Change Master Password...";
			this.changeMasterPasswordToolStripMenuItem.Click += new System.EventHandler(this.changeMasterPasswordToolStripMenuItem_Click);
			// 
			// mnuToolsChangeMasterPasswordHint
			// 
			this.mnuToolsChangeMasterPasswordHint.Image = ((System.Drawing.Image)(resources.GetObject("mnuToolsChangeMasterPasswordHint.Image")));
			this.mnuToolsChangeMasterPasswordHint.Name = "mnuToolsChangeMasterPasswordHint";
			this.mnuToolsChangeMasterPasswordHint.Size = new System.Drawing.Size(230, 22);
			this.mnuToolsChangeMasterPasswordHint.Text = "Change Master Password Hint...";
			this.mnuToolsChangeMasterPasswordHint.Click += new System.EventHandler(this.mnuToolsChangeMasterPasswordHint_Click);
			// 
			// toolStripMenuItem32
			// 
			this.toolStripMenuItem32.Name = "toolStripMenuItem32";
			this.toolStripMenuItem32.Size = new System.Drawing.Size(227, 6);
			// 
			// mnuToolsForgetSavedPassword
			// 
			this.mnuToolsForgetSavedPassword.Image = ((System.Drawing.Image)(resources.GetObject("mnuToolsForgetSavedPassword.Image")));
			this.mnuToolsForgetSavedPassword.Name = "mnuToolsForgetSavedPassword";
			this.mnuToolsForgetSavedPassword.Size = new System.Drawing.Size(230, 22);
			this.mnuToolsForgetSavedPassword.Text = "Clear Saved Password";
			this.mnuToolsForgetSavedPassword.Click += new System.EventHandler(this.mnuToolsForgetSavedPassword_Click);
			// 
			// toolStripMenuItem11
			// 
			this.toolStripMenuItem11.Name = "toolStripMenuItem11";
			this.toolStripMenuItem11.Size = new System.Drawing.Size(227, 6);
			// 
			// mnuBackupAndRestore
			// 
			this.mnuBackupAndRestore.Image = ((System.Drawing.Image)(resources.GetObject("mnuBackupAndRestore.Image")));
			this.mnuBackupAndRestore.Name = "mnuBackupAndRestore";
			this.mnuBackupAndRestore.Size = new System.Drawing.Size(230, 22);
			this.mnuBackupAndRestore.Text = "Backup and Restore";
			this.mnuBackupAndRestore.Click += new System.EventHandler(this.mnuBackupAndRestore_Click);
			// 
			// toolStripMenuItem4
			// 
			this.toolStripMenuItem4.Name = "toolStripMenuItem4";
			this.toolStripMenuItem4.Size = new System.Drawing.Size(227, 6);
			// 
			// mnuToolsUsersAndPasswords
			// 
			this.mnuToolsUsersAndPasswords.Image = ((System.Drawing.Image)(resources.GetObject("mnuToolsUsersAndPasswords.Image")));
			this.mnuToolsUsersAndPasswords.Name = "mnuToolsUsersAndPasswords";
			this.mnuToolsUsersAndPasswords.Size = new System.Drawing.Size(230, 22);
			this.mnuToolsUsersAndPasswords.Text = "Manage Users...";
			this.mnuToolsUsersAndPasswords.Click += new System.EventHandler(this.mnuToolsUsersAndPasswords_Click);
			// 
			// mnuOrganizeAssociations
			// 
			this.mnuOrganizeAssociations.Image = ((System.Drawing.Image)(resources.GetObject("mnuOrganizeAssociations.Image")));
			this.mnuOrganizeAssociations.Name = "mnuOrganizeAssociations";
			this.mnuOrganizeAssociations.Size = new System.Drawing.Size(230, 22);
			this.mnuOrganizeAssociations.Text = "Manage Website Associations...";
			this.mnuOrganizeAssociations.Click += new System.EventHandler(this.mnuOrganizeAssociations_Click);
			// 
			// toolStripMenuItem10
			// 
			this.toolStripMenuItem10.Name = "toolStripMenuItem10";
			this.toolStripMenuItem10.Size = new System.Drawing.Size(227, 6);
			// 
			// mnuToolsFind
			// 
			this.mnuToolsFind.Checked = true;
			this.mnuToolsFind.CheckState = System.Windows.Forms.CheckState.Checked;
			this.mnuToolsFind.Image = ((System.Drawing.Image)(resources.GetObject("mnuToolsFind.Image")));
			this.mnuToolsFind.Name = "mnuToolsFind";
			this.mnuToolsFind.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F | System.Windows.Forms.Keys.Control)));
			this.mnuToolsFind.Size = new System.Drawing.Size(230, 22);
			this.mnuToolsFind.Text = "&Find";
			this.mnuToolsFind.Click += new System.EventHandler(this.mnuToolsFind_Click);
			// 
			// toolStripMenuItem9
			// 
			this.toolStripMenuItem9.Name = "toolStripMenuItem9";
			this.toolStripMenuItem9.Size = new System.Drawing.Size(227, 6);
			// 
			// mnuToolsImport
			// 
			this.mnuToolsImport.Image = ((System.Drawing.Image)(resources.GetObject("mnuToolsImport.Image")));
			this.mnuToolsImport.Name = "mnuToolsImport";
			this.mnuToolsImport.Size = new System.Drawing.Size(230, 22);
			this.mnuToolsImport.Text = "Import...";
			this.mnuToolsImport.Click += new System.EventHandler(this.mnuToolsImport_Click);
			// 
			// mnuToolsExport
			// 
			this.mnuToolsExport.Image = ((System.Drawing.Image)(resources.GetObject("mnuToolsExport.Image")));
			this.mnuToolsExport.Name = "mnuToolsExport";
			this.mnuToolsExport.Size = new System.Drawing.Size(230, 22);
			this.mnuToolsExport.Text = "Export...";
			this.mnuToolsExport.Click += new System.EventHandler(this.mnuToolsExport_Click);
			// 
			// mnuToolsSynchronize
			// 
			this.mnuToolsSynchronize.Image = ((System.Drawing.Image)(resources.GetObject("mnuToolsSynchronize.Image")));
			this.mnuToolsSynchronize.Name = "mnuToolsSynchronize";
			this.mnuToolsSynchronize.Size = new System.Drawing.Size(230, 22);
			this.mnuToolsSynchronize.Text = "Synchronize...";
			this.mnuToolsSynchronize.Visible = false;
			this.mnuToolsSynchronize.Click += new System.EventHandler(this.mnuToolsSynchronize_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(227, 6);
			// 
			// mnuToolsEncryptionDemonstration
			// 
			this.mnuToolsEncryptionDemonstration.Image = ((System.Drawing.Image)(resources.GetObject("mnuToolsEncryptionDemonstration.Image")));
			this.mnuToolsEncryptionDemonstration.Name = "mnuToolsEncryptionDemonstration";
			this.mnuToolsEncryptionDemonstration.Size = new System.Drawing.Size(230, 22);
			this.mnuToolsEncryptionDemonstration.Text = "Encryption Demonstration";
			this.mnuToolsEncryptionDemonstration.Click += new System.EventHandler(this.mnuToolsEncryptionDemonstration_Click);
			// 
			// toolStripMenuItem26
			// 
			this.toolStripMenuItem26.Name = "toolStripMenuItem26";
			this.toolStripMenuItem26.Size = new System.Drawing.Size(227, 6);
			// 
			// mnuToolsOptions
			// 
			this.mnuToolsOptions.Image = ((System.Drawing.Image)(resources.GetObject("mnuToolsOptions.Image")));
			this.mnuToolsOptions.Name = "mnuToolsOptions";
			this.mnuToolsOptions.Size = new System.Drawing.Size(230, 22);
			this.mnuToolsOptions.Text = "&Options...";
			this.mnuToolsOptions.Click += new System.EventHandler(this.mnuToolsOptions_Click);
			// 
			// helpToolStripMenuItem
			// 
			this.helpToolStripMenuItem.AutoSize = false;
			this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuHelpSecureDataOrganizerHelp,
            this.mnuHelpGettingStarted,
            this.toolStripMenuItem1,
            this.mnuHelpRegistration,
            this.mnuProductRegistrationSeparator,
            this.mnuHelpCheckForUpdatedVersion,
            this.sendInstantFeedbackAboutSecureDataOrganizerToolStripMenuItem,
            this.toolStripMenuItem31,
            this.mnuHelpAbout});
			this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
			this.helpToolStripMenuItem.Size = new System.Drawing.Size(34, 19);
			this.helpToolStripMenuItem.Text = "&Help";
			this.helpToolStripMenuItem.DropDownOpening += new System.EventHandler(this.helpToolStripMenuItem_DropDownOpening);
			// 
			// mnuHelpSecureDataOrganizerHelp
			// 
			this.mnuHelpSecureDataOrganizerHelp.Image = ((System.Drawing.Image)(resources.GetObject("mnuHelpSecureDataOrganizerHelp.Image")));
			this.mnuHelpSecureDataOrganizerHelp.Name = "mnuHelpSecureDataOrganizerHelp";
			this.mnuHelpSecureDataOrganizerHelp.ShortcutKeys = System.Windows.Forms.Keys.F1;
			this.mnuHelpSecureDataOrganizerHelp.Size = new System.Drawing.Size(236, 22);
			this.mnuHelpSecureDataOrganizerHelp.Text = "&Secure Data Organizer Help";
			this.mnuHelpSecureDataOrganizerHelp.Click += new System.EventHandler(this.mnuHelpSecureDataOrganizerHelp_Click);
			// 
			// mnuHelpGettingStarted
			// 
			this.mnuHelpGettingStarted.Image = ((System.Drawing.Image)(resources.GetObject("mnuHelpGettingStarted.Image")));
			this.mnuHelpGettingStarted.Name = "mnuHelpGettingStarted";
			this.mnuHelpGettingStarted.Size = new System.Drawing.Size(236, 22);
			this.mnuHelpGettingStarted.Text = "&Getting Started";
			this.mnuHelpGettingStarted.Click += new System.EventHandler(this.mnuHelpGettingStarted_Click);
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new System.Drawing.Size(233, 6);
			// 
			// mnuHelpRegistration
			// 
			this.mnuHelpRegistration.Image = ((System.Drawing.Image)(resources.GetObject("mnuHelpRegistration.Image")));
			this.mnuHelpRegistration.Name = "mnuHelpRegistration";
			this.mnuHelpRegistration.Size = new System.Drawing.Size(236, 22);
			this.mnuHelpRegistration.Text = "Product Registration...";
			this.mnuHelpRegistration.Click += new System.EventHandler(this.mnuHelpRegistration_Click);
			// 
			// mnuProductRegistrationSeparator
			// 
			this.mnuProductRegistrationSeparator.Name = "mnuProductRegistrationSeparator";
			this.mnuProductRegistrationSeparator.Size = new System.Drawing.Size(233, 6);
			// 
			// mnuHelpCheckForUpdatedVersion
			// 
			this.mnuHelpCheckForUpdatedVersion.Image = ((System.Drawing.Image)(resources.GetObject("mnuHelpCheckForUpdatedVersion.Image")));
			this.mnuHelpCheckForUpdatedVersion.Name = "mnuHelpCheckForUpdatedVersion";
			this.mnuHelpCheckForUpdatedVersion.Size = new System.Drawing.Size(236, 22);
			this.mnuHelpCheckForUpdatedVersion.Text = "Check For Newer Version";
			this.mnuHelpCheckForUpdatedVersion.Click += new System.EventHandler(this.mnuHelpCheckForUpdatedVersion_Click);
			// 
			// sendInstantFeedbackAboutSecureDataOrganizerToolStripMenuItem
			// 
			this.sendInstantFeedbackAboutSecureDataOrganizerToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("sendInstantFeedbackAboutSecureDataOrganizerToolStripMenuItem.Image")));
			this.sendInstantFeedbackAboutSecureDataOrganizerToolStripMenuItem.Name = "sendInstantFeedbackAboutSecureDataOrganizerToolStripMenuItem";
			this.sendInstantFeedbackAboutSecureDataOrganizerToolStripMenuItem.Size = new System.Drawing.Size(236, 22);
			this.sendInstantFeedbackAboutSecureDataOrganizerToolStripMenuItem.Text = "Send Feedback to the Developers";
			this.sendInstantFeedbackAboutSecureDataOrganizerToolStripMenuItem.Click += new System.EventHandler(this.sendInstantFeedbackAboutSecureDataOrganizerToolStripMenuItem_Click);
			// 
			// toolStripMenuItem31
			// 
			this.toolStripMenuItem31.Name = "toolStripMenuItem31";
			this.toolStripMenuItem31.Size = new System.Drawing.Size(233, 6);
			// 
			// mnuHelpAbout
			// 
			this.mnuHelpAbout.Image = ((System.Drawing.Image)(resources.GetObject("mnuHelpAbout.Image")));
			this.mnuHelpAbout.Name = "mnuHelpAbout";
			this.mnuHelpAbout.Size = new System.Drawing.Size(236, 22);
			this.mnuHelpAbout.Text = "&About Secure Data Organizer";
			this.mnuHelpAbout.Click += new System.EventHandler(this.mnuHelpAbout_Click);
			// 
			// debugToolStripMenuItem
			// 
			this.debugToolStripMenuItem.AutoSize = false;
			this.debugToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuDebugDockView,
            this.txtDebugDockView,
            this.mnuTestUsercontrolIPC,
            this.mnutxtUsercontrolIPC,
            this.adjustMenuStripHeightToolStripMenuItem,
            this.testSplitpanelChangeToolStripMenuItem,
            this.toolStripMenuItem20,
            this.testAssertFailToolStripMenuItem,
            this.toolStripMenuItem21,
            this.testModalOpacityToolStripMenuItem,
            this.toolStripMenuItem25,
            this.testFadePanelToolStripMenuItem});
			this.debugToolStripMenuItem.Name = "debugToolStripMenuItem";
			this.debugToolStripMenuItem.Size = new System.Drawing.Size(50, 19);
			this.debugToolStripMenuItem.Text = "Debug";
			this.debugToolStripMenuItem.Visible = false;
			// 
			// mnuDebugDockView
			// 
			this.mnuDebugDockView.Name = "mnuDebugDockView";
			this.mnuDebugDockView.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.D | System.Windows.Forms.Keys.Control)));
			this.mnuDebugDockView.Size = new System.Drawing.Size(235, 22);
			this.mnuDebugDockView.Text = "Dock View at Handle:";
			// 
			// txtDebugDockView
			// 
			this.txtDebugDockView.Name = "txtDebugDockView";
			this.txtDebugDockView.Size = new System.Drawing.Size(100, 21);
			// 
			// mnuTestUsercontrolIPC
			// 
			this.mnuTestUsercontrolIPC.Name = "mnuTestUsercontrolIPC";
			this.mnuTestUsercontrolIPC.Size = new System.Drawing.Size(235, 22);
			this.mnuTestUsercontrolIPC.Text = "Test UserControl IPC";
			// 
			// mnutxtUsercontrolIPC
			// 
			this.mnutxtUsercontrolIPC.Name = "mnutxtUsercontrolIPC";
			this.mnutxtUsercontrolIPC.Size = new System.Drawing.Size(100, 21);
			// 
			// adjustMenuStripHeightToolStripMenuItem
			// 
			this.adjustMenuStripHeightToolStripMenuItem.Name = "adjustMenuStripHeightToolStripMenuItem";
			this.adjustMenuStripHeightToolStripMenuItem.Size = new System.Drawing.Size(235, 22);
			this.adjustMenuStripHeightToolStripMenuItem.Text = "Adjust MenuStrip Height";
			this.adjustMenuStripHeightToolStripMenuItem.Click += new System.EventHandler(this.adjustMenuStripHeightToolStripMenuItem_Click);
			// 
			// testSplitpanelChangeToolStripMenuItem
			// 
			this.testSplitpanelChangeToolStripMenuItem.Name = "testSplitpanelChangeToolStripMenuItem";
			this.testSplitpanelChangeToolStripMenuItem.Size = new System.Drawing.Size(235, 22);
			this.testSplitpanelChangeToolStripMenuItem.Text = "Test Splitpanel Change";
			this.testSplitpanelChangeToolStripMenuItem.Click += new System.EventHandler(this.testSplitpanelChangeToolStripMenuItem_Click);
			// 
			// toolStripMenuItem20
			// 
			this.toolStripMenuItem20.Name = "toolStripMenuItem20";
			this.toolStripMenuItem20.Size = new System.Drawing.Size(232, 6);
			// 
			// testAssertFailToolStripMenuItem
			// 
			this.testAssertFailToolStripMenuItem.Name = "testAssertFailToolStripMenuItem";
			this.testAssertFailToolStripMenuItem.Size = new System.Drawing.Size(235, 22);
			this.testAssertFailToolStripMenuItem.Text = "Test Assert Fail";
			this.testAssertFailToolStripMenuItem.Click += new System.EventHandler(this.testAssertFailToolStripMenuItem_Click);
			// 
			// toolStripMenuItem21
			// 
			this.toolStripMenuItem21.Name = "toolStripMenuItem21";
			this.toolStripMenuItem21.Size = new System.Drawing.Size(232, 6);
			// 
			// testModalOpacityToolStripMenuItem
			// 
			this.testModalOpacityToolStripMenuItem.Name = "testModalOpacityToolStripMenuItem";
			this.testModalOpacityToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.D | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.Control)));
			this.testModalOpacityToolStripMenuItem.Size = new System.Drawing.Size(235, 22);
			this.testModalOpacityToolStripMenuItem.Text = "Test Modal Opacity";
			this.testModalOpacityToolStripMenuItem.Click += new System.EventHandler(this.testModalOpacityToolStripMenuItem_Click);
			// 
			// toolStripMenuItem25
			// 
			this.toolStripMenuItem25.Name = "toolStripMenuItem25";
			this.toolStripMenuItem25.Size = new System.Drawing.Size(232, 6);
			// 
			// testFadePanelToolStripMenuItem
			// 
			this.testFadePanelToolStripMenuItem.Name = "testFadePanelToolStripMenuItem";
			this.testFadePanelToolStripMenuItem.Size = new System.Drawing.Size(235, 22);
			this.testFadePanelToolStripMenuItem.Text = "Test Fade Panel";
			this.testFadePanelToolStripMenuItem.Click += new System.EventHandler(this.testFadePanelToolStripMenuItem_Click);
			// 
			// frmMain
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(792, 566);
			this.Controls.Add(this.toolStripContainer1);
			this.Controls.Add(this.menuStrip1);
			this.DoubleBuffered = true;
			this.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.Name = "frmMain";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Secure Data Organizer";
			this.Shown += new System.EventHandler(this.frmMain_Shown);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmMain_KeyDown);
			this.ctxmnuSystemTray.ResumeLayout(false);
			this.toolStripFind.ResumeLayout(false);
			this.toolStripFind.PerformLayout();
			this.ctxmnuToolbarFind.ResumeLayout(false);
			this.toolStripContainer1.BottomToolStripPanel.ResumeLayout(false);
			this.toolStripContainer1.BottomToolStripPanel.PerformLayout();
			this.toolStripContainer1.ContentPanel.ResumeLayout(false);
			this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
			this.toolStripContainer1.TopToolStripPanel.PerformLayout();
			this.toolStripContainer1.ResumeLayout(false);
			this.toolStripContainer1.PerformLayout();
			this.statusStripMain.ResumeLayout(false);
			this.statusStripMain.PerformLayout();
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			this.splitContainer1.Panel2.PerformLayout();
			this.splitContainer1.ResumeLayout(false);
			this.pnlNoRecordsFound.ResumeLayout(false);
			this.pnlNoRecordsFound.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
			this.pnlNoSecureDataRecords.ResumeLayout(false);
			this.pnlNoSecureDataRecords.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.panelMainListviewCaption.ResumeLayout(false);
			this.panelMainListviewCaption.PerformLayout();
			this.panelSideViewContainer.ResumeLayout(false);
			this.toolStripSideView.ResumeLayout(false);
			this.toolStripSideView.PerformLayout();
			this.toolStripMain.ResumeLayout(false);
			this.toolStripMain.PerformLayout();
			this.ctxmnuToolbarMain.ResumeLayout(false);
			this.ctxmnuSecureDataRecordItemContextMenu.ResumeLayout(false);
			this.ctxmnuNoSecureDataRecordSelectedMenu.ResumeLayout(false);
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
