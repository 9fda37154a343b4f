namespace Renlerix.Solsavel.Shared.ElementEngineCommon
{
	using System;
	using Renlerix.Solsavel.Shared.RepositoryCommon;

	/// <summary>
	/// Summary description for PublicPlayArguments.
	/// </summary>
	[Serializable]
	public class PublicPlayArguments
	{
		#region Protected Data Members
		/// <summary>
		/// The element group that is to be played
		/// </summary>
		protected ElementGroup mGroup;
		/// <summary>
		/// The frame the group should start playing from
		/// </summary>
		protected int mStartFrame;
		/// <summary>
		/// The frame the group should stop playing at
		/// </summary>
		protected int mStopFrame;
		/// <summary>
		/// Load the element to this group list position
		/// </summary>
		protected int mPosition;
		/// <summary>
		/// The speed that the group should be played at
		/// </summary>
		protected double mPlaySpeed;
		/// <summary>
		/// True to cue the element and not to show the first
		/// frame, false to show the first frame
		/// </summary>
		protected bool mDoNotShowFirstFrameOnCue;

		/// <summary>
		/// True by default, so a group is taken to air when played unless this is cleared.
		/// </summary>
		private bool mToAir;
		private bool mOverrideGroupLoopOptions;
		#endregion

		#region Public Properties
		/// <summary>
		/// Gets/Sets the element group that is to be played
		/// </summary>
		public ElementGroup Group
		{
			get { return mGroup; }
			set
			{
				// Null is rejected here, but DefaultInitialize still leaves mGroup null, so a
				// default-constructed instance has no group until one is set.
				if (value == null)
				{
					throw new Exception("Invalid Group entered into Play Arguments.");
				}
				mGroup = value;
			}
		}
		/// <summary>
		/// Gets/sets the frame the group should start playing from
		/// </summary>
		public int StartFrame
		{
			get { return mStartFrame; }
			set { mStartFrame = value; }
		}
		/// <summary>
		/// Gets/Sets the frame the group should stop playing at
		/// </summary>
		public int StopFrame
		{
			get { return mStopFrame; }
			set { mStopFrame = value; }
		}
		/// <summary>
		/// Gets/Sets the position this group is supposed to be loaded to in the
		/// group list when it is queued up for take
		/// </summary>
		public int Position
		{
			get { return mPosition; }
			set { mPosition = value; }
		}
		/// <summary>
		/// Gets/Sets the speed the group should be played at
		/// </summary>
		public double PlaySpeed
		{
			get { return mPlaySpeed; }
			set { mPlaySpeed = value; }
		}
		/// <summary>
		/// Gets/sets the flag to cause the first frame to show on cue or not
		/// </summary>
		public bool DoNotShowFirstFrameOnCue
		{
			get { return mDoNotShowFirstFrameOnCue; }
			set { mDoNotShowFirstFrameOnCue = value; }
		}
		/// <summary>
		/// Gets/Sets whether the group should be taken to air or not when it is played
		/// </summary>
		public bool ToAir
		{
			get { return mToAir; }
			set { mToAir = value; }
		}
		public bool OverrideGroupLoopOptions
		{
			get { return mOverrideGroupLoopOptions; }
			set { mOverrideGroupLoopOptions = value; } 
		}
		#endregion

		#region Constructors
		/// <summary>
		/// Constructs a new play arguments object
		/// </summary>
		public PublicPlayArguments()
		{
			DefaultInitialize();
		}
		/// <summary>
		/// Constructs a new play arguments object
		/// </summary>
		/// <param name="groupToPlay">The group to play with these argumehts</param>
		public PublicPlayArguments(ElementGroup groupToPlay)
		{
			DefaultInitialize();
			// Set through the property so a null group throws here instead of being stored.
			Group = groupToPlay;
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Defaults: -1 for start, stop and position leaves those choices unset, and a play speed
		/// of 1 is normal speed.
		/// </summary>
		protected void DefaultInitialize()
		{
			mGroup = null;
			mStartFrame = -1;
			mStopFrame = -1;
			mPosition = -1;
			mPlaySpeed = 1;
			mDoNotShowFirstFrameOnCue = false;
			mToAir = true;
			mOverrideGroupLoopOptions = false;
		}
		#endregion
	}
}
