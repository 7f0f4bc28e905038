using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Web;
using System.Windows.Forms;

namespace SecureDataOrganizerApp
{
	/// <summary>
	/// Helpers shared by the whole program: data column types, resources, files, the main window,
	/// list views, the master password dialog, restart flags and the windows of other programs.
	/// </summary>
	static partial class GeneralUtilities
	{
		#region Data column types
		// DataColumn.DataType is compared with these.
		public static readonly Type STRING_TYPE		= typeof ( string );
		public static readonly Type DATETIME_TYPE	= typeof ( DateTime );
		public static readonly Type INT32_TYPE		= typeof ( int );
		public static readonly Type BOOLEAN_TYPE	= typeof ( bool );
		public static readonly Type BYTEARRAY_TYPE	= typeof ( byte[] );
		#endregion

		/// <summary>
		/// Identifies this product in the data files it writes.
		/// </summary>
		private const string PRODUCT_CODE	= "{6D1C4F2A-3B8E-4E59-9A57-2F0C8D7B4E13}";

		private static bool m_isMainFormWindowLocked = false;
		private static frmMain m_mainForm = null;
		private static bool m_productWasRegistered = false;
		private static bool m_restartFlag = false;

		#region Properties
		public static frmMain MainForm
		{
			get { return m_mainForm; }
			set { m_mainForm = value; }
		}

		/// <summary>
		/// Set once the start-up registration check has passed.
		/// </summary>
		public static bool ProductWasRegistered
		{
			get { return m_productWasRegistered; }
			set { m_productWasRegistered = value; }
		}

		/// <summary>
		/// Set by the error screen when the user asks for a restart; Program relaunches the exe
		/// after the message loop ends.
		/// </summary>
		public static bool RestartFlag
		{
			get { return m_restartFlag; }
			set { m_restartFlag = value; }
		}
		#endregion

		/// <summary>
		/// Touching the class runs its static initialisation.
		/// </summary>
		public static void STATIC_INITIALIZER ( )
		{
		}	//end of STATIC_INITIALIZER

		#region Resources, files and identifiers
		/// <summary>
		/// Returns the embedded resource by its full manifest name, or null when there is none.
		/// </summary>
		public static Stream getResourceAsStream ( string manifestResourceName )
		{
			return Assembly.GetExecutingAssembly ( ).GetManifestResourceStream ( manifestResourceName );
		}	//end of getResourceAsStream

		public static Guid generateRandomGuid ( )
		{
			return Guid.NewGuid ( );
		}	//end of generateRandomGuid

		/// <summary>
		/// Copies a file, replacing the destination when it exists.
		/// </summary>
		public static void CopyFile ( string sourceFileName, string destinationFileName )
		{
			File.Copy ( sourceFileName, destinationFileName, true );
		}	//end of CopyFile

		public static string GetProductCode ( )
		{
			return PRODUCT_CODE;
		}	//end of GetProductCode

		/// <summary>
		/// The program's version, the assembly version in digits and dots.
		/// </summary>
		public static string GetSecureDataOrganizerVersionString ( )
		{
			return Assembly.GetExecutingAssembly ( ).GetName ( ).Version.ToString ( );
		}	//end of GetSecureDataOrganizerVersionString

		public static string getCLRVersionString ( )
		{
			return Environment.Version.ToString ( );
		}	//end of getCLRVersionString

		public static string getOSVersionString ( )
		{
			return Environment.OSVersion.VersionString;
		}	//end of getOSVersionString

		/// <summary>
		/// Names the program, operating system and runtime that wrote a record. The text goes
		/// into XML unescaped, so it holds no markup characters.
		/// </summary>
		public static string getPlatformInfoString ( )
		{
			return "Secure Data Organizer " + GetSecureDataOrganizerVersionString ( ) + "; " + getOSVersionString ( ) + "; CLR " + getCLRVersionString ( );
		}	//end of getPlatformInfoString

		/// <summary>
		/// Encodes a value for a form post; the result is plain ASCII.
		/// </summary>
		public static string EncodeParameterString ( string parameter )
		{
			return HttpUtility.UrlEncode ( parameter );
		}	//end of EncodeParameterString

