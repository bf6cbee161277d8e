/*
 * Tests ldCommon's helpers: instance detection against a real second process, window lookup by
 * title with flashing checked through the X server's urgency hint, line and byte file reading and
 * writing with optional error messages, number and currency formatting, waiting, file dialogs and
 * path splitting. xUnit builds a new instance per test, so every test gets its own temporary
 * folder, created in the constructor and deleted in Dispose. When a helper may show a message box,
 * the call runs inside ldTestHelp.CloseModals, and its returned count tells whether a message
 * appeared.
 */
using System;
using System.Collections;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DorsaNor.Common;
using Xunit;

namespace DorsaNor.Tests
{
	public class ldCommonTests : IDisposable
	{
		/// <summary>
		/// The "N" Guid format gives 32 hex digits without hyphens, so every instance gets a folder
		/// name no other run shares.
		/// </summary>
		private string m_Dir = Path.Combine( Path.GetTempPath(), "ldCommonTests" + Guid.NewGuid().ToString( "N" ) );

		public ldCommonTests()
		{
			Directory.CreateDirectory( m_Dir );
		}

		public void Dispose()
		{
			// The recursive delete also removes the files and the runtime copy the tests leave
			// behind; a plain delete would throw on a non-empty folder.
			Directory.Delete( m_Dir, true );
		}

		/// <summary>
		/// These Xlib calls read a window's hints straight from the X server, so the flash test
		/// checks the result without going through ldCommon's own code.
		/// </summary>
		[DllImport( "libX11.so.6" )]
		private static extern IntPtr XOpenDisplay( IntPtr Name );
		[DllImport( "libX11.so.6" )]
		private static extern IntPtr XGetWMHints( IntPtr Display, IntPtr Window );
		[DllImport( "libX11.so.6" )]
		private static extern int XFree( IntPtr Data );

		/// <summary>
		/// Reads the window's urgency hint (XUrgencyHint, bit 8 of the hints' flags).
		/// </summary>
		private static bool IsUrgent( IntPtr Display, int Window )
		{
			// A window with no hints property yields a null pointer, which counts as not urgent
			// and must not be passed to XFree.
			IntPtr Hints = XGetWMHints( Display, (IntPtr) Window );

			if( Hints == IntPtr.Zero )
			{
				return false;
			}

			// The flags field opens the XWMHints structure and is a C long, which is 64 bits on
			// 64-bit Linux, hence ReadInt64.
			bool Urgent = ( Marshal.ReadInt64( Hints ) & 256 ) != 0;
			XFree( Hints );

			return Urgent;
		}

		[Fact]
		public void IsInstanceRunningOnlyWhileASecondProcessOfTheSameNameRuns()
		{
			System.Diagnostics.Process Me = System.Diagnostics.Process.GetCurrentProcess();
			// No second process exists yet, so this false result is the baseline the later true
			// result is measured against.
			Assert.False( ldCommon.IsInstanceRunning() );

			// Mono names another process after its executable, so the second instance runs this
			// test program on a copy of the runtime named like this process; it matches no test
			// and waits on its input.
			string Runtime = Path.Combine( m_Dir, Me.ProcessName );
			// The copy gives the child process the same ProcessName as this one, which is what
			// IsInstanceRunning compares.
			File.Copy( Me.MainModule.FileName, Runtime );
			System.Diagnostics.ProcessStartInfo Start = new System.Diagnostics.ProcessStartInfo( Runtime,
				"\"" + typeof( ldCommonTests ).Assembly.Location + "\" -automated sync -method None" );
			Start.UseShellExecute = false;
			// Redirecting input needs UseShellExecute false; the child reads from a pipe this test
			// never writes to.
			Start.RedirectStandardInput = true;
			Start.RedirectStandardOutput = true;
			System.Diagnostics.Process Second = System.Diagnostics.Process.Start( Start );

			try
			{
				// Up to 100 polls 100 ms apart give the child about ten seconds to appear before
				// the assertion decides.
				for( int i = 0; i < 100 && !ldCommon.IsInstanceRunning(); i++ )
				{
					System.Threading.Thread.Sleep( 100 );
				}

				Assert.True( ldCommon.IsInstanceRunning() );

				ArrayList Rects = new ArrayList();
				Assert.True( ldCommon.GetInstancesRunning( ref Rects ) );
				// The test expects the list filled in groups of four entries; an empty list also
				// passes.
				Assert.Equal( 0, Rects.Count % 4 );
			}
			finally
			{
				// Killing in finally stops the child even when an assertion fails, and WaitForExit
				// makes sure it is gone before the last check.
				Second.Kill();
				Second.WaitForExit();
			}

			Assert.False( ldCommon.IsInstanceRunning() );
		}

