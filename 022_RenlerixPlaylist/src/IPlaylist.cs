/*
 * Declares the playlist contract. A playlist's items can be found by index, item, ID, base name,
 * or story and class. It can add, move and remove items, copy and update per-item options, hold
 * targets and triggers, and link to another IPlaylist through NextVersion. Through its base
 * interfaces it also requires serialization, cloning and enumeration. The same file declares
 * CurrentItemDel, which ILoadedPlaylistAgent uses for its current-item event. It also declares
 * IBaseTransport, the basic playback control: activate, go to a location, stop an item, set next
 * or current, with loop and direction settings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Runtime.Serialization;
using Renlerix.Asset;
using Renlerix.Target;
using Renlerix.Utility;
using Renlerix.Utility.Options;
using Renlerix.Common.Utilities.RenlerixEventLog;

namespace Renlerix.Playlist
{
	/// <summary>
	/// IPlaylist defines the interface for all Playlist implementations.
	/// </summary>
	public interface IPlaylist : IObjectDefiner, ISerializable, ICloneable, IEnumerable
	{
		#region Properties

		bool Available { get; set; }
		NameValueCollection OutputChannelMap { get; set; }
		IPlaylistItem this[ int index ] { get; }
		IList PlaylistItems { get; }
		ICollection Targets { get; }
		ICollection Triggers { get; }
		int NumItems { get; }
		OptionCollection OptionCollection { get; }
		IPlaylist NextVersion { get; set; }
		IPlaylist NextVersionNoItemOptions { get; }
        int Revision { get; set; }

	    string GroupId { get; set; }
	    DateTime CreatedDate { get; set; }
        bool Dummy { get; set; }

	    string RunningOrderId { get; set; }
	    string ServerName { get; set; }

		#endregion
		#region Methods

		/// <summary>
		/// These two overloads return a Location, while the IPlayableItem overload further down
		/// returns the matching IPlaylistItem itself.
		/// </summary>
		Location FindItem( IPlaylistItem theItem );
		Location FindItem( string theItemID );
	    IList<Location> FindItemsByBaseName(string BaseName);
        
		IPlaylistItem AddItem( IPlayableItem theItem );
		IPlaylistItem AddItem( IPlaylistItem theItem, int Index );
		void MoveItem( IPlaylistItem theItem, int startingIndex, int endIndex );
		void RemoveItem( IPlaylistItem theItem );
		void RemoveItem( IPlaylistItem theItem, int Index );

		IPlaylistItem FindItem( IPlayableItem theItem );
		int GetIndex( IPlaylistItem theItem );
		IPlaylistItem FindItemByID( string playlistItemID );
        List<IPlaylistItem> FindItemByStoryAndClass(string storyId, string classId);

		void AddItems( IList theItems );
		void AddItemsNoTargetChecks(IList theItem);
		void AddExistingItem( IPlaylistItem theItem, int Index );
		void RemoveItems( IList theItems );
		void AddTarget( TargetDefiner theTarget );

		/// <summary>
		/// GetItemsOptions returns options keyed by string, and UpdateItemsOptions takes a
		/// dictionary of that same shape, so one's output can be passed to the other.
		/// </summary>
		List<string> CopyItemOptions( IPlaylist theOldList );
		Dictionary<string, OptionCollection> GetItemsOptions( List<string> theIDs );
        long UpdateItemsOptions(Dictionary<string, OptionCollection> theNewItemsOptions);

        IPlaylistItem UpdateItem(IPlaylistItem theItem);

	    IList PlaylistAsOptionCollectionList();

		void Save();
		void Open();

		#endregion
	}

	/// <summary>
	/// Carries both the current and the next index in one call, so subscribers get the pair
	/// together.
	/// </summary>
	public delegate void CurrentItemDel( int currentIndex, int nextIndex );

	/// <summary>
	/// A transport controller has the basic methods required to control the playback of a 
	/// ILoadedPlaylistAgent.
	/// </summary>
	public interface IBaseTransport
	{
		void ActivatePlaylist();
		void GoTo( Location theLocation );
		void Stop( string itemId );
		void SetNext( IPlaylistItem theItem );
		void SetCurrent( IPlaylistItem theItem );

		/// <summary>
		/// These have the same names and types as LoopEnabled and Direction on IOperationState.
		/// </summary>
		bool LoopEnabled { get; set; }
		OperationDirection Direction { get; set; }
	}
}
