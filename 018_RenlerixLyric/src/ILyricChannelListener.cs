using Renlerix.Communications;
using Renlerix.Communications.Remoting;
using Renlerix.Communications.Services;

namespace Renlerix.Lyric {
	#region observer interface

	/// <summary>
	/// Represents information which Lyric mediators can announce
	/// </summary>
	public interface ILyricChannelListener {

		/// <summary>
		/// The channel we are interested in
		/// </summary>
		LyricChannelDefiner InterestingChannel{get;}
		/// <summary>
		///Annouce a new status.
		/// </summary>
		///<param name="newStatus">new status of that channel</param>
		void StatusChange(ChannelStatus newStatus);
	}

	#endregion observer interface
}
