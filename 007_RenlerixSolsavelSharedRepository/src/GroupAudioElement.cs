using System;
using static Renlerix.Utility.TimeCode;

namespace Renlerix.Solsavel.Shared.RepositoryCommon
{
	/// <summary>
	/// This is an audio element with "grouping" properties
	/// </summary>
	[Serializable]
	public class GroupAudioElement:AudioElement
	{
		protected long					mOffset = 0;
		protected long					mStartSample = 0;
		protected long					mEndSample = 0;
		protected int					mTrack = 0;
		protected GroupElementState		mElementState = GroupElementState.Nothing;


		// default constructor
		public GroupAudioElement()
		{
		}

		/// <summary>
		/// copy from AudioElement constructor
		/// </summary>
		public GroupAudioElement(AudioElement e):base(e)
		{
			// Offset and StartSample are assigned directly, because the Offset setter checks
			// SampleLength, which still depends on EndSample not yet being set.
			mOffset = 0;
			mStartSample = 0;
			// EndSample goes through its setter, so an empty clip (Samples 0) gives -1, which is
			// clamped to 0 instead of throwing.
			EndSample = e.Samples - 1;
			mTrack = e.DefaultTrack;
		}

		/// <summary>
		/// copy constructor
		/// </summary>
		/// <param name="e"></param>
		public GroupAudioElement(GroupAudioElement e):base(e)
		{
			mOffset = e.Offset;
			mStartSample = e.StartSample;
			mEndSample = e.EndSample;
			mTrack = e.Track;
			mElementState = e.ElementState;
		}

		/// <summary>
		/// Gets or sets the element state.
		/// </summary>
		/// <value>The element state.</value>
		public GroupElementState ElementState
		{
			set{mElementState = value;}
			get{return mElementState;}
		}

		/// <summary>
		/// Gets or sets the audio channel / track (1 based)
		/// </summary>
		/// <value>The track.</value>
        public int Track
		{
			get{return mTrack;}
			set{ mTrack = value;}
		}
		
		/// <summary>
		/// Gets or sets the offset in samples 
		/// The starting position of the audio from the beginning of the video
		/// </summary>
		/// <value>The offset.</value>
		public long Offset
		{
			set
			{
				// A negative offset may not exceed the played length, so for SampleLength 1000 the
				// lowest allowed value is -1000.
				if( value < (SampleLength * -1))
					throw new System.ArgumentOutOfRangeException("Offset larger than total length of audio element");
				else
					mOffset = value;
			}
			get
			{
				return mOffset;
			}
		}

		/// <summary>
		/// "Wrapper" for StartSample ... returns the starting position of the clip based on the current
		/// framerate.
		/// </summary>
		public int StartSampleFrame(FrameRates frameRate)
		{
			return SamplesToFrame(mStartSample, frameRate);
		}

		/// <summary>
		/// Sets the start sample based on the passed in frame
		/// </summary>
		/// <param name="startFrame">The frame to set the start sample to</param>
		/// <param name="frameRate">The current framerate</param>
		public void StartSampleFrame(int startFrame, FrameRates frameRate)
		{
			StartSample = FrameToSamples(startFrame, frameRate);
		}

		/// <summary>
		/// Gets or sets the start sample.
		/// </summary>
		/// <value>The start sample.</value>
		public long StartSample
		{
			set
			{
				// A start equal to mSamples is accepted, one past MaxEndSample, and it is not
				// checked against EndSample.
				if (value > mSamples)
					throw new System.ArgumentOutOfRangeException("Start sample greater than total audio samples");
				else mStartSample = value;
			}
			get{return mStartSample;}
		}

		/// <summary>
		/// Gets or sets the end sample.
		/// </summary>
		/// <value>The end sample.</value>
		public long EndSample
		{
			set
			{
                // Negative values clamp to 0 before the range checks, so they never throw for
                // being below zero.
                if (value < 0)
                    value = 0;

				if (value > MaxEndSample)
					throw new System.ArgumentOutOfRangeException("End sample out of range");
				// This check runs against the current start, so when the window moves later,
				// StartSample has to be set before EndSample.
				if (value < mStartSample)
					throw new System.ArgumentOutOfRangeException("End sample must come after start sample");
				mEndSample = value;
			}
			get
			{
				return mEndSample;
			}
		}

		/// <summary>
		/// "Wrapper" for EndSample ... returns the ending position of the clip based on the current
		/// framerate.
		/// </summary>
		public int EndSampleFrame(FrameRates frameRate)
		{
			return SamplesToFrame(mEndSample, frameRate);
		}

		/// <summary>
		/// Sets the end sample based on the passed in frame
		/// </summary>
		/// <param name="endFrame">The frame to set the end sample to</param>
		/// <param name="frameRate">The current framerate</param>
		public void EndSampleFrame(int endFrame, FrameRates frameRate)
		{
			EndSample = FrameToSamples(endFrame, frameRate);
		}

		/// <summary>
		/// Gets the maximum end sample.
		/// </summary>
		/// <value>The max end sample.</value>
		public long MaxEndSample
		{
			get
			{
				// For an empty clip this keeps the maximum at 0 instead of -1.
				if (mSamples < 1) return mSamples;
				else return mSamples - 1;
			}
		}

        public long MaxEndFrame(FrameRates frameRate)
        {
            return SamplesToFrame(MaxEndSample, frameRate);
        }

		/// <summary>
		/// Gets the length portion of a clip that will play (in samples)
		/// </summary>
        /// <value>The sample length.</value>
		public long SampleLength
		{
			// Both bounds are inclusive, yet this is their plain difference: samples 0 to 999 give
			// 999, not 1000.
			get{return mEndSample - mStartSample;}
		}

		/// <summary>
		/// "Wrapper" for SampleLength ... returns the length portion of a clip that will play 
		/// based on the current framerate.
		/// </summary>
		public int LengthInGroup(FrameRates frameRate)
		{
			// The offset is added, so for a positive offset the result reaches the clip's end
			// measured from the group start.
			return SamplesToFrame(SampleLength + Offset, frameRate);
		}


		/// <summary>
		/// "Wrapper" for SampleLength ... returns the length portion of a clip that will play 
		/// based on the current framerate.
		/// </summary>
		/// <param name="frameRate">The current framerate</param>
		/// <returns></returns>
		public int FrameLength(FrameRates frameRate)
		{
			return SamplesToFrame(SampleLength, frameRate);
		}

		/// <summary>
		/// See AudioElement.Frames
		/// </summary>
		/// <param name="frameRate"></param>
		/// <returns></returns>
		public override int Frames(FrameRates frameRate)
		{
			// With a positive offset, the frame count covers the delay plus the samples after the
			// trim start, e.g. 100 + (5000 - 200) = 4900 samples.
			if (mOffset > 0)
			{
				return SamplesToFrame(mSamples + (mOffset - mStartSample), frameRate);
			}
			else
			{
				return base.Frames(frameRate);
			}
		}

		/// <summary>
		/// internal equals method
		/// </summary>
		/// <param name="e"></param>
		/// <returns></returns>
		public bool Equals(GroupAudioElement e)
		{
			// Equality also needs the base element fields to match, not only the grouping fields.
			if (e==null)
				return false;
			
			if (!base.Equals(e))
				return false;
			
			return (e.ElementState==mElementState &&
				e.Offset==mOffset &&
				e.StartSample==mStartSample &&
				e.EndSample==mEndSample &&
				e.Track==mTrack);
		}

		public override void InstanceAsCopy()
		{

		}
	}
}
