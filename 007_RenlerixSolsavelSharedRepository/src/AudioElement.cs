using System;
using System.IO;
using static Renlerix.Utility.TimeCode;

namespace Renlerix.Solsavel.Shared.RepositoryCommon
{
	/// <summary>
	/// An audio clip: a wave file of Samples samples at SamplesPerSecond, SampleWidth bytes a
	/// sample and Tracks tracks. Frame counts are worked out from the samples at a frame rate.
	/// </summary>
	[Serializable]
	public class AudioElement : Element
	{
		/// <summary>
		/// Storage roots are static, so every audio element in the process shares them.
		/// </summary>
		protected static string mDrive;
		protected static string mSecondaryDrive;

		protected long mSamples;
		protected int mSamplesPerSecond = 48000;
		protected int mSampleWidth = 2;
		protected int mTracks = 2;
		protected int mDefaultTrack = 1;

		public static string Drive
		{
			get { return mDrive; }
			set { mDrive = value; }
		}

		/// <summary>
		/// A path that does not exist is stored as an empty string, as for video elements.
		/// </summary>
		public static string SecondaryDrive
		{
			get { return mSecondaryDrive; }
			set { mSecondaryDrive = Directory.Exists(value) ? value : string.Empty; }
		}

		static AudioElement()
		{
			mDrive = Directory.GetDirectoryRoot(Environment.SystemDirectory + Path.DirectorySeparatorChar);
		}

		public AudioElement()
		{
			mMediaType = MediaType.WaveAudio;
		}

		public AudioElement(AudioElement e) : base(e)
		{
			mSamples = e.Samples;
			mSamplesPerSecond = e.SamplesPerSecond;
			mSampleWidth = e.SampleWidth;
			mTracks = e.Tracks;
			mDefaultTrack = e.DefaultTrack;
		}

		public long Samples
		{
			get { return mSamples; }
			set { mSamples = value; }
		}

		public int SamplesPerSecond
		{
			get { return mSamplesPerSecond; }
			set { mSamplesPerSecond = value; }
		}

		public int SampleWidth
		{
			get { return mSampleWidth; }
			set { mSampleWidth = value; }
		}

		public int Tracks
		{
			get { return mTracks; }
			set { mTracks = value; }
		}

		public int DefaultTrack
		{
			get { return mDefaultTrack; }
			set { mDefaultTrack = value; }
		}

		/// <summary>
		/// Only the file name is kept; the folder comes from the current Drive or SecondaryDrive,
		/// as for video elements.
		/// </summary>
		public override string Filename
		{
			get { return FilenameOnDrives(Drive, SecondaryDrive); }
			set { mFilename = value; }
		}

		/// <summary>
		/// The length of the whole clip in frames at the given rate.
		/// </summary>
		public virtual int Frames(FrameRates frameRate)
		{
			return SamplesToFrame(mSamples, frameRate);
		}

		public int SamplesToFrame(long samples, FrameRates frameRate)
		{
			if (mSamplesPerSecond <= 0)
				return 0;
			return (int)(samples * GetFrameRateAsDouble(frameRate) / mSamplesPerSecond);
		}

		protected long FrameToSamples(int frame, FrameRates frameRate)
		{
			double rate = GetFrameRateAsDouble(frameRate);
			if (rate <= 0)
				return 0;
			return (long)Math.Round(frame * mSamplesPerSecond / rate);
		}

		public bool Equals(AudioElement e)
		{
			return e != null && e.ID == ID && e.Samples == mSamples && e.Filename == Filename;
		}

		public override BasicItem Copy()
		{
			return new AudioElement(this);
		}
	}
}