		[Fact]
		public void GetHandleToWindowFindsAFormByTitleAndFlashThisWindowFlashesIt()
		{
			Form TestForm = ldTestHelp.Show();
			TestForm.Text = "ldCommonTests window 4711";
			// DoEvents lets the new title reach the window before GetHandleToWindow searches for
			// it.
			Application.DoEvents();

			int Handle = ldCommon.GetHandleToWindow( "ldCommonTests window 4711" );
			Assert.NotEqual( 0, Handle );
			// Zero is the not-found result.
			Assert.Equal( 0, ldCommon.GetHandleToWindow( "no window has this title" ) );

			// A null name opens the display given by the DISPLAY environment variable.
			IntPtr Display = XOpenDisplay( IntPtr.Zero );
			bool Flashed = false;
			// The hint is set only while the window flashes, so a second thread polls it 40 times
			// at 10 ms intervals, about 400 ms, during the FlashThisWindow call; Join makes its
			// last Flashed value visible here.
			System.Threading.Thread Watch = new System.Threading.Thread( delegate()
			{
				for( int i = 0; i < 40 && !Flashed; i++ )
				{
					Flashed = IsUrgent( Display, Handle );
					System.Threading.Thread.Sleep( 10 );
				}
			} );

			Watch.Start();
			ldCommon.FlashThisWindow( (IntPtr) Handle );
			Watch.Join();

			Assert.True( Flashed );
			// After the call returns, the hint must be cleared again.
			Assert.False( IsUrgent( Display, Handle ) );
			TestForm.Close();
		}

		[Fact]
		public void WriteToFileAndReadFromFileKeepEveryLine()
		{
			string FileName = Path.Combine( m_Dir, "lines.txt" );
			ArrayList Lines = new ArrayList( new string[]{ "one", "two" } );

			// The third argument chooses appending over overwriting and the fourth turns error
			// messages on; the overwrite followed by an append yields three lines.
			Assert.True( ldCommon.WriteToFile( FileName, Lines, false, true ) );
			Assert.True( ldCommon.WriteToFile( FileName, "three", true, true ) );

			ArrayList Read = new ArrayList();
			Assert.True( ldCommon.ReadFromFile( FileName, ref Read, true ) );
			Assert.Equal( new object[]{ "one", "two", "three" }, Read.ToArray() );

			string First;
			// The out string overload gives only the first line.
			Assert.True( ldCommon.ReadFromFile( FileName, out First, true ) );
			Assert.Equal( "one", First );

			// Overwriting leaves only the new text; an empty file reads as null.
			Assert.True( ldCommon.WriteToFile( FileName, new ArrayList(), false, true ) );
			Assert.True( ldCommon.ReadFromFile( FileName, out First, true ) );
			Assert.Null( First );
		}

