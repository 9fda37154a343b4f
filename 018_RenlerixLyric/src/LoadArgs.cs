/*
 * Serializable value bundle holding a message, its target channel and two load flags; it is the
 * single argument of LoadDelegate and of the facade's load methods.
 */
using System;

namespace Renlerix.Lyric {
	/// <summary>
	/// Summary description for LoadArgs.
	/// </summary>
	[Serializable]
	public struct LoadArgs {
		public LyricMessage Message;
		public LyricChannelDefiner Channel;
		public bool ForceLoad;
		public bool ShowFirstFrame;

		public LoadArgs(
			LyricMessage theMessage, 
			LyricChannelDefiner theChannel,
			bool forceLoad,
			bool showFirstFrame
			) {
			Message = theMessage;
			Channel = theChannel;
			ForceLoad = forceLoad;
			ShowFirstFrame = showFirstFrame;
		}
	}
}
