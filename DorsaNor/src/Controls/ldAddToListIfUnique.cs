using System;
using System.Windows.Forms;

namespace DorsaNor.Controls
{
	/// <summary>
	/// Adds a string to a ListBox only if it is not already there.
	/// </summary>
	public class ldAddToListIfUnique
	{
		public void AddIfUnique(  ref ListBox LB, String AddStr )
		{
			// Matches ignoring case, so items differing only in case count as duplicates.
			if( LB.FindStringExact( AddStr ) == -1 )
			{
				LB.Items.Add( AddStr );
			}
		}
	}
}
