using System;
using Renlerix.Solsavel.Shared.PublicStreams;
using Renlerix.Solsavel.Shared.RepositoryCommon;
using Star.SettingsXpress;

namespace Renlerix.Solsavel.Shared.ChannelPlugIn
{
	/// <summary> 
	/// PlayArguments is a class to store all of the play arguments.
	/// </summary>
	public class PlayArguments
	{
		/// <summary>
		/// Creates the play arguments for the given group
		/// </summary>
		/// <param name="groupToPlay">the group to play</param>
		public PlayArguments(ElementGroup groupToPlay)
		{
			DefaultInitialize();
			Group = groupToPlay;
		}
		/// <summary>
		/// Default Constructor for ManagedObject
		/// </summary>
		public PlayArguments()
		{
			DefaultInitialize();
		}

		/// <summary>
		/// Both constructors share these defaults; -1 frame values mean unset, and normal speed is
		/// 1.0.
		/// </summary>
		protected void DefaultInitialize()
		{
			mGroup = null;
			mStartFrame = -1;
			mStopFrame = -1;
			mPosition = -1;
			mPlaySpeed = 1.0;
			mDoNotShowFirstFrameOnCue = false;
			// Plays to air by default; false sends playback to preview.
			mToAir = true;
			// By default the group's own loop options are used.
			mOverrideGroupLoopOptions = false;
		}
		#region Member Variables
		/// <summary> 
		///  The Element Group that is going to be played.
		/// </summary>
		protected ElementGroup mGroup;
		/// <summary> 
		///  The start frame of the Group
		/// </summary>
		protected int mStartFrame;
		/// <summary> 
		///  The stop frame of the Group
		/// </summary>
		protected int mStopFrame;
		/// <summary> 
		///  The position when the Group begins playing
		/// </summary>
		protected int mPosition;
		/// <summary> 
		///  The Speed of the group ( 1 is normal )
		/// </summary>
		protected double mPlaySpeed;
		/// <summary> 
		/// Used to set the seek off the first frame when a group is cued
		/// </summary>
		protected bool mDoNotShowFirstFrameOnCue;
		/// <summary> 
		/// Play on the Air/preview, by default is true
		/// </summary>
		private bool mToAir;
		/// <summary> 
		/// Override the loop options of the group
		/// </summary>
		private bool mOverrideGroupLoopOptions;
		#endregion
		#region Properties
		/// <summary> 
		/// The Element Group that is going to be played.
		/// </summary>
		public ElementGroup Group
		{
			get{ return this.mGroup; }
			// Null is refused here, but the parameterless constructor leaves the group null until
			// it is set.
			set {if(value==null)
				{
					throw new Exception("Invalid Group entered into Play Arguments.");
				}
				else
				{
					mGroup = value;
				} }
		}
		/// <summary> 
		/// The start frame of the Group
		/// </summary>
		public int StartFrame
		{
			get{ return this.mStartFrame; }
			// No range check is made, so -1 and values past the stop frame are stored as given.
			set { mStartFrame=value; }
		}
		/// <summary> 
		/// The stop frame of the Group
		/// </summary>
		public int StopFrame
		{
			get{ return this.mStopFrame; }
			set { mStopFrame=value; }
		}
		/// <summary> 
		/// The position when the Group begins playing
		/// </summary>
		public int Position
		{
			get{ return this.mPosition; }
			set { mPosition=value; }
		}
		/// <summary> 
		/// The Speed of the group ( 1 is normal )
		/// </summary>
		public double PlaySpeed
		{
			get{ return this.mPlaySpeed; }
			// Stored as given; zero and negative speeds are not refused here.
			set { mPlaySpeed=value; }
		}
		/// <summary> 
		/// Do Not Show First Frame on Cue
		/// </summary>
		public bool DoNotShowFirstFrameOnCue
		{
			get{ return this.mDoNotShowFirstFrameOnCue; }
			set { mDoNotShowFirstFrameOnCue=value; }
		}
		/// <summary> 
		/// Play on the Air
		/// </summary>
		public bool ToAir
		{
			get{ return this.mToAir; }
			set { mToAir=value; }
		}
		/// <summary>
		/// Override the loop options of the group
		/// </summary>
		public bool OverrideGroupLoopOptions
		{
			get{ return this.mOverrideGroupLoopOptions; }
			set { mOverrideGroupLoopOptions=value; }
		}
		#endregion
	}
}
