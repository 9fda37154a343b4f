using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

using ALTITUDEIMPORTERLib;
using ALTITUDECHANNELLib;
using LeitchLib;

using Renlerix.Solsavel.Shared.ChannelPlugIn;
using Renlerix.Solsavel.Shared.PublicStreams;
using Renlerix.Solsavel.Shared.RepositoryCommon;
using Renlerix.InformationDataStructures;
using Renlerix.InformationServices;
using Renlerix.Utility;
using static Renlerix.Utility.TimeCode;

namespace Renlerix.Solsavel.BackEnd.ChannelPlugIns.AltitudePlugIn
{
	public class AltitudeChannelController : IChannelController
	{
		#region Constants
		/// <summary>The number of bits per-megabit (for conversion between the two in read/write methods)</summary>
		protected const int BitsPerMegaBits = 1048576;
		#endregion

		#region Internal Variables
		/// <summary>Root drive for the wipe files</summary>
		private readonly string DataDrive;

		/// <summary>Current channel status</summary>
		protected internal AltitudeStatus mStatus;

		/// <summary>Case (or location)</summary>
		protected string mCase;
		
		/// <summary>Module (or card number)</summary>
		protected string mModule;
		
		/// <summary>Altitude Channel - Control Component gives playout/record and output control</summary>
		protected AltitudeChannel mAltitudeChannel;
		
		/// <summary>The current record configuration</summary>
		protected AltitudeRecordBundle mRecordInfo;
				
		/// <summary>Current Frame Rate</summary>
		protected FrameRates mFrameRate;

		/// <summary>Whether to automatically enable the proxy window when the channel is configured</summary>
		protected bool mEnableProxy;

		/// <summary>
		/// Whether to switch the proxy to the Live source while recording, and switch it back when the record is complete.
		/// </summary>
		protected bool mProxySwitchToLiveOption;

		/// <summary>
		/// This is the original video source that the proxy was set to before a record operation
		/// </summary>
		protected VideoSource mOriginalProxySource;

		/// <summary>
		/// This is the original proxy instance that the proxy was set to before a record operation
		/// </summary>
		protected int mOriginalProxyInstance;

		/// <summary>
		/// This is set when the proxy source has been switched
		/// </summary>
		protected bool mProxySwitched;
		#endregion

		#region Protected Variables
		/// <summary>Path to the wipe files</summary>
		protected string mWipeFileLocation;

		/// <summary>Audio Preset to be loaded on next transition</summary>
		protected string mPendingAudioPreset;
		
		/// <summary>Video Preset to be loaded on next transition</summary>
		protected string mPendingVideoPreset;

		/// <summary>Polls for timecode changes during cued/playing/recording</summary>
		protected AltitudeTimeCodePoller mTimeCodePoller;

		/// <summary>Polls to get audio bar amplitudes</summary>
		protected ChannelPoller mAudioBarPoller;

		/// <summary>Stores the ImageUpdated listeners</summary>
		protected ArrayList mPendingListeners;

		/// <summary>Stores the status update listeners</summary>
		protected ArrayList mStatusChangeListeners;

		/// <summary>Stores the timecode listeners</summary>
		protected ArrayList mTimeCodeListeners;
		
		/// <summary>Stores the audiobar listeners</summary>
		protected ArrayList mAudioBarListeners;

		/// <summary>Used for logging errors and warnings</summary>
		protected ILogger mLogger;

		/// <summary>Controls the appearance of the windows for the proxy window</summary>
		private AltitudePoller mPoller;
		
		/// <summary>Controls the actual proxy window</summary>
		private IAltitudeProxy mProxy;

		/// <summary>Controls all of the proxy windows (QTO and DirectX)</summary>
		private AltitudeProxyController mProxyController;

		/// <summary>The Renlerix Film FX Importer is used to generate thumbnails and other file info</summary>
		protected AltitudeImporter mImporter;

		/// <summary>Controls the structure of the output files</summary>
		protected LeitchLEIFlet mEfxPanel;

		/// <summary>Stores the number of MB preallocated for record</summary>
		protected long mRecordPreallocate;
		
		/// <summary>Stores a default compression value</summary>
		protected int mDefaultCompressionRate;
		
		/// <summary>Stores a default compression value</summary>
		protected bool mDefaultCompressVideo;

		/// <summary>The default video standard</summary>
		protected VideoStandard mDefaultVideoStandard;

		/// <summary>The information packet that will be populated and recorded for play, stop, cue events</summary>
		protected IInfoPacket mPlayoutInfoPacket;

		/// <summary>The current configured resolution</summary>
		protected Size mResolution;

		/// <summary>When initially configured, the channel sets this to the transition status of the output</summary>
		private bool mTransitionEnabledChannel;
		#endregion

		public event FrameRateChangedEventHandler FrameRateChanged;

		#region Public Properties
		/// <summary>Standard Get/Set Pair For Logger</summary>
		public ILogger Logger
		{
			get
			{
				return mLogger;
			}
			set
			{
				mLogger = value;
			}
		}

		/// <summary>
		/// Gets or sets whether the proxy will switch to the Live source while
		/// recording, and switch the proxy back when the record is complete.
		/// </summary>
		public bool ProxySwitchToLiveOption
		{
			get
			{
				return mProxySwitchToLiveOption;
			}
			set
			{
				mProxySwitchToLiveOption = value;
			}
		}
		#endregion

		#region Constructor and ShutDown
		/// <summary>Builds the controller of one card: its listener lists, the importer for
		/// thumbnails, the effects panel, the proxy with its poller and controller, the timecode
		/// and audio bar pollers, and the playout information packet.</summary>
		/// <param name="theChannel">The card's channel.</param>
		public AltitudeChannelController(AltitudeChannel theChannel)
		{
			mAltitudeChannel		= theChannel;
			mCase					= String.Format("EFX Channel {0}", theChannel.Card);
			mModule					= "AltitudeChannelController";
			mLogger					= EmptyLoggerFactory.GetFromMORepo().CreateNewLogger(mCase, mModule);
			DataDrive				= Renlerix.Solsavel.Shared.AppUtility.DriveManager.DataDrive;
			mStatus					= AltitudeStatus.Idle;
			mFrameRate				= FrameRates.FR29_97;
			mDefaultVideoStandard	= VideoStandard.VS1920x1080_59I;
			mRecordInfo				= new AltitudeRecordBundle(null, 0);
			mOriginalProxySource	= VideoSource.Program;

			mPendingListeners		= new ArrayList();
			mStatusChangeListeners	= new ArrayList();
			mTimeCodeListeners		= new ArrayList();
			mAudioBarListeners		= new ArrayList();

			mImporter				= new AltitudeImporterClass();
			mEfxPanel				= new LeitchLEIFlet();

			mProxy					= new AltitudeBufferProxy(mAltitudeChannel);
			mPoller					= new AltitudePoller(this, mProxy);
			mProxyController		= new AltitudeProxyController(mPoller);

			mPlayoutInfoPacket		= new InfoPacket("Playout");
			mPlayoutInfoPacket.Module	= mCase;
			mPlayoutInfoPacket.Case		= "Playout";
			mPlayoutInfoPacket.MessageDestinations = new InformationDestination[] { InformationDestination.AMPLogger, InformationDestination.CentralInformationLogger };

			mAltitudeChannel.StateChange += new _IAltitudeChannelEvents_StateChangeEventHandler(mAltitudeChannel_StateChange);
			mAltitudeChannel.NewFrame += new _IAltitudeChannelEvents_NewFrameEventHandler(mAltitudeChannel_NewFrame);

			mTimeCodePoller			= new AltitudeTimeCodePoller();
			mTimeCodePoller.TimeCodeUpdateEvent += new Renlerix.EmptyDelegate(mTimeCodePoller_TimeCodeUpdateEvent);
			mAudioBarPoller			= new ChannelPoller(this);
			mAudioBarPoller.UpdateAudioBarsEvent += new UpdateAudioBars(mAudioBarPoller_UpdateAudioBarsEvent);
			mTimeCodePoller.Start();
			mAudioBarPoller.Start();
		}

		/// <summary>Stops the pollers and the proxy and closes the card's channel.</summary>
		public void ShutDown()
		{
			try
			{
				mTimeCodePoller.Dispose();
				mAudioBarPoller.Dispose();
				mPoller.Dispose();
				mProxy.Stop();
				mAltitudeChannel.StateChange -= new _IAltitudeChannelEvents_StateChangeEventHandler(mAltitudeChannel_StateChange);
				mAltitudeChannel.NewFrame -= new _IAltitudeChannelEvents_NewFrameEventHandler(mAltitudeChannel_NewFrame);
			}
			catch (System.Exception e)
			{
				mLogger.LogException(e);
			}
		}
		#endregion

		#region Public Methods
		/// <summary>Opens Renlerix Film FX's Controlling Component, the first configuration step</summary>
		/// <returns>Whether configuration was successful.</returns>
		public bool ConfigureOutput()
		{
			bool didSucceed = false;
			try
			{
				didSucceed = mAltitudeChannel.ConfigOutput();
			}
			catch(System.Exception e)
			{
				mLogger.LogException(e);
			}
			return didSucceed;
		}

