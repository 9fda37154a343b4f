using System;

namespace Renlerix.Utility
{
	/// <summary>
	/// A SMPTE time code: a frame count at a frame rate, shown as "hh:mm:ss:ff" ("hh:mm:ss;ff" for
	/// drop-frame rates) and converted to and from audio samples (48 kHz unless SampleRate is set).
	/// </summary>
	[Serializable]
	public class TimeCode
	{
		/// <summary>
		/// The frame rates under every name the callers use; aliases share the value of their rate.
		/// </summary>
		public enum FrameRates
		{
			Unknown = 0,
			Der = Unknown,
			/// <summary>23.976 frames a second, non-drop.</summary>
			FR23_98 = 1,
			FR23 = FR23_98,
			FR_NDF_23976 = FR23_98,
			RateCinema = FR23_98,
			FR24 = 2,
			FR_FILM = FR24,
			RateEBU = FR24,
			FR25 = 3,
			FPS_25 = FR25,
			Pal = FR25,
			FR_PAL = FR25,
			RateSD = FR25,
			/// <summary>29.97 frames a second, non-drop.</summary>
			FR29_97 = 4,
			NTSC = FR29_97,
			NIFPS30 = FR29_97,
			FR_NDF_2997 = FR29_97,
			RateGBR = FR29_97,
			FPS_2997 = FR29_97,
			FRAMERATE_SCAN_NTSC = FR29_97,
			Smpte30Fd = FR29_97,
			/// <summary>29.97 frames a second, drop-frame.</summary>
			FR30D = 5,
			TC2997Drop = FR30D,
			FR_DF_29_97 = FR30D,
			FRAME_29_97df = FR30D,
			Smpte29Fd = FR30D,
			FR30 = 6,
			FR30_00 = FR30,
			FPS_30 = FR30,
			RateSmpte = FR30,
			FR_NTSC = FR30,
			FR48 = 7,
			FR50 = 8,
			RateSDP50 = FR50,
			/// <summary>59.94 frames a second, non-drop.</summary>
			FR59 = 9,
			NIFPS60 = FR59,
			FR_NDF_5994 = FR59,
			RateSDP60 = FR59,
			/// <summary>59.94 frames a second, drop-frame.</summary>
			FR60D = 10,
			FR_DF_59_94 = FR60D,
			FR60 = 11,
			RateSmpteP60 = FR60,
			/// <summary>A plain frame count, counted in 30-frame seconds.</summary>
			FR_FRAMECOUNT = 12
		}

		#region Constructors

		public TimeCode()
		{
		}

		#endregion

		#region Public Properties

		public FrameRates FrameRate
		{
			get
			{
				return mFrameRate;
			}
			set
			{
				mFrameRate = value;
			}
		}

		public int SampleRate
		{
			get
			{
				return mSampleRate;
			}
			set
			{
				mSampleRate = value;
			}
		}

		public int Frames
		{
			get
			{
				return mFrames;
			}
			set
			{
				mFrames = value;
				mSampleRemainder = 0;
			}
		}

		/// <summary>
		/// The samples that fill whole frames; setting it keeps the samples short of a frame in
		/// SampleRemainder.
		/// </summary>
		public long Samples
		{
			get
			{
				return FramesToSamples(mFrames);
			}
			set
			{
				int numerator, denominator, nominal, drop;
				GetRate(mFrameRate, out numerator, out denominator, out nominal, out drop);
				mFrames = (int)(value * numerator / ((long)mSampleRate * denominator));
				mSampleRemainder = (int)(value - FramesToSamples(mFrames));
			}
		}

		public int SampleRemainder
		{
			get
			{
				return mSampleRemainder;
			}
		}

