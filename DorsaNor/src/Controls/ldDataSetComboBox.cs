/*
 * Combo box that, on each focus, empties the supplied DataSet and refills it through the supplied
 * adapter; this class sets no data source of its own.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;

namespace DorsaNor.Controls
{
	public class ldDataSetComboBox : ldComboBox
	{
		private DataSet           ItemDataSet;
		private OleDbDataAdapter  ItemAdapter;

		public DataSet CBDataSet
		{
			set{ ItemDataSet = value; }
		}
		public OleDbDataAdapter CBAdapter
		{
			set{ ItemAdapter = value; }
		}

		protected override void OnGotFocus( EventArgs ea ) 
		{ 
			if( ItemDataSet == null || ItemAdapter == null )
			{
				MessageBox.Show( "Class lfDataSetComboBox: Missing arguments" );
				return;
			}

			try
			{
				this.Text = "";
				System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

				// Clearing first keeps repeated focus events from piling duplicate rows into the
				// tables.
				ItemDataSet.Clear();
				ItemAdapter.Fill( ItemDataSet );

				System.Windows.Forms.Cursor.Current = Cursors.Default;
			}
			catch( Exception e )
			{
				MessageBox.Show( e.ToString() );
			}
		}
	}
}
