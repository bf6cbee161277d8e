using System;

namespace DorsaNor.Arrays
{
	/// <summary>
	/// Adds a string to an ArrayList only if it is not already there.
	/// </summary>
	public class ldAddToArrayIfUnique
	{
		/// <summary>
		/// Uses the list's own equality, so a second copy of an equal string is never added.
		/// </summary>
		public void AddIfUnique(  ref System.Collections.ArrayList AL, String AddStr )
		{
			if( !AL.Contains( AddStr ) )
			{
				AL.Add( AddStr );
			}
		}
	}
}