		/// <summary>Used to configure routing in older cards</summary>
		/// <returns>Whether configuration was successful.</returns>
		public bool ConfigureRouting()
		{
			bool didSucceed = false;
			try
			{
				didSucceed = mAltitudeChannel.ConfigRouting();
			}
			catch(Exception e)
			{
				mLogger.LogException(e);
			}
			return didSucceed;
		}

		/// <summary>Disable Graphics Configuration Message From Eclipse</summary>
		/// <param name="disable">Whether to disable graphics.</param>
		/// <remarks>This must be done AFTER an output configuration, or it will be reset</remarks>
		public void DisableGraphics(bool disable)
		{
			mAltitudeChannel.ConfigDisableGraphics(disable);
		}

		/// <summary>Enables EE</summary>
		/// <param name="enable">Whether to enable the channel.</param>
		public void Keyer(bool enable)
		{
			mAltitudeChannel.Keyer(enable);
		}
		
		/// <summary>Get Current Horizontal Lock Status</summary>
		/// <returns>The status of the horizontal lock.</returns>
		public bool GetHorizontalLockStatus()
		{
			return mAltitudeChannel.ConfigGetHorizontalLockStatus();
		}
		
		/// <summary>Get Current System Lock Status</summary>
		/// <returns>The status of the overall system lock.</returns>
		public bool GetSystemLockStatus()
		{
			return mAltitudeChannel.ConfigGetSystemLockStatus();
		}

		/// <summary>Get Current Vertical Lock Status</summary>
		/// <returns>The status of the vertical lock.</returns>
		public bool GetVerticalLockStatus()
		{
			return mAltitudeChannel.ConfigGetVerticalLockStatus();
		}

		/// <summary>Implementation for Play and Play Cue, called by each</summary>
		/// <param name="info">The play arguments containing playout details.</param>
		/// <param name="playImmediate">Whether the channel should play right away.</param>
		public void PlayImplemented(PlayArguments info, bool playImmediate)
		{
			try
			{
				ElementGroup grp = info.Group;
				
				if (playImmediate)
				{
					mLogger.LogInfo("Play Group " + grp.Label + " from Stream Controller.");
				}
				else
				{
					mLogger.LogInfo("Cue Group " + grp.Label + " from Stream Controller.");
				}
				if (grp.PrimaryElement == null)
				{
						throw new Exception("Cannot use group " + grp.Label + ", it does not contain any elements.");
				}
				foreach(Element e in grp.Elements)
				{
					if (!e.Exists)
					{
						throw new ChannelException(string.Format("Cannot use Group {0}: Element {1} does not exist", grp.Name, e.Name), ChannelErrorType.IO);
					}
				}
				
				AltitudePlaySpec spec = new AltitudePlaySpecClass();
				GroupToPlaySpec(ref spec, grp);
				PlayArgumentsToPlaySpec(ref spec, info, grp.NumVideoElements);
				
				spec.PlayImmediate = playImmediate;
				spec.ToAir = info.ToAir;

				if (grp.NumVideoElements > 0)
				{
					if (spec.StartFrame < 0)
					{
						throw new Exception("VIDEO CLIP: Start Frame cannot be less than 0");
					}

					if (spec.StartFrame > spec.EndFrame)
					{
						throw new Exception("VIDEO CLIP: Start Frame must come before Stop Frame");
					}

					// The key range is checked only when a key will be used, either from a second
					// video element or from an alpha key inside the primary file. This matches the
					// WithKey rules in GroupToPlaySpec.
					if (grp.NumVideoElements == 2 || mAltitudeChannel.HasKey(grp.PrimaryVideo.Filename))
					{
						if (spec.KeyStartFrame > spec.KeyEndFrame)
						{
							throw new Exception("KEY CLIP: Start Frame must come before Stop Frame");
						}
					}
				}

				// Presets are loaded before the audio specs are built and before Play is sent, so
				// the card's panel settings are in place when the spec arrives.
				SetPresets(info);
				// Audio specs are held as a list on the channel, not on the play spec.
				// CreateAudioPlaySpec clears that list first, so it must run before each Play and
				// JogBegin.
				CreateAudioPlaySpec(grp, info.StartFrame);

				// Auditing of playouts
				if (AltitudeChannelDefiner.Instance.EnableAuditPlayout)
				{
					mPlayoutInfoPacket.Message = string.Format("Play\tInitiated on Group {0} (Group Name - {1})", grp.Label, grp.Name);
					CentralInfoRecorder.Instance.LogMessage(mPlayoutInfoPacket);
				}

				// Result codes not handled in HandleReturn are ignored. Play failures reported by
				// the card are logged, not thrown; only exceptions propagate.
				AltitudeChannelResults Result = (AltitudeChannelResults)mAltitudeChannel.Play(spec);
				HandleReturn(Result, "Play");
			}
			catch(System.Exception e)
			{
				mLogger.LogException(e);
				// The exception is rethrown with "throw e", which resets its stack trace to this
				// line.
				throw e;
			}
		}

		/// <summary>Implementation for Record and Record Cue, called by each</summary>
		/// <param name="args">The record arguments containing all details necessary for recording a clip.</param>
		/// <param name="recordImmediate">Whether the channel should play right away.</param>
		public void RecordImplemented(ChannelRecordArgs args, bool recordImmediate)
		{
			try
			{
				// if we need to switch the proxy source to Live, do so
				if (mProxySwitchToLiveOption && mOriginalProxySource != VideoSource.LiveVideo)
				{
					this.mProxy.ChangeProxySource(VideoSource.LiveVideo, 0);
					mProxySwitched = true;
				}

				AltitudeRecordArgs cargs;
					
				// Plain ChannelRecordArgs are wrapped so that Validate and the bundle casts below
				// work. The first video bundle is still cast to AltitudeRecordBundle and throws if
				// it is not one.
				if (args as AltitudeRecordArgs == null)
				{
					cargs = new AltitudeRecordArgs(args);
				}
				else
				{
					cargs = (AltitudeRecordArgs)args;
				}
				
				cargs.Validate();

				AltitudeRecordSpec spec = new AltitudeRecordSpec();

				if (cargs.VideoElementBundles.Count != 0)
				{
					this.RecordBundleToRecordSpec(ref spec, ((AltitudeRecordBundle)cargs.VideoElementBundles[0]));
				}
				else
				{
					// An empty target name records no video file; only the audio specs are used.
					spec.TargetFileName = string.Empty;
				}
				
				spec.RecordImmediate = recordImmediate;
				// mRecordPreallocate is a long narrowed to int. Values above int.MaxValue wrap
				// around.
				spec.Preallocate = (int)mRecordPreallocate;

				// The audio record list persists on the channel between calls, so it is cleared
				// before it is rebuilt.
				mAltitudeChannel.ClearAudioRecordSpecList();

				AltitudeAudioRecordSpec audioSpec;

				foreach(RecordBundle ar in cargs.AudioElementBundles)
				{
					audioSpec = new AltitudeAudioRecordSpec		();
					this.RecordBundleToAudioRecordSpec(ref audioSpec, ar);
					audioSpec.EnableSampleRateConverters = !cargs.DisableSampleConverter;
					mAltitudeChannel.AddToAudioRecordSpecList(audioSpec);
				}
				
				AltitudeChannelResults Result = (AltitudeChannelResults)mAltitudeChannel.Record(spec);
				HandleReturn(Result, "Record");
			}
			catch(System.Exception e)
			{
				mLogger.LogException(e);
				throw e;
			}
		}

		/// <summary>Sets the current mode of the channel (internal to channel plug-in -should never be used, default to 1)</summary>
		/// <param name="modeValue">The new value for the callback mode.</param>
		public void SetCallbackMode(int modeValue)
		{
			mAltitudeChannel.ConfigSetCallbackMode(modeValue);
		}
		
		/// <summary>Set Downconverter Raster</summary>
		/// <param name="newRasterMode">The new value for the downconvertor raster mode.</param>
		public void SetDownconverterRasterMode(RasterMode newRasterMode)
		{
			if (!mAltitudeChannel.ConfigSetDownconverterRaster((int)newRasterMode))
			{
				throw new Exception("Downconverter Raster Mode could not be changed.");
			}
		}

		/// <summary>Set Downconverter Source</summary>
		/// <param name="newSource">The new value for the downconvertor source.</param>
		public void SetDownconverterSource(VideoSource newSource)
		{
			mAltitudeChannel.ConfigSetDownconverterSource((int)newSource);
		}

		/// <summary>Set Downconverter Video Standard</summary>
		/// <param name="newVideoStandard">The new value for the downconverter's video standard.</param>
		public void SetDownconverterVideoStandard(VideoStandard newVideoStandard)
		{
			if (!mAltitudeChannel.ConfigSetDownconverterStandard((int)newVideoStandard))
			{
				throw new Exception("Downconverter Video Standard could not be changed.");
			}
		}

