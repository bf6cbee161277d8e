/*
 * Text box for money amounts: entering strips the dollar sign and commas for editing, leaving
 * regroups the digits and adds "$", and typing is limited to digits, one point and two decimals.
 */
using System;
using System.Windows.Forms;
using DorsaNor.Common;

namespace DorsaNor.Controls
{
	public class ldCurrencyTextBox : System.Windows.Forms.TextBox
	{
		public string DataText
		{
			// Strips the formatting from the box's own Text, not just from the value returned.
			get
			{
				this.Text = this.Text.Replace( "$" ,"" );
				this.Text = this.Text.Replace( "," ,"" );

				return this.Text;
			}
			set
			{
				this.Text = value;

				if( this.Text != "" )
				{
					// Formats a non-empty value at once, as leaving the box would.
					this.OnLeave( null );
				}
			}
		}

		protected override void OnEnter( System.EventArgs e )
		{
			this.Text = this.Text.Replace( "$" ,"" );
			this.Text = this.Text.Replace( "," ,"" );
			base.OnEnter( e );
		}

		protected override void OnLeave( System.EventArgs e )
		{
			if( this.Text != "" )
			{
				// For example "1234.5" becomes "1,234.5" here and "$1,234.5" on the next line.
				this.Text = ldCommon.AddCommasToStrDecimal( this.Text );
				this.Text = "$" + this.Text;
			}

			base.OnLeave( e );
		}

		protected override void OnKeyPress( System.Windows.Forms.KeyPressEventArgs e  )
		{
			string str = this.Text;
			int StrLen = str.Length;
			int decimalLoc = str.IndexOf( '.' );
			int selPtLoc = this.SelectionStart;

			// Each test only sets Handled, and backspace is released at the end; with "12.34" and
			// the caret at 5, both tests below block a digit.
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
