/*
 * Adapts a Stream object to IStream by splitting reads from writes. Nearly every property getter
 * answers from a StreamPoller built on the wrapped stream, while setters and commands go to the
 * stream itself. Most commands are started through a delegate's BeginInvoke so the caller returns
 * at once; the matching private callback calls EndInvoke and logs any exception, so it never
 * reaches the caller. Stop, StopWithFrameCount, JogBegin, the record calls, CancelRecord and
 * GetThumbFromFrame run synchronously instead. The Stream setter keeps stream and poller paired,
 * creating the poller on the first assignment and retargeting it afterwards.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Renlerix.Utility;
using Renlerix.Solsavel.Shared.RepositoryCommon;
using Renlerix.Solsavel.Shared.PublicStreams;
using Renlerix.Solsavel.Shared.AppUtility;
using Renlerix.Solsavel.Shared.ChannelPlugIn;

namespace Renlerix.Solsavel.Shared.ElementEngineCommon
{
	/// <summary>
    /// Summary description for RemoteStream.
    /// </summary>
    public class RemoteStream : IStream
    {
        #region Data members
        private Renlerix.Utility.TimeCode.FrameRates		mFrameRate;
        /// <summary>
        /// The wrapped stream. It receives every command and every property write, but is read
        /// directly only for capacity, factory, thumbnail and audio identification members.
        /// </summary>
        Stream mRemoteStream;
        /// <summary>
        /// Created by the first Stream assignment and retargeted, not replaced, on later ones, so
        /// the object returned from StreamMonitor stays the same across a stream change.
        /// </summary>
        StreamPoller mPoller;
        Renlerix.Utility.Logging.Logger mLogger = new Renlerix.Utility.Logging.Logger("ElementEngineCommon", "RemoteStream");
        #endregion Data members

        #region Constructors
        /// <summary>
        /// Assignment goes through the Stream setter, so a non-null argument that is not a Stream
        /// throws ArgumentException here, and the poller exists before the constructor returns.
        /// </summary>
        public RemoteStream(IStream remoteStream)
        {
            this.Stream = remoteStream;
        }

        public void SetEEMode(EEMode theMode)
        {
	        this.Stream.SetEEMode(theMode);
        }
        #endregion Constructors

        #region Property accessors
        public IStream Stream
        {
            get { return mRemoteStream; }
            set
            {
                // A null value passes this check and is stored as the wrapped stream.
                if (value != null && !(value is Stream))
                    throw new ArgumentException("Can only create Remote Stream object from Stream"); 
                mRemoteStream = (Stream)value;
                if (mPoller == null)
                    mPoller = new StreamPoller(mRemoteStream);
                else
                    mPoller.UpdateStream(mRemoteStream, false);
            }
        }
        #endregion Property accessors

        #region IStream Members

        public StreamConfiguration StreamConfiguration
        {
            get { return mPoller.StreamConfiguration;	}
        }
        public StreamConfiguration StreamConfigurationCopy
        {
            // Builds a new StreamConfiguration on every read and fills it with CopyValues from the
            // poller's instance.
            get
            {
                StreamConfiguration config = new StreamConfiguration();
                config.CopyValues(this.StreamConfiguration);
                return config;
            }
        }
        public int ConfigurationNumber
        {
            get { return mPoller.ConfigurationNumber; }
        }
        
        public int MaxAudio
        {
            get { return mRemoteStream.MaxAudio; }
        }

        public int MaxVideo
        {
            get { return mRemoteStream.MaxVideo; }
        }

        public string[] AudioIdentification
        {
            get { return mRemoteStream.AudioIdentification; }
        }

        public ChannelControlFactory RecordFactory
        {
            get { return mRemoteStream.RecordFactory; }
        }

        public ChannelIngestControlFactory IngestFactory
        {
            get { return mRemoteStream.IngestFactory; }
        }

        public IRecordController RecordController
        {
            get { return mRemoteStream.RecordController; }
        }

        public int DefaultCompression
        {
            get { return mPoller.DefaultCompression; }
            // Writes are discarded; the getter keeps reporting the poller's value.
            set { }
        }

        public IStreamMonitor StreamMonitor
        {
            // Returns the poller itself, so monitoring consumers observe the same object that
            // supplies the property values.
            get { return mPoller; }
        }
    
        public int StatusNumber
        {
            get { return mPoller.StatusNumber; }
        }

        public int[] AudioBars
        {
            get { return mPoller.AudioBars; }
        }


        public bool InStandBy
        {
            // Reads come from the poller and writes go to the stream. A read right after a write
            // therefore reports whatever the poller holds at that moment, which need not be the
            // value just set. The same split applies to SpeedPercent, RecordInfo and the
            // transition properties.
            get { return mPoller.InStandBy; }
            set { mRemoteStream.InStandBy = value; }
        }


        public StreamType StreamType
        {
            get { return mPoller.Info.Type; }
        }

        public StreamInfo Info
        {
            get { return mPoller.Info; }
        }
        #region StreamSettings

        public StreamSettings StreamSettings
        {
            get { return mPoller.StreamSettings; }
        }
        #endregion StreamSettings

    
        public int Frame
        {
            // The current frame is the poller's Timecode value.
            get { return mPoller.Timecode; }
        }

        public int SpeedPercent
        {
            get { return mPoller.SpeedPercent; }
            set { mRemoteStream.SpeedPercent = value; }
        }

        public Renlerix.Utility.TimeCode.FrameRates FrameRate
        {
            get { return mPoller.FrameRate; }
            // As with DefaultCompression, assignments have no effect and the rate comes from the
            // poller.
            set { }
        }

        public StreamStatus Status
        {
            get { return mPoller.Status; }
        }

        public ElementGroup Group
        {
            get { return mPoller.Group; }
        }

        public ElementGroup PendingGroup
        {
            get { return mPoller.PendingGroup; }
        }

        public ElementGroup PrePendingGroup
        {
            get
            {
                return mPoller.PrePendingGroup;
            }
            set
            {
                // A null assignment is ignored, so PrePendingGroup cannot be cleared through this
                // wrapper.
                if (value != null)
                    mRemoteStream.PrePendingGroup = value;
            }
        }

		public RecordBundle RecordInfo
		{
            get { return mPoller.RecordInfo; }
            set { mRemoteStream.RecordInfo = value; }
		}
        public bool TransitionEnabledChannel
        {
            get { return mPoller.TransitionEnabledChannel; }
        }

        /// <summary>
        /// Sets the transition time in VIDEO frames for the next cue.
        /// Clear it to zero to disable transitions
        /// </summary>
        public int TransitionDuration
        {
            get { return mPoller.TransitionDuration;}
            set {  mRemoteStream.TransitionDuration = value; }
        }

        public TransitionModes TransitionMode
        {
            get { return mPoller.TransitionMode; }
            set { mRemoteStream.TransitionMode = value; }
        }
        public int TransitionSoftness
        {
            get { return mPoller.TransitionSoftness; }
            set { mRemoteStream.TransitionSoftness = value; }
        }
        public string TransitionWipeFilename
        {
            get { return mPoller.TransitionWipeFilename; }
            set { mRemoteStream.TransitionWipeFilename = value; }
        }
        public string WipeFileLocation
        {
            get { return mPoller.WipeFileLocation; }
        }

        #endregion

        public void UpdateLoopParameters(ElementGroup group)
		{
			// GroupDelegate fits any method taking one ElementGroup, so the same delegate and
			// callback also serve PlayCue(ElementGroup) and Play(ElementGroup).
			GroupDelegate updateLoop = new GroupDelegate(this.mRemoteStream.UpdateLoopParameters);
			// BeginInvoke returns immediately and runs the call on a thread-pool thread. The
			// delegate is passed as AsyncState so GroupCallbackMethod can call EndInvoke on it.
			// Nothing orders these pool calls, so two commands issued back to back, such as Pause
			// then UnPause, may reach the stream in either order.
			updateLoop.BeginInvoke(group,new AsyncCallback(GroupCallbackMethod),updateLoop);
		}

        public void Pause()
        {
		    EmptyDelegate pause = new EmptyDelegate(mRemoteStream.Pause);
			pause.BeginInvoke(new AsyncCallback(EmptyCallbackMethod),pause);
        }

        public void UnPause()
		{
			EmptyDelegate unpause = new EmptyDelegate(mRemoteStream.UnPause);
			unpause.BeginInvoke(new AsyncCallback(EmptyCallbackMethod),unpause);
        }

        public void StartPlay()
		{
			EmptyDelegate startPlay = new EmptyDelegate(mRemoteStream.StartPlay);
			startPlay.BeginInvoke(new AsyncCallback(EmptyCallbackMethod),startPlay);
	    }

        public void StartRecord()
		{
			EmptyDelegate startRecord = new EmptyDelegate(mRemoteStream.StartRecord);
			startRecord.BeginInvoke(new AsyncCallback(EmptyCallbackMethod),startRecord);

        }

        public void PlayCue(ElementGroup group)
		{
			GroupDelegate cueGroup = new GroupDelegate(this.mRemoteStream.PlayCue);
			cueGroup.BeginInvoke(group,new AsyncCallback(GroupCallbackMethod),cueGroup);
        }

		public void PlayCue(PublicPlayArguments args)
		{
			CueFromInfoDelegate playCue = new CueFromInfoDelegate(this.mRemoteStream.PlayCue);
			playCue.BeginInvoke(args, new AsyncCallback(CueFromCallbackMethod), playCue);
		}
        public void TransitionCue()
		{
			EmptyDelegate transitionCue = new EmptyDelegate(this.mRemoteStream.TransitionCue);
			transitionCue.BeginInvoke(new AsyncCallback(EmptyCallbackMethod),transitionCue);
        }

		public void TransitionCue(PublicTransitionArguments args)
		{
			CueTransitionFromInfoDelegate transitionCue = new CueTransitionFromInfoDelegate(this.mRemoteStream.TransitionCue);
			transitionCue.BeginInvoke(args, new AsyncCallback(CueTransitionFromCallbackMethod), transitionCue);
		}

		public void CueTransPlay(PublicPlayArguments args)
		{
			CueTransPlayDelegate cueTransitionPlay = new CueTransPlayDelegate(this.mRemoteStream.CueTransPlay);
			cueTransitionPlay.BeginInvoke(args, new AsyncCallback(CueTransPlayFromCallbackMethod), cueTransitionPlay);
		}

        public void TransitionPlay()
		{
			EmptyDelegate transitionPlay = new EmptyDelegate(this.mRemoteStream.TransitionPlay);
			transitionPlay.BeginInvoke(new AsyncCallback(EmptyCallbackMethod),transitionPlay);
        }

		public void TransitionPlay(PublicTransitionArguments args)
		{
			PlayTransitionFromInfoDelegate transitionPlay = new PlayTransitionFromInfoDelegate(this.mRemoteStream.TransitionPlay);
			transitionPlay.BeginInvoke(args, new AsyncCallback(PlayTransitionFromCallbackMethod), transitionPlay);
		}

        public void Play(ElementGroup group)
		{
			GroupDelegate playGroup = new GroupDelegate(this.mRemoteStream.Play);
			playGroup.BeginInvoke(group,new AsyncCallback(GroupCallbackMethod),playGroup);
        }

        public void Play(ElementGroup group, int frame)
		{
			// PlayFromDelegate takes a group and a frame. GoToFrame below reuses it because its
			// signature has the same shape.
			PlayFromDelegate play = new PlayFromDelegate(this.mRemoteStream.Play);
			play.BeginInvoke(group, frame, new AsyncCallback(PlayFromCallbackMethod), play);
        }

		public void Play(PublicPlayArguments args)
		{
			PlayFromInfoDelegate play = new PlayFromInfoDelegate(this.mRemoteStream.Play);
			play.BeginInvoke(args, new AsyncCallback(PlayFromInfoCallbackMethod), play);
		}

        public void UpdatePlaybackSpeed(double playSpeed)
        {
            UpdatePlaybackSpeedDelegate updateSpeed = new UpdatePlaybackSpeedDelegate(this.mRemoteStream.UpdatePlaybackSpeed);
            // The speed is a double, unlike the integer SpeedPercent property, and it is applied
            // asynchronously like the other commands.
            updateSpeed.BeginInvoke(playSpeed, new AsyncCallback(UpdatePlaybackSpeedCallbackMethod), updateSpeed);
        }

        public void GoToFrame(ElementGroup group, int frame)
		{
			PlayFromDelegate go = new PlayFromDelegate(this.mRemoteStream.GoToFrame);
			go.BeginInvoke(group, frame, new AsyncCallback(PlayFromCallbackMethod), go);
        }

        public void Stop()
		{
            // Called synchronously, so exceptions from the stream propagate to the caller. The
            // call does not wait for asynchronous commands still in flight.
            this.mRemoteStream.Stop();
        }

        public int StopWithFrameCount()
        {
            // Synchronous so that the frame count from the stream can be returned.
            return this.mRemoteStream.StopWithFrameCount();
        }

        public void RegisterUser(IStreamUser user)
		{
			// Registration is not supported on a remote stream, so callers must handle this
			// exception.
			throw new ApplicationException("Cannot register with remote stream");
        }

        public void UnregisterUser(IStreamUser user)
		{
			throw new ApplicationException("Cannot unregister with remote stream");
        }

        public void JogBegin(ElementGroup group)
		{
			// JogBegin runs synchronously while JogEnd and JogLocate are asynchronous, so the jog
			// has begun on the stream before either of those is started.
			mRemoteStream.JogBegin(group);   
		}

        public void JogBegin(PublicPlayArguments info)
		{
			mRemoteStream.JogBegin(info);   
		}

        public void BlackOutBuffers()
        {
			EmptyDelegate black = new EmptyDelegate(mRemoteStream.BlackOutBuffers);
			black.BeginInvoke(new AsyncCallback(EmptyCallbackMethod),black);
        }
        public void JogEnd()
		{
			EmptyDelegate jog = new EmptyDelegate(mRemoteStream.JogEnd);
			jog.BeginInvoke(new AsyncCallback(EmptyCallbackMethod),jog);
        }

        public void JogLocate(int theFrame)
		{
			IntDelegate jog = new IntDelegate(mRemoteStream.JogLocate);
			// IntDelegate fits the single int parameter, and IntCallbackMethod ends the call.
			jog.BeginInvoke(theFrame,new AsyncCallback(IntCallbackMethod),jog);
        }

        public byte[] GetThumbFromFrame(VideoElement source, long theFrame)
        {
            // Synchronous because the thumbnail bytes are the result.
            return mRemoteStream.GetThumbFromFrame(source, theFrame);
        }

        public void GoToStandBy()
		{
			EmptyDelegate standby = new EmptyDelegate(mRemoteStream.GoToStandBy);
			standby.BeginInvoke(new AsyncCallback(EmptyCallbackMethod), standby);
        }

        public void RecordCue(ChannelRecordArgs args)
        {
			// Record commands are forwarded synchronously, so their failures surface to the caller
			// rather than in a logging callback.
			mRemoteStream.RecordCue(args);
           
        }
        public void Record(ChannelRecordArgs args)
        {
			mRemoteStream.Record(args);
        
        }



        public void CancelRecord(ArrayList elementsToCancel)
        {
            mRemoteStream.CancelRecord(elementsToCancel);
        }

        public bool ValidGroup(ElementGroup theGroup, bool checkAllElements)
        {
            // Without a poller there is no supported-type list, so every group is reported
            // invalid; SupportedTypes likewise returns null.
            if (mPoller == null)
                return false;
            return this.mPoller.SupportedTypes.SupportedGroup(theGroup, checkAllElements);
        }
        public MediaTypeCollection SupportedTypes
        {
            get
            {
                if (mPoller == null)
                    return null;
                else
                    return this.mPoller.SupportedTypes;
            }

        }

        private void OnFrameRateChanged( EventArgs e)
        {

        }


        /// <summary>
        /// Every callback follows the same pattern. It casts AsyncState back to the delegate type
        /// that started the call, then calls EndInvoke, which rethrows any exception the stream
        /// method raised; that exception is logged and swallowed. The cast must match the delegate
        /// passed to BeginInvoke, otherwise an InvalidCastException is logged and EndInvoke is
        /// never called.
        /// </summary>
        private void IntCallbackMethod(IAsyncResult ar)
        {
            try
            {
                IntDelegate d = (IntDelegate)ar.AsyncState;
                d.EndInvoke(ar);
            }
            catch (Exception e )
            {
                this.mLogger.LogException(e);
            }
        }
 
        private void GroupCallbackMethod(IAsyncResult ar)
		{
			try
			{
				GroupDelegate d = (GroupDelegate)ar.AsyncState;
				d.EndInvoke(ar);
			}
			catch (Exception e )
			{
				this.mLogger.LogException(e);
			}
		}

		private void EmptyCallbackMethod(IAsyncResult ar)
		{
			try
			{
				EmptyDelegate d = (EmptyDelegate)ar.AsyncState;
				d.EndInvoke(ar);
			}
			catch (Exception e )
			{
				this.mLogger.LogException(e);
			}
		}

		private void PlayFromCallbackMethod(IAsyncResult ar)
		{
			try
			{
				PlayFromDelegate d = (PlayFromDelegate) ar.AsyncState;
				d.EndInvoke(ar);
			}
			catch (Exception e )
			{
				this.mLogger.LogException(e);
			}
		}

		private void CueFromCallbackMethod(IAsyncResult ar)
		{
			try
			{
				CueFromInfoDelegate d = (CueFromInfoDelegate) ar.AsyncState;
				d.EndInvoke(ar);
			}
			catch (Exception e )
			{
				this.mLogger.LogException(e);
			}
		}

		private void CueTransitionFromCallbackMethod(IAsyncResult ar)
		{
			try
			{
				CueTransitionFromInfoDelegate d = (CueTransitionFromInfoDelegate) ar.AsyncState;
				d.EndInvoke(ar);
			}
			catch (Exception e )
			{
				this.mLogger.LogException(e);
			}
		}

		private void CueTransPlayFromCallbackMethod(IAsyncResult ar)
		{
			try
			{
				CueTransPlayDelegate d = (CueTransPlayDelegate) ar.AsyncState;
				d.EndInvoke(ar);
			}
			catch (Exception e )
			{
				this.mLogger.LogException(e);
			}
		}

		private void PlayTransitionFromCallbackMethod(IAsyncResult ar)
		{
			try
			{
				PlayTransitionFromInfoDelegate d = (PlayTransitionFromInfoDelegate) ar.AsyncState;
				d.EndInvoke(ar);
			}
			catch (Exception e )
			{
				this.mLogger.LogException(e);
			}
		}

		private void PlayFromInfoCallbackMethod(IAsyncResult ar)
		{
			try
			{
				PlayFromInfoDelegate d = (PlayFromInfoDelegate) ar.AsyncState;
				d.EndInvoke(ar);
			}
			catch (Exception e )
			{
				this.mLogger.LogException(e);
			}
		}

		private void UpdatePlaybackSpeedCallbackMethod(IAsyncResult ar)
		{
			try
			{
				UpdatePlaybackSpeedDelegate d = (UpdatePlaybackSpeedDelegate) ar.AsyncState;
				d.EndInvoke(ar);
			}
			catch (Exception e )
			{
				this.mLogger.LogException(e);
			}
		}

        #region ToString

        public override string ToString()
        {
            // Uses the name from the poller's StreamInfo, the same object Info returns.
            return mPoller.Info.Name;
        }
        #endregion ToString

        #region Proxy
        public byte[] GetProxyThumbnail()
        {
            // Comes from the poller rather than from the stream.
            return mPoller.ProxyThumbnail;
        }
        public IProxyControlFactory GetProxyControlFactory()
        {
            // The factory is obtained from the stream with false and then given the poller as its
            // proxy provider, so proxy data comes through the same poller that answers the
            // property reads.
            IProxyControlFactory pc = mRemoteStream.GetProxyControlFactory(false);
            pc.SetProxyProvider(mPoller);
            return pc;
        }

        #endregion
        private void value_FrameRateChanged(object sender, EventArgs e)
        {
            mFrameRate = mRemoteStream.FrameRate;
            OnFrameRateChanged(e);

        }
    }

}
