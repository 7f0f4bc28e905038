using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;

namespace SecureDataOrganizerApp
{
	/// <summary>
	/// Finding and reading the windows of other programs: browsers, their password dialogs and a
	/// running copy of this program.
	/// </summary>
	static partial class GeneralUtilities
	{
		/// <summary>
		/// The windows under parent (IntPtr.Zero: the top-level windows) of the given class. A null
		/// caption matches any caption; "" matches an empty one.
		/// </summary>
		public static List<IntPtr> findWindowHwndByClassAndCaption ( IntPtr parentHandle, string className, string caption )
		{
			List<IntPtr> hwnds = new List<IntPtr> ( );
			IntPtr hwnd = NativeMethods.FindWindowEx ( parentHandle, IntPtr.Zero, className, caption );
			while ( hwnd != IntPtr.Zero )
			{
				hwnds.Add ( hwnd );
				hwnd = NativeMethods.FindWindowEx ( parentHandle, hwnd, className, caption );
			}
			return hwnds;
		}	//end of findWindowHwndByClassAndCaption

		/// <summary>
		/// Every descendant of parent with the given class, in enumeration order.
		/// </summary>
		public static List<IntPtr> findWindowHwndByClassRecursiveAllChildWindows ( IntPtr parentHandle, string className )
		{
			ChildWindowSearch search = new ChildWindowSearch ( className );
			NativeMethods.EnumChildWindows ( parentHandle, new NativeMethods.EnumWindowsProc ( search.addWindowOfClass ), IntPtr.Zero );
			return search.Hwnds;
		}	//end of findWindowHwndByClassRecursiveAllChildWindows

		public static string getWindowText ( IntPtr hwnd )
		{
			StringBuilder text = new StringBuilder ( NativeMethods.GetWindowTextLength ( hwnd ) + 1 );
			NativeMethods.GetWindowText ( hwnd, text, text.Capacity );
			return text.ToString ( );
		}	//end of getWindowText

		/// <summary>
		/// The text of a control, which may belong to another process.
		/// </summary>
		public static string getWindowTextChildWindowViaSendMessage ( IntPtr hwnd )
		{
			int length = NativeMethods.SendMessage ( hwnd, (uint)NativeConstants.WM.GETTEXTLENGTH, IntPtr.Zero, IntPtr.Zero ).ToInt32 ( );
			StringBuilder text = new StringBuilder ( length + 1 );
			NativeMethods.SendMessage ( hwnd, (uint)NativeConstants.WM.GETTEXT, new IntPtr ( text.Capacity ), text );
			return text.ToString ( );
		}	//end of getWindowTextChildWindowViaSendMessage

		/// <summary>
		/// Sets the text of a control, which may belong to another process; true on success.
		/// </summary>
		public static bool setWindowTextViaSendMessage ( IntPtr hwnd, string text )
		{
			return NativeMethods.SendMessage ( hwnd, (uint)NativeConstants.WM.SETTEXT, IntPtr.Zero, text ) != IntPtr.Zero;
		}	//end of setWindowTextViaSendMessage

		/// <summary>
		/// Clicks a button of the given window.
		/// </summary>
		public static void clickButton ( IntPtr buttonHandle, IntPtr windowHandle )
		{
			NativeMethods.SetForegroundWindow ( windowHandle );
			NativeMethods.SendMessage ( buttonHandle, (uint)NativeConstants.BM.CLICK, IntPtr.Zero, IntPtr.Zero );
		}	//end of clickButton

		/// <summary>
		/// The message window of another running copy of this program, or IntPtr.Zero.
		/// </summary>
		public static IntPtr getPreviousInstanceIPCUserControlHandle ( )
		{
			int thisProcessId = Process.GetCurrentProcess ( ).Id;
			foreach ( IntPtr topLevelHandle in findWindowHwndByClassAndCaption ( IntPtr.Zero, null, null ) )
			{
				int processId;
				NativeMethods.GetWindowThreadProcessId ( topLevelHandle, out processId );
				if ( processId == thisProcessId )
				{
					continue;
				}
				ChildWindowSearch search = new ChildWindowSearch ( IPCManagerUserControl.TEXT_IDENTIFIER );
				NativeMethods.EnumChildWindows ( topLevelHandle, new NativeMethods.EnumWindowsProc ( search.addFirstWindowWithText ), IntPtr.Zero );
				if ( search.Hwnds.Count > 0 )
				{
					return search.Hwnds[0];
				}
			}
			return IntPtr.Zero;
		}	//end of getPreviousInstanceIPCUserControlHandle

		private static string getClassName ( IntPtr hwnd )
		{
			StringBuilder className = new StringBuilder ( 256 );
			NativeMethods.GetClassName ( hwnd, className, className.Capacity );
			return className.ToString ( );
		}	//end of getClassName

		/// <summary>
		/// One walk of EnumChildWindows: the class name or window text sought, and the windows
		/// found.
		/// </summary>
		private class ChildWindowSearch
		{
			private readonly string m_soughtText;
			private readonly List<IntPtr> m_hwnds = new List<IntPtr> ( );

			public ChildWindowSearch ( string soughtText )
			{
				m_soughtText = soughtText;
			}	//end of ChildWindowSearch

			public List<IntPtr> Hwnds
			{
				get { return m_hwnds; }
			}

			/// <summary>
			/// Keeps every window of the sought class.
			/// </summary>
			public bool addWindowOfClass ( IntPtr hwnd, IntPtr lParam )
			{
				if ( m_soughtText.Equals ( getClassName ( hwnd ) ) )
				{
					m_hwnds.Add ( hwnd );
				}
				return true;
			}	//end of addWindowOfClass

			/// <summary>
			/// Keeps the first window with the sought text and ends the walk there.
			/// </summary>
			public bool addFirstWindowWithText ( IntPtr hwnd, IntPtr lParam )
			{
				if ( m_soughtText.Equals ( getWindowText ( hwnd ) ) )
				{
					m_hwnds.Add ( hwnd );
					return false;
				}
				return true;
			}	//end of addFirstWindowWithText
		}	//end of class ChildWindowSearch
	}	//end of class GeneralUtilities
}	//end of namespace SecureDataOrganizerApp
