using System.Windows.Forms;

namespace DorsaNor.Controls
{
	public class ldDelListItems
	{
		public void DeleteSelectedItems( int KeyVal, ListBox LB )
		{
			// 46 is the Delete key code; any other key does nothing.
			if( KeyVal == 46 )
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
