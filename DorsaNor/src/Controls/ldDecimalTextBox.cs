/*
 * Text box that takes digits, at most one decimal point and at most two digits after it; backspace
 * is always allowed.
 */
using System.Windows.Forms;

namespace DorsaNor.Controls
{
	public class ldDecimalTextBox : System.Windows.Forms.TextBox
	{
		protected override void OnKeyPress( System.Windows.Forms.KeyPressEventArgs e  )
		{
			string str = this.Text;
			int StrLen = str.Length;
			int decimalLoc = str.IndexOf( '.' );
			int selPtLoc = this.SelectionStart;

			if( (decimalLoc != -1) && 
				( (selPtLoc - decimalLoc) >= 3 ) )
			{
				e.Handled = true;
			}

			if( ( decimalLoc != -1 ) && 
				( StrLen - decimalLoc > 2 ) && ( StrLen - selPtLoc < 3 ) )
			{
				e.Handled = true;
			}

			int i = e.KeyChar; 
			
			if ( ( i < 48 || i > 57 ) && i != 8 && i != 46 )  
			{
				e.Handled = true;
			}

			if( i == 46 )
			{
				if( decimalLoc != -1 )
				{
					e.Handled = true;
				}

				// The point may only go where two or fewer characters follow the caret, e.g. "123"
				// with the caret at 1 yields "1.23".
				if( StrLen - selPtLoc >= 3 )	//Only allow 2 decimal places
				{
					e.Handled = true;
				}
			}

			if( i == 8 )	//Backspace
			{
				e.Handled = false;
			}
		}
	}
}