		/// <summary>EE Mode</summary>
		/// <param name="newMode">The new value for EE Mode</param>
		public void SetEEMode(EEMode newMode)
		{
			if (EEMode.Disable == newMode)
			{
				Keyer(false);
			}
			else if (EEMode.Live == newMode)
			{
				Keyer(true);
			}
		}

		/// <summary>Set tMixEffects Dissolve Value</summary>
		/// <param name="newValue">The new value for the mix dissolve value.</param>
		public void SetMixEffectsDissolve(int newValue)
		{
			if (!mAltitudeChannel.ConfigSetMixEffectsDissolve(newValue))
			{
				throw new Exception("Mix Effects Dissolve value could not be changed.");
			}
		}

		/// <summary>Set Offset</summary>
		/// <param name="newValue">The new value for the downconvertor offset.</param>
		public void SetOffset(long newValue)
		{
			mAltitudeChannel.ConfigSetOffset((int)newValue);
		}

		/// <summary>Set Output1 Source</summary>
		/// <param name="newSource">The new value for the output window 1 source.</param>
		public void SetOutput1Source(VideoSource newSource)
		{
			mAltitudeChannel.ConfigSetOutput1Source((int)newSource);
		}

		/// <summary>Set Output2 Source</summary>
		/// <param name="newSource">The new value for the output window 2 source.</param>
		public void SetOutput2Source(VideoSource newSource)
		{
			mAltitudeChannel.ConfigSetOutput2Source((int)newSource);
		}

		/// <summary>Sets the play buffer (.ini file settings) - only available on HD cards</summary>
		public void SetPlayBuffer()
		{
			mAltitudeChannel.ConfigPlayBuffer(AltitudeChannelDefiner.Instance.PlayQueueLimit,
				AltitudeChannelDefiner.Instance.BufferSize, AltitudeChannelDefiner.Instance.Prefetcher,
				AltitudeChannelDefiner.Instance.Predictor, AltitudeChannelDefiner.Instance.EBufferSize,
				AltitudeChannelDefiner.Instance.EMegabytesPerRead);
		}

		/// <summary>Sets the poll value of the state of the proxy window.</summary>
		/// <param name="newDuration">The new duration between polls.</param>
		public void SetProxyPollerDuration(int newDuration)
		{
			// The poller is stopped before the new duration is set and started again, so the
			// change takes effect.
			mPoller.Stop();
			mPoller.Duration = newDuration;
			mPoller.Start();
		}

		/// <summary>Sets the record preallocation time (in minutes)</summary>
		/// <param name="newDuration">The new time, in minutes.</param>
		public void SetRecordPreallocate(long newDuration)
		{
			mRecordPreallocate = newDuration;
		}

		/// <summary>Set Reference H Timing</summary>
		/// <param name="newTimingValue">The new value for Horizontal Timing.</param>
		public void SetReferenceHTiming(int newTimingValue)
		{
			mAltitudeChannel.ConfigSetVideoTimingHorizontal(newTimingValue);
		}

		/// <summary>Set Reference Genlock Source</summary>
		/// <param name="newSource">The new value for the reference genlock source.</param>
		public void SetReferenceSource(GenlockSource newSource)
		{
			if (!mAltitudeChannel.ConfigSetGenlockSource((int)newSource))
			{
				throw new Exception("Genlock Source could not be changed.");
			}
		}
		
		/// <summary>Set Reference V Timing</summary>
		/// <param name="newTimingValue">The new value for Vertical Timing.</param>
		public void SetReferenceVTiming(int newTimingValue)
		{
			mAltitudeChannel.ConfigSetVideoTimingVirtical(newTimingValue);
		}

		/// <summary>Set VGA Frame Factor</summary>
		/// <param name="newFrameFactor">The new value for the VGA's frame factor.</param>
		public void SetVgaFrameFactor(VgaFrameFactor newFrameFactor)
		{
			if (!mAltitudeChannel.ConfigSetVgaFrameFactor((int)newFrameFactor))
			{
				throw new Exception("Frame Factor could not be changed.");
			}
		}

		/// <summary>Set VGA Horizontal Position</summary>
		/// <param name="newPositionValue">The new value for the VGA's horizontal position.</param>
		public void SetVgaHPosition(int newPositionValue)
		{
			if (!mAltitudeChannel.ConfigSetVgaHorizontalPosition(newPositionValue))
			{
				throw new Exception("Horizontal Position could not be changed.");
			}
		}

		/// <summary>Set VGA Horizontal Scale</summary>
		/// <param name="newScaleValue">The new value for the VGA's horizontal scale.</param>
		public void SetVgaHScale(int newScaleValue)
		{
			if (!mAltitudeChannel.ConfigSetVgaHorizontalScale(newScaleValue))
			{
				throw new Exception("Horizontal Scale could not be changed.");
			}
		}

		/// <summary>Set VGA Output Mode</summary>
		/// <param name="newOutputMode">The new value for the VGA's output mode.</param>
		public void SetVgaOutputMode(VgaOutputMode newOutputMode)
		{
			if (!mAltitudeChannel.ConfigSetVgaOutputMode((int)newOutputMode))
			{
				throw new Exception("VGA Output Mode could not be changed.");
			}
		}

		/// <summary>Set VGA Source</summary>
		/// <param name="newSource">The new value for the VGA's video source.</param>
		public void SetVgaSource(VideoSource newSource)
		{
			mAltitudeChannel.ConfigSetVgaSource((int)newSource);
		}

		/// <summary>Set VGA Vertical Position</summary>
		/// <param name="newPositionValue">The new value for the VGA's vertical position.</param>
		public void SetVgaVPosition(int newPositionValue)
		{
			if (!mAltitudeChannel.ConfigSetVgaVerticalPosition(newPositionValue))
			{
				throw new Exception("Vertical Position could not be changed.");
			}
		}

		/// <summary>Set Video Standard (HD/SD)</summary>
		/// <param name="newVideoStandard">The new value for the channel's video standard.</param>
		public void SetVideoStandard(VideoStandard newVideoStandard)
		{
			if (mEnableProxy)
			{
				StopProxyWindows();
			}

			// The proxy windows are stopped around the standard change and restarted after it. The
			// proxy size and the wipe path are both derived from the new standard.
			mAltitudeChannel.ConfigSetVideoStandard((int)newVideoStandard);
			OnFrameRateChanged(AltitudeChannelDefiner.Instance.FrameRateFromStandard(newVideoStandard));

			SetBestFitProxyWindow(AltitudeChannelDefiner.Instance.VideoFormatSize(newVideoStandard));

			// Once the output reports transition mode, the flag stays true. Later standard changes
			// never clear it, though the property setter can.
			if (!mTransitionEnabledChannel)
			{
				mTransitionEnabledChannel = mAltitudeChannel.HDTransitionMode;
			}

			if (mTransitionEnabledChannel)
			{
				DetermineWipeFileLocation(newVideoStandard);
			}

			if (mEnableProxy)
			{
				StartProxyWindows();
			}

		}

		/// <summary>Checks for HD Format</summary>
		/// <param name="newVideoStandard">The video standard to check.</param>
		/// <returns>True if the video standard is HD.</returns>
		public static bool IsHD(VideoStandard newVideoStandard)
		{
			switch (newVideoStandard)
			{
				case VideoStandard.VS720x486_23PSF:
				case VideoStandard.VS720x486_24PSF:
				case VideoStandard.VS525_NTSC:
				case VideoStandard.VS720x576_24PSF:
				case VideoStandard.VS625_PAL:
					return false;
				default:
					return true;
			}
		}

		/// <summary>Enable Proxy</summary>
		/// <param name="enable">Whether to enable the proxy window.</param>
		public void EnableProxy(bool enable)
		{
			mEnableProxy = enable;
			if (enable)
			{
				StartProxyWindows();
			}
			else
			{
				StopProxyWindows();
			}
		}
		#endregion

		#region Interface Methods
		/// <summary>Get Current Audio Bars</summary>
		/// <value>The current audio bar setting.</value>
		public int[] AudioBars
		{
			get
			{
				return null;
			}
		}

		/// <summary>Get Framerate (Read Only)</summary>
		/// <value>The FrameRate for the channel.</value>
		public FrameRates FrameRate
		{
			get {return mFrameRate;}
		}
		
		/// <summary>Get Status (Read Only)</summary>
		/// <value>The Channel's Status</value>
		public StreamStatus Status
		{
			get
			{
				return GetStreamStatus(mStatus);
			}
		}

		/// <summary>Accessor For The Current Record Contract (all info necessary to record a clip)</summary>
		/// <value>The current recording configuration.</value>
		public RecordBundle RecordInfo
		{
			get
			{
				return mRecordInfo;
			}

			set
			{
				if (value as AltitudeRecordBundle != null)
				{
					mRecordInfo = value as AltitudeRecordBundle;
				}
				else
				{
					// A bundle of another type is replaced by a fixed HD default of 1920 wide,
					// 1280 high, interlaced, at Smpte30Fd, with no element.
					mRecordInfo = new AltitudeRecordBundle(null, 0);
					mRecordInfo.Height = 1280;
					mRecordInfo.Width = 1920;
					mRecordInfo.IsHighDefinition = true;
					mRecordInfo.IsProgressive = false;
					mRecordInfo.FrameRate = FrameRates.Smpte30Fd;						
				}
			}
		}

