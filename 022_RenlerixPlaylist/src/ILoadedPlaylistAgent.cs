using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Permissions;
using Renlerix.Command;
using Renlerix.Debug;
using Renlerix.Options;
using Renlerix.Utility;
using Renlerix.Utility.Options;
using Renlerix.Communications.Services;
using Renlerix.Communications;

namespace Renlerix.Playlist
{
	/// <summary>To be implemented by LoadedPlaylistAgent instances. These are returned by the IPlaylistService's
	/// LoadPlaylist method, and store a reference to everything the Playlist Service needs to know about a loaded
	/// playlist.</summary>
	public interface ILoadedPlaylistAgent : IDisposable
	{
		/// <summary>
		/// A loaded playlist exposes its state, its statuses and its transport to the playlist
		/// service.
		/// </summary>
		IServiceAgent ServiceAgent { get; }
		ILoadedPlaylistState PlaylistState { get; }
		IPlaylist Playlist { get; }
		IList ItemStatuses { get; }
		PlaylistItemStatus GetStatus( int index );
		ITransport Transport { get; }

		event StatusChangeDel StatusChangeEvent;
		event CurrentItemDel CurrentItemChangedEvent;
		event EmptyDelegate PlaylistChangeEvent;
		event EmptyDelegate PlaylistNextVersionAvailableEvent;
		event BoolDelegate TargetsAvailable;

		/// <summary>
		/// The current and next items, each captured together with its status.
		/// </summary>
		LoadedPlaylistItem[] CurrentNextItems { get; }
		/// <summary>This is a reference to the LPS that this LPA was created by. This must not be null or vital
		/// infrastructure will fail. This is done to allow this LPA to act as a proxy for the service.</summary>
		IPlaylistService PlaylistService { get; }

		/// <summary>Start or restart watching this playlist for changes. If the playlist is already being watched,
		/// this method will do nothing.</summary>
		void StartPollingPlaylist();
		/// <summary>Stop watching this playlist for changes. If the playlist is not being watched, this method
		/// will do nothing.</summary>
		void StopPollingPlaylist();

		bool NextIsDummy { get; set; }
		/// <summary>
		/// Returns the GUI and poller handshake object, which both sides share for this loaded
		/// playlist.
		/// </summary>
		CGuiInstruction GetGuiInstructions();
        bool IsNextVersionNull();
		void SetHasActiveTab(bool boolval);
		bool GetHasActiveTab();
        /// <summary>
        /// Returns the playlist and its statuses through ref, so that one call can hand back both
        /// as a matching pair.
        /// </summary>
        void GetPlaylistAndStatuses(ref IPlaylist playlist, ref IList statuses);
	}
}
