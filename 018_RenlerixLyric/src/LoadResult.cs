using System;

namespace Renlerix.Lyric {
	/// <summary>
	/// Summary description for LoadResult.
	/// </summary>
	[Serializable]
		public class LoadResult {
		/// <summary>
		/// Load outcome returned by ILyricFacade.LoadMessage and LoadDelegate.
		/// </summary>
		public string MessageFilename;
		public LyricChannelDefiner Channel;
		public bool LoadSuccess;
		public bool LoadComplete;
		public int FrameCount;
	}
}