		[Fact]
		public void ReadFromFileErrorsShowAMessageOnlyWhenAsked()
		{
			string Missing = Path.Combine( m_Dir, "missing.txt" );
			ArrayList Read = new ArrayList();
			bool Ret = true;

			// With messages off, a missing file returns true and leaves the list empty; with
			// messages on, the same read shows one message and returns false.
			Assert.True( ldCommon.ReadFromFile( Missing, ref Read, false ) );
			Assert.Empty( Read );
			Assert.Equal( 1, ldTestHelp.CloseModals( delegate { Ret = ldCommon.ReadFromFile( Missing, ref Read, true ); } ) );
			Assert.False( Ret );

			// An empty file name follows the same pattern.
			Assert.True( ldCommon.ReadFromFile( "", ref Read, false ) );
			Assert.Equal( 1, ldTestHelp.CloseModals( delegate { Ret = ldCommon.ReadFromFile( "", ref Read, true ); } ) );
			Assert.False( Ret );

			Assert.True( ldCommon.ReadBytesFromFile( Missing, ref Read, false ) );
			Assert.Equal( 1, ldTestHelp.CloseModals( delegate { Ret = ldCommon.ReadBytesFromFile( Missing, ref Read, true ); } ) );
			Assert.False( Ret );
		}

		[Fact]
		public void WriteToFileErrorsShowAMessageOnlyWhenAsked()
		{
			string NoDir = Path.Combine( m_Dir, "nodir", "file.txt" );
			bool Ret = true;

			// A missing folder fails the write whether or not a message is asked for, unlike the
			// reads.
			Assert.False( ldCommon.WriteToFile( NoDir, "text", false, false ) );
			Assert.Equal( 1, ldTestHelp.CloseModals( delegate { Ret = ldCommon.WriteToFile( NoDir, "text", false, true ); } ) );
			Assert.False( Ret );

			// An element that is not a String fails the write.
			ArrayList NotStrings = new ArrayList( new object[]{ 1 } );
			Assert.False( ldCommon.WriteToFile( Path.Combine( m_Dir, "int.txt" ), NotStrings, false, false ) );
		}

		[Fact]
		public void ReadBytesFromFileAddsEachByteAsAChar()
		{
			string FileName = Path.Combine( m_Dir, "bytes.bin" );
			// Each byte, including zero and 0xFF, comes back as one char of the same code, with no
			// text decoding.
			File.WriteAllBytes( FileName, new byte[]{ 0x41, 0x00, 0xFF } );

			ArrayList Read = new ArrayList();
			Assert.True( ldCommon.ReadBytesFromFile( FileName, ref Read, true ) );
			Assert.Equal( new object[]{ 'A', '\0', (char) 0xFF }, Read.ToArray() );
		}

		[Fact]
		public void RptWriteWritesTwoOrFourLines()
		{
			StringWriter Sw = new StringWriter();
			ldCommon.RptWrite( Sw, "a", "b" );
			ldCommon.RptWrite( Sw, "c", "d", "e", "f" );

			// Replace evens out line endings, since StringWriter writes Environment.NewLine.
			Assert.Equal( "a\nb\nc\nd\ne\nf\n", Sw.ToString().Replace( "\r\n", "\n" ) );
		}

		[Fact]
		public void BlankChecksTreatNullAndEmptyAlike()
		{
			Assert.False( ldCommon.NotBlankNotNull( null ) );
			Assert.False( ldCommon.NotBlankNotNull( "" ) );
			// A single space is not blank: only null and the empty string are.
			Assert.True( ldCommon.NotBlankNotNull( " " ) );
			Assert.True( ldCommon.IsBlankOrNull( null ) );
			Assert.True( ldCommon.IsBlankOrNull( "" ) );
			Assert.False( ldCommon.IsBlankOrNull( "x" ) );
		}

		[Fact]
		public void AddCommasGroupsThousands()
		{
			// Grouping counts from the right, so "1234567" gives "1,234,567"; a decimal groups
			// only its integer part, gains ".00" when it has none, and keeps a single decimal as
			// it is.
			Assert.Equal( "1,234,567", ldCommon.AddCommasToStrNumber( "1234567" ) );
			Assert.Equal( "123,456", ldCommon.AddCommasToStrNumber( "123456" ) );
			Assert.Equal( "1,234.5", ldCommon.AddCommasToStrDecimal( "1234.5" ) );
			Assert.Equal( "123,456.78", ldCommon.AddCommasToStrDecimal( "123456.78" ) );
			Assert.Equal( "12.00", ldCommon.AddCommasToStrDecimal( "12" ) );
			Assert.Equal( ".5", ldCommon.AddCommasToStrDecimal( ".5" ) );

			// No comma follows a minus sign, and an empty number stays empty.
			Assert.Equal( "-123,456", ldCommon.AddCommasToStrNumber( "-123456" ) );
			Assert.Equal( "-123.45", ldCommon.AddCommasToStrDecimal( "-123.45" ) );
			// An empty input gives null, not an empty string.
			Assert.Null( ldCommon.AddCommasToStrNumber( "" ) );
		}

