using System;
using System.Runtime.InteropServices;
using System.Text;

namespace SecureDataOrganizerApp
{
	/// <summary>
	/// The user32 functions the program calls. On Windows they are user32.dll itself; under Mono
	/// on Linux the exe's App.config maps user32.dll to libuser32.so, the stand-in built from
	/// stubs/user32.
	/// </summary>
	static class NativeMethods
	{
		[StructLayout ( LayoutKind.Sequential )]
		public struct RECT
		{
			public int Left;
			public int Top;
			public int Right;
			public int Bottom;
		}

		public delegate bool EnumWindowsProc ( IntPtr hWnd, IntPtr lParam );

		[DllImport ( "user32.dll" )]
		public static extern bool GetWindowRect ( IntPtr hWnd, out RECT lpRect );

		[DllImport ( "user32.dll" )]
		public static extern int GetWindowThreadProcessId ( IntPtr hWnd, out int lpdwProcessId );

		[DllImport ( "user32.dll" )]
		public static extern bool SetForegroundWindow ( IntPtr hWnd );

		[DllImport ( "user32.dll" )]
		public static extern IntPtr SetActiveWindow ( IntPtr hWnd );

		[DllImport ( "user32.dll" )]
		public static extern bool IsWindow ( IntPtr hWnd );

		[DllImport ( "user32.dll" )]
		public static extern IntPtr SendMessage ( IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam );

		[DllImport ( "user32.dll" )]
		public static extern IntPtr SendMessage ( IntPtr hWnd, uint Msg, IntPtr wParam, StringBuilder lParam );

		[DllImport ( "user32.dll" )]
		public static extern IntPtr SendMessage ( IntPtr hWnd, uint Msg, IntPtr wParam, string lParam );

		[DllImport ( "user32.dll" )]
		public static extern bool LockWindowUpdate ( IntPtr hWndLock );

		[DllImport ( "user32.dll" )]
		public static extern IntPtr FindWindowEx ( IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, string lpszWindow );

		[DllImport ( "user32.dll" )]
		public static extern bool EnumChildWindows ( IntPtr hWndParent, EnumWindowsProc lpEnumFunc, IntPtr lParam );

		[DllImport ( "user32.dll" )]
		public static extern int GetWindowTextLength ( IntPtr hWnd );

		[DllImport ( "user32.dll" )]
		public static extern int GetWindowText ( IntPtr hWnd, StringBuilder lpString, int nMaxCount );

		[DllImport ( "user32.dll" )]
		public static extern int GetClassName ( IntPtr hWnd, StringBuilder lpClassName, int nMaxCount );

		[DllImport ( "user32.dll" )]
		public static extern bool DrawAnimatedRects ( IntPtr hwnd, int idAni, ref RECT lprcFrom, ref RECT lprcTo );
	}	//end of class NativeMethods
}	//end of namespace SecureDataOrganizerApp