		/// <summary>Whether the output of the channel supports transitions</summary>
		public bool TransitionEnabledChannel
		{
			get
			{
				return mTransitionEnabledChannel;
			}
			set
			{
				mTransitionEnabledChannel = value;
			}
		}

		/// <summary>Path to the wipe files for the current video standard</summary>
		public string WipeFileLocation
		{
			get
			{
				return mWipeFileLocation;
			}
		}
		#endregion

		#region IChannelController Methods
		/// <summary>Add To The List of Objects Listening To Audio Bars</summary>
		/// <param name="listener">The listener to add.</param>
		public void AddAudioBarListener(IChannelAudioBarListener listener)
		{
			mAudioBarListeners.Add(listener);
		}

		/// <summary>Add To The List of Objects Listening To Dropped Frames</summary>
		/// <param name="listener">The listener to add.</param>
		/// <remarks>AltitudeChannel does not implement this - reserved for future use</remarks>
		public void AddDropFrameListener(IDropFrameListener listener)
		{
		}

		/// <summary>Adds To The List of Listeners For Pending State</summary>
		/// <param name="user">The listener to add.</param>
		public void AddPendingListener(IPendingListener user)
		{
			mPendingListeners.Add(user);
		}

		/// <summary>Adds To The List of Listeners For Status</summary>
		/// <param name="user">The listener to add.</param>
		public void AddStatusChangeListener(IStatusChangeListener user)
		{
			mStatusChangeListeners.Add(user);
		}

		/// <summary>Add To The List of Objects Listening To Timecode</summary>
		/// <param name="listener">The listener to add.</param>
		public void AddTimecodeListener(IChannelTimecodeListener listener)
		{
			mTimeCodeListeners.Add(listener);
		}
		
		/// <summary>Blacks Out The Channel</summary>
		public void BlackOutBuffers()
		{
			try
			{
				mAltitudeChannel.BlackOutBuffers();
			}
			catch(System.Exception e)
			{
				mLogger.LogException(e);
			}
		}

		/// <summary>Used to cancel any outstanding record operations</summary>
		/// <param name="elementsToCancel">An ArrayList of items to cancel recording of</param>
		public void CancelRecord(ArrayList elementsToCancel)
		{
		}
		
		/// <summary>Get Audio Track Values</summary>
		/// <returns>An array containing the current audio track values.</returns>
		public int[] GetAudioTrackValues()
		{
			int[] TracksAsIntArray		= {0, 1, 2, 3, 4, 5, 6, 7};			
			return GetAudioTrackValues(ref TracksAsIntArray);
		}

		/// <summary>Get Audio Track Values</summary>
		/// <param name="TracksAsIntArray">The Track Numbers (0 - 7)</param>
		/// <returns>An array containing the current audio track values.</returns>
		public int[] GetAudioTrackValues(int[] TracksAsIntArray)
		{
			// A copy of the requested track numbers is passed as the track list.
			int[] audioBars = (int[])TracksAsIntArray.Clone();

			return GetAudioTrackValues(ref audioBars);
		}

		/// <summary>Get Thumbnail From Single Frame</summary>
		/// <param name="theFile">The File to get the thumb for.</param>
		/// <param name="theFrame">The Frame to inspect.</param>
		/// <returns>The thumbnail, as a byte array.</returns>
		public byte[] GetThumbFromFrame(string theFile, long theFrame)
		{
			try
			{
				bool hasAlpha	= !(mImporter.HasVideoData(theFile));
				// Files with no video data are read as alpha-only, hence hasAlpha. The fixed
				// arguments ask for a 192x108 JPEG at quality 75. Any failure gives null.
				byte[] image	= (byte[])mImporter.GetThumbFromLTVAndReturnJPG(theFile, theFrame, hasAlpha, 75, VideoElement.ThumbWidth, VideoElement.ThumbHeight, 1);
				return image;
			}
			catch(System.Exception e)
			{
				mLogger.LogException(e);
			}
			return null;
		}
		
		/// <summary>Returns the thumbnail of the proxy</summary>
		/// <returns>The thumbnail, as a byte array.</returns>
		public byte[] GetProxyThumbnail()
		{
			return mPoller.ProxyThumbnail;
		}
		
		/// <summary>Return A Factory For Creating A Custom Panel For Display In The Proxy Control</summary>
		/// <param name="supplyProvider">Whether the factory will use the supplied video provider.</param>
		/// <returns>A factory object for creating a proxy control.</returns>
		public IProxyControlFactory GetProxyControlFactory(bool supplyProvider)
		{
			if(supplyProvider)
			{
				return new AltitudeProxyControlFactory(mPoller);
			}
			return new AltitudeProxyControlFactory();
		}

		/// <summary>Sets The Size Of The Proxy Window - Will be called any time video standard is changed</summary>
		/// <param name="resolution">The new resolution.</param>
		public void SetBestFitProxyWindow(Size resolution)
		{
			mResolution = resolution;
			mProxy.SetBestFitSize(resolution);
		}
				
		/// <summary>Turns On The Proxy Window(s)</summary>
		public void StartProxyWindows()
		{
			mProxy.Start();
			mPoller.Start();
		}

		/// <summary>Sets the proxy source</summary>
		/// <param name="newVideoSource">The new video source.</param>
		public void ChangeProxySource(VideoSource newVideoSource)
		{
			// A source picked here becomes the one a record's live switch restores, and the
			// instance always becomes 0.
			mOriginalProxyInstance	= 0;
			mOriginalProxySource	= newVideoSource;
			mProxy.ChangeProxySource(mOriginalProxySource, mOriginalProxyInstance);
		}

		/// <summary>Turns Off The Proxy Window(s)</summary>
		public void StopProxyWindows()
		{
			mProxy.Stop();
		}
		#endregion

		#region Interface Methods
		/// <summary>Jog To A Frame</summary>
		/// <param name="group">The group to jog playout.</param>
		/// <param name="frame">The frame to jog to.</param>
		public void GoToFrame(ElementGroup group, int frame)
		{
			PlayArguments args = new PlayArguments(group);
			JogBegin(args);
			JogLocate(frame);
			JogEnd();
		}

		/// <summary>Begin Jog On EFX Channel - Only Required If EFX Is In Use</summary>
		/// <param name="info">The jog details.</param>
		public void JogBegin(PlayArguments info)
		{
			ElementGroup grp = info.Group;

			try
			{
				// A playing channel is stopped first, because a jog cannot start over a running
				// playout.
				if (mStatus == AltitudeStatus.Playing)
				{
					Stop();
				}								
				if (grp.PrimaryElement == null)
				{
					throw new Exception("Cannot jog group " + grp.Label + ", it does not contain any elements.");
				}
				foreach(Element e in grp.Elements)
				{
					if (!e.Exists)
					{
						throw new ChannelException(string.Format("Cannot use Group {0}: Element {1} does not exist", grp.Name, e.Name), ChannelErrorType.IO);
					}
				}
				
				AltitudePlaySpec spec		= new AltitudePlaySpecClass();
				GroupToPlaySpec(ref spec, grp);
				PlayArgumentsToPlaySpec(ref spec, info, grp.NumVideoElements);				
				
				if (grp.NumVideoElements > 0)
				{
					if (spec.StartFrame < 0)
					{
						throw new Exception("VIDEO CLIP: Start Frame cannot be less than 0");
					}

					if (spec.StartFrame > spec.EndFrame)
					{
						throw new Exception("VIDEO CLIP: Start Frame must come before Stop Frame");
					}

					if (grp.NumVideoElements == 2 || mAltitudeChannel.HasKey(grp.PrimaryVideo.Filename))
					{
						if (spec.KeyStartFrame > spec.KeyEndFrame)
						{
							throw new Exception("KEY CLIP: Start Frame must come before Stop Frame");
						}
					}					
				}
				// These override values from GroupToPlaySpec and PlayArgumentsToPlaySpec. A jog
				// loads the clip at zero speed without looping or auto-starting.
				spec.HoldLastFrame	= false;
				spec.LoopEnabled	= false;	//not part of jog functions
				spec.PlayImmediate	= false;	//not part of jog functions				
				spec.playSpeed		= 0.0;		//0x speed as preroll
				CreateAudioPlaySpec(grp, info.StartFrame);

								
				// A jog already in progress is ended before a new one begins. mStatus changes only
				// through state events, so it may still read Jogging right after this call.
				if (mStatus  == AltitudeStatus.Jogging )
				{
					JogEnd();
				}				
				// Any other active state, such as Recording or Transitioning, is stopped. Only
				// Idle, Paused, Stopped and PlayCued carry on without a stop.
				if( mStatus  != AltitudeStatus.Idle && 
					mStatus  != AltitudeStatus.Paused && 
					mStatus  != AltitudeStatus.Stopped && 
					mStatus  != AltitudeStatus.PlayCued ) 
				{
					Stop();					
				}
				// From Idle a clip must first be loaded with Play before JogBegin can run. Other
				// allowed states already have one loaded.
				if (mStatus  == AltitudeStatus.Idle)
				{
					mAltitudeChannel.Play(spec);										
				}
				mAltitudeChannel.JogBegin(spec);
			}
			catch(System.Exception e)
			{
				mLogger.LogException(e);
			}
		}

