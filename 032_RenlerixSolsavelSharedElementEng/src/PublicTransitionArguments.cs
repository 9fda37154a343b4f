/*
 * Holds the default transition for a stream as a mode, duration, softness and wipe file, and
 * clamps values as they are set so readers never get a negative duration, a softness outside 0 to
 * 127, or a null filename. A new instance is a Cut with zero duration, zero softness and an empty
 * filename.
 */
namespace Renlerix.Solsavel.Shared.ElementEngineCommon
{
	using System;
	using Renlerix.Solsavel.Shared.PublicStreams;

	/// <summary>
	/// Summary description for PublicTransitionArguments.
	/// </summary>
	[Serializable]
	public class PublicTransitionArguments
	{
		#region protected data members
		private TransitionModes mMode;
		private int mDuration;
		private int mSoftness;
		private string mWipeFilename;
		#endregion

		#region PublicProperties
		public int Duration
		{
			get { return mDuration; }
			set
			{
				// No upper bound; only negatives are raised, e.g. -5 is stored as 0.
				if (value < 0)
				{
					mDuration = 0;
				}
				else
				{
					mDuration = value;
				}
			}
		}
		public TransitionModes Mode
		{
			get { return mMode; }
			set { mMode = value; }
		}
		public int Softness
		{
			get { return mSoftness; }
			set
			{
				// Out-of-range values are pinned to the nearer end, e.g. 200 becomes 127 and -3
				// becomes 0.
				if ((value >= 0) && (value <= MaximumSoftness))
				{
					mSoftness = value;
				}
				else if (value < 0)
				{
					mSoftness = 0;
				}
				else
				{
					mSoftness = MaximumSoftness;
				}
			}
		}
		public string WipeFilename
		{
			get { return mWipeFilename; }
			set
			{
				if (value == null)
				{
					mWipeFilename = string.Empty;
				}
				else
				{
					mWipeFilename = value;
				}
			}
		}
		#endregion

		#region Constructor
		public PublicTransitionArguments()
		{
			DefaultInitialize();
		}
		#endregion

		protected void DefaultInitialize()
		{
			mDuration = 0;
			mMode = TransitionModes.Cut;
			mSoftness = 0;
			mWipeFilename = string.Empty;
		}

		/// <summary>
		/// Set by the field initializer before any constructor body runs.
		/// </summary>
		private readonly int MaximumSoftness = 127;
	}
}