		/// <summary>
		/// The host part of an address, with or without a scheme, path or port.
		/// </summary>
		public static string RipDomainFromURL ( string url )
		{
			string domain = url.Trim ( );
			int schemeEnd = domain.IndexOf ( "://" );
			if ( schemeEnd >= 0 )
			{
				domain = domain.Substring ( schemeEnd + 3 );
			}
			int domainEnd = domain.IndexOfAny ( new char[] { '/', '?', '#', ':' } );
			if ( domainEnd >= 0 )
			{
				domain = domain.Substring ( 0, domainEnd );
			}
			return domain;
		}	//end of RipDomainFromURL
		#endregion

		#region Main window
		public static void SetMainFormMasterPasswordIsRememberedStatusLabelVisibility ( bool isVisible )
		{
			// Also called from the password expiration thread, so the change is posted to the
			// window's own thread.
			frmMain mainForm = MainForm;
			if ( ( mainForm != null ) && mainForm.IsHandleCreated && !mainForm.IsDisposed && !mainForm.Disposing )
			{
				mainForm.BeginInvoke ( mainForm.m_delegateHandleUpdatePasswordIsRememberedStatusLabelVisibility, new object[] { isVisible } );
			}
		}	//end of SetMainFormMasterPasswordIsRememberedStatusLabelVisibility

		/// <summary>
		/// Stops the main window from painting until DoUnlockMainFormWindow.
		/// </summary>
		public static void DoLockMainFormWindow ( )
		{
			if ( ( MainForm != null ) && !m_isMainFormWindowLocked )
			{
				m_isMainFormWindowLocked = NativeMethods.LockWindowUpdate ( MainForm.Handle );
			}
		}	//end of DoLockMainFormWindow

		public static void DoUnlockMainFormWindow ( )
		{
			if ( m_isMainFormWindowLocked )
			{
				NativeMethods.LockWindowUpdate ( IntPtr.Zero );
				m_isMainFormWindowLocked = false;
			}
		}	//end of DoUnlockMainFormWindow

		public static bool IsMainFormWindowLockedViaLockWindowUpdate ( )
		{
			return m_isMainFormWindowLocked;
		}	//end of IsMainFormWindowLockedViaLockWindowUpdate

		/// <summary>
		/// Locks painting of the given window; IntPtr.Zero releases the lock.
		/// </summary>
		public static void DoLockWindowUpdateManual ( IntPtr windowHandle )
		{
			NativeMethods.LockWindowUpdate ( windowHandle );
		}	//end of DoLockWindowUpdateManual

		public static void AnimateMainFormMinimizeToSystemTray ( )
		{
			NativeMethods.RECT from = rectFromRectangle ( MainForm.Bounds );
			NativeMethods.RECT to = getSystemTrayRect ( Point.Empty );
			NativeMethods.DrawAnimatedRects ( MainForm.Handle, NativeConstants.IDANI_CAPTION, ref from, ref to );
		}	//end of AnimateMainFormMinimizeToSystemTray

		/// <summary>
		/// Animates from the tray, or from the given point when it is not empty, to the window.
		/// </summary>
		public static void AnimateMainFormRestoreFromSystemTray ( Point startPoint )
		{
			NativeMethods.RECT from = getSystemTrayRect ( startPoint );
			NativeMethods.RECT to = rectFromRectangle ( MainForm.Bounds );
			NativeMethods.DrawAnimatedRects ( MainForm.Handle, NativeConstants.IDANI_CAPTION, ref from, ref to );
		}	//end of AnimateMainFormRestoreFromSystemTray

		private static NativeMethods.RECT getSystemTrayRect ( Point startPoint )
		{
			// The tray sits at the bottom right of the primary screen.
			Rectangle screen = Screen.PrimaryScreen.Bounds;
			if ( startPoint.IsEmpty )
			{
				startPoint = new Point ( screen.Right - 16, screen.Bottom - 16 );
			}
			return rectFromRectangle ( new Rectangle ( startPoint.X - 8, startPoint.Y - 8, 16, 16 ) );
		}	//end of getSystemTrayRect

		private static NativeMethods.RECT rectFromRectangle ( Rectangle rectangle )
		{
			NativeMethods.RECT rect;
			rect.Left = rectangle.Left;
			rect.Top = rectangle.Top;
			rect.Right = rectangle.Right;
			rect.Bottom = rectangle.Bottom;
			return rect;
		}	//end of rectFromRectangle
		#endregion