		/// <summary>End Jog On EFX Channel - Only Required If EFX Is In Use</summary>
		public void JogEnd()
		{
			try
			{
				mAltitudeChannel.JogEnd();
			}
			catch(System.Exception e)
			{
				mLogger.LogException(e);
			}
		}

		/// <summary>Move To The Desired Frame During Jog - Only Required If EFX Is In Use</summary>
		/// <param name="theFrame">The frame to move to.</param>
		public void JogLocate(int theFrame)
		{
			try
			{
				mAltitudeChannel.JogLocate(theFrame);
			}
			catch(System.Exception e)
			{
				mLogger.LogException(e);
			}
		}

		/// <summary>Pause</summary>
		public void Pause()
		{
			try
			{
				if (mStatus == AltitudeStatus.Playing)
				{
					if (!mAltitudeChannel.Pause())
					{
						throw new Exception("Pause did not work.");
					}
				}
				else if (mStatus == AltitudeStatus.Paused)
				{
					mLogger.LogWarning("Clip already paused");
				}
				else
				{
					mLogger.LogWarning("Clip is in a state that cannot be paused.");
				}
			}
			catch(System.Exception e)
			{
				mLogger.LogException(e);
			}
		}
		
		/// <summary>Initiate playout</summary>
		/// <param name="info">The playout arguments describing the playout.</param>
		public void Play(PlayArguments info)
		{
			PlayImplemented(info, true);
		}

		/// <summary>Cue playout</summary>
		/// <param name="info">The playout arguments describing the playout.</param>
		public void PlayCue(PlayArguments info)
		{
			PlayImplemented(info, false);
		}
		
		/// <summary>Initiate record</summary>
		/// <param name="args">The record arguments describing the record configuration.</param>
		public void Record(ChannelRecordArgs args)
		{
			RecordImplemented(args, true);
		}

		/// <summary>Cue record</summary>
		/// <param name="args">The record arguments describing the record configuration.</param>
		public void RecordCue(ChannelRecordArgs args)
		{
			RecordImplemented(args, false);
		}

		/// <summary>Removes From The List of Objects Listening To Audio Bars</summary>
		/// <param name="listener">The listener to remove.</param>
		public void RemoveAudioBarListener(IChannelAudioBarListener listener)
		{
			mAudioBarListeners.Remove(listener);
		}

		/// <summary>Removes From The List of Objects Listening To Dropped Frames</summary>
		/// <param name="listener">The listener to remove.</param>
		/// <remarks>AltitudeChannel does not implement this - reserved for future use</remarks>
		public void RemoveDropFrameListener(IDropFrameListener listener)
		{
		}

		/// <summary>Removes From The List of Listeners For Pending State</summary>
		/// <param name="user">The listener to remove.</param>
		public void RemovePendingListener(IPendingListener user)
		{
			mPendingListeners.Remove(user);
		}

		/// <summary>Removes From The List of Listeners For Status</summary>
		/// <param name="user">The listener to remove.</param>
		public void RemoveStatusChangeListener(IStatusChangeListener user)
		{
			mStatusChangeListeners.Remove(user);
		}

		/// <summary>Removes From The List of Objects Listening To Timecode</summary>
		/// <param name="listener">The listener to remove.</param>
		public void RemoveTimecodeListener(IChannelTimecodeListener listener)
		{
			mTimeCodeListeners.Remove(listener);
		}
				
		/// <summary>Resets card's hardware, output modes, default resolutions</summary>
		public void ResetHardware()
		{
			mAltitudeChannel.ResetHardware();
		}

		/// <summary>Call Immediately After Playout Is Known To Be Cued</summary>
		/// <param name="issuer">The StreamControlConsts.CommandOriginator constant that identifies the issuer.</param>
		public void StartPlay(CommandOriginator issuer)
		{
			try
			{
				// Only external commands resume a paused clip; internal ones always call
				// StartPlaying.
				if (issuer == CommandOriginator.External)
				{
					if (mStatus == AltitudeStatus.Paused)
					{
						UnPause();
					}
					else
					{
						mAltitudeChannel.StartPlaying();
					}
				}
				else
				{
					mAltitudeChannel.StartPlaying();
				}
			}
			catch (Exception e)
			{
				mLogger.LogError("Exception In StartPlay-" + e.ToString());
			}
		}

		/// <summary>Call Immediately After Record Is Cued</summary>
		public void StartRecord()
		{
			try
			{
				if (mStatus == AltitudeStatus.RecordCued)
				{
					mAltitudeChannel.StartRecording();
				}
				else if (mStatus == AltitudeStatus.Recording)
				{
					mLogger.LogWarning("Already recording a clip");
				}
				else
				{
					mLogger.LogWarning("Told to start recording when not cued");
				}
			}
			catch(System.Exception e)
			{
				mLogger.LogError("Exception in StartRecord-" + e.ToString());
			}
		}

		/// <summary>Stop any playout or recording</summary>
		public void Stop()
		{
			StopWithFrameCount();
		}

		/// <summary>Stop any playout or recording - returns frame count</summary>
		/// <returns>The frame count.</returns>
		public int StopWithFrameCount()
		{
			try
			{
				// if we switched the proxy source for a record operation, 
				// switch it back here
				if (mProxySwitched )
				{
					mProxy.ChangeProxySource(mOriginalProxySource, mOriginalProxyInstance);
					mProxySwitched = false;
				}

				int returnFrames = 0;
				// The proxy is restored before the null check, so it is restored even when there
				// is no channel. The return is -1 on an exception, and 0 when no channel exists.
				if (mAltitudeChannel != null)
				{
					mAltitudeChannel.Stop(ref returnFrames);
				}
				return returnFrames;
			}
			catch(System.Exception e)
			{
				mLogger.LogError("Exception In Stop-" + e.ToString());
			}
			return -1;
		}

		/// <summary>Cue a new transition</summary>
		/// <param name="info">The playout arguments describing the playout.</param>
		public void TransitionCue(TransitionArguments info)
		{
			try
			{
				PresetStatus result = PresetStatus.NoPreset;
				//for a subsequent out of sync clip, the preset needs to be loaded for the next instance of playout
				if (mPendingAudioPreset != string.Empty)
				{						
					result = LoadPreset(mPendingAudioPreset);
					mPendingAudioPreset = string.Empty;
					LogAudioPresetResult(result);
				}
				if (mPendingVideoPreset != string.Empty)
				{						
					result = LoadPreset(mPendingVideoPreset);
					mPendingVideoPreset = string.Empty;
					LogVideoPresetResult(result);
				}

				mLogger.LogInfo("Cue Transition");
				
				AltitudeTransitionPlaySpec spec = new AltitudeTransitionPlaySpecClass();
				// The && terms bind tighter than ||. A Cut or MixItOut with zero duration, and
				// every MixOut whatever its duration, is sent with a 2 frame duration. All other
				// modes pass info.Duration through, including zero.
				if ((info.Mode == TransitionModes.Cut) && (info.Duration == 0) || 
					(info.Mode == TransitionModes.MixItOut) && (info.Duration == 0) ||
					(info.Mode == TransitionModes.MixOut))
					
				{					
					spec.Duration	= 2;
				}
				else
				{
					spec.Duration	= info.Duration;
				}

				// Only a Cut runs without fade mode. Every other mode, including zero-length mixes
				// raised to 2 frames, fades.
				if (info.Mode == TransitionModes.Cut)
				{
					spec.FadeModeEnabled	= false; //automatic from duration - okay for Cuts
				}
				else
				{
					spec.FadeModeEnabled	= true;
				}				
				spec.Softness		= info.Softness;
				spec.WipeFilename	= info.WipeFilename;

				AltitudeChannelResults Result = (AltitudeChannelResults)mAltitudeChannel.CueTransition(spec);
				HandleReturn(Result, "Transition");
			}
			catch(System.Exception e)
			{
				mLogger.LogException(e);
				throw e;
			}
		}

		/// <summary>Resume after a pause.</summary>
		public void UnPause()
		{
			try
			{
				if (!mAltitudeChannel.UnPause())
				{
					throw new Exception("Unpause did not work.");
				}
			}
			catch(System.Exception e)
			{
				mLogger.LogException(e);
			}
		}

