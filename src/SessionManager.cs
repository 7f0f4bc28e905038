/*
 * Watches for the workstation being locked and, when it is, tells SavedPasswordManager to forget
 * the saved password. A hidden form created when the class is first used supplies the window
 * handle that is registered with the terminal services API, and its WndProc receives the session
 * change messages. RegisterForLockNotifications must succeed before any lock is noticed, and the
 * m_registered flag lets unregistering and the form's Dispose skip the API call when registration
 * never happened.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace SecureDataOrganizerApp
{
	// Handles capture of PC locking/unlocking
	static class SessionManager
	{
		#region Private methods

		#region Proprerties

		private static bool ReceivingLockNotifications
		{
			get { return m_registered; }
		}

		#endregion

		#endregion
		
		#region PInvoke signatures
		private const Int32 NotifyForThisSession  = 0;
		private const Int32 SessionChangeMessage  =  0x02B1;
		private const Int32 SessionLockParam      = 0x7;
		private static readonly IntPtr SessionLockParam_IntPtr = new IntPtr(SessionLockParam);


		[DllImport("wtsapi32.dll")]
		private static extern Boolean WTSRegisterSessionNotification(IntPtr hWnd, Int32 dwFlags);

		[DllImport("wtsapi32.dll")]
		private static extern Boolean WTSUnRegisterSessionNotification(IntPtr hWnd);
		#endregion

		#region Implementation

		class SessionManagementForm : Form
		{
			#region Protected methods

			protected override void WndProc(ref Message m)
			{
				if(m.Msg == SessionChangeMessage)
				{
					// WParam carries the kind of session event; only a lock triggers the reset,
					// and every message, handled or not, still reaches the base WndProc.
					if(m.WParam == SessionLockParam_IntPtr)
					{
						SavedPasswordManager.ForgetPassword(SavedPasswordManager.FORGET_PASSWORD_REASONS.fpr__TERMINAL_LOCKED);
					}
				}

				base.WndProc(ref m);
			}

			protected override void Dispose(Boolean disposing)
			{
				if(m_registered)
					UnregisterForLockNotifications();

				base.Dispose(disposing);
			}
			#endregion
		}

		private static Boolean m_registered = false;
		private static readonly SessionManagementForm m_sessionManagementForm = new SessionManagementForm();
		#endregion
		
		#region Public methods
		
		public static Boolean RegisterForLockNotifications()
		{
			// Session notifications need an NT platform at version 5.1 or later; on anything older
			// the registration call is skipped and false is returned.
			Boolean weCanProbablyReceiveThem = 
				Environment.OSVersion.Platform == PlatformID.Win32NT
				&&
				(
					Environment.OSVersion.Version.Major > 5
					||
					(
						Environment.OSVersion.Version.Major == 5
						&&
						Environment.OSVersion.Version.Minor >= 1
					)
				);

			if(weCanProbablyReceiveThem)
			{
				Boolean retVal = WTSRegisterSessionNotification(m_sessionManagementForm.Handle,NotifyForThisSession);
				m_registered = retVal;
				return retVal;
			}

			return false;
		}

		public static Boolean UnregisterForLockNotifications()
		{
			if(m_registered)
			{
				Boolean retVal = WTSUnRegisterSessionNotification(m_sessionManagementForm.Handle);
				
				m_registered = false;
				
				return retVal;
			}

			return false;
		}
		#endregion
	}
}
