using System;
using System.Windows.Forms;
using DorsaNor.Controls;
using Xunit;

namespace DorsaNor.Tests
{
	/// <summary>
	/// The entry boxes, placed on a form and typed into.
	/// </summary>
	public class ldTextBoxTests
	{
		/// <summary>
		/// Shows the box on a form, focuses it and types the text into it.
		/// </summary>
		private static string Typed( Control Box, string Text )
		{
			Form TestForm = ldTestHelp.Show( Box );
			ldTestHelp.Focus( Box );
			ldTestHelp.Type( Box, Text );
			string Shown = Box.Text;
			TestForm.Close();

			return Shown;
		}

		[Fact]
		public void ldComboBoxTakesDigitsAndBackspaceOnly()
		{
			Assert.Equal( "12", Typed( new ldComboBox(), "1a2.3\b" ) );
		}

		[Fact]
		public void ldNumberOnlyTextBoxTakesDigitsAndBackspaceOnly()
		{
			Assert.Equal( "12", Typed( new ldNumberOnlyTextBox(), "1a2.3\b" ) );
		}

		[Fact]
		public void ldFileTextBoxTakesOnlyFileNameCharacters()
		{
			Assert.Equal( "my file-1.tx", Typed( new ldFileTextBox(), "my: file?<-1>|\"#/\\.txt\b" ) );
		}

		[Fact]
		public void ldDecimalTextBoxTakesOneDotAndTwoDecimals()
		{
			Assert.Equal( "12.34", Typed( new ldDecimalTextBox(), "1a2.3.45" ) );
		}

		[Fact]
		public void ldDecimalTextBoxRulesFollowTheCaret()
		{
			ldDecimalTextBox Box = new ldDecimalTextBox();
			Form TestForm = ldTestHelp.Show( Box );
			ldTestHelp.Focus( Box );

			// A '.' that would leave three digits after it is refused; two are fine.
			ldTestHelp.Type( Box, "12345" );
			Box.SelectionStart = 1;
			ldTestHelp.Type( Box, "." );
			Assert.Equal( "12345", Box.Text );
			Box.SelectionStart = 3;
			ldTestHelp.Type( Box, "." );
			Assert.Equal( "123.45", Box.Text );

			// With two decimals, digits go in before the '.' but not between the decimals.
			Box.SelectionStart = 5;
			ldTestHelp.Type( Box, "6" );
			Assert.Equal( "123.45", Box.Text );
			Box.SelectionStart = 0;
			ldTestHelp.Type( Box, "9" );
			Assert.Equal( "9123.45", Box.Text );

			// Backspace passes every rule.
			Box.SelectionStart = 7;
			ldTestHelp.Type( Box, "\b" );
			Assert.Equal( "9123.4", Box.Text );
			TestForm.Close();
		}

		[Fact]
		public void ldCurrencyTextBoxShowsDollarsOutsideAndThePlainNumberInside()
		{
			ldCurrencyTextBox Box = new ldCurrencyTextBox();
			TextBox Other = new TextBox();
			Form TestForm = ldTestHelp.Show( Box, Other );
			int Enters = 0, Leaves = 0;
			Box.Enter += delegate { Enters++; };
			Box.Leave += delegate { Leaves++; };

			ldTestHelp.Focus( Box );
			ldTestHelp.Type( Box, "1a234.5.67" );
			Assert.Equal( "1234.56", Box.Text );

			ldTestHelp.Focus( Other );
			Assert.Equal( "$1,234.56", Box.Text );
			ldTestHelp.Focus( Box );
			Assert.Equal( "1234.56", Box.Text );
			ldTestHelp.Focus( Other );
			Assert.Equal( "1234.56", Box.DataText );

			// A value set shows as leaving the box shows it.
			Box.DataText = "98765.4";
			Assert.Equal( "$98,765.4", Box.Text );
			Assert.True( Enters > 0 && Leaves > 0 );
			TestForm.Close();
		}

		[Fact]
		public void ldDateTextBoxTypesMonthDayYearWithSlashes()
		{
			Assert.Equal( "12/13/2003", Typed( new ldDateTextBox(), "12a132003" ) );
			Assert.Equal( "01/05/2004", Typed( new ldDateTextBox(), "1/5/2004" ) );
			Assert.Equal( "12/03/2002", Typed( new ldDateTextBox(), "12/3/2002" ) );

			// Backspace takes back the added slash without it coming again; a '/' after one is refused.
			Assert.Equal( "12/13/2003", Typed( new ldDateTextBox(), "12\b\b2/132003" ) );

			ldDateTextBox Box = new ldDateTextBox();
			int Changes = 0;
			Box.TextChanged += delegate { Changes++; };
			Box.SetTextToData = "1/5/2004 12:00:00 AM";
			Assert.Equal( "01/05/2004", Box.Text );
			Assert.Equal( 1, Changes );

			// A null date from the database arrives as "".
			Box.SetTextToData = "";
			Assert.Equal( "", Box.Text );
		}

		[Fact]
		public void ldDateTextBoxKeepsTheFocusUntilTheDateIsValidOrEmpty()
		{
			ldDateTextBox Box = new ldDateTextBox();
			TextBox Other = new TextBox();
			Form TestForm = ldTestHelp.Show( Box, Other );
			string[] Bad = { "13/01/2004", "02/30/2004", "04/31/2004", "01/32/2004", "1/2/3", "12/3/200", "ab/cd/efgh" };
			string[] Good = { "2/2/2003", "02/29/2004", "04/30/2004", "12/31/2004", "" };

			foreach( string Date in Bad )
			{
				ldTestHelp.Focus( Box );
				Box.Text = Date;
				Assert.Equal( 1, ldTestHelp.CloseModals( delegate { ldTestHelp.Focus( Other ); } ) );
				Assert.Same( Box, TestForm.ActiveControl );
			}

			foreach( string Date in Good )
			{
				ldTestHelp.Focus( Box );
				Box.Text = Date;
				Assert.Equal( 0, ldTestHelp.CloseModals( delegate { ldTestHelp.Focus( Other ); } ) );
				Assert.Same( Other, TestForm.ActiveControl );
			}

			TestForm.Close();
		}
	}
}