		[Fact]
		public void CurrencyStringsCarryADollarAndTwoDecimals()
		{
			Assert.Equal( "$3.50", ldCommon.DecimalToCurrencyStr( 3.5m ) );
			Assert.Equal( "$3.00", ldCommon.DecimalToCurrencyStr( 3m ) );
			Assert.Equal( "$3.25", ldCommon.DecimalToCurrencyStr( 3.25m ) );
			Assert.Equal( 8.89m, ldCommon.CurrencyStrToDecimal( "$8.89" ) );
			// Without the leading dollar sign the result is 0 rather than an exception.
			Assert.Equal( 0m, ldCommon.CurrencyStrToDecimal( "8.89" ) );
		}

		[Fact]
		public void WaitLastsTheGivenTime()
		{
			System.Diagnostics.Stopwatch Watch = System.Diagnostics.Stopwatch.StartNew();
			ldCommon.Wait( 200 );

			// The range leaves a few milliseconds for timer granularity and generous room for a
			// slow machine.
			Assert.InRange( Watch.ElapsedMilliseconds, 195, 2000 );
		}

		[Fact]
		public void BrowseReturnsTheChosenFileOrEmptyWhenCancelled()
		{
			string FileName = Path.Combine( m_Dir, "chosen.txt" );
			File.WriteAllText( FileName, "x" );
			string Chosen = null;

			// As a person would: type the name in the editable name box, then press Open.
			ldTestHelp.AnswerModals( delegate { Chosen = ldCommon.BrowseForTextFile(); }, delegate( Form Dialog )
			{
				// The name box is set before Open is clicked, so the click sees the typed path;
				// the editable DropDown combo is the name field.
				foreach( Control Ctrl in Dialog.Controls )
				{
					ComboBox Name = Ctrl as ComboBox;
					if( Name != null && Name.DropDownStyle == ComboBoxStyle.DropDown )
					{
						Name.Text = FileName;
					}
				}

				foreach( Control Ctrl in Dialog.Controls )
				{
					if( Ctrl is Button && Ctrl.Text == "Open" )
					{
						( (Button) Ctrl ).PerformClick();
					}
				}
			} );
			Assert.Equal( FileName, Chosen );

			// Closing the dialog counts as cancelling, which yields an empty string.
			Assert.Equal( 1, ldTestHelp.CloseModals( delegate { Chosen = ldCommon.BrowseForFile(); } ) );
			Assert.Equal( "", Chosen );
		}

		[Fact]
		public void PathsSplitAndEndAtABackslash()
		{
			string Name, Dir;
			ldCommon.GetFileNameDir( "C:\\data\\file.txt", out Name, out Dir );
			Assert.Equal( "file.txt", Name );
			// The folder keeps its trailing backslash, and a bare name gives an empty folder.
			Assert.Equal( "C:\\data\\", Dir );

			ldCommon.GetFileNameDir( "file.txt", out Name, out Dir );
			Assert.Equal( "file.txt", Name );
			Assert.Equal( "", Dir );

			// The backslash is added only when it is missing, so a path that already ends in one
			// is unchanged.
			Assert.Equal( "C:\\data\\", ldCommon.CorrectFolderPath( "C:\\data" ) );
			Assert.Equal( "C:\\data\\", ldCommon.CorrectFolderPath( "C:\\data\\" ) );
		}
	}
}
