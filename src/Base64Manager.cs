using System;

namespace SecureDataOrganizerApp
{
    /// <summary>
    /// Only static members; the private constructor blocks instantiation.
    /// </summary>
    class Base64Manager
    {
        private Base64Manager()
        { }

        /// <summary>
        /// Encodes a set of bytes to base64.  It takes possibly a byte[] of 0 length.
        /// If given a null byte[], it will return null;
        /// </summary>
		public static string base64Encode(byte[] dataToEncodeToBase64)
		{
            if (null == dataToEncodeToBase64)
            {
                return null;
            }
            return Convert.ToBase64String(dataToEncodeToBase64, 0, dataToEncodeToBase64.Length);
		}
        /// <summary>
        /// Null in gives null out, matching base64Encode. Text that is not valid Base64 throws
        /// FormatException from Convert.FromBase64String.
        /// </summary>
        public static byte[] base64Decode(string base64EncodedDataToDecode)
        {
            if (null == base64EncodedDataToDecode)
            {
                return null;
            }
            return Convert.FromBase64String(base64EncodedDataToDecode);
        }

	}
}