		/// <summary>Update loop parameters</summary>
		/// <param name="group">The group to update.</param>
		public void UpdateLoopParameters(ElementGroup group)
		{
			try
			{
				mAltitudeChannel.UpdatePlayLoopParameters(group.LoopEnabled, 
					group.LoopInFrame(), group.LoopOutFrame(), group.NumLoopIterations);
			}
			catch(System.Exception e)
			{
				mLogger.LogError("Exception In Update Loop Params-" + e.ToString());
			}
		}
		
		/// <summary>Update playback speed</summary>
		/// <param name="playSpeed">The new speed.</param>
		public void UpdatePlaybackSpeed(double playSpeed)
		{
			try
			{
				mAltitudeChannel.UpdatePlaybackSpeed(playSpeed);
			}
			catch(System.Exception e)
			{
				mLogger.LogError("Exception In UpdatePlaybackSpeed-" + e.ToString());
			}
		}

		/// <summary>Verify A Group For Play</summary>
		/// <param name="group">The group to verify.</param>
		public void VerifyGroupForPlay(ElementGroup group)
		{
			ArrayList elements = group.Elements;
			bool[] checkTracks = new bool[AltitudeChannelDefiner.Instance.MaxAudioPlayElements];	//allows for a flag for each track on the card
			
			//1. Must contain video or audio
			if (group.PrimaryElement.Element == null)
			{
				throw new ChannelException("Cannot play group with no elements", ChannelErrorType.Unsupported);
			}

			//2. Must Contain Atleast 1 AltitudeMedia Type
			if (!AltitudeChannelDefiner.Instance.SupportedMediaTypes.SupportedGroup(group))
			{
				throw new ChannelException("The group does not contain any EFX Media types.", ChannelErrorType.Unsupported);
			}
			
			//3. Each Element Must Exist
			//4. No Tracks May Have The Same Output - i.e you cannot play out English and Bass on the same channel as tracks 0 and 1;
			foreach(Element el in elements)
			{
				if (!el.Exists)
				{
					throw new ChannelException(
						string.Format("Cannot play {0}: Element {1} does not exist",
						group.Name, el.Name), ChannelErrorType.IO);
				}
				if (el is GroupAudioElement)
				{
					if (((GroupAudioElement)el).ElementState != GroupElementState.Mute) //only check if the element isn't muted
					{
						int trackNo = ((GroupAudioElement)el).Track;
						int trackTranslated = trackNo / 2;
																
						// Each output is a stereo pair, so tracks are halved before the duplicate
						// check. Tracks 0 and 1 both map to output 0 and clash, while tracks 1 and
						// 2 map to outputs 0 and 1 and do not. A track number of twice
						// MaxAudioPlayElements or more falls outside checkTracks and throws
						// IndexOutOfRangeException.
						if (checkTracks[trackTranslated])
						{
							throw new ChannelException(
								string.Format("Cannot play {0}: Duplicate use of output {1}",
								group.Name, AltitudeChannelDefiner.Instance.AudioTrackToString(trackNo)),ChannelErrorType.Unsupported);
						}
						checkTracks[trackTranslated] = true;
					}
				}
				else if (el is GroupVideoElement)
				{
					// The element size must match mResolution exactly. mResolution is only set by
					// SetBestFitProxyWindow, so until a video standard is applied its size is 0x0
					// and every video element is rejected.
					if (((GroupVideoElement)el).Width != mResolution.Width ||
						((GroupVideoElement)el).Height != mResolution.Height)
					{
						throw new ChannelException
							(string.Format("Video Element {0}'s resolution does not match the configured channel's resolution.",
							el.Name), ChannelErrorType.ConfigurationMismatch);
					}

					// A frame rate mismatch is still accepted in two cases. One is a 720x486
					// element at Smpte29Fd. The other is any element at Smpte30Fd, whatever its
					// size. Every other mismatch throws ConfigurationMismatch.
					if (((GroupVideoElement)el).FrameRate != mFrameRate)
					{
						if (((GroupVideoElement)el).Width != 720 || ((GroupVideoElement)el).Height != 486 || ((GroupVideoElement)el).FrameRate != FrameRates.Smpte29Fd)
						{
							if (((GroupVideoElement)el).FrameRate != FrameRates.Smpte30Fd) //added for drop-frame->non-drop-frame patch
							{
								throw new ChannelException
									(string.Format("Video Element {0}'s framerate does not match the configured channel's frame rate.",
									el.Name), ChannelErrorType.ConfigurationMismatch);
							}
						}
					}
				}
			}
		}
		#endregion

		#region IChannelController assisting stuff

		public int DefaultCompression
		{
			get
			{
				return mDefaultCompressionRate;
			}
			set
			{
				mDefaultCompressionRate = value;
			}
		}

		public bool DefaultCompressVideo
		{
			get
			{
				return mDefaultCompressVideo;
			}
			set
			{
				mDefaultCompressVideo = value;
			}
		}
		public VideoStandard DefaultVideoStandard
		{		
			get
			{
				return mDefaultVideoStandard;
			}
			set
			{
				mDefaultVideoStandard = value;
			}
		}
		#endregion

		#region Protected Methods
		/// <summary>Creates A Valid AudioPlaySpec And Adds It To The List Of AudioPlaySpecs</summary>
		/// <param name="group">The group to base the list on.</param>
		/// <param name="startFrame">The frame where playout is intended to start.</param>
		protected void CreateAudioPlaySpec(ElementGroup group, int startFrame)
		{
			mAltitudeChannel.ClearAudioPlaySpecList();
			AltitudeAudioPlaySpec audioSpec;
			foreach(GroupAudioElement gae in group.AudioElements)
			{	
				// Muted elements and elements with no tracks are left out. Audio with no samples
				// is logged and skipped, so it does not stop the playout.
				if ((gae.ElementState != GroupElementState.Mute) && (gae.Tracks > 0)) //for each audio element in the group and it's not muted
				{
					audioSpec = new AltitudeAudioPlaySpecClass();	
					GroupToAudioPlaySpec(ref audioSpec, gae);
					
					//skip audio files without a valid duration
					if (gae.SampleLength > 0)
					{
						mAltitudeChannel.AddToAudioPlaySpecList(audioSpec);
					}
					else
						mLogger.LogError("Audio Error: Audio duration for Audio file " + gae.Filename +" invalid.");
				}
				else
				{
					// Muted elements with a valid track count are skipped without a log entry.
					if (gae.Tracks < 1)
						mLogger.LogError("Audio Error: Number of Tracks for Audio file " + gae.Filename +" invalid.");
				}
			}			
		}

		/// <summary>Determines Wipe File Location Based On Video Standard.</summary>
		/// <param name="newVideoStandard">The video standard to use in determining the file location.</param>
		protected void DetermineWipeFileLocation(VideoStandard newVideoStandard)
		{
			string Location;
			switch (newVideoStandard)
			{
				case VideoStandard.VS1280x720_23P:
				case VideoStandard.VS1280x720_24P:
				case VideoStandard.VS1280x720_50P:
				case VideoStandard.VS1280x720_59P:
				case VideoStandard.VS1280x720_60P:
					Location = "\\WipeFiles\\1280x720";
					break;
					
				case VideoStandard.VS1920x1080_23PSF:
				case VideoStandard.VS1920x1080_24PSF:
				case VideoStandard.VS1920x1080_25PSF:
				case VideoStandard.VS1920x1080_29PSF:
				case VideoStandard.VS1920x1080_30PSF:
				case VideoStandard.VS1920x1080_50I:
				case VideoStandard.VS1920x1080_59I:
				case VideoStandard.VS1920x1080_60I:
					Location = "\\WipeFiles\\1920x1080";
					break;
				
				case VideoStandard.VS525_NTSC:
					Location = "\\WipeFiles\\NTSC";
					break;
					
				case VideoStandard.VS625_PAL:
					Location = "\\WipeFiles\\PAL";
					break;

				default:
					Location = string.Empty;
					break;
			}
			// Standards not listed, such as the 486 and 576 PSF formats, get the bare DataDrive
			// with no subfolder.
			mWipeFileLocation = DataDrive + Location;
		}

		/// <summary>Converts A Record Bundle To An Altitude Audio Record Spec</summary>
		/// <param name="spec">The structure to populate.</param>
		/// <param name="bundle">The bundle to convert.</param>
		protected void RecordBundleToAudioRecordSpec(ref AltitudeAudioRecordSpec spec, RecordBundle bundle)
		{
			AudioElement ae = (AudioElement)bundle.Element;
			spec.filename				= ae.Filename;
			spec.BitWidth				= ae.SampleWidth;
			spec.StartTrack				= bundle.RecordTrack;
			spec.NumTracksToRecord		= ae.Tracks;			
		}
		
		/// <summary>Converts A Record Bundle To An Altitude Record Spec</summary>
		/// <param name="spec">The spec to populate.</param>
		/// <param name="bundle">The bundle to convert.</param>
		protected void RecordBundleToRecordSpec(ref AltitudeRecordSpec spec, AltitudeRecordBundle bundle)
		{
			VideoElement ve				= (VideoElement)bundle.Element;
			spec.TargetFileName			= ve.Filename;	
			spec.BitDepth				= bundle.BitDepth;
			spec.EnableCompression		= bundle.CompressVideo;
			spec.DataRate				= bundle.DataRate;
			spec.MediaFileType			= bundle.FileType;
		}

