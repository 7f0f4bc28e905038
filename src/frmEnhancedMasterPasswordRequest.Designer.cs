namespace SecureDataOrganizerApp
{
    internal partial class frmEnhancedMasterPasswordRequest
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmEnhancedMasterPasswordRequest));
            this.panelMain = new System.Windows.Forms.Panel();
            this.panelMasterPasswordRequestContainer = new System.Windows.Forms.Panel();
            this.panelMasterPasswordRequestTitlePanel = new System.Windows.Forms.Panel();
            this.pbHelp = new System.Windows.Forms.PictureBox();
            this.pbClose = new System.Windows.Forms.PictureBox();
            this.label14 = new System.Windows.Forms.Label();
            this.panelMasterPasswordRequestInternalContainer = new System.Windows.Forms.Panel();
            this.cmdQuestionMark = new System.Windows.Forms.Button();
            this.cmdRightArrow = new System.Windows.Forms.Button();
            this.pbMasterPasswordHint_Brightened = new System.Windows.Forms.PictureBox();
            this.pbMasterPasswordHint_Regular = new System.Windows.Forms.PictureBox();
            this.pbMasterPasswordAccept_Regular = new System.Windows.Forms.PictureBox();
            this.pbMasterPasswordAccept_Brightened = new System.Windows.Forms.PictureBox();
            this.cmbSavePassword = new System.Windows.Forms.ComboBox();
            this.pbCloseOnClick = new System.Windows.Forms.PictureBox();
            this.pbCloseRegular = new System.Windows.Forms.PictureBox();
            this.pbCloseHighlight = new System.Windows.Forms.PictureBox();
            this.txtMasterPassword = new UnpeekableTextBox();
            this.chkAutoSubmit = new System.Windows.Forms.CheckBox();
            this.chkAutofill = new System.Windows.Forms.CheckBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.pbMasterPasswordHint = new System.Windows.Forms.PictureBox();
            this.pbMasterPasswordAccept = new System.Windows.Forms.PictureBox();
            this.chkSavePassword = new System.Windows.Forms.CheckBox();
            this.lblMasterPassword = new System.Windows.Forms.Label();
            this.lblMasterPasswordReason = new System.Windows.Forms.Label();
            this.ttMain = new System.Windows.Forms.ToolTip(this.components);
            this.timerFadeOut = new System.Windows.Forms.Timer(this.components);
            this.timerFadeIn = new System.Windows.Forms.Timer(this.components);
            this.timerPasswordExpirationChecker = new System.Windows.Forms.Timer(this.components);
            this.panelMain.SuspendLayout();
            this.panelMasterPasswordRequestContainer.SuspendLayout();
            this.panelMasterPasswordRequestTitlePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbHelp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbClose)).BeginInit();
            this.panelMasterPasswordRequestInternalContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbMasterPasswordHint_Brightened)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbMasterPasswordHint_Regular)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbMasterPasswordAccept_Regular)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbMasterPasswordAccept_Brightened)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbCloseOnClick)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbCloseRegular)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbCloseHighlight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbMasterPasswordHint)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbMasterPasswordAccept)).BeginInit();
            this.SuspendLayout();
            // 
            // panelMain
            // 
            this.panelMain.Controls.Add(this.panelMasterPasswordRequestContainer);
            this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMain.Location = new System.Drawing.Point(0, 0);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(381, 262);
            this.panelMain.TabIndex = 0;
            // 
            // panelMasterPasswordRequestContainer
            // 
            this.panelMasterPasswordRequestContainer.BackColor = System.Drawing.Color.FromArgb(0, 45, 150);
            this.panelMasterPasswordRequestContainer.Controls.Add(this.panelMasterPasswordRequestTitlePanel);
            this.panelMasterPasswordRequestContainer.Controls.Add(this.panelMasterPasswordRequestInternalContainer);
            this.panelMasterPasswordRequestContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMasterPasswordRequestContainer.Location = new System.Drawing.Point(0, 0);
            this.panelMasterPasswordRequestContainer.Name = "panelMasterPasswordRequestContainer";
            this.panelMasterPasswordRequestContainer.Padding = new System.Windows.Forms.Padding(1);
            this.panelMasterPasswordRequestContainer.Size = new System.Drawing.Size(381, 262);
            this.panelMasterPasswordRequestContainer.TabIndex = 59;
            // 
            // panelMasterPasswordRequestTitlePanel
            // 
            this.panelMasterPasswordRequestTitlePanel.BackColor = System.Drawing.Color.Gainsboro;
            this.panelMasterPasswordRequestTitlePanel.Controls.Add(this.pbHelp);
            this.panelMasterPasswordRequestTitlePanel.Controls.Add(this.pbClose);
            this.panelMasterPasswordRequestTitlePanel.Controls.Add(this.label14);
            this.panelMasterPasswordRequestTitlePanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelMasterPasswordRequestTitlePanel.Location = new System.Drawing.Point(1, 1);
            this.panelMasterPasswordRequestTitlePanel.Name = "panelMasterPasswordRequestTitlePanel";
            this.panelMasterPasswordRequestTitlePanel.Size = new System.Drawing.Size(379, 25);
            this.panelMasterPasswordRequestTitlePanel.TabIndex = 27;
            this.panelMasterPasswordRequestTitlePanel.Paint += new System.Windows.Forms.PaintEventHandler(this.panelMasterPasswordRequestTitlePanel_Paint);
            // 
            // pbHelp
            // 
            this.pbHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pbHelp.BackColor = System.Drawing.Color.Transparent;
            this.pbHelp.Image = ((System.Drawing.Image)(resources.GetObject("pbHelp.Image")));
            this.pbHelp.Location = new System.Drawing.Point(333, 5);
            this.pbHelp.Name = "pbHelp";
            this.pbHelp.Size = new System.Drawing.Size(18, 18);
            this.pbHelp.TabIndex = 57;
            this.pbHelp.TabStop = false;
            this.pbHelp.MouseLeave += new System.EventHandler(this.pbHelp_MouseLeave);
            this.pbHelp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pbHelp_MouseDown);
            this.pbHelp.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pbHelp_MouseClick);
            this.pbHelp.MouseEnter += new System.EventHandler(this.pbHelp_MouseEnter);
            // 
            // pbClose
            // 
            this.pbClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pbClose.BackColor = System.Drawing.Color.Transparent;
            this.pbClose.Image = ((System.Drawing.Image)(resources.GetObject("pbClose.Image")));
            this.pbClose.Location = new System.Drawing.Point(356, 5);
            this.pbClose.Name = "pbClose";
            this.pbClose.Size = new System.Drawing.Size(17, 16);
            this.pbClose.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pbClose.TabIndex = 45;
            this.pbClose.TabStop = false;
            this.pbClose.MouseLeave += new System.EventHandler(this.pbClose_MouseLeave);
            this.pbClose.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pbClose_MouseDown);
            this.pbClose.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pbClose_MouseClick);
            this.pbClose.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pbClose_MouseUp);
            this.pbClose.MouseEnter += new System.EventHandler(this.pbClose_MouseEnter);
            // 
            // label14
            // 
            this.label14.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.label14.AutoEllipsis = true;
            this.label14.BackColor = System.Drawing.Color.Transparent;
            this.label14.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label14.Location = new System.Drawing.Point(8, 5);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(360, 17);
            this.label14.TabIndex = 42;
            this.label14.Text = "Master Password Request";
            this.label14.MouseDown += new System.Windows.Forms.MouseEventHandler(this.label14_MouseDown);
            // 
            // panelMasterPasswordRequestInternalContainer
            // 
            this.panelMasterPasswordRequestInternalContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.panelMasterPasswordRequestInternalContainer.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.panelMasterPasswordRequestInternalContainer.Controls.Add(this.cmdQuestionMark);
            this.panelMasterPasswordRequestInternalContainer.Controls.Add(this.cmdRightArrow);
            this.panelMasterPasswordRequestInternalContainer.Controls.Add(this.pbMasterPasswordHint_Brightened);
            this.panelMasterPasswordRequestInternalContainer.Controls.Add(this.pbMasterPasswordHint_Regular);
            this.panelMasterPasswordRequestInternalContainer.Controls.Add(this.pbMasterPasswordAccept_Regular);
            this.panelMasterPasswordRequestInternalContainer.Controls.Add(this.pbMasterPasswordAccept_Brightened);
            this.panelMasterPasswordRequestInternalContainer.Controls.Add(this.cmbSavePassword);
            this.panelMasterPasswordRequestInternalContainer.Controls.Add(this.pbCloseOnClick);
            this.panelMasterPasswordRequestInternalContainer.Controls.Add(this.pbCloseRegular);
            this.panelMasterPasswordRequestInternalContainer.Controls.Add(this.pbCloseHighlight);
            this.panelMasterPasswordRequestInternalContainer.Controls.Add(this.txtMasterPassword);
            this.panelMasterPasswordRequestInternalContainer.Controls.Add(this.chkAutoSubmit);
            this.panelMasterPasswordRequestInternalContainer.Controls.Add(this.chkAutofill);
            this.panelMasterPasswordRequestInternalContainer.Controls.Add(this.pictureBox1);
            this.panelMasterPasswordRequestInternalContainer.Controls.Add(this.pbMasterPasswordHint);
            this.panelMasterPasswordRequestInternalContainer.Controls.Add(this.pbMasterPasswordAccept);
            this.panelMasterPasswordRequestInternalContainer.Controls.Add(this.chkSavePassword);
            this.panelMasterPasswordRequestInternalContainer.Controls.Add(this.lblMasterPassword);
            this.panelMasterPasswordRequestInternalContainer.Controls.Add(this.lblMasterPasswordReason);
            this.panelMasterPasswordRequestInternalContainer.Location = new System.Drawing.Point(1, 27);
            this.panelMasterPasswordRequestInternalContainer.Name = "panelMasterPasswordRequestInternalContainer";
            this.panelMasterPasswordRequestInternalContainer.Size = new System.Drawing.Size(379, 234);
            this.panelMasterPasswordRequestInternalContainer.TabIndex = 26;
            this.panelMasterPasswordRequestInternalContainer.Paint += new System.Windows.Forms.PaintEventHandler(this.panelMasterPasswordRequestInternalContainer_Paint);
            // 
            // cmdQuestionMark
            // 
            this.cmdQuestionMark.Location = new System.Drawing.Point(260, 30);
            this.cmdQuestionMark.Name = "cmdQuestionMark";
            this.cmdQuestionMark.Size = new System.Drawing.Size(30, 16);
            this.cmdQuestionMark.TabIndex = 3;
            this.cmdQuestionMark.Text = "QuestionMarkAccept";
            this.cmdQuestionMark.UseVisualStyleBackColor = true;
            this.cmdQuestionMark.Enter += new System.EventHandler(this.cmdQuestionMark_Enter);
            this.cmdQuestionMark.Click += new System.EventHandler(this.cmdQuestionMark_Click);
            this.cmdQuestionMark.Leave += new System.EventHandler(this.cmdQuestionMark_Leave);
            // 
            // cmdRightArrow
            // 
            this.cmdRightArrow.Location = new System.Drawing.Point(213, 30);
            this.cmdRightArrow.Name = "cmdRightArrow";
            this.cmdRightArrow.Size = new System.Drawing.Size(30, 16);
            this.cmdRightArrow.TabIndex = 2;
            this.cmdRightArrow.Text = "RightArrowAccept";
            this.cmdRightArrow.UseVisualStyleBackColor = true;
            this.cmdRightArrow.Enter += new System.EventHandler(this.button1_Enter);
            this.cmdRightArrow.Click += new System.EventHandler(this.button1_Click);
            this.cmdRightArrow.Leave += new System.EventHandler(this.button1_Leave);
            // 
            // pbMasterPasswordHint_Brightened
            // 
            this.pbMasterPasswordHint_Brightened.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pbMasterPasswordHint_Brightened.BackColor = System.Drawing.Color.Transparent;
            this.pbMasterPasswordHint_Brightened.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbMasterPasswordHint_Brightened.Image = ((System.Drawing.Image)(resources.GetObject("pbMasterPasswordHint_Brightened.Image")));
            this.pbMasterPasswordHint_Brightened.Location = new System.Drawing.Point(355, 155);
            this.pbMasterPasswordHint_Brightened.Name = "pbMasterPasswordHint_Brightened";
            this.pbMasterPasswordHint_Brightened.Size = new System.Drawing.Size(24, 24);
            this.pbMasterPasswordHint_Brightened.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbMasterPasswordHint_Brightened.TabIndex = 54;
            this.pbMasterPasswordHint_Brightened.TabStop = false;
            this.pbMasterPasswordHint_Brightened.Visible = false;
            // 
            // pbMasterPasswordHint_Regular
            // 
            this.pbMasterPasswordHint_Regular.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pbMasterPasswordHint_Regular.BackColor = System.Drawing.Color.Transparent;
            this.pbMasterPasswordHint_Regular.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbMasterPasswordHint_Regular.Image = ((System.Drawing.Image)(resources.GetObject("pbMasterPasswordHint_Regular.Image")));
            this.pbMasterPasswordHint_Regular.Location = new System.Drawing.Point(327, 155);
            this.pbMasterPasswordHint_Regular.Name = "pbMasterPasswordHint_Regular";
            this.pbMasterPasswordHint_Regular.Size = new System.Drawing.Size(24, 24);
            this.pbMasterPasswordHint_Regular.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbMasterPasswordHint_Regular.TabIndex = 54;
            this.pbMasterPasswordHint_Regular.TabStop = false;
            this.pbMasterPasswordHint_Regular.Visible = false;
            // 
            // pbMasterPasswordAccept_Regular
            // 
            this.pbMasterPasswordAccept_Regular.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pbMasterPasswordAccept_Regular.BackColor = System.Drawing.Color.Transparent;
            this.pbMasterPasswordAccept_Regular.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbMasterPasswordAccept_Regular.Image = ((System.Drawing.Image)(resources.GetObject("pbMasterPasswordAccept_Regular.Image")));
            this.pbMasterPasswordAccept_Regular.Location = new System.Drawing.Point(353, 189);
            this.pbMasterPasswordAccept_Regular.Name = "pbMasterPasswordAccept_Regular";
            this.pbMasterPasswordAccept_Regular.Size = new System.Drawing.Size(24, 24);
            this.pbMasterPasswordAccept_Regular.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbMasterPasswordAccept_Regular.TabIndex = 55;
            this.pbMasterPasswordAccept_Regular.TabStop = false;
            this.pbMasterPasswordAccept_Regular.Visible = false;
            // 
            // pbMasterPasswordAccept_Brightened
            // 
            this.pbMasterPasswordAccept_Brightened.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pbMasterPasswordAccept_Brightened.BackColor = System.Drawing.Color.Transparent;
            this.pbMasterPasswordAccept_Brightened.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbMasterPasswordAccept_Brightened.Image = ((System.Drawing.Image)(resources.GetObject("pbMasterPasswordAccept_Brightened.Image")));
            this.pbMasterPasswordAccept_Brightened.Location = new System.Drawing.Point(333, 199);
            this.pbMasterPasswordAccept_Brightened.Name = "pbMasterPasswordAccept_Brightened";
            this.pbMasterPasswordAccept_Brightened.Size = new System.Drawing.Size(24, 24);
            this.pbMasterPasswordAccept_Brightened.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbMasterPasswordAccept_Brightened.TabIndex = 55;
            this.pbMasterPasswordAccept_Brightened.TabStop = false;
            this.pbMasterPasswordAccept_Brightened.Visible = false;
            // 
            // cmbSavePassword
            // 
            this.cmbSavePassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbSavePassword.BackColor = System.Drawing.SystemColors.Window;
            this.cmbSavePassword.DropDownHeight = 200;
            this.cmbSavePassword.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSavePassword.Enabled = false;
            this.cmbSavePassword.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbSavePassword.FormattingEnabled = true;
            this.cmbSavePassword.IntegralHeight = false;
            this.cmbSavePassword.Location = new System.Drawing.Point(8, 128);
            this.cmbSavePassword.Name = "cmbSavePassword";
            this.cmbSavePassword.Size = new System.Drawing.Size(359, 21);
            this.cmbSavePassword.TabIndex = 5;
            // 
            // pbCloseOnClick
            // 
            this.pbCloseOnClick.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pbCloseOnClick.BackColor = System.Drawing.Color.Transparent;
            this.pbCloseOnClick.Image = ((System.Drawing.Image)(resources.GetObject("pbCloseOnClick.Image")));
            this.pbCloseOnClick.Location = new System.Drawing.Point(297, 197);
            this.pbCloseOnClick.Name = "pbCloseOnClick";
            this.pbCloseOnClick.Size = new System.Drawing.Size(17, 16);
            this.pbCloseOnClick.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pbCloseOnClick.TabIndex = 45;
            this.pbCloseOnClick.TabStop = false;
            this.pbCloseOnClick.Visible = false;
            // 
            // pbCloseRegular
            // 
            this.pbCloseRegular.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pbCloseRegular.BackColor = System.Drawing.Color.Transparent;
            this.pbCloseRegular.Image = ((System.Drawing.Image)(resources.GetObject("pbCloseRegular.Image")));
            this.pbCloseRegular.Location = new System.Drawing.Point(227, 197);
            this.pbCloseRegular.Name = "pbCloseRegular";
            this.pbCloseRegular.Size = new System.Drawing.Size(17, 16);
            this.pbCloseRegular.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pbCloseRegular.TabIndex = 45;
            this.pbCloseRegular.TabStop = false;
            this.pbCloseRegular.Visible = false;
            // 
            // pbCloseHighlight
            // 
            this.pbCloseHighlight.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pbCloseHighlight.BackColor = System.Drawing.Color.Transparent;
            this.pbCloseHighlight.Image = ((System.Drawing.Image)(resources.GetObject("pbCloseHighlight.Image")));
            this.pbCloseHighlight.Location = new System.Drawing.Point(260, 197);
            this.pbCloseHighlight.Name = "pbCloseHighlight";
            this.pbCloseHighlight.Size = new System.Drawing.Size(17, 16);
            this.pbCloseHighlight.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pbCloseHighlight.TabIndex = 45;
            this.pbCloseHighlight.TabStop = false;
            this.pbCloseHighlight.Visible = false;
            // 
            // txtMasterPassword
            // 
            this.txtMasterPassword.AcceptsReturn = true;
            this.txtMasterPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMasterPassword.BackColor = System.Drawing.SystemColors.Window;
            this.txtMasterPassword.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtMasterPassword.Location = new System.Drawing.Point(8, 71);
            this.txtMasterPassword.Name = "txtMasterPassword";
            this.txtMasterPassword.PasswordChar = '"';
            this.txtMasterPassword.Size = new System.Drawing.Size(297, 21);
            this.txtMasterPassword.TabIndex = 1;
            this.txtMasterPassword.UseSystemPasswordChar = true;
            this.txtMasterPassword.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtMasterPassword_KeyPress);
            this.txtMasterPassword.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtMasterPassword_KeyDown);
            // 
            // chkAutoSubmit
            // 
            this.chkAutoSubmit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.chkAutoSubmit.AutoEllipsis = true;
            this.chkAutoSubmit.BackColor = System.Drawing.Color.Transparent;
            this.chkAutoSubmit.Enabled = false;
            this.chkAutoSubmit.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkAutoSubmit.Location = new System.Drawing.Point(8, 194);
            this.chkAutoSubmit.Name = "chkAutoSubmit";
            this.chkAutoSubmit.Size = new System.Drawing.Size(357, 22);
            this.chkAutoSubmit.TabIndex = 7;
            this.chkAutoSubmit.Text = "Auto &Submit";
            this.chkAutoSubmit.UseVisualStyleBackColor = false;
            this.chkAutoSubmit.Visible = false;
            this.chkAutoSubmit.CheckedChanged += new System.EventHandler(this.chkAutoSubmit_CheckedChanged);
            // 
            // chkAutofill
            // 
            this.chkAutofill.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.chkAutofill.AutoEllipsis = true;
            this.chkAutofill.BackColor = System.Drawing.Color.Transparent;
            this.chkAutofill.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkAutofill.Location = new System.Drawing.Point(8, 166);
            this.chkAutofill.Name = "chkAutofill";
            this.chkAutofill.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.chkAutofill.Size = new System.Drawing.Size(357, 22);
            this.chkAutofill.TabIndex = 6;
            this.chkAutofill.Text = "&Autofill Username/Password";
            this.chkAutofill.UseVisualStyleBackColor = false;
            this.chkAutofill.Visible = false;
            this.chkAutofill.CheckedChanged += new System.EventHandler(this.chkAutofill_CheckedChanged);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(8, 10);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(37, 37);
            this.pictureBox1.TabIndex = 56;
            this.pictureBox1.TabStop = false;
            // 
            // pbMasterPasswordHint
            // 
            this.pbMasterPasswordHint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pbMasterPasswordHint.BackColor = System.Drawing.Color.Transparent;
            this.pbMasterPasswordHint.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbMasterPasswordHint.Image = ((System.Drawing.Image)(resources.GetObject("pbMasterPasswordHint.Image")));
            this.pbMasterPasswordHint.Location = new System.Drawing.Point(343, 69);
            this.pbMasterPasswordHint.Name = "pbMasterPasswordHint";
            this.pbMasterPasswordHint.Size = new System.Drawing.Size(24, 24);
            this.pbMasterPasswordHint.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbMasterPasswordHint.TabIndex = 54;
            this.pbMasterPasswordHint.TabStop = false;
            this.pbMasterPasswordHint.MouseLeave += new System.EventHandler(this.pbMasterPasswordHint_MouseLeave);
            this.pbMasterPasswordHint.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pbMasterPasswordHint_MouseDown);
            this.pbMasterPasswordHint.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pbMasterPasswordHint_MouseClick);
            this.pbMasterPasswordHint.MouseEnter += new System.EventHandler(this.pbMasterPasswordHint_MouseEnter);
            // 
            // pbMasterPasswordAccept
            // 
            this.pbMasterPasswordAccept.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pbMasterPasswordAccept.BackColor = System.Drawing.Color.Transparent;
            this.pbMasterPasswordAccept.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbMasterPasswordAccept.Image = ((System.Drawing.Image)(resources.GetObject("pbMasterPasswordAccept.Image")));
            this.pbMasterPasswordAccept.Location = new System.Drawing.Point(311, 69);
            this.pbMasterPasswordAccept.Name = "pbMasterPasswordAccept";
            this.pbMasterPasswordAccept.Size = new System.Drawing.Size(24, 24);
            this.pbMasterPasswordAccept.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbMasterPasswordAccept.TabIndex = 55;
            this.pbMasterPasswordAccept.TabStop = false;
            this.pbMasterPasswordAccept.MouseLeave += new System.EventHandler(this.pbMasterPasswordAccept_MouseLeave);
            this.pbMasterPasswordAccept.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pbMasterPasswordAccept_MouseDown);
            this.pbMasterPasswordAccept.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pbMasterPasswordAccept_MouseClick);
            this.pbMasterPasswordAccept.MouseEnter += new System.EventHandler(this.pbMasterPasswordAccept_MouseEnter);
            // 
            // chkSavePassword
            // 
            this.chkSavePassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.chkSavePassword.AutoEllipsis = true;
            this.chkSavePassword.BackColor = System.Drawing.Color.Transparent;
            this.chkSavePassword.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkSavePassword.Location = new System.Drawing.Point(8, 108);
            this.chkSavePassword.Name = "chkSavePassword";
            this.chkSavePassword.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.chkSavePassword.Size = new System.Drawing.Size(357, 22);
            this.chkSavePassword.TabIndex = 4;
            this.chkSavePassword.Text = "&Remember My Password:";
            this.chkSavePassword.UseVisualStyleBackColor = false;
            this.chkSavePassword.CheckedChanged += new System.EventHandler(this.chkSavePassword_CheckedChanged);
            // 
            // lblMasterPassword
            // 
            this.lblMasterPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lblMasterPassword.AutoEllipsis = true;
            this.lblMasterPassword.BackColor = System.Drawing.Color.Transparent;
            this.lblMasterPassword.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMasterPassword.Location = new System.Drawing.Point(8, 54);
            this.lblMasterPassword.Name = "lblMasterPassword";
            this.lblMasterPassword.Size = new System.Drawing.Size(359, 18);
            this.lblMasterPassword.TabIndex = 0;
            this.lblMasterPassword.Text = "&Master Password:";
            // 
            // lblMasterPasswordReason
            // 
            this.lblMasterPasswordReason.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lblMasterPasswordReason.AutoEllipsis = true;
            this.lblMasterPasswordReason.BackColor = System.Drawing.Color.Transparent;
            this.lblMasterPasswordReason.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMasterPasswordReason.Location = new System.Drawing.Point(44, 10);
            this.lblMasterPasswordReason.Name = "lblMasterPasswordReason";
            this.lblMasterPasswordReason.Size = new System.Drawing.Size(323, 44);
            this.lblMasterPasswordReason.TabIndex = 41;
            this.lblMasterPasswordReason.Text = "Your Master Password is required in order to view Secret Data associated with this record.";
            // 
            // ttMain
            // 
            this.ttMain.AutoPopDelay = 1000;
            this.ttMain.InitialDelay = 500;
            this.ttMain.IsBalloon = true;
            this.ttMain.ReshowDelay = 100;
            this.ttMain.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Error;
            this.ttMain.ToolTipTitle = "Incorrect Password";
            // 
            // timerFadeOut
            // 
            this.timerFadeOut.Interval = 20;
            this.timerFadeOut.Tick += new System.EventHandler(this.timerFadeOut_Tick);
            // 
            // timerFadeIn
            // 
            this.timerFadeIn.Interval = 20;
            this.timerFadeIn.Tick += new System.EventHandler(this.timerFadeIn_Tick);
            // 
            // timerPasswordExpirationChecker
            // 
            this.timerPasswordExpirationChecker.Interval = 1000;
            this.timerPasswordExpirationChecker.Tick += new System.EventHandler(this.timerPasswordExpirationChecker_Tick);
            // 
            // frmEnhancedMasterPasswordRequest
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(381, 262);
            this.Controls.Add(this.panelMain);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.HelpButton = true;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmEnhancedMasterPasswordRequest";
            this.Opacity = 0.01D;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Master Password Request";
            this.Activated += new System.EventHandler(this.frmEnhancedMasterPasswordRequest_Activated);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmEnhancedMasterPasswordRequest_KeyDown);
            this.panelMain.ResumeLayout(false);
            this.panelMasterPasswordRequestContainer.ResumeLayout(false);
            this.panelMasterPasswordRequestTitlePanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbHelp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbClose)).EndInit();
            this.panelMasterPasswordRequestInternalContainer.ResumeLayout(false);
            this.panelMasterPasswordRequestInternalContainer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbMasterPasswordHint_Brightened)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbMasterPasswordHint_Regular)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbMasterPasswordAccept_Regular)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbMasterPasswordAccept_Brightened)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbCloseOnClick)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbCloseRegular)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbCloseHighlight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbMasterPasswordHint)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbMasterPasswordAccept)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel panelMain;
        private System.Windows.Forms.Panel panelMasterPasswordRequestContainer;
        private System.Windows.Forms.Panel panelMasterPasswordRequestTitlePanel;
        private System.Windows.Forms.PictureBox pbHelp;
        private System.Windows.Forms.PictureBox pbClose;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Panel panelMasterPasswordRequestInternalContainer;
        private System.Windows.Forms.ComboBox cmbSavePassword;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.PictureBox pbMasterPasswordHint;
        private System.Windows.Forms.PictureBox pbMasterPasswordAccept;
        private System.Windows.Forms.CheckBox chkSavePassword;
        private UnpeekableTextBox txtMasterPassword;
        private System.Windows.Forms.Label lblMasterPassword;
        private System.Windows.Forms.Label lblMasterPasswordReason;
        private System.Windows.Forms.ToolTip ttMain;
        private System.Windows.Forms.Timer timerFadeOut;
        private System.Windows.Forms.Timer timerFadeIn;
        private System.Windows.Forms.CheckBox chkAutofill;
        private System.Windows.Forms.CheckBox chkAutoSubmit;
        private System.Windows.Forms.Timer timerPasswordExpirationChecker;
        private System.Windows.Forms.PictureBox pbCloseHighlight;
        private System.Windows.Forms.PictureBox pbCloseOnClick;
        private System.Windows.Forms.PictureBox pbCloseRegular;
        private System.Windows.Forms.PictureBox pbMasterPasswordAccept_Brightened;
        private System.Windows.Forms.PictureBox pbMasterPasswordAccept_Regular;
        private System.Windows.Forms.PictureBox pbMasterPasswordHint_Brightened;
        private System.Windows.Forms.PictureBox pbMasterPasswordHint_Regular;
        private System.Windows.Forms.Button cmdQuestionMark;
        private System.Windows.Forms.Button cmdRightArrow;
    }
}
