/*
 * Polls an IStream on a timer, caching a snapshot of its status, groups, timecode, audio levels,
 * transition defaults, configuration and thumbnails, and raises update events after each tick so
 * listeners read the cached values instead of calling the stream. A tick reloads the full snapshot
 * only when the stream's StatusNumber has changed; otherwise, in the Ready, Paused, Recording and
 * ParentalLock states, it refreshes just the timecode, speed, audio bars and proxy thumbnail. When
 * the stream's ConfigurationNumber changes, its configuration is copied into a local
 * RemoteStreamConfiguration, whose change callback picks the proxy control factory to use and
 * raises StreamConfigurationUpdated. Remoting and socket errors stop the timer; other errors are
 * logged and polling continues.
 */
using System;
using Renlerix.Utility;
using Renlerix.Utility.Logging;
using Renlerix.Solsavel.Shared.RepositoryCommon;
using Renlerix.Solsavel.Shared.PublicStreams;
using static Renlerix.Utility.TimeCode;
using Renlerix.Solsavel.Shared.ChannelPlugIn;
using Renlerix.Time;

namespace Renlerix.Solsavel.Shared.ElementEngineCommon
{
	/// <summary>
	/// Summary description for StreamPoller.
	/// </summary>
	public class StreamPoller : IStreamMonitor2, IProxyProvider
  {
    #region Events
    public event StreamUpdate StreamUpdate;

    /// <summary>
    /// Raised on a tick that has a pending group, and also on a tick that has neither a pending nor
    /// a pre-pending group.
    /// </summary>
    public event StreamUpdate StreamPendingUpdate;

    /// <summary>
    /// Raised only when there is no pending group but there is a pre-pending one.
    /// </summary>
    public event StreamUpdate StreamPrePendingUpdate;

    public event StreamUpdate StreamTransitionInfoUpdate;

    public event StreamConfigurationDel StreamConfigurationUpdated;

    #endregion

    #region Public Properties
    /// <summary>
    /// Null until the configuration callback has run at least once.
    /// </summary>
    public IProxyControlFactory ProxyControlFactory
    {
      get 
      { 
        return mProxyControlFactory;
      }
    }

    /// <summary>
    /// Starts at 0, so the first tick copies the configuration of any stream reporting a nonzero
    /// number; a stream reporting 0 is not copied until its number changes.
    /// </summary>
    public int ConfigurationNumber
    {
      get
      {
        return mConfigurationNumber;
      }
    }

    public StreamConfiguration StreamConfiguration
    {
      get
      {
        return mStreamConfiguration;
      }
    }

    public int[] AudioBars
    {
      get
      {
        return mAudioBars;
      }
    }

    public bool InStandBy
    {
      get
      {
        return mInStandBy;
      }
    }

    public StreamInfo Info
    {
      get
      {
        return mInfo;
      }
    }

    public StreamSettings StreamSettings
    {
      get
      {
        return mStreamSettings;
      }
    }

    public int StatusNumber
    {
      get
      {
        return mLastStatusNum;
      }
    }

    public int Timecode
    {
      get 
      {
        return mTimecode;
      }
    }

    public int SpeedPercent
    {
      get
      {
        return mSpeedPercent;
      }
    }

    public FrameRates FrameRate
    {
      get
      {
        return mFrameRate;
      }
    }

    public int DefaultCompression
    {
      get
      {
        return mDefaultCompression;
      }
    }

    public StreamStatus Status
    {
      get
      {
        return mStatus;
      }
    }

    public ElementGroup Group
    {
      get
      {
        return mGroup; 
      }
    }

    public ElementGroup PendingGroup
    {
      get
      {
        return mPendingGroup; 
      }
    }

    public ElementGroup PrePendingGroup
    {
      get
      {
        return mPrePendingGroup; 
      }
    }

