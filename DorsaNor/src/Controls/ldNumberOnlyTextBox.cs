/*
 * Text box that accepts only the digits 0-9 and backspace; other key presses are marked handled.
 */
using System.Windows.Forms;

namespace DorsaNor.Controls
{
	public class ldNumberOnlyTextBox : System.Windows.Forms.TextBox
	{
		protected override void OnKeyPress( System.Windows.Forms.KeyPressEventArgs e  )
		{
			int i = e.KeyChar;

			if( i < 48 || i > 57 )
			{
				if( i != 8 )
				{
					e.Handled = true;
				}
			}
		}
	}
}
