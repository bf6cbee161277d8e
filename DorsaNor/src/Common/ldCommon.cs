using System;

namespace DorsaNor.Common
{
	/// <summary>
	/// Utility class.
	/// </summary>
	public class ldCommon
	{
		/// <summary>
		/// Structure to return a window's position
		/// </summary>
		public struct RECT
		{
			public int left;                //Left edge
			public int top;                 //Top edge
			public int right;               //Right edge
			public int bottom;              //Bottom edge
		}

		/// <summary>
		/// Extern functions
		/// </summary>
		[System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "FlashWindow")]
		public static extern int FlashWindow(IntPtr hwnd, int state);
		[System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "FindWindow")]
		public static extern int FindWindow(System.String strclassName, System.String strWindowName);
		[System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "GetWindowRect")]
		public static extern int GetWindowRect(int hwnd, ref RECT rc);

		/// <summary>
		/// Returns true when at least one process shares this process name, which always includes
		/// the current one. For each instance with a main window, appends four ints to Al in the
		/// order top, left, right, bottom.
		/// </summary>
		public static bool GetInstancesRunning( ref System.Collections.ArrayList Al )
		{
			bool Running = false;

			System.Diagnostics.Process p = System.Diagnostics.Process.GetCurrentProcess();
			System.Diagnostics.Process[] Instances = System.Diagnostics.Process.GetProcessesByName( p.ProcessName );
	
			for( int pi = 0; pi < Instances.Length; pi++ )
			{
				if( !Running ) 
				{ 
					Running = true; 
				}

				// A handle of zero means the process has no main window, so its rectangle is
				// skipped.
				int window = Instances[pi].MainWindowHandle.ToInt32();
				if( window != 0 )
				{
					RECT rc = new RECT();
					GetWindowRect( window, ref rc );

					Al.Add( rc.top );
					Al.Add( rc.left );
					Al.Add( rc.right );
					Al.Add( rc.bottom );
				}
			}

			return Running;
		}

		/// <summary>
		/// method Checks to see how many instances of a particular process is running.\n
		/// @return returns true if more than one, otherwise returns false.\n
		/// Parameters
		/// </summary>
		public static bool IsInstanceRunning()
		{
			bool Running = false;

			System.Diagnostics.Process p = System.Diagnostics.Process.GetCurrentProcess();
			System.Diagnostics.Process[] Instances = System.Diagnostics.Process.GetProcessesByName( p.ProcessName );
	
			// The current process is counted, so only a second instance makes this true.
			if( Instances.Length > 1 )
			{
				if( !Running ) 
				{ 
					Running = true; 
				}
			}

			return Running;
		}

		/// <summary>
		/// method returning the handle to a window given the windows title\n
		/// Parameters Window title string.
		/// </summary>
		public static int GetHandleToWindow( String WindowTitle )
		{
			return FindWindow( null, WindowTitle );
		}

		/// <summary>
		/// method flashing a given window\n
		/// Parameters Handle to window.
		/// </summary>
		public static void FlashThisWindow( IntPtr hWnd )
		{
			// Flashes once, then busy-waits half a second before restoring, blocking the calling
			// thread meanwhile.
			FlashWindow( hWnd, 1 );	//True
			ldCommon.Wait( 500 );
			FlashWindow( hWnd, 0 );	//False
		}

		/// <summary>
		/// method reading the first line of a text file into a string
		/// </summary>
		public static bool ReadFromFile( String FileName, out String TextStr, bool DisplayErr)
		{
			// Reads every line, then keeps only the first; an empty or unreadable file gives null.
			System.Collections.ArrayList Al = new System.Collections.ArrayList();
			bool Ret = ldCommon.ReadFromFile( FileName, ref Al, DisplayErr ); 

			if( Al.Count > 0 )
			{
				TextStr = Al[0].ToString();
			}
			else
			{
				TextStr = null;
			}

			return Ret;
		}

		/// <summary>
		/// Method reading a text file and storing contents in a arraylist\n
		/// Parameters
		/// </summary>
		public static bool ReadFromFile( String FileName, ref System.Collections.ArrayList AList, bool DisplayErr )
		{
			bool ReadOk = false;
			String Key = null;

			try	//Catch file I/O exceptions.
			{	
				System.IO.StreamReader Sr = System.IO.File.OpenText( FileName ); 

				do
				{
					// ReadLine gives null at end of file, which ends the loop without adding it.
					Key = Sr.ReadLine(); 
				
					if( Key != null )
					{
						AList.Add( Key );
					}
				}
				while( Key != null ); 

				Sr.Close(); 

				ReadOk = true;
			}
			catch( System.IO.FileNotFoundException )
			{
				if( DisplayErr )
				{
					System.Windows.Forms.MessageBox.Show( "Error: Could not find the file: " + FileName );
				}
				else
				{
					ReadOk = true;
				}
			}
			catch( System.ArgumentException )
			{
				if( DisplayErr )
				{
					System.Windows.Forms.MessageBox.Show( "Error: No filename or incorrect filename." );
				}
				else
				{
					ReadOk = true;
				}
			}
			catch( Exception e )
			{
				if( DisplayErr )
				{
					System.Windows.Forms.MessageBox.Show( e.ToString() );
				}
			}

			return ReadOk;
		}//end of ReadFromFile

		/// <summary>
		/// Method reading a binary file and storing contents in a arraylist\n
		/// Parameters
		/// </summary>
		public static bool ReadBytesFromFile( String FileName, ref System.Collections.ArrayList AList, bool DisplayErr )
		{
			bool ReadOk = false;

			try	//Catch file I/O exceptions.
			{	
				System.IO.FileStream FStr = new System.IO.FileStream( FileName, System.IO.FileMode.Open, System.IO.FileAccess.Read );
				System.IO.BinaryReader BReader = new System.IO.BinaryReader( FStr );

				byte BByte = 0;

				try
				{
					// The loop only ends when ReadByte throws at end of stream; that exception is
					// swallowed on purpose.
					while( true )
					{
						BByte= BReader.ReadByte();
						AList.Add( (char) BByte );
					}
				}
				catch( Exception )
				{
				}
			
				BReader.Close();

				ReadOk = true;
			}
			catch( System.IO.FileNotFoundException )
			{
				if( DisplayErr )
				{
					System.Windows.Forms.MessageBox.Show( "Error: Could not find the file: " + FileName );
				}
				else
				{
					ReadOk = true;
				}
			}
			catch( System.ArgumentException )
			{
				if( DisplayErr )
				{
					System.Windows.Forms.MessageBox.Show( "Error: No filename or incorrect filename." );
				}
				else
				{
					ReadOk = true;
				}
			}
			catch( Exception e )
			{
				if( DisplayErr )
				{
					System.Windows.Forms.MessageBox.Show( e.ToString() );
				}
			}

			return ReadOk;
		}//end of ReadBytesFromFile

		/// <summary>
		/// Method write a String to a file.\n
		/// Parameters FileName = file includes path, Append = true/false, DisplayErr = true/false
		/// </summary>
		///<returns>Returns false if fails, otherwise true</returns>
		public static bool WriteToFile( String FileName, String TextStr, bool Append, bool DisplayErr )
		{
			System.Collections.ArrayList AList = new System.Collections.ArrayList();
			AList.Add( TextStr );

			return WriteToFile( FileName, AList, Append, DisplayErr );
		}

		/// <summary>
		/// Method write the contents of a ArrayList to a file.\n
		/// Parameters
		/// </summary>
		public static bool WriteToFile( String FileName, System.Collections.ArrayList AList, bool Append, bool DisplayErr )
		{
			bool WriteOk = false;
			System.IO.StreamWriter Sw = null;

			try	//Catch file I/O exceptions.
			{	
				if( Append )
				{
					Sw = System.IO.File.AppendText( FileName ); 
				}
				else
				{
					Sw = new System.IO.StreamWriter( FileName );
				}

				// Every element must be a String or the cast in foreach throws, which lands in the
				// general catch; the file is closed either way.
				foreach( String wstr in AList )
				{
					Sw.WriteLine( wstr );
				}

				WriteOk = true;
			}
			catch( System.IO.DirectoryNotFoundException )
			{
				if( DisplayErr )
				{
					System.Windows.Forms.MessageBox.Show( "Error: Could not find the directory: " + FileName );
				}
				else
				{
					WriteOk = false;
				}
			}
			catch( Exception e )
			{
				if( DisplayErr )
				{
					System.Windows.Forms.MessageBox.Show( e.ToString() );
				}
			}
			finally
			{
				if( Sw != null )
				{
					Sw.Close();
				}
			}

			return WriteOk;
		}//end of WriteToFile

		/// <summary>
		/// method to write two lines to text file\n
		/// Parameters
		/// </summary>
		public static void RptWrite( System.IO.TextWriter Tw,
									 String Txt1, 
									 String Txt2 )
		{
			Tw.WriteLine( Txt1 );
			Tw.WriteLine( Txt2 );
		}

		/// <summary>
		/// method to write four lines to text file\n
		/// Parameters
		/// </summary>
		public static void RptWrite( System.IO.TextWriter Tw,
									 String Txt1, 
									 String Txt2,
									 String Txt3,
									 String Txt4 )
		{
			Tw.WriteLine( Txt1 );
			Tw.WriteLine( Txt2 );
			Tw.WriteLine( Txt3 );
			Tw.WriteLine( Txt4 );
		}

		/// <summary>
		/// method to see if the string is empty or null\n
		/// Parameters
		/// </summary>
		public static bool NotBlankNotNull( String Str )
		{
			if( Str != null && Str != "" )
			{ 
				return true; 
			}

			return false;
		}

		/// <summary>
		/// method to see if string is blank or null\n
		/// Parameters
		/// </summary>
		public static bool IsBlankOrNull( String Str )
		{
			if( Str == null || Str == "" )
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// method to Add commas to a number\n
		/// Parameters
		/// </summary>
		public static string AddCommasToStrNumber( string Num )
		{
			string NumStr = null;
			string StrReturn = null;

			int len = Num.Length - 1;
			int ctr = 1;

			while( len >= 0 )
			{
				NumStr = Num[len] + NumStr;
				
				// No comma goes between a minus sign and the first digit.
				if( ctr == 3 && ( len == 0 || Num[len-1] != '-' ) )
				{
					NumStr = "," + NumStr;
					ctr = 0;
				}

				len--;
				ctr++;
			}

			// A leading comma appears when the digit count is a multiple of three, e.g. "123456"
			// builds ",123,456"; NumStr stays null for "".
			if( NumStr != null && NumStr[0] == ',' )
			{
				StrReturn = NumStr.Remove(0,1);
			}
			else
			{
				StrReturn = NumStr;
			}

			return StrReturn;
		}

		/// <summary>
		/// method to Add commas to a number\n
		/// Parameters
		/// </summary>
		public static string AddCommasToStrDecimal( string Num )
		{
			string Decimals = null;

			int decIndex = Num.IndexOf( "." );

			if( decIndex == -1 )
			{
				Num += ".00";
				decIndex = Num.IndexOf( "." );
			}

			Decimals = Num.Substring( decIndex, Num.Length - decIndex );

			// The whole part is grouped as a number; it is null when the string starts with '.',
			// so ".5" returns ".5".
			return AddCommasToStrNumber( Num.Substring( 0, decIndex ) ) + Decimals;
		}

		/// <summary>
		/// Method to Convert a decimal into a string with format: $9.99.
		/// </summary>
		public static string DecimalToCurrencyStr( decimal num )
		{
			string Amount = num.ToString();
			// Trim's result is discarded, so Amount is unchanged here.
			Amount.Trim();

			int DecLocation = Amount.IndexOf( ".", 0, Amount.Length );
			// Counts the '.' itself, so 1 means nothing after it and 2 means one digit; e.g. "3.5"
			// becomes "3.50".
			int StrLenAfterDec = Amount.Length - DecLocation;
		
			if( DecLocation == -1 )
			{
				Amount = Amount + ".00";
			}
			else
			{
				switch( StrLenAfterDec )
				{
					case 1:
						Amount = Amount + "00";
						break;

					case 2:
						Amount = Amount + "0";
						break;
				}
			}

			return "$" + Amount;
		}

		/// <summary>
		/// Method to Convert a currency string e.g. $8.89 to a decimal.
		/// </summary>
		public static decimal CurrencyStrToDecimal( string num )
		{
			decimal Amount = new decimal( 0 );

			int DollarSignLoc = num.IndexOf( "$", 0, num.Length );

			if( DollarSignLoc !=-1 )
			{
				string strCopy = num.Remove( 0,1 );
				Amount = Convert.ToDecimal( strCopy );
			}

			return Amount;
		}

		/// <summary>
		/// method to give a delay to the current thread\n
		/// Parameters Time in milliseconds to wait.
		/// </summary>
		public static void Wait( int milliSeconds )
		{
			int startTick = System.Environment.TickCount;

			// Busy loop that keeps the CPU and the UI thread occupied for the whole delay.
			do{}while( (System.Environment.TickCount - startTick) < milliSeconds );
		}

		/// <summary>
		/// method opens a file dialog for user to select a file ending in *.txt\n
		/// @return Returns file name selected.\n
		/// Parameters
		/// </summary>
		public static String BrowseForTextFile()
		{
			System.Windows.Forms.OpenFileDialog BrowseFile = new System.Windows.Forms.OpenFileDialog();

			// An empty FileName comes back when the dialog is cancelled.
			BrowseFile.Filter = "(*.txt|*.txt";
			BrowseFile.ShowDialog();

			return BrowseFile.FileName;
		}

		/// <summary>
		/// method Opens a file dialog for user to select a file.\n
		/// @return Returns file name selected.\n
		/// Parameters
		/// </summary>
		public static String BrowseForFile()
		{
			System.Windows.Forms.OpenFileDialog BrowseFile = new System.Windows.Forms.OpenFileDialog();
			BrowseFile.ShowDialog();

			return BrowseFile.FileName;
		}

		/// <summary>
		/// method get the FileName from path\n
		/// Parameters Takes path and folder out, FileName, folder
		/// </summary>
		public static void GetFileNameDir( string pPath, out string pFileName, out string pDir )
		{
			// With no backslash, index is -1, so the whole path becomes the file name and the
			// folder is empty. The folder keeps its trailing backslash.
			int index = pPath.LastIndexOf( "\\" );

			pFileName = pPath.Substring( index+1, pPath.Length-(index+1) );
			pDir = pPath.Substring( 0, index + 1 );
		}

		/// <summary>
		/// method to make sure the string is a correct folder format\n
		/// Parameters
		/// </summary>
		public static String CorrectFolderPath( string Path )
		{
			// Appends a backslash only when missing, so calling twice gives the same result.
			if( !Path.EndsWith( "\\" ) )
			{
				Path = Path + "\\";
			}

			return Path;
		}

	}//end of class
}
