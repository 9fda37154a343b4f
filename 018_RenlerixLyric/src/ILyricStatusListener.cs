using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace Renlerix.Lyric {

	#region enums

	// LoadState - keeps track of the lifecycle state of a lyric page
	// when it is loaded into the frame buffer ready to be presented

	public enum LoadState : int {
		/// <summary>
		/// Numeric values are part of the contract with remote peers; add new members at the end
		/// only.
		/// </summary>
		NotLoaded, // raw data not yet loaded into the frame buffer
		Loading, // reserved for future use, not supported now
		Loaded // message loaded into frame buffer on channel
	}
	#endregion enums

	#region observer

	/// <summary>
	/// Represents information announced by lyric mediators.
	/// </summary>
		[Guid("147216B6-1038-4ae5-AF11-4F0F8B6C13EF")]
		[InterfaceType(ComInterfaceType.InterfaceIsDual)] 
	public interface ILyricStatusListener {
		/// <summary>
		/// Unique identifier for this observer.
		/// </summary>
		string ID {
			get;
		}
		/// <summary>
		/// Annouce a new status.
		/// </summary>
		/// <param name="newStatuses">The new statuses</param>
		void StatusChange(IList newStatuses);

		/// <summary>
		/// Returns the last status the listener holds for that channel.
		/// </summary>
		ChannelStatus GetStatus(LyricChannelDefiner theDefiner);
	}
	#endregion observer
}
