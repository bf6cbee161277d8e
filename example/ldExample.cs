using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using DorsaNor.Common;
using DorsaNor.Controls;
using DorsaNor.DrvCareVista;

namespace DorsaNor.Example
{
	/// <summary>
	/// Example form placing each DorsaNor control once, with the schedule in a label.
	/// </summary>
	public class ldExample : System.Windows.Forms.Form
	{
		/// <summary>
		/// The title a second instance looks for to flash this window.
		/// </summary>
		public const string gTitle = "DorsaNor example";

		private ldFillDirTree m_DirTree = new ldFillDirTree();

		public ldExample()
		{
			this.Text = gTitle;
			this.ClientSize = new Size( 620, 460 );

			ldListBox Names = new ldListBox();
			Names.Fill( new ArrayList( new string[]{ "Alpha", "Beta", "Gamma" } ) );

			ldListView Rows = new ldListView();
			Rows.View = View.Details;
			Rows.Columns.Add( "Name", 90, HorizontalAlignment.Left );
			Rows.Columns.Add( "Value", 90, HorizontalAlignment.Left );
			ArrayList Cells = new ArrayList( new string[]{ "Alpha", "1", "Beta", "2" } );
			Rows.Fill( ref Cells, 2 );

			Schedule Sched = new Schedule();
			Label SchedLabel = new Label();
			SchedLabel.Text = "Schedule: " + Sched.GetDayStr + ", due today: " + Sched.IsDay();

			Control[] Ctrls = { new ldComboBox(), new ldCurrencyTextBox(), new ldDateTextBox(), new ldDecimalTextBox(),
								new ldFileTextBox(), new ldNumberOnlyTextBox(), Names, Rows, SchedLabel };
			int top = 8;

			foreach( Control Ctrl in Ctrls )
			{
				Label Caption = new Label();
				Caption.Text = Ctrl.GetType().Name;
				Caption.SetBounds( 8, top, 130, 20 );
				Ctrl.SetBounds( 140, top, 200, Ctrl is ListBox || Ctrl is ListView ? 80 : 20 );
				top += Ctrl.Height + 8;
				this.Controls.Add( Caption );
				this.Controls.Add( Ctrl );
			}

			TreeView DirTree = new TreeView();
			DirTree.SetBounds( 350, 8, 260, 444 );
			m_DirTree.FillDirTreeView( ref DirTree );
			DirTree.BeforeExpand += new TreeViewCancelEventHandler( this.DirTree_BeforeExpand );
			this.Controls.Add( DirTree );
		}

		/// <summary>
		/// Loads the level below the expanded node's children, once.
		/// </summary>
		private void DirTree_BeforeExpand( object sender, TreeViewCancelEventArgs e )
		{
			DirectoryNode Node = (DirectoryNode) e.Node;

			if( !Node.SubDirectoriesAdded )
			{
				m_DirTree.AddSubDirectories( Node );
			}
		}

		/// <summary>
		/// A single instance: a second one flashes the first one's window and exits.
		/// </summary>
		[STAThread]
		static void Main()
		{
			if( ldCommon.IsInstanceRunning() )
			{
				ldCommon.FlashThisWindow( (IntPtr) ldCommon.GetHandleToWindow( gTitle ) );
				return;
			}

			Application.Run( new ldExample() );
		}
	}
}
