/*
 * Owner-drawn list box that paints each item in bold, with one colour for selected items and
 * another for the rest. It deletes selected items on the Delete key. It selects or clears all
 * items from a worker thread that hands each SetSelected call to the control's thread. The
 * volatile selecting flag is raised before each worker starts and cleared when its loop ends, so
 * callers can poll IsSelecting.
 */
using System;
using System.Threading;
using System.Drawing;
using System.Windows.Forms;

namespace DorsaNor.Controls
{
	/// <summary>
	/// Customized ListBox
	/// </summary>
	public class ldListBox : System.Windows.Forms.ListBox
	{
		/// <summary>
		/// Recreated for every item drawn and disposed at the end of OnDrawItem; they hold nothing
		/// between calls.
		/// </summary>
		private System.Drawing.Bitmap goffScreenBmp;
		private System.Drawing.Graphics goffScreenDC;

		private Thread gselectAllThrd = null;
		private Thread gunSelectAllThrd = null;

		private Color gfontColor = Color.Black;
		private Color gselectColor = Color.Blue;

		private volatile bool gselecting = false;
		private bool gdeleting = false;

		/// <summary>
		/// Lets the selection threads hand SetSelected to the thread that owns the control.
		/// </summary>
		private delegate void SetSelectedHandler( int index, bool value );

		public ldListBox()
		{
			// Owner drawing is what makes the control call OnDrawItem for each item.
			this.DrawMode = DrawMode.OwnerDrawVariable;
		}

		public int GetCountAsInt
		{
			get{ return this.Items.Count; }
		}

		public string GetCountAsString
		{
			get{ return this.Items.Count.ToString(); }
		}

		public Color setFontColor
		{
			set{ gfontColor = value; }
		}

		public Color setSelectColor
		{
			set{ gselectColor = value; }
		}

		public bool IsSelecting
		{
			get{return gselecting;}
		}

		public bool IsDeleting
		{
			get{return gdeleting;}
		}

		/// <summary>
		/// Every element must be a string or the foreach cast throws; BeginUpdate and EndUpdate
		/// hold back repainting until all items are in.
		/// </summary>
		public void Fill( System.Collections.ArrayList Al )
		{
			this.BeginUpdate();
				foreach( String Str in Al )
				{
					this.Items.Add( Str );
				}
			this.EndUpdate();
		}

		public System.Collections.ArrayList DeleteSelectedItem()
		{
			System.Collections.ArrayList AL = new System.Collections.ArrayList();
			
			gdeleting = true;
			// Nothing is removed when nothing is selected. Always returns an empty list.
			if( this.SelectedIndex != -1 )
			{
				this.Items.RemoveAt( this.SelectedIndex );
			}
			gdeleting = false;

			return AL;
		}

		public void AddIfUnique(  String AddStr )
		{
			if( this.FindStringExact( AddStr ) == -1 )
			{
				this.Items.Add( AddStr );
			}
		}

		public void DeleteSelectedItems()
		{
			for (int i = this.Items.Count-1; i >= 0; i--)
			{
				if( this.GetSelected(i) )
				{
					this.Items.RemoveAt(i);
				}
			}
		}

		protected override void OnKeyDown( System.Windows.Forms.KeyEventArgs e  )
		{
			if( e.KeyCode == System.Windows.Forms.Keys.Delete )
			{
				e.Handled = true;

				if( this.SelectedIndex != -1 )
				{
					this.DeleteSelectedItems();
				}
			}
		}

		protected override void OnDrawItem( System.Windows.Forms.DrawItemEventArgs e )
		{
			// The bitmap spans the whole control, the item is drawn at its own bounds inside it,
			// and the bitmap is then copied to the screen at the origin.
			goffScreenBmp= new Bitmap( Width, Height );
			goffScreenDC = Graphics.FromImage( goffScreenBmp );

			// Items[e.Index] throws when the index is out of range, such as -1 drawn for an empty
			// list; the catch swallows it and an empty bitmap is copied.
			try
			{
                // A selected item is drawn in the select colour whatever other state flags it has.
                if( ( e.State & DrawItemState.Selected ) == DrawItemState.Selected )
                {
                    goffScreenDC.DrawString( this.Items[e.Index].ToString(), new Font("Tahoma",8f,FontStyle.Bold), new SolidBrush( gselectColor ), e.Bounds );
                }
                else
                {
                    goffScreenDC.DrawString( this.Items[e.Index].ToString(), new Font("Tahoma",8f,FontStyle.Bold), new SolidBrush( gfontColor ), e.Bounds );
                }
			}
            catch( ArgumentOutOfRangeException )    //Supress exception
            {
            }
            //Copy the rendering over to the real screen
			e.Graphics.DrawImage( goffScreenBmp, 0, 0 );	

            //Release resources.
			goffScreenBmp.Dispose();
			goffScreenDC.Dispose();
		}

		/// <summary>
		/// Runs the selection on a new thread that hands each SetSelected to the control's thread.
		/// </summary>
		public void SelectAllItems()
		{
			gselecting = true;
			gselectAllThrd = new Thread( new ThreadStart( this.SelectAllItemsThrd ) );
			gselectAllThrd.Start();
		}

		public void SelectAllItemsThrd()
		{
			gselecting = true;

			// The count is read once, so items added while the loop runs are not selected.
			int TotalItems = this.GetCountAsInt;

			for( int i = 0; i < TotalItems; i++ )
			{
				// Invoke blocks this thread until the control's thread has run SetSelected for the
				// item.
				this.Invoke( new SetSelectedHandler( this.SetSelected ), new object[]{ i, true } );
			}

			gselecting = false;
		}

		public void UnSelectAllItems()
		{
			gselecting = true;
			gunSelectAllThrd = new Thread( new ThreadStart( this.UnSelectAllItemsThrd ) );
			gunSelectAllThrd.Start();
		}

		public void UnSelectAllItemsThrd()
		{
			gselecting = true;

			int TotalItems = this.GetCountAsInt;

			for( int i = 0; i < TotalItems; i++ )
			{
				this.Invoke( new SetSelectedHandler( this.SetSelected ), new object[]{ i, false } );
			}

			gselecting = false;
		}

		public int GetLastSelectedIndex()
		{
			int index = -1;

			// Scans from the end, so the first selected item found has the highest index; -1 means
			// none is selected.
			for (int i = this.Items.Count-1; i >= 0; i--)
			{
				if( this.GetSelected(i) )
				{
					index = i;
					break;
				}
			}

			return index;
		}
	}
}
