using System;

namespace Renlerix.Solsavel.Shared.RepositoryCommon
{
	/// <summary>
	/// A video element with its place in a group: the frames played (StartFrame to EndFrame), the
	/// position and size in the group, its offset and track, and whether it is the group's primary
	/// video. The video counterpart of GroupAudioElement.
	/// </summary>
	[Serializable]
	public class GroupVideoElement : VideoElement
	{
		protected int mStartFrame = 0;
		protected int mEndFrame = 0;
		protected bool mUseKey;
		protected bool mHoldLastFrame;
		protected bool mPrimaryVideo;
		protected int mGroupWidth;
		protected int mGroupHeight;
		protected int mGroupX;
		protected int mGroupY;
		protected long mOffset;
		protected int mTrack;
		protected GroupElementState mElementState = GroupElementState.Nothing;

		public GroupVideoElement()
		{
		}

		/// <summary>
		/// A video element placed whole in a group: every frame plays, at the element's own size.
		/// </summary>
		public GroupVideoElement(VideoElement e) : base(e)
		{
			mEndFrame = e.Frames > 0 ? e.Frames - 1 : 0;
			mGroupWidth = e.Width;
			mGroupHeight = e.Height;
			mGroupX = e.X;
			mGroupY = e.Y;
			mTrack = e.DefaultTrack;
		}

		public GroupVideoElement(GroupVideoElement e) : base(e)
		{
			mStartFrame = e.StartFrame;
			mEndFrame = e.EndFrame;
			mUseKey = e.UseKey;
			mHoldLastFrame = e.HoldLastFrame;
			mPrimaryVideo = e.PrimaryVideo;
			mGroupWidth = e.GroupWidth;
			mGroupHeight = e.GroupHeight;
			mGroupX = e.GroupX;
			mGroupY = e.GroupY;
			mOffset = e.Offset;
			mTrack = e.Track;
			mElementState = e.ElementState;
		}

		public int StartFrame { get { return mStartFrame; } set { mStartFrame = value; } }
		public int EndFrame { get { return mEndFrame; } set { mEndFrame = value; } }
		public bool UseKey { get { return mUseKey; } set { mUseKey = value; } }
		public bool HoldLastFrame { get { return mHoldLastFrame; } set { mHoldLastFrame = value; } }
		public bool PrimaryVideo { get { return mPrimaryVideo; } set { mPrimaryVideo = value; } }
		public int GroupWidth { get { return mGroupWidth; } set { mGroupWidth = value; } }
		public int GroupHeight { get { return mGroupHeight; } set { mGroupHeight = value; } }
		public int GroupX { get { return mGroupX; } set { mGroupX = value; } }
		public int GroupY { get { return mGroupY; } set { mGroupY = value; } }
		public long Offset { get { return mOffset; } set { mOffset = value; } }
		public int Track { get { return mTrack; } set { mTrack = value; } }
		public GroupElementState ElementState { get { return mElementState; } set { mElementState = value; } }

		public bool Equals(GroupVideoElement e)
		{
			if (e == null)
				return false;
			return e.ID == ID && e.StartFrame == mStartFrame && e.EndFrame == mEndFrame &&
				e.GroupX == mGroupX && e.GroupY == mGroupY && e.Offset == mOffset && e.Track == mTrack &&
				e.ElementState == mElementState;
		}

		public override BasicItem Copy()
		{
			return new GroupVideoElement(this);
		}
	}
}