		#region Controls and list views
		public static void SetDoubleBuffer ( Control control )
		{
			// DoubleBuffered is protected, so it is set through reflection.
			typeof ( Control ).GetProperty ( "DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic )
				.SetValue ( control, true, null );
		}	//end of SetDoubleBuffer

		/// <summary>
		/// The focused control among the given controls and their children, or null.
		/// </summary>
		public static Control getFocusedControl ( Control.ControlCollection controls )
		{
			foreach ( Control control in controls )
			{
				if ( control.Focused )
				{
					return control;
				}
				if ( control.ContainsFocus )
				{
					return getFocusedControl ( control.Controls );
				}
			}
			return null;
		}	//end of getFocusedControl

		/// <summary>
		/// Drops each item's reference to the object it shows.
		/// </summary>
		public static void clearAllListViewItemTags ( ListView listView )
		{
			foreach ( ListViewItem listViewItem in listView.Items )
			{
				listViewItem.Tag = null;
			}
		}	//end of clearAllListViewItemTags

		private const string SORT_ICON_ASCENDING	= " \u25B2";
		private const string SORT_ICON_DESCENDING	= " \u25BC";

		public static void ClearAllListViewHeaderIcons ( ListView listView )
		{
			foreach ( ColumnHeader columnHeader in listView.Columns )
			{
				string text = columnHeader.Text;
				if ( text.EndsWith ( SORT_ICON_ASCENDING ) || text.EndsWith ( SORT_ICON_DESCENDING ) )
				{
					columnHeader.Text = text.Substring ( 0, text.Length - SORT_ICON_ASCENDING.Length );
				}
			}
		}	//end of ClearAllListViewHeaderIcons

		/// <summary>
		/// Marks the sorted column's header with an arrow pointing up or down.
		/// </summary>
		public static void SetListViewHeaderSortIcon ( ListView listView, int columnIndex, bool isAscending )
		{
			ClearAllListViewHeaderIcons ( listView );
			if ( ( columnIndex >= 0 ) && ( columnIndex < listView.Columns.Count ) )
			{
				listView.Columns[columnIndex].Text += ( isAscending ? SORT_ICON_ASCENDING : SORT_ICON_DESCENDING );
			}
		}	//end of SetListViewHeaderSortIcon

		public static void SetListviewSelectedColumn ( IntPtr listViewHandle, int columnIndex )
		{
			NativeMethods.SendMessage ( listViewHandle, (uint)NativeConstants.LVM.SETSELECTEDCOLUMN, new IntPtr ( columnIndex ), IntPtr.Zero );
		}	//end of SetListviewSelectedColumn
		#endregion

		#region Master password requests
		/// <summary>
		/// Asks for the active user's master password; returns its bytes, or null when cancelled.
		/// </summary>
		public static byte[] ShowSynchronousMasterPasswordRequestForRetrieveMasterPassword ( Form ownerForm, string reason, bool doMuteOpenSound )
		{
			using ( frmEnhancedMasterPasswordRequest masterPasswordRequest = new frmEnhancedMasterPasswordRequest ( ) )
			{
				return masterPasswordRequest.ShowDialogForRetrieveMasterPassword ( ownerForm, reason, doMuteOpenSound );
			}
		}	//end of ShowSynchronousMasterPasswordRequestForRetrieveMasterPassword

		/// <summary>
		/// Asks for the master password of another data set, checked against its hash and salt.
		/// </summary>
		public static byte[] ShowSynchronousMasterPasswordRequestForRetrieveExternalMasterPassword ( Form ownerForm, string reason, bool doMuteOpenSound, byte[] externalMasterPasswordHashBytes, byte[] externalMasterPasswordSaltBytes )
		{
			using ( frmEnhancedMasterPasswordRequest masterPasswordRequest = new frmEnhancedMasterPasswordRequest ( ) )
			{
				return masterPasswordRequest.ShowDialogForRetrieveExternalMasterPassword ( ownerForm, reason, doMuteOpenSound, externalMasterPasswordHashBytes, externalMasterPasswordSaltBytes );
			}
		}	//end of ShowSynchronousMasterPasswordRequestForRetrieveExternalMasterPassword

		/// <summary>
		/// True when the active user's master password was entered.
		/// </summary>
		public static bool ShowSynchronousMasterPasswordRequestForConfirmMasterPassword ( Form ownerForm, string reason, bool doMuteOpenSound )
		{
			using ( frmEnhancedMasterPasswordRequest masterPasswordRequest = new frmEnhancedMasterPasswordRequest ( ) )
			{
				return masterPasswordRequest.ShowDialogForConfirmMasterPassword ( ownerForm, reason, doMuteOpenSound );
			}
		}	//end of ShowSynchronousMasterPasswordRequestForConfirmMasterPassword
		#endregion

		#region Registration and restart
		/// <summary>
		/// True only when a registration is stored and the client interface confirms it.
		/// </summary>
		public static bool IsProductRegistered ( )
		{
			string registrationCode = RegistryManager.readRegistryKeyString ( RegistryManager.KEY__REGISTRATIONCODE, RegistryManager.DEFAULT__REGISTRATIONCODE );
			if ( registrationCode.Length == 0 )
			{
				return false;
			}
			string details;
			return UpdateManager.DoPostAction ( "action=checkregistration"
				+ "&name=" + EncodeParameterString ( RegistryManager.readRegistryKeyString ( RegistryManager.KEY__LICENSEDTOUSER, RegistryManager.DEFAULT__LICENSEDTOUSER ) )
				+ "&company=" + EncodeParameterString ( RegistryManager.readRegistryKeyString ( RegistryManager.KEY__LICENSEDTOCOMPANY, RegistryManager.DEFAULT__LICENSEDTOCOMPANY ) )
				+ "&registrationcode=" + EncodeParameterString ( registrationCode ), out details );
		}	//end of IsProductRegistered

		/// <summary>
		/// Posts a registration; only one the client interface confirms is stored, with the code it
		/// answered. Details hold the server's answer or the reason of the failure.
		/// </summary>
		public static bool RegisterProduct ( string name, string company, string email, out string details )
		{
			bool isConfirmed = UpdateManager.DoPostAction ( "action=register&name=" + EncodeParameterString ( name )
				+ "&company=" + EncodeParameterString ( company ) + "&email=" + EncodeParameterString ( email )
				+ "&sdoversion=" + EncodeParameterString ( GetSecureDataOrganizerVersionString ( ) ), out details );
			if ( isConfirmed )
			{
				RegistryManager.writeRegistryKeyString ( RegistryManager.KEY__LICENSEDTOUSER, name );
				RegistryManager.writeRegistryKeyString ( RegistryManager.KEY__LICENSEDTOCOMPANY, company );
				RegistryManager.writeRegistryKeyString ( RegistryManager.KEY__REGISTRATIONCODE, details );
				RegistryManager.writeRegistryKeyString ( RegistryManager.KEY__REGISTRATIONDATE, DateTime.Now.ToString ( "yyyy-MM-dd" ) );
			}
			return isConfirmed;
		}	//end of RegisterProduct

		/// <summary>
		/// Posts feedback with the program and platform versions; details hold the server's answer.
		/// </summary>
		public static bool SendFeedback ( string message, string email, out string details )
		{
			return UpdateManager.DoPostAction ( "action=submitfeedback&message=" + EncodeParameterString ( message )
				+ "&email=" + EncodeParameterString ( email )
				+ "&sdoversion=" + EncodeParameterString ( GetSecureDataOrganizerVersionString ( ) )
				+ "&osversion=" + EncodeParameterString ( getOSVersionString ( ) )
				+ "&netframeworkversion=" + EncodeParameterString ( getCLRVersionString ( ) ), out details );
		}	//end of SendFeedback

		public static void SetWasRestartedAfterErrorFlag ( )
		{
			RegistryManager.writeRegistryKeyBool ( RegistryManager.KEY__WAS_RESTARTED_AFTER_ERROR, true );
		}	//end of SetWasRestartedAfterErrorFlag

		public static void ClearWasRestartedAfterErrorFlag ( )
		{
			RegistryManager.writeRegistryKeyBool ( RegistryManager.KEY__WAS_RESTARTED_AFTER_ERROR, false );
		}	//end of ClearWasRestartedAfterErrorFlag

		/// <summary>
		/// True once after a restart that followed an error.
		/// </summary>
		public static bool TestAndClearWasRestartedRegistryFlag ( )
		{
			bool wasRestarted = RegistryManager.readRegistryKeyBool ( RegistryManager.KEY__WAS_RESTARTED_AFTER_ERROR, RegistryManager.DEFAULT__WAS_RESTARTED_AFTER_ERROR );
			if ( wasRestarted )
			{
				ClearWasRestartedAfterErrorFlag ( );
			}
			return wasRestarted;
		}	//end of TestAndClearWasRestartedRegistryFlag
		#endregion
	}	//end of class GeneralUtilities
}	//end of namespace SecureDataOrganizerApp
