using System;
using Renlerix.Solsavel.Shared.PublicStreams;

namespace Renlerix.Solsavel.Shared.ChannelPlugIn
{

	/// <summary>
	/// Transition Arguments class
	/// </summary>
	[Serializable()]
	public class TransitionArguments
	{
		/// <summary>
		/// Softness is clamped to the range 0 to 127, so for example 200 is stored as 127 and -5 as
		/// 0.
		/// </summary>
		readonly int MaximumSoftness = 127;
		#region Fields
		private TransitionModes	mMode;
		private int				mDuration;
		private int				mSoftness;
		private string			mWipeFilename;
		#endregion Fields


		#region Properties
		/// <summary>
		/// The duration to use for the transition
		/// </summary>
		public int					Duration			
		{
			set
			{
				// Negative durations are stored as 0 instead of being rejected.
				if (value < 0)
					mDuration = 0;
				else
					mDuration = value;
			}
			get	{ return mDuration; }
		}
		/// <summary>
		/// The transition mode to use for the operation
		/// </summary>
		public TransitionModes		Mode				
		{
			set{ mMode = value;}
			get	{ return mMode; }
		}
		/// <summary>
		/// The softness to use for the operation (if the operation can take this parameter)
		/// </summary>
		public int					Softness			
		{
			set 
			{ 
				if (value >= 0 && value <= MaximumSoftness)
					mSoftness = value;
				else if (value < 0)
					mSoftness = 0;
				else
					mSoftness = MaximumSoftness;
			}
			get	{ return mSoftness; }
		}
		/// <summary>
		/// The filename for the wipe file being used (if the operation can take this parameter)
		/// </summary>
		public string				WipeFilename	
		{
			set
			{
				// Null is stored as an empty string so readers never see a null filename.
				if (value == null)
					mWipeFilename = string.Empty;
				else
					mWipeFilename = value;
			}
			get { return mWipeFilename; }
		}
		#endregion Properties

		#region Constructors
		/// <summary>
		/// The default constructor
		/// </summary>
		public TransitionArguments()
		{
			DefaultInitialize();
		}
		#endregion Constructors

		#region Methods
		/// <summary>
		/// Defaults are a zero-length Fade with no softness and no wipe file.
		/// </summary>
		protected void DefaultInitialize()
		{
			mDuration = 0;
			mMode = TransitionModes.Fade;
			mSoftness = 0;
			mWipeFilename = string.Empty;
		}
		#endregion Methods
	}
}
