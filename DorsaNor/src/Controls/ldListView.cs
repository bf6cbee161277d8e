/*
 * List view helpers that read the selected indices, remove the selected items, and add rows built
 * from array lists, either one row per list or several rows cut from a flat list by a column
 * count.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DorsaNor.Controls
{
	public class ldListView : System.Windows.Forms.ListView
	{
		public System.Collections.ArrayList GetSelectedIndexes()
		{
			System.Collections.ArrayList Al = new System.Collections.ArrayList();
			System.Windows.Forms.ListView.SelectedIndexCollection SelIndexs = this.SelectedIndices;

			for( int i = 0; i < SelIndexs.Count; i++ )
			{
				Al.Add( SelIndexs[i] );
			}

			return Al;
		}

		public void RemoveSelected()
		{
			System.Windows.Forms.ListView.SelectedIndexCollection SelIndexs = this.SelectedIndices;

			int SelectedCount = SelIndexs.Count;

			// Removes from the last selected index back to the first, so earlier indices still
			// point at the right items.
			for( int i = SelectedCount; i > 0; i-- )
			{
				this.Items.RemoveAt( SelIndexs[i-1] );
			}
		}

		public void AddToListView( ref System.Collections.ArrayList pArrayList )
		{
			// The first entry becomes the item text and the rest become its subitems; an empty
			// list throws here.
			ListViewItem Lvi = new ListViewItem( pArrayList[0].ToString() );	//The name

			for( byte x = 1; x < pArrayList.Count; x++ )
			{
				Lvi.SubItems.Add( pArrayList[x].ToString() );
			}
				
			this.Items.AddRange( new ListViewItem[] { Lvi } );
		}

		public void AddToListView( ref System.Collections.ArrayList pArrayList, Color pColor )
		{
			ListViewItem Lvi = new ListViewItem( pArrayList[0].ToString() );	//The name

			for( byte x = 1; x < pArrayList.Count; x++ )
			{
				// The colour is applied to each added subitem, not to the item text.
				Lvi.SubItems.Add( pArrayList[x].ToString() ).ForeColor = pColor;
			}
				
			this.Items.AddRange( new ListViewItem[] { Lvi } );
		}

		//Used if data is contained in array and columns count is know
		public void Fill( ref System.Collections.ArrayList arrayList, int columns )
		{
			// With columns 3 and entries a,b,c,d,e, the rows a|b|c and d|e are appended after any
			// items already there, because j starts at the current count.
			int i = 1;
			
			int j = this.Items.Count;

			foreach( string s in arrayList )
			{
				if( i == 1 ) 
				{ 
					this.Items.Add( s ); 
				}
				else if( i <= columns )
				{ 
					this.Items[j].SubItems.Add( s ); 
				}
				
				i++;

				if( i > columns ) 
				{ 
					i = 1; 
					j++; 
				}
			}
		}

		public void Fill( ref System.Collections.ArrayList arrayList, int columns, Color pColor )
		{
			int i = 1;
			
			int j = this.Items.Count;

			foreach( string s in arrayList )
			{
				if( i == 1 ) 
				{ 
					// Only the row's first cell gets the colour.
					this.Items.Add( s ).ForeColor = pColor; 
				}
				else if( i <= columns )
				{ 
					this.Items[j].SubItems.Add( s ); 
				}
				
				i++;

				if( i > columns ) 
				{ 
					i = 1; 
					j++; 
				}
			}
		}

		public void Fill( string pStr, Color pColor )
		{
			this.Items.Add( pStr ).ForeColor = pColor;
		}
	}
}
