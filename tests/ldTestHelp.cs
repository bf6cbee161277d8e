using System;
using System.Windows.Forms;
using Xunit;

// WinForms under Mono shares one X connection: tests run one at a time.
[assembly: CollectionBehavior( CollectionBehavior.CollectionPerAssembly )]

namespace DorsaNor.Tests
{
	/// <summary>
	/// Places controls on a shown form, types into them and closes the modal forms they open.
	/// </summary>
	public static class ldTestHelp
	{
		private static readonly System.Reflection.MethodInfo gwndProc = typeof( Control ).GetMethod( "WndProc",
			System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance );

		/// <summary>
		/// Shows a form holding the controls, stacked, and processes its messages.
		/// </summary>
		public static Form Show( params Control[] Controls )
		{
			Form TestForm = new Form();
			int top = 0;

			foreach( Control Ctrl in Controls )
			{
				Ctrl.Top = top;
				top += Ctrl.Height + 4;
				TestForm.Controls.Add( Ctrl );
			}

			TestForm.Show();
			Application.DoEvents();

			return TestForm;
		}

		/// <summary>
		/// Gives the control the focus, as a click would, and processes the messages that follow.
		/// </summary>
		public static void Focus( Control Ctrl )
		{
			Ctrl.Focus();
			Application.DoEvents();
		}

		/// <summary>
		/// Types the text into the control as keystrokes: one WM_CHAR each, through its WndProc.
		/// </summary>
		public static void Type( Control Ctrl, string Text )
		{
			foreach( char c in Text )
			{
				gwndProc.Invoke( Ctrl, new object[]{ Message.Create( Ctrl.Handle, 0x0102, (IntPtr) c, IntPtr.Zero ) } );
				Application.DoEvents();
			}
		}

		/// <summary>
		/// Sends a key going down to the control, as WM_KEYDOWN through its WndProc.
		/// </summary>
		public static void KeyDown( Control Ctrl, Keys Key )
		{
			gwndProc.Invoke( Ctrl, new object[]{ Message.Create( Ctrl.Handle, 0x0100, (IntPtr) Key, IntPtr.Zero ) } );
			Application.DoEvents();
		}

		/// <summary>
		/// Runs the action while a timer closes each modal form it opens; returns how many it closed.
		/// </summary>
		public static int CloseModals( Action Act )
		{
			return AnswerModals( Act, delegate( Form Modal ) { Modal.Close(); } );
		}

		/// <summary>
		/// Runs the action while a timer hands each modal form it opens to Answer, which must close
		/// it; returns how many it handed on.
		/// </summary>
		public static int AnswerModals( Action Act, Action<Form> Answer )
		{
			int Closed = 0;
			Timer CloseTimer = new Timer();
			CloseTimer.Interval = 200;
			CloseTimer.Tick += delegate
			{
				foreach( Form Modal in new System.Collections.ArrayList( Application.OpenForms ) )
				{
					if( Modal.Modal && Modal.Visible )
					{
						Closed++;
						Answer( Modal );
					}
				}
			};

			CloseTimer.Start();
			Act();
			CloseTimer.Stop();
			CloseTimer.Dispose();

			return Closed;
		}
	}
}
