/*
 * Tests drive the database helpers only down their error paths: ldSQLSelect with a null
 * connection, and the two data-bound combo boxes receiving focus while settings they need are
 * unset. Each case must show a modal message, which CloseModals closes and counts.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DorsaNor.Controls;
using DorsaNor.Database;
using Xunit;

namespace DorsaNor.Tests
{
	/// <summary>
	/// Mono has no OleDb, so these take the paths that run without a working connection.
	/// </summary>
	public class ldDatabaseTests
	{
		[Fact]
		public void ldSQLSelectShowsTheErrorAndFailsWithoutAWorkingConnection()
		{
			ldSQLSelect SqlS = new ldSQLSelect();
			SqlS.SqlCmd = "SELECT Name FROM Drivers";
			SqlS.TableName = "Drivers";
			DataSet Ds = new DataSet();
			bool Ret = true;

			// The null connection makes Execute show the exception and return false, and no table
			// reaches the DataSet.
			Assert.Equal( 1, ldTestHelp.CloseModals( delegate { Ret = SqlS.Execute( null, Ds ); } ) );
			Assert.False( Ret );
			Assert.Empty( Ds.Tables );
		}

		[Fact]
		public void ldDataFillComboBoxShowsAMessageAndLoadsNothingWithAMissingArgument()
		{
			ldDataFillComboBox Box = new ldDataFillComboBox();
			Box.Field = "Name";
			Box.Table = "Drivers";
			Form TestForm = ldTestHelp.Show( new TextBox(), Box );

			// Focus moves from the TextBox placed first to the box; NotEqual allows more than one
			// message.
			Assert.NotEqual( 0, ldTestHelp.CloseModals( delegate { ldTestHelp.Focus( Box ); } ) );
			Assert.Null( Box.DataSource );
			TestForm.Close();
		}

		[Fact]
		public void ldDataSetComboBoxShowsAMessageWithAMissingArgument()
		{
			ldDataSetComboBox Box = new ldDataSetComboBox();
			Box.CBDataSet = new DataSet();
			Form TestForm = ldTestHelp.Show( new TextBox(), Box );

			Assert.NotEqual( 0, ldTestHelp.CloseModals( delegate { ldTestHelp.Focus( Box ); } ) );
			TestForm.Close();
		}
	}
}
