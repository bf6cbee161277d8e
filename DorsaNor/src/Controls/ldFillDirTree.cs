using System;
using System.Windows.Forms;
using System.IO;

namespace DorsaNor.Controls
{
	public class DirectoryNode : System.Windows.Forms.TreeNode
	{
		/// <summary>
		/// Set once the grandchildren have been loaded, so expanding again does not add them twice.
		/// </summary>
		public bool SubDirectoriesAdded;

		public DirectoryNode( string text ) : base( text )
		{
		}
	}

	public class ldFillDirTree
	{
		public void FillDirTreeView( ref TreeView TView ) 
		{
			//For example:  "C:\", "D:\", "E:\".

			foreach( string s in System.Environment.GetLogicalDrives() )
			{
				DirectoryNode dirNode = new DirectoryNode(s); 
				TView.Nodes.Add( dirNode ); 
				// Loads only one level below each drive; deeper levels are added as nodes are
				// expanded.
				AddDirectories( dirNode );
			} 
		}

		//Adds the subdirectories of the node's folder as child nodes.
		public void AddDirectories(  TreeNode node )
		{
			try
			{
				//Create a DirectoryInfo based on the complete path of the passed TreeNode:

				DirectoryInfo dir = new DirectoryInfo( GetPathFromNode(node) );

				//Check to see whether it actually exists: 

				if( dir.Exists ) 
				{ 
					// Get all the directories in the given path: 
					DirectoryInfo[] directories = dir.GetDirectories();

					// Loop through the list of subdirectories, and add a new TreeNode for each one to the node list. 
					for( int i = 0 ; i < directories.Length ; i++ )
					{
						string dirStr = directories[i].Name.ToUpper();

						//Sieve out all the unneeded folders.
						if( !dirStr.Equals( "." ) &&
							!dirStr.Equals( ".." ) &&
							!dirStr.Equals( "RECYCLE" ) && 
							!dirStr.Equals( "RECYCLED" ) && 
							!dirStr.Equals( "RECYCLER" ) &&
							!dirStr.Equals( "SYSTEM VOLUME INFORMATION" ) )
						{
							node.Nodes.Add( new DirectoryNode( directories[i].Name ) );
						}
					}
				}
			}
			catch( IOException ie ) {MessageBox.Show( ie.ToString() );}
			catch( Exception e ) {MessageBox.Show( e.ToString() ); }
		}

		//Called when a node is expanded, if its children have not been added yet.
		public void AddSubDirectories( DirectoryNode node )
		{
			//Iterate through each child of the current node, and add their child directories: 

			for( int i = 0 ; i < node.Nodes.Count ; i++ )
			{
				// Loads each child's children one level ahead, so expandable nodes already show
				// they have children.
				AddDirectories( node.Nodes[i] );
			}

			//Flag the current node so that its children are not added again:
			node.SubDirectoriesAdded = true;
		}

		//Returns the complete path of a TreeNode.
		public string GetPathFromNode( TreeNode node ) 
		{ 
			// A root node's text is the drive string such as "C:\", which Path.Combine extends.
			if( node.Parent == null )
			{
				return node.Text; 
			}
		
			return Path.Combine( GetPathFromNode( node.Parent ), node.Text ); 
		}
	}
}
