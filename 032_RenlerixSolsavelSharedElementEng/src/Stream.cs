/*
 * Puts one playback channel behind a single object that clients drive. Play, cue, jog, transition
 * and record requests are adjusted here and then passed to the channel's controller: cue options,
 * audio and video preset options, the system ID check, play-window clamping and an AboutToPlay
 * veto. The controller calls back into the stream with status, timecode, pending, audio bar and
 * frame rate changes. The stream fans these out to registered users and listeners, and uses
 * BeginInvoke so that created UserControls receive them on their own UI thread. Three shared
 * fields track groups: the group on air, the group cued as pending, and a pre-pending group that
 * is cued at the next non-playing status. SetChannel has to run before any command, because most
 * commands call the controller without checking for null.
 */
using System;
using System.IO;
using System.Collections;
using System.Runtime.Remoting.Contexts;
using System.Windows.Forms;

using Renlerix.Utility;
using Renlerix.Configuration;
using Renlerix.Solsavel.Shared.ChannelPlugIn;
using Renlerix.Solsavel.Shared.PublicStreams;
using Renlerix.Solsavel.Shared.RepositoryCommon;

using FrameRates = Renlerix.Utility.TimeCode.FrameRates;


namespace Renlerix.Solsavel.Shared.ElementEngineCommon
{
	/// <summary>
	/// Stream - this is the stream object that will be used to control
	/// combinations of channels. This class will handle all the common
	/// issues and manage the communication protocols that clients should
	/// not have to know about
	/// </summary>
	[SynchronizationAttribute(SynchronizationAttribute.REQUIRED)]
	public class Stream :
		System.ContextBoundObject,
        IStatusChangeListener,
        IChannelTimecodeListener,
        ISpeedListener,
        IDropFrameListener,
        IStream,
        IChannelAudioBarListener,
        IFrameRateListener,
        IPendingListener
	{

        public static string ManagedObjectListName = "Streams";

		/// <summary>
		/// Play, Record and GoToStandBy invoke this before acting, and a false return makes them
		/// throw InvalidOperationException. Play passes the group and false, and Record passes null
		/// and true. With several handlers, only the return value of the last one invoked decides
		/// the outcome.
		/// </summary>
		public event AboutToPlay AboutToPlayEvent;
		protected const int DefaultStartFrame = -1;
		protected StreamType mType;
		/// <summary>
		/// These options and the default preset paths are static, so setting them on one stream
		/// changes cueing and preset handling for every Stream instance.
		/// </summary>
		protected static CueOptions mCueOption;
		protected static PresetOptions mAudioPresetOption;
		protected static PresetOptions mVideoPresetOption;
		protected static string mDefaultAudioPreset;
		protected static string mDefaultVideoPreset;
		/// <summary>
		/// When true, VerifySystemID returns at once, so groups from any system are accepted.
		/// </summary>
		protected static bool mDisableSystemIDCheck = false;
		protected IChannel mChannel;
		protected IChannelController mController;
		protected IRecordController mRecordController;
		/// <summary>
		/// Unlike the other listener lists, this one is created at its declaration rather than in
		/// the constructor.
		/// </summary>
		protected ArrayList mTransitionInfoListeners = new ArrayList();
		/// <summary>
		/// mGroup is the group on air, mPendingGroup is the group cued but not yet playing, and
		/// mPrePendingGroup waits to be cued at the next status change that is not STATUS_PLAYING.
		/// </summary>
		protected ElementGroup mGroup;
		protected ElementGroup mPendingGroup;
		protected ElementGroup mPrePendingGroup;
		protected PublicTransitionArguments mDefaultTransitionInfo;
		/// <summary>
		/// This holds a percentage and is divided by 100 to get the play speed factor: for example
		/// 150 gives 1.5.
		/// </summary>
		protected int mSpeedPercent = 100;
		protected ArrayList mStreamUsers;
		protected ArrayList mTimecodeListeners;
		protected ArrayList mDropFrameListeners;
		protected ArrayList mAudioBarListener;
		protected ArrayList mSpeedListeners;
		protected ArrayList mFrameRateListeners;
		/// <summary>
		/// This is a countdown and not a flag. Entering standby sets it to 2, and every status
		/// other than STATUS_OK lowers it by one, so standby ends after the second such status.
		/// </summary>
		protected int mInStandBy = 0;
		protected int mFrame;
		protected ILogger mLogger;
		protected FrameRates mFrameRate;
		/// <summary>
		/// This value rises on each status, pending, pre-pending, speed, frame rate, transition or
		/// jog-locate change. A reader that sees a different value knows something changed since
		/// its last read.
		/// </summary>
		protected int mStatusNumber;
		/// <summary>
		/// This is created in the constructor and exposed as StreamMonitor. GetProxyControlFactory
		/// also casts it to IProxyProvider.
		/// </summary>
		private StreamListener mListener;
		/// <summary>
		/// This holds the array last passed to UpdateAudioBars, and is null until the first update
		/// arrives.
		/// </summary>
		protected int[] mAudioBars;
		/// <summary>
		/// This rises by one each time the listener reports a configuration update.
		/// </summary>
		protected int mConfigurationNumber;
		protected StreamSettings mStreamSettings;

        public StreamSettings StreamSettings
        {
            get { return mStreamSettings; }
        }

		public int ConfigurationNumber
		{
			get { return mConfigurationNumber; }
		}

		public StreamConfiguration StreamConfiguration
		{
			get { return mStreamSettings.StreamConfiguration; }
		}

        /// <summary>
        /// With no controller the getter returns 0 and the setter does nothing.
        /// </summary>
        public int DefaultCompression
        {
            get
            {
                if (mController != null)
                {
                    return mController.DefaultCompression;
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                if (mController != null)
                {
                    mController.DefaultCompression = value;
                }
            }
        }

		/// <summary>
		/// This returns a new StreamConfiguration filled through CopyValues, instead of the live
		/// instance that the StreamConfiguration property returns.
		/// </summary>
		public StreamConfiguration StreamConfigurationCopy
		{
			get 
			{
				StreamConfiguration retVal = new StreamConfiguration();
				retVal.CopyValues(this.StreamConfiguration);
				return retVal;
			}
		}

		public static CueOptions CueOption
		{
			get
			{
				return mCueOption;
			}
			set
			{
				mCueOption = value;
			}
		}

		public static PresetOptions AudioPresetOption
		{
			get
			{
				return mAudioPresetOption;
			}
			set
			{
				mAudioPresetOption = value;
			}
		}

		public static string DefaultAudioPreset
		{
			get
			{
				return mDefaultAudioPreset;
			}
			set
			{
				// Only a non-null path to an existing file is kept. Anything else stores
				// String.Empty, and Play applies that empty value when the option is
				// AlwaysUseDefaultPreset.
				if ((value != null) && File.Exists(value))
				{
					mDefaultAudioPreset = value;
				}
				else
				{
					mDefaultAudioPreset = String.Empty;
				}
			}
		}

		public static PresetOptions VideoPresetOption
		{
			get
			{
				return mVideoPresetOption;
			}
			set
			{
				mVideoPresetOption = value;
			}
		}

		public static string DefaultVideoPreset
		{
			get
			{
				return mDefaultVideoPreset;
			}
			set
			{
				if ((value != null) && File.Exists(value))
				{
					mDefaultVideoPreset = value;
				}
				else
				{
					mDefaultVideoPreset = String.Empty;
				}
			}
		}

        public static bool DisableSystemIDCheck
        {
            get { return mDisableSystemIDCheck; }
            set { mDisableSystemIDCheck = value; }
        }

        /// <summary>
        /// MaxAudio, MaxVideo, the factories and AudioIdentification read the channel definer, so
        /// they need SetChannel to have supplied a channel.
        /// </summary>
        public int MaxAudio
        {
            get 
            { 
                return mChannel.ChannelDefiner.MaxAudioPlayElements;
            }
        }

		public int MaxVideo
		{
			get 
            { 
                return mChannel.ChannelDefiner.MaxVideoPlayElements; 
            }
		}

		/// <summary>
		/// This builds one entry per audio index from 0 to MaxAudio - 1. For example, a MaxAudio of
		/// 4 gives strings for indices 0, 1, 2 and 3.
		/// </summary>
		public string[] AudioIdentification
		{
			get
			{
				int i;
				string[] array = new string[this.MaxAudio];
				for (i = 0; i < this.MaxAudio; i++)
				{
					array[i] = mChannel.ChannelDefiner.AudioIndexToString(i);
				}
                return array;
			}
		}
        
        public ChannelControlFactory RecordFactory
		{
			get
			{
                return mChannel.ChannelDefiner.RecordFactory;
            }
		}
        public ChannelIngestControlFactory IngestFactory
		{
			get
			{
                return mChannel.ChannelDefiner.IngestFactory;
            }
		}
		public IRecordController RecordController
		{
			get { return mRecordController; }
			set { mRecordController = value; }
		}

		public IStreamMonitor StreamMonitor
		{
			get { return mListener; }
		}

		public int StatusNumber
		{
			get { return mStatusNumber; }
		}

		public int Frame
		{
			get { return mFrame; }
		}

		public int[] AudioBars
		{
			get { return mAudioBars; }
		}

		/// <summary>
		/// With no group on air the stream is never busy. Otherwise it is busy in standby, or while
		/// the status is playing, stop requested, precue or checking.
		/// </summary>
		public bool Busy
		{
			get 
			{ 
				if (mGroup == null)
				{
					return false;
				}
				return (InStandBy || this.Status == StreamStatus.STATUS_PLAYING || this.Status == StreamStatus.STATUS_STOP_REQ || this.Status == StreamStatus.STATUS_PRECUE || this.Status == StreamStatus.STATUS_CHECKING);
			}
		}

		public bool InStandBy
		{
			get { return mInStandBy > 0; }
			// Setting either value with no group on air throws.
			set 
			{ 
				if (mGroup != null)
				{
					if (value)
					{
						// The counter is set before PlayCue runs, so PlayCue sees InStandBy as
						// true and skips the cue option overrides. The clearing of ShowIDOnCue
						// below is then what takes effect.
						mInStandBy = 2;
						// The standby cue uses a new ElementGroup built from mGroup, and
						// ShowIDOnCue is cleared on that new group.
						ElementGroup eg = new ElementGroup(mGroup);
                        eg.ShowIDOnCue = false;
						PlayCue(eg);
					}
					else
					{
						mInStandBy = 0;
					}
				}
                else
                {
                    throw new InvalidOperationException("No group current loaded in stream");
                }
			}
		}

		/// <summary>
		/// With no controller this reports STATUS_OFFLINE.
		/// </summary>
		public StreamStatus Status
		{
			get 
			{
				if (mController != null)
				{
					return mController.Status; 
				}
				else
				{
					return StreamStatus.STATUS_OFFLINE;
				}
			}
		}

		public ElementGroup Group
		{
			get { return mGroup; }
		}

		public ElementGroup PendingGroup
		{
			get { return mPendingGroup; }
		}

		public ElementGroup PrePendingGroup
		{
			get { return mPrePendingGroup; }
			// A null value is ignored, and so is a group equal to the one already held. A new
			// group only notifies users here; StatusChange does the actual cueing later.
			set
			{
				if (value != null)
				{
					if (mPrePendingGroup == null || !(mPrePendingGroup.Equals(value)))
					{
						mPrePendingGroup = value;
						PrePending();
					}
				}
			}
		}

		public StreamInfo Info
		{
			get { return this.StreamConfiguration; }
		}

		public IChannel Channel
		{
			get
			{
				return mChannel;
			}
		}
        /// <summary>
        /// This goes through Channel rather than mController. Any exception thrown here is
        /// discarded, so the caller gets no sign of failure.
        /// </summary>
        public void SetEEMode(EEMode theMode)
        {
            try
            {
                this.Channel.ChannelController.SetEEMode(theMode);
            }
            catch
            { } //Probably being called while the image proxy is not running
        }
		public FrameRates FrameRate
		{
			get { return mFrameRate; }
			// Each set raises the status number and notifies frame rate listeners with the enum's
			// integer value.
			set 
			{
				mFrameRate = value;
				mStatusNumber++;
				UpdateFrameRateListeners((int)value); 
			}
		}

		public RecordBundle RecordInfo
		{
            get 
			{ 
                // With no controller, the getter returns a new RecordBundle for an empty Element
                // with 0, and the setter is ignored.
                if (mController != null)
                {
                    return mController.RecordInfo; 
                }
                else
                {
                    return new RecordBundle(new Element(),0);
                }
			}
			set 
			{ 
                if (mController != null)
                {
                    mController.RecordInfo = value;
                }
			}
		}

		public bool TransitionEnabledChannel
		{
            // This is false when there is no channel or no controller.
            get { return (Channel != null && Channel.ChannelController != null 
                && Channel.ChannelController.TransitionEnabledChannel); }
		}

		public int TransitionDuration
		{
			get 
			{ 
				return mDefaultTransitionInfo.Duration; 
			}
			set 
			{
				// The transition properties notify listeners only when the value actually changes.
				// The parameterless TransitionCue and TransitionPlay use these stored values.
				if (mDefaultTransitionInfo.Duration != value)
				{
					mDefaultTransitionInfo.Duration = value;
					UpdateTransitionInfoListeners();
				}
			}
		}

		public TransitionModes TransitionMode
		{
			get 
			{ 
				return mDefaultTransitionInfo.Mode;
			}
			set 
			{
				if (mDefaultTransitionInfo.Mode != value)
				{
					mDefaultTransitionInfo.Mode = value;
					UpdateTransitionInfoListeners();
				}
			}
		}

		public int TransitionSoftness
		{
			get 
			{
				return mDefaultTransitionInfo.Softness; 
			}
			set
			{
				if (mDefaultTransitionInfo.Softness != value)
				{
					mDefaultTransitionInfo.Softness = value;
					UpdateTransitionInfoListeners();
				}
			}
		}

		public string TransitionWipeFilename
		{
			get 
			{ 
				return mDefaultTransitionInfo.WipeFilename; 
			}
			set
			{
				// The comparison uses Equals, so setting the same file name again sends no
				// notification.
				if (mDefaultTransitionInfo.WipeFilename.Equals(value) == false)
				{
					mDefaultTransitionInfo.WipeFilename = value;
					UpdateTransitionInfoListeners();
				}
			}
		}

		public string WipeFileLocation
		{
			get
			{
                // With no channel or controller this returns String.Empty.
                if (Channel != null && Channel.ChannelController != null)
                {
                    return Channel.ChannelController.WipeFileLocation;
                }
                else
                {
                    return String.Empty;
                }
			}
		}

		/// <summary>
		/// The constructor leaves the stream without a channel, so SetChannel must follow before
		/// any command is sent.
		/// </summary>
		public Stream(StreamSettings settings)
		{
			mType = settings.StreamConfiguration.Type;

			mStreamSettings = settings;
			mStreamUsers = new ArrayList();
			mDropFrameListeners = new ArrayList();
			mTimecodeListeners = new ArrayList();
			mAudioBarListener = new ArrayList();
			mSpeedListeners = new ArrayList();
			mFrameRateListeners = new ArrayList();
			mListener = new StreamListener(this, true, true, true, true, true, true);
            mListener.StreamConfigurationUpdated += new StreamConfigurationDel(mListener_StreamConfigurationUpdated);
			// Setting this through the property raises the status number, but no notifications go
			// out because the frame rate listener list is still empty.
			this.FrameRate = FrameRates.FRAMERATE_SCAN_NTSC;
			// Transition defaults are created last, so the Transition properties cannot be used
			// until construction finishes.
			mDefaultTransitionInfo = new PublicTransitionArguments();
		}

		public StreamType StreamType
		{
			get { return mType; }
		}

		public void SetChannel(IChannel channel)
		{

            // Passing the channel that is already set does nothing, so the controller is not
            // stopped and listeners are not registered twice.
            if (mChannel == channel) return;
            if (mController != null)
            {
                // The old controller is stopped and detached while this stream is still registered
                // with it.
                Stop();
                mController.FrameRateChanged -= new FrameRateChangedEventHandler(mController_FrameRateChanged);
                // This reports idle to users. Because idle is not a playing status, it also moves
                // any pre-pending group to pending and cues it, still on the old controller.
                StatusChange(StreamStatus.STATUS_IDLE);
                mController.RemovePendingListener(this);
                mController.RemoveStatusChangeListener(this);
                mController.RemoveTimecodeListener(this);
                mController.RemoveAudioBarListener(this);
            }
            if (channel != null)
            {
                // The logger is recreated for each channel, named from the channel's MOName, or as
                // "Null Stream" when there is none.
                mLogger = EmptyLoggerFactory.GetFromMORepo().CreateNewLogger("ElementEngineCommon", channel.MOName + " Stream");
                mController = channel.ChannelController;
            }
            else
            {
                mLogger = EmptyLoggerFactory.GetFromMORepo().CreateNewLogger("ElementEngineCommon", "Null Stream");
                mController = null;
            }
            mChannel = channel;
            if (mController != null)
            {
                Stop();
                mController.FrameRateChanged += new FrameRateChangedEventHandler(mController_FrameRateChanged);
                mController.AddPendingListener(this);
                mController.AddStatusChangeListener(this);
                mController.AddTimecodeListener(this);
                mController.AddAudioBarListener(this);
                // Calling the handler directly adopts the new controller's current frame rate and
                // notifies frame rate listeners.
                mController_FrameRateChanged(mController.FrameRate);
                StatusChange(StreamStatus.STATUS_IDLE);
            }
		}

		/// <summary>
		/// Users that are UserControls are called only once their handle exists, and BeginInvoke
		/// queues the call on that control's UI thread. Controls not yet created are skipped, not
		/// queued for later. Other users are called directly on the calling thread.
		/// </summary>
		public void PrePending()
		{
			mStatusNumber++;
			foreach (IStreamUser item in mStreamUsers)
			{
				if (item is UserControl)
				{
					if (((UserControl)item).Created)
					{
						((UserControl)item).BeginInvoke(new PrePending(item.SetPrePending), new object[]{mPrePendingGroup} );
					}
				}
				else
				{
					item.SetPrePending(mPrePendingGroup);
				}
			}
		}

		/// <summary>
		/// This pushes mPendingGroup to users the same way PrePending does. BlackOutBuffers calls
		/// it after clearing the group, so users receive null.
		/// </summary>
		public void Pending()
		{
			mStatusNumber++;
			foreach (IStreamUser item in mStreamUsers)
			{
				if (item is UserControl)
				{
					if (((UserControl)item).Created)
					{
						((UserControl)item).BeginInvoke(new Pending(item.SetPending), new object[]{mPendingGroup} );
					}
				}
				else
				{
					item.SetPending(mPendingGroup);
				}
			}
		}

		/// <summary>
		/// The order matters: first the standby countdown, then the group moves, then user
		/// notification, and last the promotion of the pre-pending group. Because of this order,
		/// users see the on-air group as it stands after this status.
		/// </summary>
		public void StatusChange(StreamStatus status)
		{
			mStatusNumber++;
			// For example, standby starts at 2, the first non-OK status leaves 1, and the second
			// leaves 0, which ends standby.
			if ((status != StreamStatus.STATUS_OK) && this.InStandBy)
			{
				mInStandBy--;
			}
			switch (status)
			{
				// Playing promotes the pending group to on air and empties the pending slot.
				case StreamStatus.STATUS_PLAYING:
					mGroup = mPendingGroup;
					mPendingGroup = null;
					break;
				case StreamStatus.STATUS_PRECUE:
					break;
				case StreamStatus.STATUS_PREFLIGHT:
					break;
                // Stopped, offline and checking clear the on-air group. Other statuses leave both
                // groups as they are.
                case StreamStatus.STATUS_STOPPED:
				case StreamStatus.STATUS_OFFLINE:
				case StreamStatus.STATUS_CHECKING:
					if (mGroup != null)
					{
						mGroup = null;
					}
					break;
			}
			foreach (IStreamUser item in mStreamUsers)
			{
				if (item is UserControl)
				{
					// A created UserControl always gets SetPending(null) queued after its status.
					// Other users get it only for STATUS_PLAYING or STATUS_OK.
					if (((UserControl)item).Created)
					{
						((UserControl)item).BeginInvoke(new StatusChange(item.SetStatus), new object[]{status, mGroup} );
						((UserControl)item).BeginInvoke(new Pending(item.SetPending), new object[]{null} );
					}
				}
				else
				{
					item.SetStatus(status, mGroup);
                    if (status == StreamStatus.STATUS_PLAYING || status == StreamStatus.STATUS_OK)
                    {
                        item.SetPending(null);
                    }
				}
			}
            // At any status other than playing, a pre-pending group becomes pending and is cued
            // off air with its first frame hidden. Through Play, this sets mPendingGroup again.
            if(status != StreamStatus.STATUS_PLAYING && mPrePendingGroup != null)
			{
                mPendingGroup = mPrePendingGroup;
                mPrePendingGroup = null;
                PublicPlayArguments args = new PublicPlayArguments(mPendingGroup);
                args.ToAir = false;
                args.DoNotShowFirstFrameOnCue = true;
                this.PlayCue(args);
			}
		}

		public void UpdateLoopParameters(ElementGroup group)
		{
			// The group's system ID is checked before the controller sees the group, so a mismatch
			// throws ArgumentException and nothing is changed.
			this.VerifySystemID(group.SystemID);
			mController.UpdateLoopParameters(group);
		}

		public void Pause()
		{
			mController.Pause();
		}

		public void UnPause()
		{
			mController.UnPause();
		}

		/// <summary>
		/// Pause, UnPause, StartPlay, StartRecord, ResetHardware, Stop, CancelRecord and the Jog
		/// calls forward to mController without a null check, so they need a channel with a
		/// controller.
		/// </summary>
		public void StartPlay()
		{
			mController.StartPlay(CommandOriginator.COMMAND_FROM_REMOVECLIENT);
		}

        public void StartRecord()
        {
            mController.StartRecord();
        }

        public void ResetHardware()
        {
            mController.ResetHardware();
        }

		/// <summary>
		/// The cue speed comes from SpeedPercent: for example 75 gives 0.75.
		/// </summary>
		public void PlayCue(ElementGroup group)
		{
			PublicPlayArguments args = new PublicPlayArguments(group);
			args.PlaySpeed = (mSpeedPercent / 100.0);
			this.PlayCue(args);
		}

		/// <summary>
		/// This copies the public arguments, including ToAir and the first-frame flag, then sends
		/// them through Play with cue set to true.
		/// </summary>
		public void PlayCue(PublicPlayArguments args)
		{
			PlayArguments playArgs = new PlayArguments();
			playArgs.Group = args.Group;
			playArgs.PlaySpeed = args.PlaySpeed;
			playArgs.Position = args.Position;
			playArgs.StartFrame = args.StartFrame;
			playArgs.StopFrame = args.StopFrame;
			playArgs.ToAir = args.ToAir;
			playArgs.DoNotShowFirstFrameOnCue = args.DoNotShowFirstFrameOnCue;
			playArgs.OverrideGroupLoopOptions = args.OverrideGroupLoopOptions;
            // The cue option is written onto the caller's group object itself. ShowFirstFrameOnCue
            // becomes false only for AlwaysHideFirstFrame, and ShowIDOnCue becomes true only for
            // ShowFirstFrameWithID. NeverChange and standby leave the group untouched.
            if (mCueOption != CueOptions.NeverChange && !this.InStandBy)
            {
                playArgs.Group.ShowFirstFrameOnCue = (CueOptions.AlwaysHideFirstFrame != mCueOption);
                playArgs.Group.ShowIDOnCue = (CueOptions.ShowFirstFrameWithID == mCueOption);
            }
			this.Play(playArgs, true);
		}

		public void TransitionCue()
		{
			this.TransitionCue(mDefaultTransitionInfo);
		}

		/// <summary>
		/// The arguments are copied before the controller check, so with no controller the call
		/// returns silently.
		/// </summary>
		public void TransitionCue(PublicTransitionArguments args)
		{
			TransitionArguments tArgs = new TransitionArguments();
			tArgs.Duration = args.Duration;
			tArgs.Mode = args.Mode;
			tArgs.Softness = args.Softness;
			tArgs.WipeFilename = args.WipeFilename;
            if (mController == null) return;
			mLogger.LogInfo("Cue Transition from Stream");
			mController.TransitionCue(tArgs);
		}

		/// <summary>
		/// This cues the supplied play arguments but the stored default transition, not a
		/// caller-chosen one, then starts play.
		/// </summary>
		public void CueTransPlay(PublicPlayArguments args)
		{
			this.PlayCue(args);
			this.TransitionCue();
			mController.StartPlay(CommandOriginator.COMMAND_FROM_CLIENT);
		}

		public void TransitionPlay()
		{
			this.TransitionCue();
			mController.StartPlay(CommandOriginator.COMMAND_FROM_CLIENT);
		}

		public void TransitionPlay(PublicTransitionArguments args)
		{
			this.TransitionCue(args);
			mController.StartPlay(CommandOriginator.COMMAND_FROM_CLIENT);
		}

		/// <summary>
		/// This plays at once at the current speed percent and sets the on-air group.
		/// </summary>
		public void Play(ElementGroup group)
		{
			PlayArguments playArgs = new PlayArguments(group);
			playArgs.PlaySpeed = (mSpeedPercent / 100.0);
			this.Play(playArgs, false);
		}

		/// <summary>
		/// The absolute start frame becomes an offset from the primary element's start; audio
		/// elements use their sample-frame start instead. For example, a startFrame of 250 with an
		/// element starting at 100 gives Position 150, which CheckPlayArguments then clamps.
		/// </summary>
		public void Play(ElementGroup group, int startFrame)
		{
			PlayArguments playArgs = new PlayArguments(group);
			playArgs.PlaySpeed = (mSpeedPercent / 100.0);
			playArgs.DoNotShowFirstFrameOnCue = true;
            if (group.PrimaryElement.Element is GroupAudioElement)
            {
                playArgs.Position = startFrame - (group.PrimaryElement.Element as GroupAudioElement).StartSampleFrame(mFrameRate);
            }
            else
            {
                playArgs.Position = startFrame - group.PrimaryElement.StartFrame(mFrameRate);
            }
			this.Play(playArgs, false);
		}

		/// <summary>
		/// ToAir and DoNotShowFirstFrameOnCue are not copied here, so they keep their PlayArguments
		/// defaults.
		/// </summary>
		public void Play(PublicPlayArguments args)
		{
			PlayArguments playArgs = new PlayArguments();
			playArgs.Group = args.Group;
			playArgs.PlaySpeed = args.PlaySpeed;
			playArgs.Position = args.Position;
			playArgs.StartFrame = args.StartFrame;
			playArgs.StopFrame = args.StopFrame;
			playArgs.OverrideGroupLoopOptions = args.OverrideGroupLoopOptions;
			this.Play(playArgs, false);
		}

		/// <summary>
		/// With no controller this returns silently. Checks run in order: controller verification,
		/// system ID, clamping, then the veto. The group fields change only after all of them pass,
		/// just before the controller call.
		/// </summary>
		protected void Play(PlayArguments info, bool cue)
		{
            if (mController == null) return;
            // Preset options overwrite the group's own presets. NeverUsePreset clears them and
            // AlwaysUseDefaultPreset applies the static default. Any other option leaves the
            // group's presets as they are.
            switch (mAudioPresetOption)
            {
                case PresetOptions.NeverUsePreset:
                    info.Group.AudioPreset = String.Empty;
                    break;
                case PresetOptions.AlwaysUseDefaultPreset:
                    info.Group.AudioPreset = mDefaultAudioPreset;
                    break;
            }
            switch (mVideoPresetOption)
            {
                case PresetOptions.NeverUsePreset:
                    info.Group.VideoPreset = String.Empty;
                    break;
                case PresetOptions.AlwaysUseDefaultPreset:
                    info.Group.VideoPreset = mDefaultVideoPreset;
                    break;
            }
            mController.VerifyGroupForPlay(info.Group);
			this.VerifySystemID(info.Group.SystemID);
			this.CheckPlayArguments(ref info, info.Group);
			if(AboutToPlayEvent != null && !AboutToPlayEvent(info.Group,false))
			{
				throw new InvalidOperationException("Channel cannot play at this time, please try again later.");
			}
			mLogger.LogInfo("play from stream");
			// A cue sent to air replaces the on-air group, and any other cue only becomes pending.
			// A direct play always replaces the on-air group.
			if (cue)
			{
				if (info.ToAir)
				{
					mGroup = info.Group;
				}
				else
				{
					mPendingGroup = info.Group;
				}
				mController.PlayCue(info);
			}
			else
			{
				mGroup = info.Group;
				mController.Play(info);
			}
		}

		/// <summary>
		/// The jog starts at the last frame reported through UpdateTime.
		/// </summary>
		public void JogBegin(ElementGroup group)
		{
			PlayArguments playArgs = new PlayArguments(group);
			playArgs.Position = this.Frame;
			this.JogBegin(playArgs);
		}

		public void JogBegin(PublicPlayArguments args)
		{
			PlayArguments playArgs = new PlayArguments();
			playArgs.Group = args.Group;
			playArgs.StartFrame = args.StartFrame;
			playArgs.StopFrame = args.StopFrame;
			playArgs.Position = args.Position;
			playArgs.OverrideGroupLoopOptions = args.OverrideGroupLoopOptions;
			this.JogBegin(playArgs);
		}

		/// <summary>
		/// Jogging verifies the system ID and clamps, but applies no presets, no speed and no
		/// AboutToPlay veto.
		/// </summary>
		protected void JogBegin(PlayArguments info)
		{
			this.VerifySystemID(info.Group.SystemID);
			this.CheckPlayArguments(ref info, info.Group);
			mController.JogBegin(info);
		}

		public void UpdatePlaybackSpeed(double playSpeed)
		{
			mController.UpdatePlaybackSpeed(playSpeed);
		}

		/// <summary>
		/// This needs no system ID or clamping, and it returns silently when there is no
		/// controller.
		/// </summary>
		public void GoToFrame(ElementGroup group, int frame)
		{
            if (mController == null) return;
			mController.GoToFrame(group, frame);
		}

		public void RecordCue(ChannelRecordArgs args)
		{
			this.Record(args, true);
		}

		public void Record(ChannelRecordArgs args)
		{
			this.Record(args, false);
		}

        /// <summary>
        /// Recording asks the veto with a null group and true. It skips the system ID check and
        /// preset handling, and returns silently without a controller.
        /// </summary>
        protected virtual void Record(ChannelRecordArgs args, bool bCue)
		{
            if (mController == null) return;
			if(AboutToPlayEvent != null && !AboutToPlayEvent(null , true))
			{
				throw new InvalidOperationException("Channel cannot play at this time, please try again later.");
			}
			if (bCue)
			{
				mController.RecordCue(args);
			}
			else
			{
				mController.Record(args);
			}
		}

		public void CancelRecord(ArrayList elementsToCancel)
		{
			mController.CancelRecord(elementsToCancel);
		}

		public void Stop()
		{
			mController.Stop();
		}

		public int StopWithFrameCount()
		{
            return mController.StopWithFrameCount();
		}

		/// <summary>
		/// ArrayList accepts duplicates, so a user registered twice is notified twice. Remove takes
		/// out only the first matching entry. The same holds for every Register and Unregister pair
		/// below.
		/// </summary>
		public void RegisterUser(IStreamUser user)
		{
            mStreamUsers.Add(user);
		}

		public void UnregisterUser(IStreamUser user)
		{
            mStreamUsers.Remove(user);
		}

		public void RegisterDropFrameListener(IDropFrameListener listener)
		{
			mDropFrameListeners.Add(listener);
		}

		public void UnregisterDropFrameListener(IDropFrameListener listener)
		{
			mDropFrameListeners.Remove(listener);
		}

		public void RegisterTimecodeListener(ITimecodeListener listener)
		{
			mTimecodeListeners.Add(listener);
		}

		public void RegisterSpeedListener(ISpeedListener listener)
		{
			mSpeedListeners.Add(listener);
		}

		public void UnregisterSpeedListener(ISpeedListener listener)
		{
			mSpeedListeners.Remove(listener);
		}

		public void RegisterTransitionInfoListener(ITransitionInfoListener listener)
		{
			mTransitionInfoListeners.Add(listener);
		}

		public void UnregisterTransitionInfoListener(ITransitionInfoListener listener)
		{
			mTransitionInfoListeners.Remove(listener);
		}

		public void RegisterFrameRateListener(IFrameRateListener listener)
		{
			mFrameRateListeners.Add(listener);
		}

		public void UnregisterFrameRateListener(IFrameRateListener listener)
		{
			mFrameRateListeners.Remove(listener);
		}

		public void UnregisterTimecodeListener(ITimecodeListener listener)
		{
			mTimecodeListeners.Remove(listener);
		}

		public void RegisterAudioBarListener(IStreamAudioBarListener listener)
		{
			mAudioBarListener.Add(listener);
		}

		public void UnregisterAudioBarListener(IStreamAudioBarListener listener)
		{
			mAudioBarListener.Remove(listener);
		}

		/// <summary>
		/// Both queued groups are cleared before Pending runs, so users are told there is no
		/// pending group. The on-air group is left as it is.
		/// </summary>
		public void BlackOutBuffers()
		{
			mController.BlackOutBuffers();
			this.mPrePendingGroup = null;
			this.mPendingGroup = null;
			this.Pending();
		}

		public void JogEnd()
		{
			mController.JogEnd();
		}

		/// <summary>
		/// Locating raises the status number before the controller moves.
		/// </summary>
		public void JogLocate(int theFrame)
		{
			mStatusNumber++;
			mController.JogLocate(theFrame);
		}

		/// <summary>
		/// Only the element's file name is passed to the controller.
		/// </summary>
		public virtual byte[] GetThumbFromFrame(VideoElement source, long theFrame)
		{
			return mController.GetThumbFromFrame(source.Filename, theFrame);
		}

		public void UpdateTime(int timecode)
		{
			// The frame is stored before listeners are notified, so Frame is already current when
			// they run.
			mFrame = timecode;
			foreach (ITimecodeListener item in mTimecodeListeners)
			{
				if (item is UserControl)
				{
					if (((UserControl)item).Created)
					{
						((UserControl)item).BeginInvoke(new TimecodeChange(item.UpdateTime), new object[]{timecode} );
					}
				}
				else
				{
					item.UpdateTime(timecode);
				}
			}
		}

		public void UpdateTransitionInfoListeners()
		{
			// The four default transition values are passed as separate arguments, not as the
			// arguments object.
			mStatusNumber++;
			foreach (ITransitionInfoListener item in mTransitionInfoListeners)
			{
				if (item is UserControl)
				{
					if (((UserControl)item).Created)
					{
						((UserControl)item).BeginInvoke(new TransitionInfoChange(item.UpdateTransitionInfo), new object[]{mDefaultTransitionInfo.Mode, mDefaultTransitionInfo.Duration, mDefaultTransitionInfo.Softness, mDefaultTransitionInfo.WipeFilename} );
					}
				}
				else
				{
					item.UpdateTransitionInfo(mDefaultTransitionInfo.Mode, mDefaultTransitionInfo.Duration, mDefaultTransitionInfo.Softness, mDefaultTransitionInfo.WipeFilename);
				}
			}
		}

		/// <summary>
		/// This only stores the percentage. Unlike the SpeedPercent setter, it does not change the
		/// playback speed or notify speed listeners.
		/// </summary>
		public void UpdateSpeed(int speed)
		{
			mSpeedPercent = speed;
		}

		public void UpdateSpeedListeners(int speed)
		{
			mStatusNumber++;
			foreach (ISpeedListener item in mSpeedListeners)
			{
				if (item is UserControl)
				{
					if (((UserControl)item).Created)
					{
						((UserControl)item).BeginInvoke(new SpeedChange(item.UpdateSpeed), new object[]{speed} );
					}
				}
				else
				{
					item.UpdateSpeed(speed);
				}
			}
		}
		/// <summary>
		/// Drop frame listeners are called directly on the calling thread, with no UserControl
		/// marshalling and no status number change.
		/// </summary>
		public void DroppedFrameChange(long theNewValue)
		{
			foreach (IDropFrameListener listener in mDropFrameListeners)
			{
				listener.DroppedFrameChange(theNewValue);
			}
		}

		/// <summary>
		/// Returning null gives this remoting object an infinite lease, so it is not disconnected
		/// for being idle.
		/// </summary>
		public override object InitializeLifetimeService()
		{
			return null;
		}

		public override string ToString()
		{
		    return this.StreamConfiguration.ToString();
		}

		#region public properties
		/// <summary>
		/// Setting the current value does nothing. A new value is pushed to the controller only
		/// while playing, OK, precueing or stop-requested; for example 200 becomes 2.0. Speed
		/// listeners are notified for every change.
		/// </summary>
		public int SpeedPercent
		{
			get { return mSpeedPercent; }
			set
			{
				if (mSpeedPercent != value)
				{
					mSpeedPercent = value;
					switch (Status)
					{
						case StreamStatus.STATUS_PLAYING:
						case StreamStatus.STATUS_OK:
						case StreamStatus.STATUS_PRECUE:
						case StreamStatus.STATUS_STOP_REQ:
							UpdatePlaybackSpeed(mSpeedPercent / 100.0);
							break;
                        case StreamStatus.STATUS_PREFLIGHT:
							break;
					}
					UpdateSpeedListeners(mSpeedPercent);
				}
			}
		}

		/// <summary>
		/// The stream needs an on-air group and a passing veto before entering standby.
		/// </summary>
		public void GoToStandBy()
		{
			try
			{
			    if(this.mGroup == null)
			    {
			        throw new InvalidOperationException("No group to stand by");
			    }
		        else if (AboutToPlayEvent != null && !AboutToPlayEvent(this.mGroup, false))
				{
				    throw new InvalidOperationException("Channel cannot stand by at this time, please try again later.");
				}
				this.InStandBy = true;
			}
			catch(InvalidOperationException opex)
			{
				// InvalidOperationException from the checks or from the InStandBy setter reaches
				// the caller.
				throw opex;
			}
			catch(Exception ex)
			{
				// Any other exception, including one from the standby cue, is logged and not
				// passed on.
				mLogger.LogException(ex);
			}
		}

		public bool ValidGroup(ElementGroup theGroup, bool checkAllElements)
		{
            // With no channel, no group is valid.
            if (mChannel == null) return false;
			return this.mChannel.ChannelDefiner.SupportedMediaTypes.SupportedGroup(theGroup, checkAllElements);
		}
		#endregion

		#region protected methods

		/// <summary>
		/// Groups must carry this stream's configured SystemID unless the static check is disabled.
		/// A mismatch throws ArgumentException.
		/// </summary>
		private void VerifySystemID(string id)
		{
            if (DisableSystemIDCheck) return;
			if (id != this.StreamConfiguration.SystemID)
			{
				throw new ArgumentException("Cannot play group from another system");
			}
		}

        /// <summary>
        /// This clamps the play window to the primary element. A start frame that is negative, or
        /// before the element's start, becomes the element's start. A stop frame that is negative,
        /// or at or past the element's end, becomes the element's end. Position is clamped to the
        /// range 0 through StopFrame - StartFrame. For example, with a start of 100, a stop of 400
        /// and a position of 500, the position becomes 300.
        /// </summary>
        private void CheckPlayArguments(ref PlayArguments info, ElementGroup group)
        {
            if (info.StartFrame < 0 || info.StartFrame < group.PrimaryElement.StartFrame(mFrameRate))
            {
                info.StartFrame = group.PrimaryElement.StartFrame(mFrameRate);
            }
            if (info.StopFrame < 0 || info.StopFrame >= group.PrimaryElement.EndFrame(mFrameRate))
            {
                info.StopFrame = group.PrimaryElement.EndFrame(mFrameRate);
            }
            if (info.Position < 0)
            {
                info.Position = 0;
            }
            else if(info.Position > info.StopFrame - info.StartFrame)
            {
                info.Position = info.StopFrame - info.StartFrame;
            }
        }

        /// <summary>
        /// This is null when no channel is set.
        /// </summary>
        public MediaTypeCollection SupportedTypes
        {
            get 
            { 
                if (mChannel != null)
                {
                    return mChannel.ChannelDefiner.SupportedMediaTypes;
                }
                return null;
            }
        }


        /// <summary>
        /// The array is stored as given, and listeners are called directly on the calling thread
        /// without UserControl marshalling.
        /// </summary>
        public void UpdateAudioBars(int[] audioBars)
        {
            mAudioBars = audioBars;
            foreach (IStreamAudioBarListener item in mAudioBarListener)
            {
                item.UpdateAudioBars(audioBars);
            }
        }

        /// <summary>
        /// This is null when there is no channel or controller.
        /// </summary>
        public byte[] GetProxyThumbnail()
        {
            if (mChannel != null && mChannel.ChannelController != null)
            {
                return mChannel.ChannelController.GetProxyThumbnail();
            }
            return null;
        }

        public IProxyControlFactory GetProxyControlFactory()
        {
            return GetProxyControlFactory(true);
        }

        /// <summary>
        /// A proxy-enabled configuration uses the controller's factory. Otherwise a local
        /// ProxyControlFactory is built, wrapping the stream's listener as provider when
        /// supplyProvider is true. Any exception, such as a missing channel, is logged and gives
        /// null.
        /// </summary>
        public IProxyControlFactory GetProxyControlFactory(bool supplyProvider)
        {
            try
            {
                if (this.StreamConfiguration.ProxyEnabled)
                {
                    if (supplyProvider)
                    {
                        return mChannel.ChannelController.GetProxyControlFactory(true);
                    }
                    else
                    {
                        return mChannel.ChannelController.GetProxyControlFactory(false);
                    }
                }
                else if (supplyProvider)
                {
                    return new ProxyControlFactory((IProxyProvider)this.StreamMonitor);
                }
                else
                {
                    return new ProxyControlFactory();
                }
            }
            catch (Exception ex)
            {
                mLogger.LogException(ex);
                return null;
            }
        }

        /// <summary>
        /// The configuration number changes only through this method, which the listener's
        /// configuration event calls.
        /// </summary>
        protected void UpdateConfiguration()
        {
            mConfigurationNumber++;
        }

        private void mListener_StreamConfigurationUpdated(StreamConfiguration config)
        {
            UpdateConfiguration();
        }
        /// <summary>
        /// This needs a channel, because the channel definer's file reader builds the element.
        /// </summary>
        public VideoElement GetVideoElement(string filename)
        {
            return mChannel.ChannelDefiner.VideoFileReader.GetVideoElementFromFile(filename);
        }


        /// <summary>
        /// The FrameRate setter already raises the status number, so a single controller rate
        /// change raises it by 2.
        /// </summary>
        private void mController_FrameRateChanged(FrameRates rate)
        {
            this.FrameRate = rate;
            mStatusNumber++;
        }


        #endregion


        #region IFrameRateListener Members

        /// <summary>
        /// This sets the field directly rather than through the property, so the status number
        /// rises only once, inside UpdateFrameRateListeners.
        /// </summary>
        public void UpdateFrameRate(int frameRate)
        {
            mFrameRate = (FrameRates)frameRate;
            UpdateFrameRateListeners(frameRate);
        }

        /// <summary>
        /// Listeners receive the rate as the integer value of the FrameRates enum, and are
        /// dispatched the same way as stream users.
        /// </summary>
        public void UpdateFrameRateListeners(int frameRate)
        {
            mStatusNumber++;
            foreach (IFrameRateListener item in mFrameRateListeners)
            {
                if (item is UserControl)
                {
                    if (((UserControl)item).Created)
                    {
                        ((UserControl)item).BeginInvoke(new FrameRateChange(item.UpdateFrameRate), new object[] { frameRate });
                    }
                }
                else
                {
                    item.UpdateFrameRate(frameRate);
                }
            }
        }

        #endregion
    }
}
