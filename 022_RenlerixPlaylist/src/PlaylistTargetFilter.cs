/*
 * Filters playlist items to those whose target definer ID equals the definer given at
 * construction.
 */
using System;
using Renlerix.Utility;
using Renlerix.Target;

namespace Renlerix.Playlist
{
	public class PlaylistTargetFilter : IPlaylistFilter
	{
		#region Member data

		TargetDefiner mDefiner;

		#endregion
		#region Construction

		public PlaylistTargetFilter( TargetDefiner theDefiner )
		{
			if ( theDefiner == null )
			{
				throw new Exception( "Cannot filter on null target" );
			}
			mDefiner = theDefiner;
		}

		#endregion
		#region IPlaylistFilter Members

		/// <summary>
		/// Each link in the chain is null-checked, so an item without a target or definer is
		/// excluded instead of throwing.
		/// </summary>
		public bool IsItemIncluded( IPlaylistItem theItem )
		{
			if ( theItem != null &&
				 theItem.Target != null &&
				 theItem.Target.TargetDefiner != null &&
				 theItem.Target.TargetDefiner.ID == mDefiner.ID )
			{
				return true;
			}
			return false;
		}

		#endregion
	}
}
