using System.Drawing;
using System.Windows.Forms;

namespace SecureDataOrganizerApp
{
	/// <summary>
	/// The record-type icons of the record lists, small and large, in the order of
	/// SecureDataRecordTypeManager.RECORD_TYPES. Each icon is a blank placeholder.
	/// </summary>
	static class ImageListManager
	{
		private static readonly ImageList m_smallImageList = buildImageList ( 16 );
		private static readonly ImageList m_largeImageList = buildImageList ( 32 );

		public static ImageList SmallImageList
		{
			get { return m_smallImageList; }
		}

		public static ImageList LargeImageList
		{
			get { return m_largeImageList; }
		}

		public static int GetImageIndexByType ( SecureDataRecordTypeManager.RECORD_TYPES recordType )
		{
			return (int)recordType;
		}	//end of GetImageIndexByType

		private static ImageList buildImageList ( int size )
		{
			ImageList imageList = new ImageList ( );
			imageList.ColorDepth = ColorDepth.Depth32Bit;
			imageList.ImageSize = new Size ( size, size );
			foreach ( SecureDataRecordTypeManager.RECORD_TYPES recordType in System.Enum.GetValues ( typeof ( SecureDataRecordTypeManager.RECORD_TYPES ) ) )
			{
				imageList.Images.Add ( recordType.ToString ( ), new Bitmap ( size, size ) );
			}
			return imageList;
		}	//end of buildImageList
	}	//end of class ImageListManager
}	//end of namespace SecureDataOrganizerApp
