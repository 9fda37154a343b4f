/*
 * Describes the Altitude channel type to the plug-in framework through one shared instance. Fixed
 * limits and I/O names come from constants. The record and ingest control factories, the file
 * reader and the proxy manager are each made on first read, under a lock on the instance, and then
 * kept. The ingest factory depends on MORepository, which must be set before that factory's first
 * read. The standard tables map each VideoStandard to the frame size and frame rate that the movie
 * job processor gives new clips.
 */
using System;
using System.Drawing;
using Renlerix.Jobframework;
using Renlerix.Solsavel.Shared.ChannelPlugIn;
using Renlerix.Solsavel.Shared.RepositoryCommon;
using FrameRates = Renlerix.Utility.TimeCode.FrameRates;

namespace Renlerix.Solsavel.BackEnd.ChannelPlugIns.AltitudePlugIn
{
	/// <summary>
	/// What an Altitude channel can do (one shared instance): its element limits, media types,
	/// record and ingest control factories, file reader and proxy manager, the play buffer
	/// settings the config manager loads and stores, and the sizes and rates of the standards.
	/// </summary>
	public class AltitudeChannelDefiner : IChannelDefiner
	{
		#region Static Members
		public static readonly MediaType HDLtvFormat = new MediaType("5A0F3E21-7B64-4C8E-9D2A-1F6B3C8E4D10", "Altitude HD LTV");
		public static readonly MediaType StandardLtvFormat = new MediaType("5A0F3E21-7B64-4C8E-9D2A-1F6B3C8E4D11", "Altitude SD LTV");
		/// <summary>
		/// Declared after the two media types because static fields initialize in text order, and
		/// the constructor puts those formats into the supported list.
		/// </summary>
		public static readonly AltitudeChannelDefiner Instance = new AltitudeChannelDefiner();
		#endregion

		#region Protected Members
		protected ManagedObjectRepository	mMORepository;
		protected ChannelControlFactory		mRecordFactory;
		protected ChannelIngestControlFactory mIngestFactory;
		protected IVideoFileReader			mVideoFileReader;
		protected IProxyManager				mProxyManager;
		protected MediaTypeCollection		mSupportedMediaTypes;
		#endregion

		protected AltitudeChannelDefiner()
		{
			mSupportedMediaTypes = new MediaTypeCollection(new MediaType[] { HDLtvFormat, StandardLtvFormat, MediaType.WaveAudio });
			// Starting values for the play buffer settings. The numbers are used as given, with no
			// unit or range check here.
			PlayQueueLimit = 4;
			BufferSize = 16;
			Prefetcher = 1;
			Predictor = 1;
			EBufferSize = 8;
			EMegabytesPerRead = 4;
		}

		#region Public Properties
		public string Name { get { return "Altitude EFX"; } }
		public ManagedObjectRepository MORepository { get { return mMORepository; } set { mMORepository = value; } }

		// Play buffer settings (AltitudeConfigManager loads and stores them).
		public int PlayQueueLimit { get; set; }
		public int BufferSize { get; set; }
		public int Prefetcher { get; set; }
		public int Predictor { get; set; }
		public int EBufferSize { get; set; }
		public int EMegabytesPerRead { get; set; }
		#endregion

		#region IChannelDefiner Members
		public ChannelControlFactory RecordFactory
		{
			get
			{
				// Locking on the instance means concurrent first reads create only one factory.
				lock (this)
				{
					if (mRecordFactory == null)
						mRecordFactory = new AltitudeControlFactory();
					return mRecordFactory;
				}
			}
		}

		/// <summary>
		/// The ingest factory submits to the system's job list (list "JobList List").
		/// </summary>
		public ChannelIngestControlFactory IngestFactory
		{
			get
			{
				lock (this)
				{
					if (mIngestFactory == null)
					{
						// Without a repository, or without a registered JobList, the factory gets
						// a new JobList of its own that no other part shares. The result is
						// cached, so setting MORepository later does not change it.
						JobList list = mMORepository == null ? null : mMORepository.GetManagedObjectByID(JobList.ListName, JobList.ID) as JobList;
						mIngestFactory = new AltitudeIngestFactory(list != null ? list : new JobList());
					}
					return mIngestFactory;
				}
			}
		}

