using System.Windows.Forms;

namespace DorsaNor.Controls
{
	public class ldDelListItems
	{
		public void DeleteSelectedItems( int KeyVal, ListBox LB )
		{
			// Any key other than Delete does nothing.
			if( KeyVal == (int) Keys.Delete )
			{
				// Runs from the end so removing an item does not shift the indexes still to be
				// checked.
				for (int i = LB.Items.Count-1; i >= 0; i--)
				{
					if( LB.GetSelected(i) )
					{
						LB.Items.RemoveAt(i);
					}
				}
			}
		}
	}
}
