/*
 * Text box that limits typed characters to printable ones that can appear in a file name, plus
 * backspace and tab.
 */
using System.Windows.Forms;

namespace DorsaNor.Controls
{
	/// <summary>
	/// Summary description for ldFileTextBox.
	/// </summary>
	public class ldFileTextBox : System.Windows.Forms.TextBox
	{
		protected override void OnKeyPress( System.Windows.Forms.KeyPressEventArgs e  )
		{
			e.Handled = true;

			int i = e.KeyChar; 
			
			// Codes 58 to 63 (: ; < = > ?) fall outside both ranges, and the next test also blocks
			// " # / \ and |.
			if ( i >= 32 && i <= 57 )  
			{
				e.Handled = false;
			}
			else if( i >= 64 && i <= 126 )
			{
				e.Handled = false;
			}
			
			if( i == 34 || i == 35 ||
				i == 47 || i == 92 ||
				i == 124 )
			{
				e.Handled = true;
			}

			if( i == 8 )	//Backspace
			{
				e.Handled = false;
			}

			if( i == 9 )	//Tab
			{
				e.Handled = false;
			}
		}

		public override bool PreProcessMessage( ref System.Windows.Forms.Message msg )
		{
			return false;
		}
	}
}