		public string TimeCodeString
		{
			get
			{
				int numerator, denominator, nominal, drop;
				GetRate(mFrameRate, out numerator, out denominator, out nominal, out drop);
				long frame = mFrames;
				if (drop > 0)
				{
					// Put back the labels that drop-frame skips: drop of them each minute, except
					// every tenth minute.
					long framesPerMinute = nominal * 60 - drop;
					long framesPer10Minutes = framesPerMinute * 10 + drop;
					long tens = frame / framesPer10Minutes;
					long rest = frame % framesPer10Minutes;
					frame += drop * 9 * tens;
					if (rest > drop)
					{
						frame += drop * ((rest - drop) / framesPerMinute);
					}
				}
				long ff = frame % nominal;
				long seconds = frame / nominal;
				return string.Format("{0:00}:{1:00}:{2:00}{3}{4:00}", seconds / 3600, (seconds / 60) % 60, seconds % 60, drop > 0 ? ";" : ":", ff);
			}
			set
			{
				string[] parts = value.Trim().Split(':', ';', '.');
				if (parts.Length != 4)
				{
					throw new FormatException("A time code reads hh:mm:ss:ff, not \"" + value + "\"");
				}
				int numerator, denominator, nominal, drop;
				GetRate(mFrameRate, out numerator, out denominator, out nominal, out drop);
				long hours = long.Parse(parts[0]);
				long minutes = long.Parse(parts[1]);
				long seconds = long.Parse(parts[2]);
				long ff = long.Parse(parts[3]);
				long totalMinutes = hours * 60 + minutes;
				long frame = ((totalMinutes * 60) + seconds) * nominal + ff;
				frame -= drop * (totalMinutes - totalMinutes / 10);
				Frames = (int)frame;
			}
		}

		#endregion

		#region Public Static Functions

		/// <summary>
		/// The frames a second of a rate; 0 for Unknown.
		/// </summary>
		public static double GetFrameRateAsDouble(FrameRates theRate)
		{
			if (theRate == FrameRates.Unknown)
			{
				return 0;
			}
			int numerator, denominator, nominal, drop;
			GetRate(theRate, out numerator, out denominator, out nominal, out drop);
			return (double)numerator / denominator;
		}

		/// <summary>
		/// The non-drop rate nearest to the frames a second given, or Unknown when none is within
		/// 0.01.
		/// </summary>
		public static FrameRates GetFrameRateAsEnum(double theRate)
		{
			foreach (FrameRates candidate in new FrameRates[] { FrameRates.FR23_98, FrameRates.FR24, FrameRates.FR25, FrameRates.FR29_97, FrameRates.FR30, FrameRates.FR48, FrameRates.FR50, FrameRates.FR59, FrameRates.FR60 })
			{
				if (Math.Abs(GetFrameRateAsDouble(candidate) - theRate) < 0.01)
				{
					return candidate;
				}
			}
			return FrameRates.Unknown;
		}

		#endregion

		#region Private Functions

		private long FramesToSamples(long theFrames)
		{
			int numerator, denominator, nominal, drop;
			GetRate(mFrameRate, out numerator, out denominator, out nominal, out drop);
			return theFrames * mSampleRate * denominator / numerator;
		}

		/// <summary>
		/// The exact rate as numerator / denominator, the frames a time code second counts and the
		/// labels drop-frame skips each minute. Unknown and frame counts count as 30.
		/// </summary>
		private static void GetRate(FrameRates theRate, out int numerator, out int denominator, out int nominal, out int drop)
		{
			denominator = 1;
			drop = 0;
			switch (theRate)
			{
				case FrameRates.FR23_98:
					numerator = 24000;
					denominator = 1001;
					nominal = 24;
					break;
				case FrameRates.FR24:
					numerator = nominal = 24;
					break;
				case FrameRates.FR25:
					numerator = nominal = 25;
					break;
				case FrameRates.FR29_97:
				case FrameRates.FR30D:
					numerator = 30000;
					denominator = 1001;
					nominal = 30;
					drop = theRate == FrameRates.FR30D ? 2 : 0;
					break;
				case FrameRates.FR48:
					numerator = nominal = 48;
					break;
				case FrameRates.FR50:
					numerator = nominal = 50;
					break;
				case FrameRates.FR59:
				case FrameRates.FR60D:
					numerator = 60000;
					denominator = 1001;
					nominal = 60;
					drop = theRate == FrameRates.FR60D ? 4 : 0;
					break;
				case FrameRates.FR60:
					numerator = nominal = 60;
					break;
				default:
					numerator = nominal = 30;
					break;
			}
		}

		#endregion

		#region Private Members

		private FrameRates mFrameRate = FrameRates.FR30;
		private int mSampleRate = 48000;
		private int mFrames;
		private int mSampleRemainder;

		#endregion
	}
}
