/*
 * Turns a private window message into a .NET event, so that one process can notify a window
 * running this control. A sender calls the static SendSecureDataOrganizerMessage with the
 * receiving control's window handle. The message kind goes in wParam and lParam is zero. On the
 * receiving side, WndProc catches that message, rebuilds the message kind from wParam, wraps it in
 * event args and raises EventSecureDataOrganizerMessageReceived, then reports the message as
 * handled.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace SecureDataOrganizerApp
{
	class IPCManagerUserControl : System.Windows.Forms.UserControl
	{
		#region Class Constants
        private const int	SECURE_DATA_MANAGER_MESSAGE	= unchecked((int)0x8583626C);
		private const int	WM_APP						= 0x8000;	/* Private app-defined messages    */
		/// <summary>
		/// Evaluates to 0x8001, inside the range set aside for application-private messages; sender
		/// and receiver must use this same number.
		/// </summary>
		private const int	WM_APP_SECURE_DATA_MANAGER	= (WM_APP + 1);
		#endregion
		#region Enumerated Types
        /// <summary>
        /// The numeric value of each member travels in wParam, so reordering or inserting members
        /// changes what an existing sender means.
        /// </summary>
        public enum SECURE_DATA_MANAGER_IPC_MESSAGES
        {
            sdmim__UNDEINFED,
            sdmim__LAUNCH_FROM_BROWSER_EDIT_FIELD,
            sdmim__ACTIVATE_APPLICATION_FROM_SECOND_INSTANCE,
        }
		#endregion
		#region Structures
		#region SECUREDATAMANAGERMESSAGE
        /// <summary>
        /// The receiver fills only the message field; the other fields keep their defaults of zero
        /// and null.
        /// </summary>
        public struct SECUREDATAMANAGERMESSAGE
		{
			public SECURE_DATA_MANAGER_IPC_MESSAGES			message;			// incoming message type
			public int										intParam1;
			public int										intParam2;
			public int										intParam3;			// uninterpreted
			public string									stringParam1;
			public string									stringParam2;		// uninterpreted, may be null pointer
			public string									stringParam3;		// uninterpreted, may be null pointer
		}
		#endregion
		#endregion
		#region ClassVariables
		public const string TEXT_IDENTIFIER			= "SecureDataOrganizer_IPC_UserControl_UNIQUE_TEXT";							// to ensure uniqueness
		private System.ComponentModel.IContainer components;
        private Label lblIntParam1;
        private Label lblIntParam2;
        private Label lblIntParam3;
        private Label lblStringParam1;
        private Label lblStringParam2;
        private Label lblStringParam3;
        public delegate void	SecureDataOrganizerMessageReceivedHandler(object o,SecureDataOrganizerMessageEventArgs sdmmea);
        #endregion

		#region Class Destructor
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion
        #region Windows Form Designer generated code

        private void InitializeComponent()
		{
            this.lblIntParam1 = new System.Windows.Forms.Label();
            this.lblIntParam2 = new System.Windows.Forms.Label();
            this.lblIntParam3 = new System.Windows.Forms.Label();
            this.lblStringParam1 = new System.Windows.Forms.Label();
            this.lblStringParam2 = new System.Windows.Forms.Label();
            this.lblStringParam3 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblIntParam1
            // 
            this.lblIntParam1.AutoSize = true;
            this.lblIntParam1.Location = new System.Drawing.Point(30, 26);
            this.lblIntParam1.Name = "lblIntParam1";
            this.lblIntParam1.Size = new System.Drawing.Size(62, 13);
            this.lblIntParam1.TabIndex = 0;
            this.lblIntParam1.Text = "{intParam1}";
            // 
            // lblIntParam2
            // 
            this.lblIntParam2.AutoSize = true;
            this.lblIntParam2.Location = new System.Drawing.Point(30, 60);
            this.lblIntParam2.Name = "lblIntParam2";
            this.lblIntParam2.Size = new System.Drawing.Size(62, 13);
            this.lblIntParam2.TabIndex = 0;
            this.lblIntParam2.Text = "{intParam2}";
            // 
            // lblIntParam3
            // 
            this.lblIntParam3.AutoSize = true;
            this.lblIntParam3.Location = new System.Drawing.Point(30, 92);
            this.lblIntParam3.Name = "lblIntParam3";
            this.lblIntParam3.Size = new System.Drawing.Size(62, 13);
            this.lblIntParam3.TabIndex = 0;
            this.lblIntParam3.Text = "{intParam3}";
            // 
            // lblStringParam1
            // 
            this.lblStringParam1.AutoSize = true;
            this.lblStringParam1.Location = new System.Drawing.Point(119, 26);
            this.lblStringParam1.Name = "lblStringParam1";
            this.lblStringParam1.Size = new System.Drawing.Size(88, 13);
            this.lblStringParam1.TabIndex = 0;
            this.lblStringParam1.Text = "{lblStringParam1}";
            // 
            // lblStringParam2
            // 
            this.lblStringParam2.AutoSize = true;
            this.lblStringParam2.Location = new System.Drawing.Point(119, 60);
            this.lblStringParam2.Name = "lblStringParam2";
            this.lblStringParam2.Size = new System.Drawing.Size(88, 13);
            this.lblStringParam2.TabIndex = 0;
            this.lblStringParam2.Text = "{lblStringParam2}";
            // 
            // lblStringParam3
            // 
            this.lblStringParam3.AutoSize = true;
            this.lblStringParam3.Location = new System.Drawing.Point(119, 92);
            this.lblStringParam3.Name = "lblStringParam3";
            this.lblStringParam3.Size = new System.Drawing.Size(88, 13);
            this.lblStringParam3.TabIndex = 0;
            this.lblStringParam3.Text = "{lblStringParam3}";
            // 
            // IPCManagerUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblStringParam3);
            this.Controls.Add(this.lblIntParam3);
            this.Controls.Add(this.lblStringParam2);
            this.Controls.Add(this.lblIntParam2);
            this.Controls.Add(this.lblStringParam1);
            this.Controls.Add(this.lblIntParam1);
            this.Name = "IPCManagerUserControl";
            this.Size = new System.Drawing.Size(301, 174);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

        public event SecureDataOrganizerMessageReceivedHandler EventSecureDataOrganizerMessageReceived;
        public void OnSecureDataOrganizerMessageReceived(SecureDataOrganizerMessageEventArgs sdmmea)
        {
            // Raising an event with no subscribers would invoke a null delegate and throw, so an
            // unsubscribed control just drops the message.
            if (EventSecureDataOrganizerMessageReceived == null)
                return;
            EventSecureDataOrganizerMessageReceived(this, sdmmea);
        }
        #region NoDesignConstructors
        public			override string	Text
                    {
                            get { return base.Text; }
                            set { base.Text = value; }
                    }
		#endregion
        #region Inter-Process Communications
		// may be called from another process: 
        public static IntPtr SendSecureDataOrganizerMessage(IntPtr externalIPCManagerUserControlHwnd, SECURE_DATA_MANAGER_IPC_MESSAGES message, int intParam1, int intParam2, int intParam3, string stringParam1, string stringParam2, string stringParam3)
        {
            // The result is whatever the target window procedure puts in m.Result, which is 1 when
            // this control handles the message.
            return (NativeMethods.SendMessage(externalIPCManagerUserControlHwnd, (uint)WM_APP_SECURE_DATA_MANAGER, new IntPtr((int)message), IntPtr.Zero));
        }
		#endregion
        #region Constructors
        public IPCManagerUserControl()
		{
			InitializeComponent();
			// Runs after InitializeComponent so the fixed identifier replaces the designer's text.
			Text							= TEXT_IDENTIFIER;
        }

        #endregion
        #region Invisible admin methods
        /// <summary>
        /// Subscribers run synchronously inside this call, so a slow handler delays the answer to
        /// the sending side.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_APP_SECURE_DATA_MANAGER)
            {
                SECUREDATAMANAGERMESSAGE secureDataManagerMessage = new SECUREDATAMANAGERMESSAGE();
                // For example, wParam 2 becomes sdmim__ACTIVATE_APPLICATION_FROM_SECOND_INSTANCE;
                // a value outside 0 to 2 is still cast without error.
                secureDataManagerMessage.message = (SECURE_DATA_MANAGER_IPC_MESSAGES)m.WParam.ToInt32();
                handleNewSecureDataOrganizerMessage(secureDataManagerMessage);		// forward the message to the event handlers
                // A nonzero result marks the message as handled for the sender.
                m.Result = new IntPtr(1);													// acknowledge handling the message
            }
            else
                base.WndProc(ref m);														// pass this to the default window processing procedure
        }
        private void handleNewSecureDataOrganizerMessage(SECUREDATAMANAGERMESSAGE secureDataManagerMessage)	// wrap the message and forward it to the event handlers
        {
            SecureDataOrganizerMessageEventArgs 	sdmmea						= new SecureDataOrganizerMessageEventArgs(secureDataManagerMessage);
            OnSecureDataOrganizerMessageReceived(sdmmea);												// raise the event if anyone subscribed
        }
        #endregion
    }
}