    /// <summary>
    /// Reads and writes the timer's period directly; the initial value comes from mDuration.
    /// </summary>
    public int Duration
    {
      get
      {
        return mTimer.Duration;
      }
      set
      {
        mTimer.Duration = value;
      }
    }

    public IStream Stream
    {
      get
      {
        return mStream;
      }
    }

    public MediaTypeCollection SupportedTypes
    {
      get 
      {
        return mSupportedTypes;
      }
    }

    public RecordBundle RecordInfo
    {
      get
      {
        return mRecordInfo;
      }
    }

    public bool TransitionEnabledChannel
    {
      get
      {
        return mTransitionEnabledChannel;
      }
    }

    /// <summary>
    /// The transition properties work on the cached defaults; a value written here lasts only until
    /// the next status change copies the stream's values over it, and setters clamp as
    /// PublicTransitionArguments does.
    /// </summary>
    public int TransitionDuration
    {
      get 
      {
        return mDefaultTransitionInfo.Duration;
      }
      set
      {
        mDefaultTransitionInfo.Duration = value;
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
        mDefaultTransitionInfo.Mode = value;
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
        mDefaultTransitionInfo.Softness = value;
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
        mDefaultTransitionInfo.WipeFilename = value;
      }
    }

    public string WipeFileLocation
    {
      get 
      {
        return mWipeFileLocation;
      }
    }

    #endregion

    #region Protected Data Members
    protected IStream mStream;
    protected Logger mLogger = new Logger("ElementEngineCommon", "StreamPoller");
    protected MediaTypeCollection mSupportedTypes;
    protected StreamStatus mStatus;
    protected int mTimecode;
    protected int[] mAudioBars;
    protected FrameRates mFrameRate;
    protected int mDefaultCompression;
    protected int mDuration = 15;
    protected ElementGroup mGroup;
    protected ElementGroup mPendingGroup;
    protected ElementGroup mPrePendingGroup;
    protected PublicTransitionArguments mDefaultTransitionInfo;
    protected bool mInStandBy;
    protected bool mTransitionEnabledChannel;
    protected RecordBundle mRecordInfo;
    protected string mWipeFileLocation;
    protected StreamInfo mInfo;
    protected StreamSettings mStreamSettings;
    /// <summary>
    /// Starts at -1 so the first tick does a full reload, unless the stream itself reports -1.
    /// </summary>
    protected int mLastStatusNum;
    protected int mSpeedPercent = 100;
    protected ThreadTimer mTimer;
    protected int mConfigurationNumber;
    protected RemoteStreamConfiguration mStreamConfiguration;
    protected IProxyControlFactory mProxyControlFactory;
    /// <summary>
    /// Built once in the constructor and used whenever proxying is off.
    /// </summary>
    private IProxyControlFactory mProxyDisabledFactory;
    #endregion

    #region PlugIn Interface Events
    public event ChannelPlugIn.UpdateProxy UpdateProxyEvent;
    #endregion

    /// <summary>
    /// The timer is started even with a null stream, in which case each tick resets the snapshot to
    /// idle values; failures reading Info or StreamSettings are logged and construction continues.
    /// </summary>
    public StreamPoller(IStream stream)
    {
      mStream = stream;
      mDefaultTransitionInfo = new PublicTransitionArguments();
      mTimer = new ThreadTimer();
      mTimer.Duration = mDuration;
      mLastStatusNum = -1;
      if (stream != null)
      {
        try
        {
          mInfo = stream.Info;
          mStreamSettings = stream.StreamSettings;
        }
        catch (Exception e)
        {
          mLogger.LogException(e);
        }
      }
      mTimer.Tick += new Tick(mTimer_Tick);
      mTimer.Start();
      mStreamConfiguration = new RemoteStreamConfiguration();
      mStreamConfiguration.ConfigurationChanged+=new EmptyDelegate(StreamConfiguration_ConfigurationChanged);
      mProxyDisabledFactory = new ProxyControlFactory(this);
    }

