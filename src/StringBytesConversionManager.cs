using System.Text;

namespace SecureDataOrganizerApp
{
	/// <summary>
	/// Turns text into bytes and back. Master password hashes and keys are made from these bytes,
	/// so the encoding never changes: UTF-16, which keeps every string exactly.
	/// </summary>
	static class StringBytesConversionManager
	{
		public static byte[] convertStringToByteArray ( string text )
		{
			return Encoding.Unicode.GetBytes ( text );
		}	//end of convertStringToByteArray

		public static string convertByteArrayToString ( byte[] bytes )
		{
			return Encoding.Unicode.GetString ( bytes );
		}	//end of convertByteArrayToString
	}	//end of class StringBytesConversionManager
}	//end of namespace SecureDataOrganizerApp
