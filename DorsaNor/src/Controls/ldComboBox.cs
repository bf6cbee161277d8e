/*
 * Combo box that accepts only the digits 0-9 and backspace when typing, and skips the base key
 * preprocessing.
 */
using System.Windows.Forms;

namespace DorsaNor.Controls
{
	public class ldComboBox : ComboBox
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
	
		public override bool PreProcessMessage( ref System.Windows.Forms.Message msg )
		{
			return false;
		}
	}
}
