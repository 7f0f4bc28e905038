namespace SecureDataOrganizerApp
{
	/// <summary>
	/// Win32 constants the program names.
	/// </summary>
	static class NativeConstants
	{
		public enum CS
		{
			DROPSHADOW	= 0x00020000
		}

		public enum WM
		{
			SETTEXT			= 0x000C,
			GETTEXT			= 0x000D,
			GETTEXTLENGTH	= 0x000E,
			ENTERSIZEMOVE	= 0x0231,
			EXITSIZEMOVE	= 0x0232
		}

		public enum BM
		{
			CLICK	= 0x00F5
		}

		public enum LVM
		{
			SETSELECTEDCOLUMN	= 0x108C
		}

		/// <summary>
		/// DrawAnimatedRects: a window caption moving between two rectangles.
		/// </summary>
		public const int IDANI_CAPTION	= 3;
	}	//end of class NativeConstants
}	//end of namespace SecureDataOrganizerApp
