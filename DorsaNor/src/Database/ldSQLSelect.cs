using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;

namespace DorsaNor.Database
{
	/// <summary>
	/// Runs a SELECT statement and fills a DataSet table with its rows.
	/// </summary>
	public class ldSQLSelect
	{
		private String m_SqlCmd;
		private String m_TableName;

		public String SqlCmd
		{
			set{ m_SqlCmd = value; }
		}

		/// <summary>
		/// Name of the DataSet table the rows are filled into.
		/// </summary>
		public String TableName
		{
			set{ m_TableName = value; }
		}

		/// <summary>
		/// method filling the table TableName of the DataSet with the rows SqlCmd selects.\n
		/// @return Returns true if it worked, otherwise shows the error and returns false.\n
		/// Parameters Open or closed connection, DataSet to fill.
		/// </summary>
		public bool Execute( OleDbConnection dbConn, DataSet ds )
		{
			bool ExecOk = false;

			try
			{
				OleDbDataAdapter Adapter = new OleDbDataAdapter( m_SqlCmd, dbConn );
				Adapter.Fill( ds, m_TableName );

				ExecOk = true;
			}
			catch( Exception e )
			{
				MessageBox.Show( e.ToString() );
			}

			return ExecOk;
		}
	}
}