		public int MaxAudioPlayElements { get { return 4; } }
		public int MaxVideoPlayElements { get { return 2; } }
		public int MaxAudioRecordElements { get { return 4; } }
		public int MaxVideoRecordElements { get { return 1; } }
		public MediaTypeCollection SupportedMediaTypes { get { return mSupportedMediaTypes; } }

		public IIODefinition[] InputOutputDefinitions
		{
			get
			{
				return new IIODefinition[] {
					new VideoElementIO(new string[] { "Video In" }, new string[] { "Fill Out", "Key Out" }),
					new AudioElementIO(new string[] { "Audio In 1", "Audio In 2", "Audio In 3", "Audio In 4" },
						new string[] { "Audio Out 1", "Audio Out 2", "Audio Out 3", "Audio Out 4" }) };
			}
		}

		/// <summary>Index 0 is "Track 1".</summary>
		public string AudioIndexToString(int index)
		{
			return "Track " + (index + 1);
		}

		/// <summary>Tracks are numbered from 1.</summary>
		public string AudioTrackToString(int track)
		{
			// Unlike AudioIndexToString, the number is used as is: track 3 gives "Track 3".
			return "Track " + track;
		}

		public IVideoFileReader VideoFileReader
		{
			get
			{
				lock (this)
				{
					if (mVideoFileReader == null)
						mVideoFileReader = new AltitudeFileReader();
					return mVideoFileReader;
				}
			}
		}

		public bool EnableAuditPlayout { get; set; }

		public IProxyManager ProxyManager
		{
			get
			{
				lock (this)
				{
					if (mProxyManager == null)
						mProxyManager = new AltitudeProxyManager();
					return mProxyManager;
				}
			}
		}
		#endregion

		#region Standards
		/// <summary>The frame size of a standard (HD 1920x1080 or 1280x720, SD 720x486 or 720x576).</summary>
		public Size VideoFormatSize(VideoStandard standard)
		{
			// Any standard not listed here, including every 1920x1080 one, gives 1920x1080.
			switch (standard)
			{
				case VideoStandard.VS1280x720_60P:
				case VideoStandard.VS1280x720_59P:
				case VideoStandard.VS1280x720_50P:
				case VideoStandard.VS1280x720_24P:
				case VideoStandard.VS1280x720_23P:
					return new Size(1280, 720);
				case VideoStandard.VS525_NTSC:
				case VideoStandard.VS720x486_24PSF:
				case VideoStandard.VS720x486_23PSF:
					return new Size(720, 486);
				case VideoStandard.VS625_PAL:
				case VideoStandard.VS720x576_24PSF:
					return new Size(720, 576);
				default:
					return new Size(1920, 1080);
			}
		}

		/// <summary>The frame rate of a standard, as the ingest processor sets it.</summary>
		public FrameRates FrameRateFromStandard(VideoStandard standard)
		{
			// Unlisted standards fall to 29.97, for example VS525_NTSC. VS1920x1080_60I gives
			// 30.00, and VS1280x720_59P gives FR59.
			switch (standard)
			{
				case VideoStandard.VS1920x1080_23PSF:
				case VideoStandard.VS1280x720_23P:
				case VideoStandard.VS720x486_23PSF:
					return FrameRates.FR23_98;
				case VideoStandard.VS1920x1080_24PSF:
				case VideoStandard.VS1280x720_24P:
				case VideoStandard.VS720x486_24PSF:
				case VideoStandard.VS720x576_24PSF:
					return FrameRates.FR24;
				case VideoStandard.VS1920x1080_25PSF:
				case VideoStandard.VS1920x1080_50I:
				case VideoStandard.VS625_PAL:
					return FrameRates.FR25;
				case VideoStandard.VS1920x1080_60I:
				case VideoStandard.VS1920x1080_30PSF:
					return FrameRates.FR30_00;
				case VideoStandard.VS1280x720_50P:
					return FrameRates.FR50;
				case VideoStandard.VS1280x720_59P:
					return FrameRates.FR59;
				case VideoStandard.VS1280x720_60P:
					return FrameRates.FR60;
				default:
					return FrameRates.FR29_97;
			}
		}

		public Renlerix.TimeCode.TimeCodeEditor.TCFrameRate TCFrameRateFromStandard(VideoStandard standard)
		{
			// Converts the rate from FrameRateFromStandard, so both results follow the same table.
			return ChannelPlugInConsts.TimeCodeEnumConversion(FrameRateFromStandard(standard));
		}
		#endregion
	}
}
