/*
 * Tests the uniqueness helpers, deletion of selected items, the directory tree with its
 * one-level-at-a-time loading, ldListBox filling, counting, deleting, owner-drawn colours and
 * select-all on another thread, and ldListView row filling and removal. HasColour scans a bitmap
 * for an exact colour, Waited polls a condition while pumping messages, and ldDrawProbe lets a
 * test draw an item in any state it chooses.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DorsaNor.Arrays;
using DorsaNor.Controls;
using Xunit;

namespace DorsaNor.Tests
{
	/// <summary>
	/// The list helpers and list controls.
	/// </summary>
	public class ldListTests
	{
		[Fact]
		public void ldAddToArrayIfUniqueAddsAStringOnce()
		{
			ArrayList Al = new ArrayList();
			ldAddToArrayIfUnique Adder = new ldAddToArrayIfUnique();
			Adder.AddIfUnique( ref Al, "a" );
			Adder.AddIfUnique( ref Al, "a" );
			// The array helper compares case-sensitively, so "A" is kept beside "a".
			Adder.AddIfUnique( ref Al, "A" );

			Assert.Equal( new object[]{ "a", "A" }, Al.ToArray() );
		}

		[Fact]
		public void ldAddToListIfUniqueAddsAStringOnceIgnoringCase()
		{
			ListBox Lb = new ListBox();
			ldAddToListIfUnique Adder = new ldAddToListIfUnique();
			Adder.AddIfUnique( ref Lb, "Apple" );
			// The list helper ignores case, so "APPLE" is dropped and only two items remain.
			Adder.AddIfUnique( ref Lb, "APPLE" );
			Adder.AddIfUnique( ref Lb, "Pear" );

			Assert.Equal( 2, Lb.Items.Count );
		}

		[Fact]
		public void ldDelListItemsRemovesTheSelectedItemsOnDelete()
		{
			ListBox Lb = new ListBox();
			Lb.SelectionMode = SelectionMode.MultiSimple;
			Lb.Items.AddRange( new object[]{ "a", "b", "c" } );
			Form TestForm = ldTestHelp.Show( Lb );
			Lb.SetSelected( 0, true );
			Lb.SetSelected( 2, true );

			// The first code leaves all three items; only the second removes the selected ones,
			// leaving "b".
			new ldDelListItems().DeleteSelectedItems( 45, Lb );
			Assert.Equal( 3, Lb.Items.Count );
			new ldDelListItems().DeleteSelectedItems( 46, Lb );
			Assert.Equal( new object[]{ "b" }, new ArrayList( Lb.Items ).ToArray() );
			TestForm.Close();
		}

		[Fact]
		public void ldFillDirTreeListsDrivesFoldersAndTheirPaths()
		{
			TreeView Tree = new TreeView();
			ldFillDirTree Filler = new ldFillDirTree();
			Filler.FillDirTreeView( ref Tree );
			// One root node per logical drive, and the first drive must already have child nodes.
			Assert.Equal( Environment.GetLogicalDrives().Length, Tree.Nodes.Count );
			Assert.NotEmpty( Tree.Nodes[0].Nodes );

			string Root = Path.Combine( Path.GetTempPath(), "ldFillDirTree" + Guid.NewGuid().ToString( "N" ) );
			Directory.CreateDirectory( Path.Combine( Root, "a", "b" ) );

			try
			{
				DirectoryNode Node = new DirectoryNode( Root );
				// Only one level is added: "a" appears, but its child "b" is not loaded yet.
				Filler.AddDirectories( Node );
				Assert.Equal( "a", Node.Nodes[0].Text );
				Assert.Empty( Node.Nodes[0].Nodes );

				// Expanding loads the next level, once.
				Filler.AddSubDirectories( Node );
				Assert.True( Node.SubDirectoriesAdded );
				// GetPathFromNode rebuilds the full path by walking from the node up to the root.
				Assert.Equal( Path.Combine( Root, "a", "b" ), Filler.GetPathFromNode( Node.Nodes[0].Nodes[0] ) );
			}
			finally
			{
				Directory.Delete( Root, true );
			}
		}

		[Fact]
		public void ldListBoxFillsAddsCountsAndDeletes()
		{
			ldListBox Lb = new ldListBox();
			Lb.SelectionMode = SelectionMode.MultiSimple;
			Form TestForm = ldTestHelp.Show( Lb );

			Lb.Fill( new ArrayList( new string[]{ "a", "b", "c", "d", "e" } ) );
			// "A" matches the existing "a" regardless of case and is skipped, so five items plus
			// "f" give 6.
			Lb.AddIfUnique( "A" );
			Lb.AddIfUnique( "f" );
			Assert.Equal( 6, Lb.GetCountAsInt );
			Assert.Equal( "6", Lb.GetCountAsString );
			// Minus one means nothing is selected; with items 1 and 3 selected, the highest index
			// is returned.
			Assert.Equal( -1, Lb.GetLastSelectedIndex() );

			Lb.SetSelected( 1, true );
			Lb.SetSelected( 3, true );
			Assert.Equal( 3, Lb.GetLastSelectedIndex() );
			Lb.DeleteSelectedItems();
			Assert.Equal( new object[]{ "a", "c", "e", "f" }, new ArrayList( Lb.Items ).ToArray() );

			Lb.SetSelected( 0, true );
			// The test expects an empty return value while the selected "a" is still removed.
			Assert.Empty( Lb.DeleteSelectedItem() );
			Assert.Equal( new object[]{ "c", "e", "f" }, new ArrayList( Lb.Items ).ToArray() );
			// Nothing is selected after the last delete, so this call leaves "c", "e" and "f" in
			// place.
			Lb.DeleteSelectedItem();

			// The Delete key removes what is selected.
			Lb.SetSelected( 2, true );
			ldTestHelp.KeyDown( Lb, Keys.Delete );
			Assert.Equal( new object[]{ "c", "e" }, new ArrayList( Lb.Items ).ToArray() );
			TestForm.Close();
		}

		[Fact]
		public void ldListBoxDrawsInItsColoursAndSelectsOnItsThreads()
		{
			ldDrawProbe Lb = new ldDrawProbe();
			Lb.SelectionMode = SelectionMode.MultiSimple;
			Lb.setFontColor = Color.Red;
			Lb.setSelectColor = Color.Lime;
			Lb.Fill( new ArrayList( new string[]{ "WWWWWW", "MMMMMM", "WMWMWM" } ) );
			Form TestForm = ldTestHelp.Show( Lb );

			Lb.SetSelected( 1, true );
			Bitmap Shot = new Bitmap( Lb.Width, Lb.Height );
			Lb.DrawToBitmap( Shot, new Rectangle( 0, 0, Lb.Width, Lb.Height ) );
			// Pixels are compared by exact ARGB, so at least one pixel of each text colour must
			// appear without blending.
			Assert.True( HasColour( Shot, Color.Red ) );
			Assert.True( HasColour( Shot, Color.Lime ) );

			// A selected item is drawn in the select colour whatever state flags come with it.
			Bitmap Drawn = new Bitmap( Lb.Width, Lb.Height );
			Lb.Draw( Graphics.FromImage( Drawn ), 0, DrawItemState.Selected | DrawItemState.Focus | DrawItemState.NoAccelerator );
			Assert.True( HasColour( Drawn, Color.Lime ) );

			// Handlers see the changes on the form's thread, with IsSelecting set from the call on.
			System.Threading.Thread FormThread = System.Threading.Thread.CurrentThread;
			int Changes = 0, Wrong = 0;
			// The handler counts every change and every one raised off the form's thread or while
			// IsSelecting is false.
			Lb.SelectedIndexChanged += delegate
			{
				Changes++;
				Wrong += ( System.Threading.Thread.CurrentThread != FormThread || !Lb.IsSelecting ) ? 1 : 0;
			};
			// SelectAllItems returns with IsSelecting already true; Waited then pumps messages
			// until all three items are selected and the flag has cleared.
			Lb.SelectAllItems();
			Assert.True( Lb.IsSelecting );
			Assert.True( Waited( delegate { return Lb.SelectedIndices.Count == 3 && !Lb.IsSelecting; } ) );
			Lb.UnSelectAllItems();
			Assert.True( Waited( delegate { return Lb.SelectedIndices.Count == 0 && !Lb.IsSelecting; } ) );
			Assert.True( Changes > 0 );
			Assert.Equal( 0, Wrong );
			TestForm.Close();
		}

		private static bool HasColour( Bitmap Shot, Color Colour )
		{
			for( int x = 0; x < Shot.Width; x++ )
			{
				for( int y = 0; y < Shot.Height; y++ )
				{
					if( Shot.GetPixel( x, y ).ToArgb() == Colour.ToArgb() )
					{
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Up to 50 polls 100 ms apart, about five seconds, with DoEvents so work sent to the
		/// form's thread can run; the final call still counts a condition met on the last round.
		/// </summary>
		private static bool Waited( Func<bool> Done )
		{
			for( int i = 0; i < 50 && !Done(); i++ )
			{
				System.Threading.Thread.Sleep( 100 );
				Application.DoEvents();
			}

			return Done();
		}

		[Fact]
		public void ldListViewAddsFillsAndRemovesRows()
		{
			ldListView Lv = new ldListView();
			Lv.View = View.Details;
			Form TestForm = ldTestHelp.Show( Lv );

			ArrayList Row = new ArrayList( new string[]{ "name", "sub" } );
			Lv.AddToListView( ref Row );
			// The colour goes to the sub item only, never to the item itself.
			Lv.AddToListView( ref Row, Color.Red );
			Assert.Equal( "sub", Lv.Items[0].SubItems[1].Text );
			Assert.Equal( Color.Red, Lv.Items[1].SubItems[1].ForeColor );
			Assert.NotEqual( Color.Red, Lv.Items[1].ForeColor );

			// Rows of three columns, the last one short.
			ArrayList Cells = new ArrayList( new string[]{ "r1", "b", "c", "r2", "e", "f", "r3" } );
			// Seven cells in three columns make rows r1, r2 and r3, the last with one cell; two
			// fills give six rows, plus two added rows and "one", nine in all, with the blue fill
			// at indexes 5 to 7.
			Lv.Fill( ref Cells, 3 );
			Lv.Fill( ref Cells, 3, Color.Blue );
			Lv.Fill( "one", Color.Green );
			Assert.Equal( 9, Lv.Items.Count );
			Assert.Equal( "f", Lv.Items[3].SubItems[2].Text );
			Assert.Equal( "r3", Lv.Items[4].Text );
			Assert.Equal( Color.Blue, Lv.Items[6].ForeColor );
			Assert.Equal( "f", Lv.Items[6].SubItems[2].Text );
			Assert.Equal( Color.Green, Lv.Items[8].ForeColor );

			Lv.Items[1].Selected = true;
			Lv.Items[4].Selected = true;
			// The indexes come back in ascending order as boxed ints.
			Assert.Equal( new object[]{ 1, 4 }, Lv.GetSelectedIndexes().ToArray() );
			Lv.RemoveSelected();
			Assert.Equal( 7, Lv.Items.Count );
			// Removing rows 1 and 4 leaves seven, and the first "r2" moves from index 3 to 2.
			Assert.Equal( "r2", Lv.Items[2].Text );
			TestForm.Close();
		}
	}

	/// <summary>
	/// An ldListBox whose items the test draws with the state it chooses.
	/// </summary>
	public class ldDrawProbe : ldListBox
	{
		public void Draw( Graphics Gr, int Index, DrawItemState State )
		{
			// The given state goes straight to OnDrawItem with the item's own rectangle, so no
			// real selection is needed.
			OnDrawItem( new DrawItemEventArgs( Gr, Font, GetItemRectangle( Index ), Index, State ) );
		}
	}
}