    /// <summary>
    /// A null stream stops the timer, while a non-null one restarts it. Resetting mLastStatusNum
    /// makes the next tick reload the full snapshot from the new stream.
    /// </summary>
    public void UpdateStream(IStream newStream, bool unRegisterWithPrevious)
    {
      if (newStream == null)
      {
        this.mTimer.Stop();
      }
      else
      {
        this.mTimer.Start();
        try
        {
          mInfo = newStream.Info;
        }
        catch (Exception e)
        {
          mLogger.LogException(e);
        }
      }
      mLastStatusNum = -1;
      mStream = newStream;
    }

    public void Stop()
    {
      mTimer.Stop();
    }

    public void Start()
    {
      mTimer.Start();
    }

    /// <summary>
    /// Does not take the lock the timer tick takes, and needs a non-null stream because
    /// GetStreamStatus reads from it.
    /// </summary>
    public void UpdateStatus()
    {
      GetStreamStatus();
    }

    private void mTimer_Tick()
    {
      // Locks on the poller itself, so ticks do not overlap each other or other code that locks
      // this object.
      lock (this)
      {
        try
        {
          if (mStream != null)
          {
            this.GetStreamStatus();
            this.GetConfiguration();
          }
          else
          {
            // Without a stream, every cached value goes back to an idle default; the events below
            // still fire so listeners see the cleared state.
            mGroup = null;
            mPendingGroup = null;
            mPrePendingGroup = null;
            mDefaultTransitionInfo = null;
            mCurrentThumb = null;
            mTimecode = 0;
            mSpeedPercent = 100;
            mFrameRate = FrameRates.Der;
            mDefaultCompression = 120;
            mStatus = StreamStatus.None;
            mInStandBy = false;
            mTransitionEnabledChannel = false;
            mRecordInfo = new RecordBundle((Element)null, 0);
            mDefaultTransitionInfo = new PublicTransitionArguments();
            mWipeFileLocation = String.Empty;
            mInfo = null;
          }

          // Raised on every tick, before the group and stream events.
          if (StreamTransitionInfoUpdate != null)
          {
            StreamTransitionInfoUpdate(this);
          }
          // Decides which group event fires, as described on the event declarations.
          if (mPendingGroup != null)
          {
            if (StreamPendingUpdate != null)
            {
              StreamPendingUpdate(this);
            }
          }
          else if (mPrePendingGroup != null)
          {
            if (StreamPrePendingUpdate != null)
            {
              StreamPrePendingUpdate(this);
            }
          }
          else 
          {
            if (StreamPendingUpdate != null)
            {
              StreamPendingUpdate(this);
            }
          }

          if (StreamUpdate != null)
          {
            StreamUpdate(this);
          }
          if (UpdateProxyEvent != null)
          {
            UpdateProxyEvent();
          }
        }
        catch(System.Runtime.Remoting.RemotingException re)
        {
          mLogger.LogInfo(re.ToString());
          mTimer.Stop();
        }
        catch(System.Net.Sockets.SocketException se)
        {
          mLogger.LogInfo(se.ToString());
          mTimer.Stop();
        }
        catch(Exception e)
        {
          mLogger.LogException(e);
        } 
      }
    }

    /// <summary>
    /// Clears the stream reference before disposing the timer.
    /// </summary>
    public void Dispose()
    {
      mStream = null;
      this.mTimer.Dispose();
    }

    #region Proxy Methods
    public byte[] ProxyThumbnail
    {
      // With proxying enabled this returns the thumbnail fetched from the stream; otherwise it
      // returns the thumbnail bytes of the current group.
      get 
      {
        if (mStreamConfiguration.ProxyEnabled)
        {
          return mProxyThumb;
        }
        else
        {
          return mCurrentThumb;
        }
      }
    }
    #endregion 

