using System;
using System.Collections;
using System.Globalization;
using System.Windows.Forms;

namespace SecureDataOrganizerApp
{
	/// <summary>
	/// Sorts list view items by one column, as text or as dates, ascending or descending.
	/// </summary>
	class ListViewItemComparer : IComparer
	{
		public enum COMPARER_TYPES
		{
			ct__LEXIGRAPHIC_CASE_SENSITIVE,
			ct__DATETIME
		}

		private int m_sortColumn;
		private SortOrder m_order;
		private COMPARER_TYPES m_comparerType;

		public int SortColumn
		{
			get { return m_sortColumn; }
			set { m_sortColumn = value; }
		}

		public SortOrder Order
		{
			get { return m_order; }
			set { m_order = value; }
		}

		public COMPARER_TYPES ComparerType
		{
			get { return m_comparerType; }
			set { m_comparerType = value; }
		}

		public ListViewItemComparer ( )
		{
			SortColumn = 0;
			Order = SortOrder.Ascending;
			ComparerType = COMPARER_TYPES.ct__LEXIGRAPHIC_CASE_SENSITIVE;
		}	//end of ListViewItemComparer

		public int Compare ( object x, object y )
		{
			string textX = getColumnText ( (ListViewItem)x );
			string textY = getColumnText ( (ListViewItem)y );
			int result;
			if ( ComparerType == COMPARER_TYPES.ct__DATETIME )
			{
				result = parseDate ( textX ).CompareTo ( parseDate ( textY ) );
			}
			else
			{
				result = string.Compare ( textX, textY, false, CultureInfo.CurrentCulture );
			}
			return ( Order == SortOrder.Descending ) ? -result : result;
		}	//end of Compare

		/// <summary>
		/// In Tile view a column's text is kept in its subitem's Tag and the Text is empty.
		/// </summary>
		private string getColumnText ( ListViewItem listViewItem )
		{
			if ( SortColumn >= listViewItem.SubItems.Count )
			{
				return string.Empty;
			}
			ListViewItem.ListViewSubItem subItem = listViewItem.SubItems[SortColumn];
			if ( string.IsNullOrEmpty ( subItem.Text ) && ( subItem.Tag is string ) )
			{
				return (string)subItem.Tag;
			}
			return subItem.Text;
		}	//end of getColumnText

		private static DateTime parseDate ( string text )
		{
			DateTime date;
			return DateTime.TryParse ( text, out date ) ? date : DateTime.MinValue;
		}	//end of parseDate
	}	//end of class ListViewItemComparer
}	//end of namespace SecureDataOrganizerApp