		/// <summary>Get Current Audio Track Values</summary>
		/// <param name="TracksAsIntArray">The Track Numbers (0 - 7)</param>
		/// <returns>An array containing the current audio track values.</returns>
		protected int[] GetAudioTrackValues(ref int[] TracksAsIntArray)
		{
			try
			{	
				// -200 fills every slot when the channel is missing or the read fails. There are
				// always eight values, whatever the number of tracks requested.
				if (mAltitudeChannel == null) //no channel available yet during startup
					return new int[] {-200, -200,
										 -200, -200,
										 -200, -200,
										 -200, -200};
										 
				int[] retVal	= (int[])mAltitudeChannel.GetAudioValues(TracksAsIntArray);
				return retVal;
			}
			catch(System.Exception e)
			{
				mLogger.LogException(e);
			}
			return new int[] {-200, -200,
								 -200, -200,
								 -200, -200,
								 -200, -200};
		}

		/// <summary>Translates AltitudeStatus enumeration to StreamStatus enumeration</summary>
		/// <param name="status">The status to convert.</param>
		/// <returns>A stream status generated from the altitude status.</returns>
		protected StreamStatus GetStreamStatus(AltitudeStatus status)
		{
			switch (status)
			{				
				case AltitudeStatus.PlayCued:
					return StreamStatus.PlayCued;					
				case AltitudeStatus.RecordCued:
					return StreamStatus.RecordCued;
				case AltitudeStatus.Idle:
					return StreamStatus.Idle;
				case AltitudeStatus.Jogging:
					return StreamStatus.Jogging;
				case AltitudeStatus.Paused:
					return StreamStatus.Paused;
				case AltitudeStatus.Playing:
					return StreamStatus.Playing;
				case AltitudeStatus.Recording:
					return StreamStatus.Recording;
				case AltitudeStatus.Stopped:
					return StreamStatus.Stopped;
				case AltitudeStatus.Transitioning:
					return StreamStatus.Transitioning;
				case AltitudeStatus.Unavailable:
					return StreamStatus.Offline;
				default:
					return StreamStatus.Unavailable;
			}
		}

		/// <summary>Converts An Element To An Altitude Audio Play Spec</summary>
		/// <param name="spec">The spec to populate</param>
		/// <param name="group">The group to convert.</param>
		protected void GroupToAudioPlaySpec(ref AltitudeAudioPlaySpec spec, GroupAudioElement group)
		{			
			spec.BitWidth				= group.SampleWidth;
			spec.filename				= group.Filename;
			spec.GenerateTone			= false;
			spec.InSample				= group.StartSample;
			spec.NumTracks				= group.Tracks;
			spec.Offset					= group.Offset;
			spec.OutSample				= group.EndSample;
			spec.StartTrack				= group.Track;
			spec.ToneFrequencyHz		= 1;
		}

		/// <summary>Converts A IGroup To An Altitude Play Spec</summary>
		/// <param name="spec">The spec to populate.</param>
		/// <param name="group">The group to convert.</param>
		protected void GroupToPlaySpec(ref AltitudePlaySpec spec, ElementGroup group)
		{
			// With no primary video the card simulates a source for the group's length at
			// mFrameRate, so audio-only groups still get a timeline. The region is fixed at
			// 1920x1080 whatever the configured standard.
			if (group.PrimaryVideo == null)
			{
				spec.filename				= null;
				spec.SimulateSrc			= true;
				spec.SimulatedSrcFrames		= group.PrimaryElement.Length(mFrameRate);
				spec.HoldLastFrame			= false;
				spec.OverLayTextOnFirstFrameIfCueing = false;
				spec.FirstFrameOverlayText	= string.Empty; //need to stop this region from being distorted - because it is audio only display other file's thumbnail is not necessary - was displaying last video inserted into group and could cause mis-shaped boxes
				spec.ShowFirstFrameIfCueing = false; 
				spec.RegionX				= 0;
				spec.RegionY				= 0;
				//temp fix for region in regards to HD
				
				spec.RegionHeight			= 1080;
				spec.RegionWidth			= 1920;
			}
			else
			{
				spec.filename				= group.PrimaryVideo.Filename;
				spec.SimulateSrc			= false;
				spec.HoldLastFrame			= group.PrimaryVideo.HoldLastFrame;
				spec.OverLayTextOnFirstFrameIfCueing = group.ShowIDOnCue;
				spec.FirstFrameOverlayText	= group.Label;
				spec.ShowFirstFrameIfCueing = group.ShowFirstFrameOnCue;
				spec.RegionX				= group.PrimaryVideo.GroupX;
				spec.RegionY				= group.PrimaryVideo.GroupY;
				spec.RegionHeight			= group.PrimaryVideo.Height;
				spec.RegionWidth			= group.PrimaryVideo.Width;
				spec.EndFrame				= group.PrimaryVideo.EndFrame;
			}

			spec.WithKey				= false;

			// PrimaryVideo is dereferenced here even when it is null, which is the audio-only
			// branch above. So a group with no video reaches this line only if NumVideoElements is
			// not 1, because && stops the evaluation early.
			if (group.NumVideoElements == 1 && mAltitudeChannel.HasKey(group.PrimaryVideo.Filename))
			{
				spec.WithKey				= true;
				spec.KeyFileName			= group.PrimaryVideo.Filename;				
				spec.KeyStartFrame			= group.PrimaryVideo.StartFrame;				
				spec.KeyEndFrame			= group.PrimaryVideo.EndFrame;				
				spec.KeyOffset				= 0;
				spec.KeyHoldLastFrame		= group.PrimaryVideo.HoldLastFrame;
			}

			// With two video elements, the one that is not primary becomes the key. If several
			// qualify, the last one in VideoElements wins.
			if (group.NumVideoElements == 2)
			{
				spec.WithKey				= true;
				foreach(GroupVideoElement gve in group.VideoElements)
				{
					if (!gve.PrimaryVideo)
					{
						spec.KeyFileName			= gve.Filename;								
						spec.KeyStartFrame			= gve.StartFrame;								
						spec.KeyEndFrame			= gve.EndFrame;								
						spec.KeyOffset				= 0;
						spec.KeyHoldLastFrame		= gve.HoldLastFrame;
					}
				}
			}

			spec.LoopEnabled			= group.LoopEnabled;
			spec.loopIn					= group.LoopInFrame();
			spec.loopOut				= group.LoopOutFrame();
			spec.loopIterations			= group.NumLoopIterations;	
		}

		/// <summary>Converts Play Arguments To An Altitude Play Spec</summary>
		/// <param name="spec">The spec to populate.</param>
		/// <param name="info">The play arguments to convert.</param>
		/// <param name="numberOfVideoElements">The number of video elements in the group.</param>
		protected void PlayArgumentsToPlaySpec(ref AltitudePlaySpec spec, PlayArguments info, int numberOfVideoElements)
		{
			// A negative start is treated as frame 0. For a single video element the key start
			// follows the fill start, because the key comes from the same file.
			if (info.StartFrame >= 0)
			{
				spec.StartFrame				= info.StartFrame;
				if (numberOfVideoElements == 1)
				{
					spec.KeyStartFrame			= info.StartFrame;
				}
			}
			else
			{
				spec.StartFrame				= 0;
				if (numberOfVideoElements == 1)
				{
					spec.KeyStartFrame			= 0;		//for jog purposes
				}
			}
			
			// GroupOutpoint takes the raw StopFrame, even when EndFrame is clamped below.
			spec.GroupOutpoint				= info.StopFrame; //so that the transition duration knows whether the group is completely played out			
			
			// When StopFrame is not greater than StartFrame, EndFrame keeps the value
			// GroupToPlaySpec set. For a video group that is the element's EndFrame, and for a
			// simulated source it is left unset.
			if (info.StopFrame > info.StartFrame)
			{
				if (info.Group.PrimaryVideo != null)
				{
					// When the stop point runs past the last frame of a clip that holds its last
					// frame, the end is clamped to the last frame. For example, with Frames = 100
					// and StopFrame = 150 the clip ends at frame 99. Without hold, the raw
					// StopFrame is sent.
					if ((info.StopFrame > (info.Group.PrimaryVideo.Frames - 1)) && info.Group.PrimaryVideo.HoldLastFrame)
					{
						spec.EndFrame			= info.Group.PrimaryVideo.Frames - 1;

						if (numberOfVideoElements == 1)
						{
							spec.KeyEndFrame		= info.Group.PrimaryVideo.Frames - 1;
						}
					}
					else
					{
						spec.EndFrame			= info.StopFrame;
						if (numberOfVideoElements == 1)
						{
							spec.KeyEndFrame		= info.StopFrame;
						}
					}					
				}
				else //simulated source
				{
					spec.EndFrame			= info.StopFrame;
					if (numberOfVideoElements == 1)
					{
						spec.KeyEndFrame	= info.StopFrame;
					}
				}
			}

			//for clips that are in loop mode
			if (info.Position >= 0)
			{
				spec.Position					= info.Position;
			}
			//for when the show ID/show first frame on cue flags are disabled - specifically from barker XML files
			if (info.DoNotShowFirstFrameOnCue == true)
			{
				spec.ShowFirstFrameIfCueing	= false;
			}
			//for when barker needs to lock tally on item
			if (info.OverrideGroupLoopOptions == true)
			{
				spec.LoopEnabled = false;
			}

			spec.playSpeed					= info.PlaySpeed;
		}

