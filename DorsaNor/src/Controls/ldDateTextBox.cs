using System;
using System.Windows.Forms;


namespace DorsaNor.Controls
{
	/// <summary>
	/// ldDateTextBox extends the TextBox class.  This is a custom TextBox used for entering dates,\n
	/// that forces the user to enter a correct date format e.g. 12/13/2003
	/// </summary>
	public class ldDateTextBox  : System.Windows.Forms.TextBox
	{
		private bool BackspacePressed = false;

		public ldDateTextBox()
		{
			// Ten characters is exactly MM/DD/YYYY.
			this.MaxLength = 10;
			this.Text = "";
		}
	
		public string SetTextToData
		{
			set
			{
				// Drops the midnight time part that a date converted to a string carries.
				string StrValue  = value.Replace( " 12:00:00 AM" ,"" );
				this.Text = FormatDate( StrValue );
			}
		} //end of SetTextToData

		/// <summary>
		/// Pads single-digit month and day, e.g. "2/2/2003" becomes "02/2/2003", then "02/02/2003".
		/// Strings too short to hold a padded part, e.g. "" for a null date, are left as they are.
		/// </summary>
		private string FormatDate( string DateStr )
		{
			if( DateStr.Length > 1 && DateStr[1] == '/' )
			{
				DateStr = "0" + DateStr;
			}

			if( DateStr.Length > 8 && DateStr[4] == '/' )
			{
				// Takes the day plus "/YYYY" (six characters from index 3) and re-adds it after a
				// "0".
				string Day = DateStr.Substring( 3, 6 );
				DateStr = DateStr.Remove( 3, 6 );
				DateStr = DateStr + "0" + Day;
			}

			return DateStr;
		}

		protected override void OnKeyPress( System.Windows.Forms.KeyPressEventArgs e  )
		{
			//Not a valid number or forward slash
			if( e.KeyChar <'0' || e.KeyChar>'9' )
			{
				e.Handled = true;
			}

			BackspacePressed = false;

			//Backspace
			if( e.KeyChar == 8 )
			{
				BackspacePressed = true;
				e.Handled = false;
			}

			//forward slash
			if( e.KeyChar == '/' )
			{
				if( this.Text.Length == 1 || this.Text.Length == 2 || this.Text.Length == 4 || this.Text.Length == 5 )
				{	
					//Handles text entered as 1/12/2002, auto adjusting it to 01/12/2002
					if( this.Text.Length == 1 )
					{
						this.Text = "0" + this.Text;
						return;
					}
					else
						//handles text entered as 12/3/2002, auto adjusting it to 12/03/2002
						if( this.Text.Length == 4 ) 
					{
						char lastChar = this.Text[3];
						this.Text = this.Text.Remove( this.Text.Length-1, 1 );
						this.Text =  this.Text + "0" + lastChar;
						return;
					}
					else
					{
						e.Handled = false;
					}
				}
			}//if forward slash
		} //end of OnKeyPress

		protected override void OnTextChanged( System.EventArgs e )
		{		
			// Adds the '/' automatically after the month and day; skipped after backspace so
			// deleting a slash is not undone.
			if( this.Text.Length == 2 || this.Text.Length == 5 )
			{
				if( !BackspacePressed )
				{
					// AppendText raises TextChanged again, but at length 3 or 6 nothing more is
					// added.
					base.AppendText( "/" );
				}
			}

			BackspacePressed = false;
			base.OnTextChanged( e );
		}//end of OnTextChanged

		protected override void OnValidating( System.ComponentModel.CancelEventArgs e  )
		{
			// Normalises short forms like "2/2/2003" before the strict ten-character check.
			if( this.Text.Length >= 8 ) //Handle 2/2/2003
			{
				this.Text = FormatDate( this.Text );
			}

			// An empty box is allowed and passes validation.
			if( this.Text.Length == 0 )
			{
				return;
			}

			try
			{
				//check date validity
				if( this.Text.Length != 10 && this.Text.Length != 0 )
				{
					throw( new Exception( ) );
				}

				if( this.Text[2] != '/' || this.Text[5] != '/' )
				{
					throw( new Exception( ) );
				}

				// Convert.ToInt32 throws on non-digits, which the catch also treats as a bad date.
				if( Convert.ToInt32( this.Text[0].ToString() + this.Text[1].ToString() ) > 12 ||
					Convert.ToInt32( this.Text[0].ToString() + this.Text[1].ToString() ) < 1 )
				{
					throw( new Exception( ) );
				}

				switch( Convert.ToInt32( this.Text[0].ToString() + this.Text[1].ToString() ) )
				{
					// February allows up to 29 regardless of the year.
					case 2:
						if( Convert.ToInt32( this.Text[3].ToString() + this.Text[4].ToString() ) > 29 ||
							Convert.ToInt32( this.Text[3].ToString() + this.Text[4].ToString() ) < 1 )
						{
							throw( new Exception( ) );
						}

						break;

					case 1: //Jan
					case 3: //mar
					case 5: //may
					case 7: //july
					case 8: //aug
					case 10: //oct
					case 12: //dec

						if( Convert.ToInt32( this.Text[3].ToString() + this.Text[4].ToString() ) > 31 ||
							Convert.ToInt32( this.Text[3].ToString() + this.Text[4].ToString() ) < 1 )
						{
							throw( new Exception( ) );
						}

						break;

					default: //30 day months
						if( Convert.ToInt32( this.Text[3].ToString() + this.Text[4].ToString() ) > 30 ||
							Convert.ToInt32( this.Text[3].ToString() + this.Text[4].ToString() ) < 1  )
						{
							throw( new Exception( ) );
						}

						break;
				}
			}
			catch( Exception )
			{
				// Cancelling keeps focus in the box until a valid date or nothing is entered.
				e.Cancel = true;
				MessageBox.Show( "Date not properly formated.  Proper use example: 12/12/2003" );
			}
		}//end of OnValidating
	}
}