    private void GetStreamStatus()
    {
      // StatusNumber works as a change counter: if the last value was 41 and the stream now
      // reports 42, everything is reloaded; if it still reports 41, only the light refresh below
      // can run.
      int statusNum = mStream.StatusNumber;
      if (statusNum != mLastStatusNum)
      {
        mStatus = mStream.Status;
        mGroup = mStream.Group;
        mPendingGroup = mStream.PendingGroup;
        mPrePendingGroup = mStream.PrePendingGroup;
        mTimecode = mStream.Frame;
        mSpeedPercent = mStream.SpeedPercent;
        mFrameRate = mStream.FrameRate;
        mDefaultCompression = mStream.DefaultCompression;
        mLastStatusNum = statusNum;
        mAudioBars = mStream.AudioBars;
        mTransitionEnabledChannel = mStream.TransitionEnabledChannel;
        mRecordInfo = mStream.RecordInfo;
        mDefaultTransitionInfo.Duration = mStream.TransitionDuration;
        mDefaultTransitionInfo.Mode = mStream.TransitionMode;
        mDefaultTransitionInfo.Softness = mStream.TransitionSoftness;
        mDefaultTransitionInfo.WipeFilename = mStream.TransitionWipeFilename;
        mWipeFileLocation = mStream.WipeFileLocation;
        mInStandBy = mStream.InStandBy;
        mSupportedTypes = mStream.SupportedTypes;
        // The thumbnail follows the current group and is cleared when no group is playing.
        if (mGroup != null)
        {
          mCurrentThumb = mGroup.GetThumbnailBytes();
        }
        else
        {
          mCurrentThumb = null;
        }
        GetProxyThumbs();
      }
      else
      {
        // In any other state an unchanged status number leaves the cache as it is.
        if (mStatus == StreamStatus.Ready || mStatus == StreamStatus.Paused || mStatus == StreamStatus.Recording || mStatus == StreamStatus.ParentalLock)
        {
          mTimecode = mStream.Frame;
          mSpeedPercent = mStream.SpeedPercent;
          mAudioBars = mStream.AudioBars;
          GetProxyThumbs();
        }
      }
    }

    private void GetProxyThumbs()
    {
      // Skips fetching when the configuration does not exist yet or proxying is off, leaving the
      // last proxy thumbnail in place.
      if (mStreamConfiguration != null && mStreamConfiguration.ProxyEnabled)
      {
        mProxyThumb = mStream.GetProxyThumbnail();
      }
    }

    private void GetConfiguration()
    {
      if (mStream != null)
      {
        int newConfigNum = mStream.ConfigurationNumber;
        // Copies only when the number differs. CopyValues then calls the configuration callback,
        // which in turn runs StreamConfiguration_ConfigurationChanged.
        if (newConfigNum != mConfigurationNumber)
        {
          mConfigurationNumber = newConfigNum;
          StreamConfiguration config = mStream.StreamConfigurationCopy;
          mStreamConfiguration.CopyValues(config);
        }
      }
    }

    /// <summary>
    /// When proxying is enabled, asks the stream, which must be a Stream here, for a proxy factory
    /// and registers this poller as its provider; otherwise uses the shared disabled factory.
    /// </summary>
    private void GetProxyFactory()
    {
      if (mStreamConfiguration.ProxyEnabled)
      {
        mProxyControlFactory = ((Stream)mStream).GetProxyControlFactory(false);
        mProxyControlFactory.SetProxyProvider(this);
      }
      else
      {
        mProxyControlFactory = mProxyDisabledFactory;
      }
    }

    /// <summary>
    /// Runs from mStreamConfiguration's change callback, so the proxy factory is chosen again
    /// before listeners hear of the new configuration.
    /// </summary>
    private void StreamConfiguration_ConfigurationChanged()
    {
      GetProxyFactory();
      if (StreamConfigurationUpdated != null)
      {
        StreamConfigurationUpdated(mStreamConfiguration);
      }
    }

    protected byte[] mProxyThumb;
    protected byte[] mCurrentThumb;
  }
}