		/// <summary>Handle Audio Bars</summary>
		/// <param name="audioBars">The new audio bar values.</param>
		protected void HandleAudioBars(int[] audioBars)
		{
			foreach(IChannelAudioBarListener cabl in mAudioBarListeners)
			{
				cabl.UpdateAudioBars(audioBars);
			}
		}

		/// <summary>Handles The Altitude Channel Return Codes</summary>
		/// <param name="result">The result to handle.</param>
		/// <param name="headerToPrint">Text to accommodate in the error message.</param>
		protected void HandleReturn(AltitudeChannelResults result, string headerToPrint)
		{
			switch (result)
			{
				case AltitudeChannelResults.AltitudeChannelErrorInControl:
					mLogger.LogError(headerToPrint + ": Error Caught In Control");
					break;
				case AltitudeChannelResults.AltitudeChannelBadInput:
					mLogger.LogError(headerToPrint + ": Bad Input");
					break;
				case AltitudeChannelResults.AltitudeChannelExceptionThrown:
					mLogger.LogError(headerToPrint + ": Exception Caught In Control");
					break;
			}
		}

		/// <summary>Handles notification of pending state</summary>
		protected void HandlePending()
		{
			foreach(IPendingListener user in mPendingListeners)
				user.Pending();
		}

		/// <summary>Handles status updates to notify observing objects.</summary>
		protected void HandleStatus()
		{
			foreach(IStatusChangeListener user in mStatusChangeListeners)
				user.StatusChange(GetStreamStatus(mStatus));
		}

		/// <summary>Handles timecode updates</summary>
		/// <param name="currentTimeCode">The new updated timecode value.</param>
		protected void HandleTimeCode(int currentTimeCode)
		{
			foreach(IChannelTimecodeListener user in mTimeCodeListeners)
				user.UpdateTime(currentTimeCode);
		}

		/// <summary>Loads A Preset File</summary>
		/// <param name="preset">The path to the preset file.</param>
		/// <returns>The result of the load operation</returns>
		protected PresetStatus LoadPreset(string preset)
		{
			try
			{
				PresetStatus result = PresetStatus.NoPreset;				
				// An empty or missing preset path returns NoPreset, and the two log helpers stay
				// silent for it. Only a failed card read reports Error.
				if (preset != string.Empty && File.Exists(preset))
				{
					bool success = false;
					// The result comes back through the ref flag. The preset file is read for this
					// channel's card only.
					mEfxPanel.OnReadWithDeviceID(preset, mAltitudeChannel.Card, ref success);//again, on HD updates preset system '.EFX' spec
					if (success)
					{
						result = PresetStatus.Loaded;					
					}
					else
						result = PresetStatus.Error;		
				}	
				return result;
			}
			catch(System.Exception e)
			{
				mLogger.LogException(e);
			}		
			return PresetStatus.Error;
		}

		/// <summary>Sets Presets When Playout Is Initiated</summary>
		/// <param name="info">The playout arguments.</param>
		protected void SetPresets(PlayArguments info)
		{
			// if this is intended for QtoGraphics only systems, its ok because the ConfigSetVideoStandard has no other effect if
			// there is no AltitudeChannel installed.
			if (info.ToAir) //if the clip is simply cued for seemless playout the PTO panel file will be hot loaded in the TransitionCue()
			{
				PresetStatus ps = LoadPreset(info.Group.AudioPreset);
				LogAudioPresetResult(ps);
				
				ps = LoadPreset(info.Group.VideoPreset);
				LogVideoPresetResult(ps);
				
			}
			else
			{
				mPendingAudioPreset = info.Group.AudioPreset;
				mPendingVideoPreset = info.Group.VideoPreset;
			}			 
		}

		/// <summary>Logs audio preset results</summary>
		/// <param name="result">The result to log.</param>
		private void LogAudioPresetResult(PresetStatus result)
		{
			switch (result)
			{
				case PresetStatus.Loaded:
					mLogger.LogInfo("Audio Preset Loaded Successfully");
					break;
				case PresetStatus.Error:
					mLogger.LogError("Audio Preset Failed To Load");
					break;
			}
		}

		/// <summary>Logs video preset results</summary>
		/// <param name="result">The result to log.</param>
		private void LogVideoPresetResult(PresetStatus result)
		{
			switch (result)
			{
				case PresetStatus.Loaded:
					mLogger.LogInfo("Video Preset Loaded Successfully");
					break;
				case PresetStatus.Error:
					mLogger.LogError("Video Preset Failed To Load");
					break;
			}
		}

		private void OnFrameRateChanged(FrameRates rate)
		{
			mFrameRate	= rate;

			// The handler is copied first so that a listener removed on another thread cannot make
			// it null between the check and the call.
			FrameRateChangedEventHandler handler = this.FrameRateChanged; 

			if (handler != null)
			{
				handler(rate); 
			}
		}

	

		#endregion

		#region Altitude Channel Events
		/// <summary>Altitude Channel Event - Dropped Frame (Currently unavailable)</summary>
		/// <param name="droppedFrameCount">The current dropped frame count.</param>
		private void mAltitudeChannel_DroppedFrame(int droppedFrameCount)
		{
		}
		
		/// <summary>Altitude Channel Event - New Frame (Currently unavailable)</summary>
		/// <param name="currentFrameNumber">The current frame number.</param>
		private void mAltitudeChannel_NewFrame(int currentFrameNumber)
		{
		}

		/// <summary>Altitude Channel Event - State Change</summary>
		/// <param name="currentState">The new status of the channel</param>
		private void mAltitudeChannel_StateChange(AltitudeChannelStates currentState) 
		{
			// mStatus changes only in this handler, driven by card events. Unknown states count as
			// Idle. Listeners are told after every event, even when the state did not change.
			switch ((AltitudeChannelStates)currentState)
			{
				case AltitudeChannelStates.AltitudeChannelStateIdle:
					mStatus 	= AltitudeStatus.Idle;
					break;
				case AltitudeChannelStates.AltitudeChannelStatePlayCued:
					mStatus 	= AltitudeStatus.PlayCued;
					break;
				case AltitudeChannelStates.AltitudeChannelStatePlaying:
					// The audit's "Completed" entry is written when the card enters Playing, not
					// when the clip finishes.
					if (AltitudeChannelDefiner.Instance.EnableAuditPlayout)
					{
						mPlayoutInfoPacket.Message = "Play\tCompleted";
						CentralInfoRecorder.Instance.LogMessage(mPlayoutInfoPacket);
					}
				
					mStatus 	= AltitudeStatus.Playing;
					break;
				case AltitudeChannelStates.AltitudeChannelStateRecordCued:
					mStatus 	= AltitudeStatus.RecordCued;
					break;
				case AltitudeChannelStates.AltitudeChannelStateRecording:
					mStatus 	= AltitudeStatus.Recording;
					break;
				case AltitudeChannelStates.AltitudeChannelStatePaused:
					mStatus 	= AltitudeStatus.Paused;
					break;
				case AltitudeChannelStates.AltitudeChannelStateJogging:
					mStatus		= AltitudeStatus.Jogging;
					break;
				case AltitudeChannelStates.AltitudeChannelStateStopped:
					mStatus 	= AltitudeStatus.Stopped;
					break;
				case AltitudeChannelStates.AltitudeChannelStateTransition:
					mStatus 	= AltitudeStatus.Transitioning;
					break;
				default:
					mStatus = AltitudeStatus.Idle;					
					break;
			}

			mLogger.LogInfo("State is now - " + mStatus.ToString());
			this.HandleStatus();
		}

		/// <summary>Altitude Channel Event - Message Pending</summary>
		private void mAltitudeChannel_Pending()
		{
			this.HandlePending();
		}

		/// <summary>Timecode Poller Event</summary>
		private void mTimeCodePoller_TimeCodeUpdateEvent()
		{
			try
			{
				this.HandleTimeCode(mAltitudeChannel.GetTimeCode());
			}
			catch(System.Exception e)
			{
				mLogger.LogException(e);
			}
		}
		
		/// <summary>Audio Bar Poller Event</summary>
		/// <param name="audioBars">The current audio bar values.</param>
		private void mAudioBarPoller_UpdateAudioBarsEvent(int[] audioBars)
		{
			try
			{
				this.HandleAudioBars(audioBars);
			}
			catch(System.Exception e)
			{
				mLogger.LogException(e);
			}
		}
		#endregion Altitude Channel Events
	}
}
