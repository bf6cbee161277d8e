/*
 * Combo box that, on each focus, runs a select of one column from one table over the given
 * connection and binds the result as its list.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;	//For fill combo box from database table

namespace DorsaNor.Controls
{
	/// <summary>
	/// A comboBox that is populated when a user obtains focus
	/// </summary>
	public class ldDataFillComboBox : ldComboBox
	{
		private OleDbConnection		m_dbConn;
		private String				m_Field;
		private String				m_Table;

		public OleDbConnection dbConn
		{
			set{ m_dbConn = value; }
		}

		public String Field
		{
			set{ m_Field = value; }
		}

		public String Table
		{
			set{ m_Table = value; }
		}

		protected override void OnGotFocus( EventArgs ea ) 
		{ 
			// All three setters must be called before the box gets focus; otherwise a message is
			// shown and nothing is loaded.
			if( m_dbConn == null || 
				m_Field == null || 
				m_Table == null )
			{
				MessageBox.Show( "Class lfDataFillComboBox: Missing arguments" );
				return;
			}

			try
			{
				this.Text = "";
				System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
				
				DorsaNor.Database.ldSQLSelect SqlS = new DorsaNor.Database.ldSQLSelect();

				SqlS.SqlCmd = "SELECT " + m_Field + " FROM " + m_Table; 
				SqlS.TableName = m_Table;

				DataSet ds = new DataSet();

				if( SqlS.Execute( m_dbConn, ds ) ) 
				{ 
					// The display member names the table and the column, matching the TableName
					// given to the select.
					base.DisplayMember = m_Table + "." + m_Field;
					base.DataSource = ds; 
				}

				System.Windows.Forms.Cursor.Current = Cursors.Default;
			}
			catch( Exception e )
			{
				MessageBox.Show( e.ToString() );
			}
		}
	}
}
