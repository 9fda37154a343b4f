using System;
using System.Runtime.InteropServices;

namespace Renlerix.Lyric {
	/// <summary>
	/// Summary description for ChannelStatus.
	/// </summary>
	[Serializable]
		[ComVisible(false)]
	public class ChannelStatus : ICloneable {

		/// <summary>
		/// Frame value meaning the current frame is not known; a new status starts with it.
		/// </summary>
		public const int FrameUnknown = -1;

		private LoadState			mLoadState;
		private AnimationState mAnimationState;
		private string				mMessageFilename;
		private bool				mIsActive;
		private LyricChannelDefiner mChannel;

		private bool				mIsAvailableForMessageLoad;
		private bool				mIsAvailableForClipLoad;
		private long				mFrame;

		#region UI

		// To support the UI
		/// <summary>
		/// This convenience function is here because the UI needs to make a determination based 
		/// on the presence and/or state of a clip on the message.
		/// </summary>
		public bool AvailableToLoad(LyricMessage theMessage) {
			// A clip message is judged by the clip-load flag, any other message by the
			// message-load flag.
			if (theMessage == null) {
				return false;
			}
			if (theMessage.HasClip) {
				return mIsAvailableForClipLoad;
			}
			else {
				return mIsAvailableForMessageLoad;
			}
		}

		#endregion UI

		#region construction

		public ChannelStatus(LyricChannelDefiner theChannel) {
			mLoadState = LoadState.NotLoaded;
			mIsActive = false;
			mChannel = theChannel;
			mIsAvailableForClipLoad = false;
			mIsAvailableForMessageLoad = false;
			mAnimationState = AnimationState.Idle;
			mFrame = FrameUnknown;
		}

		/// <summary>
		/// Shares the same Channel object rather than copying it.
		/// </summary>
		public object Clone() {
			ChannelStatus ret = new ChannelStatus(this.Channel);
			ret.LoadState = this.LoadState;
			ret.IsActive = this.IsActive;
			ret.MessageFilename = this.MessageFilename;
			ret.IsAvailableForClipLoad = this.IsAvailableForClipLoad;
			ret.IsAvailableForMessageLoad = this.IsAvailableForMessageLoad;
			ret.AnimationState = this.AnimationState;
			ret.Frame = this.Frame;
			return ret;
		}

		#endregion construction

		#region compare

		/// <summary>
		/// Compare from the point of view of the new status values, oldMe
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public override bool Equals(object obj) {
			// Channel is not compared, so two statuses for different channels with the same values
			// count as equal. GetHashCode is not overridden to match, so do not use these as
			// hashtable keys. The message filename is compared by value.
			ChannelStatus status = obj as ChannelStatus;
			if (status == null) {
				return false;
			}
			if (status.LoadState != this.LoadState) {
				return false;
			}
			if (status.IsActive != this.IsActive) {
				return false;
			}
			if (status.MessageFilename != this.MessageFilename)  {
				return false;
			}
			if (status.IsAvailableForClipLoad != IsAvailableForClipLoad) {
				return false;
			}
			if (status.IsAvailableForMessageLoad != IsAvailableForMessageLoad) {
				return false;
			}
			if (status.AnimationState != AnimationState) {
				return false;
			}
			if (status.Frame != Frame) {
				return false;
			}
			return true;
		}

		#endregion compare

		#region properties

		public AnimationState AnimationState {
			get {
				return mAnimationState;
			}
			set {
				mAnimationState = value;
			}
		}

		public LoadState LoadState {
			get {
				return mLoadState;
			}
			set {
				mLoadState = value;
			}
		}

		public long Frame {
			get {
				return mFrame;
			}
			set {
				mFrame = value;
			}
		}

		public LyricChannelDefiner Channel {
			get {
				return mChannel;
			}
			set {
				mChannel = value;
			}
		}

		public bool IsActive {
			get {
				return mIsActive;
			}
			set {
				mIsActive = value;
			}
		}

		public bool IsAvailableForClipLoad {
			get {
				return mIsAvailableForClipLoad;
			}
			set {
				mIsAvailableForClipLoad = value;
			}
		}

		public bool IsAvailableForMessageLoad {
			get {
				return mIsAvailableForMessageLoad;
			}
			set {
				mIsAvailableForMessageLoad = value;
			}
		}

		public string MessageFilename {
			get {
				return mMessageFilename;
			}
			set {
				mMessageFilename = value;
			}
		}
		#endregion properties

	}

	#region enums

	// AnimationState - keeps track of whether or not the 
	// animation of a lyric page is running still

	[ComVisible(false)]
	public enum AnimationState : int {
		Idle, // no animation is running
		Playing, // animation is running
		Paused, // animation is paused
		Completed // animation has stopped
	}
	#endregion enums
}
