/*
 * Serializable value bundle holding a message, its channel, a force flag, and the names and
 * durations of the in and out transitions; it is the single argument of PlayDelegate and of the
 * facade's play methods.
 */
using System;

namespace Renlerix.Lyric{
	/// <summary>
	/// Summary description for PlayArgs.
	/// </summary>
	/// 
	[Serializable]
		public struct PlayArgs{
		public LyricMessage Message;
		public LyricChannelDefiner Channel;
		public bool ForceLoad;
		public string InTransition;
		public string OutTransition;
		public int InTransitionDuration;
		public int OutTransitionDuration;

	 
		public PlayArgs(
			LyricMessage theMessage, 
			LyricChannelDefiner theChannel,
			bool forceLoad,
			string theTransition,
			string theOutTransition,
			int	TheInDuration,
			int	TheOutDuration
			) {
			Message = theMessage;
			Channel = theChannel;
			ForceLoad = forceLoad;
			// Arguments map by position: theTransition becomes InTransition and TheInDuration
			// becomes InTransitionDuration.
			InTransition = theTransition;
			OutTransition = theOutTransition;
			InTransitionDuration = TheInDuration;
			OutTransitionDuration = TheOutDuration;
		}
	}
}
