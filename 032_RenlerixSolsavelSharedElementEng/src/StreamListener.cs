/*
 * Wraps one Stream object, registers itself with it as a timecode, status, audio-bar, speed,
 * frame-rate and transition-info listener, keeps the latest value each callback delivers, and
 * re-raises it to local subscribers as events. Every callback stores its value first and then
 * fires an event, so a handler reading the properties sees the new value. The generic StreamUpdate
 * event covers status, time, audio, speed and frame rate, while pending, pre-pending and
 * transition changes have their own events. UpdateStream moves all subscriptions from one stream
 * to another, and Dispose detaches by switching to a null stream.
 */
using System;
using Renlerix.Solsavel.Shared.ChannelPlugIn;
using Renlerix.Solsavel.Shared.PublicStreams;
using Renlerix.Solsavel.Shared.RepositoryCommon; 
using static Renlerix.Utility.TimeCode;

namespace Renlerix.Solsavel.Shared.ElementEngineCommon
{
	/// <summary>
	/// Deriving from MarshalByRefObject lets the stream call back into this instance by reference
	/// across remoting boundaries instead of receiving a copy.
	/// </summary>
	public class StreamListener : MarshalByRefObject, IStreamUser, ITimecodeListener,IStreamMonitor,IDisposable, IProxyProvider,IStreamAudioBarListener,ISpeedListener, IFrameRateListener, ITransitionInfoListener
	{
		protected Stream mStream;
		protected bool mInStandBy;
		protected StreamStatus mStatus;
		/// <summary>
		/// Stays at 100 until the first UpdateSpeed callback arrives.
		/// </summary>
		protected int mSpeedPercent=100;
		protected int mTimecode;
		protected int mTransitionDuration;
		protected TransitionModes mTransitionMode;
		protected int mTransitionSoftness;
		protected string  mTransitionWipeFilename=String.Empty;
		protected int[] mAudioBars;
		protected FrameRates mFrameRate ;
		protected ElementGroup mGroup;
		protected ElementGroup mPendingGroup;
		protected ElementGroup mPrePendingGroup;
		/// <summary>
		/// Refreshed by SetStatus from the current group and returned by ProxyThumbnail when the
		/// stream configuration has proxy disabled.
		/// </summary>
		protected byte[] mGroupThumb;
		protected byte[] mProxyThumb;
		
		public event StreamUpdate StreamUpdate;
		public event StreamUpdate StreamPendingUpdate;
		public event StreamUpdate StreamPrePendingUpdate;
		public event StreamUpdate StreamTransitionInfoUpdate;
		public event StreamConfigurationDel StreamConfigurationUpdated;

		public IProxyControlFactory ProxyControlFactory
		{
			get 
			{
				return (IProxyControlFactory )mStream.GetProxyControlFactory();
			}
		}
		public int[] AudioBars									{get{return mAudioBars;}}
		public int Timecode										{get{return mTimecode;}}
		public int SpeedPercent									{get{return mSpeedPercent;}}
		public FrameRates FrameRate								{get{return mFrameRate;}}
		public int TransitionDuration							{get{return mTransitionDuration;}}
		public TransitionModes TransitionMode					{get{return mTransitionMode;}}
		public int TransitionSoftness							{get{return mTransitionSoftness;}}
		public string TransitionWipeFilename					{get{return mTransitionWipeFilename;}}
		public StreamStatus Status								{get{return mStatus;}}
		/// <summary>
		/// Read live from the stream rather than cached, and false once the listener holds no
		/// stream.
		/// </summary>
		public bool InStandBy									{get{return ((mStream!=null)&&(mStream.InStandBy));}}
		public ElementGroup Group								{get{return mGroup;}}
		public ElementGroup PendingGroup						{get{return mPendingGroup;}}
		public ElementGroup PrePendingGroup						{get{return mPrePendingGroup;}}
		public IStream Stream									{get{return mStream;}}


		/// <summary>
		/// Each flag adds one listener registration, but the configuration-change handler is
		/// attached whatever the flags are. Anything other than a concrete Stream is rejected
		/// because the registration methods are called on Stream.
		/// </summary>
		public StreamListener(IStream stream,bool listenToTimecode,bool listenToStatus,bool listenToAudio,bool listenToSpeedChange,bool listenToFrameRate,bool listenToTransitionInfo)
		{
			if (!(stream is Stream))
			{
				throw new ArgumentException("Stream Listener only works on Stream Objects");
			}

			this.mStream=(Stream)stream;
			if (listenToTimecode)
			{
				mStream.RegisterTimecodeListener(this);
			}
			if (listenToStatus)
			{
				mStream.RegisterUser(this);
			}
			if (listenToSpeedChange)
			{
				mStream.RegisterSpeedListener(this);
			}
			if (listenToAudio)
			{
				mStream.RegisterAudioBarListener(this);
			}

			if (listenToFrameRate)
			{
				mStream.RegisterFrameRateListener(this);
			}

			if (listenToTransitionInfo)
			{
				mStream.RegisterTransitionInfoListener(this);
			}
			// The configuration handler is moved across by UpdateStream and removed on Dispose.
			mStream.StreamConfiguration.ConfigurationChanged+=new EmptyDelegate(StreamConfiguration_ConfigurationChanged);
		}

		public void ListenToTimecode(bool listen)
		{
			if (listen)
			{
				mStream.RegisterTimecodeListener(this);
			}
			else
			{
				mStream.UnregisterTimecodeListener(this);
			}
		}
		public void ListenToStatus(bool listen)
		{
			if (listen)
			{
				mStream.RegisterUser(this);
			}
			else
			{
				mStream.UnregisterUser(this);
			}
		}
		public void ListenToAudio(bool listen)
		{
			if (listen)
			{
				mStream.RegisterAudioBarListener(this);
			}
			else
			{
				mStream.UnregisterAudioBarListener(this);
			}
		}
		public void ListenToSpeed(bool listen)
		{
			if (listen)
			{
				mStream.RegisterSpeedListener(this);
			}
			else
			{
				mStream.UnregisterSpeedListener(this);
			}
		}

		public void ListenToTransitionInfo(bool listen)
		{
			if (listen)
			{
				mStream.RegisterTransitionInfoListener(this);
			}
			else
			{
				mStream.UnregisterTransitionInfoListener(this);
			}
		}


		public void ListenToFrameRate(bool listen)
		{
			if (listen)
			{
				mStream.RegisterFrameRateListener(this);
			}
			else
			{
				mStream.UnregisterFrameRateListener(this);
			}
		}
		

		/// <summary>
		/// A null newStream is allowed and detaches the listener, which is how Dispose uses it. The
		/// old stream is unhooked before the field is replaced, and the new stream always gets all
		/// six registrations regardless of the flags the constructor was given.
		/// </summary>
		public void UpdateStream(IStream newStream,bool unRegisterWithPrevious)
		{
			if ((newStream!=null)&&!(newStream is Stream))
			{
				throw new ArgumentException("Stream Listener only works on Stream Objects");
			}
			
			try
			{
				if (mStream!=null)
				{
					// Removing a freshly built delegate works because delegates compare equal on
					// target and method.
					mStream.StreamConfiguration.ConfigurationChanged-=new EmptyDelegate(StreamConfiguration_ConfigurationChanged);
			
					if (unRegisterWithPrevious)
					{
						ListenToStatus(false);
						ListenToTimecode(false);
						ListenToAudio(false);
						ListenToSpeed(false);
						ListenToFrameRate(false);
						ListenToTransitionInfo(false);
					}
				}
			}
			catch (System.Runtime.Remoting.RemotingException )
			{
				//Don't Unregister when the stream's pulled out
			}
			// Casting null yields null, so the block below is skipped when detaching.
			this.mStream=(Stream)newStream;

			if (mStream!=null)
			{
				this.ListenToStatus(true);
				this.ListenToTimecode(true);
				this.ListenToAudio(true);
				this.ListenToSpeed(true);
				this.ListenToFrameRate(true);
				this.ListenToTransitionInfo(true);
				mStream.StreamConfiguration.ConfigurationChanged+=new EmptyDelegate(StreamConfiguration_ConfigurationChanged);
			}

		}

		/// <summary>
		/// Has the same effect as UpdateTransitionInfo, letting a caller set transition values
		/// directly without a callback from the stream.
		/// </summary>
		public void SetTransitionInfo(TransitionModes mode, int duration, int softness,string wipeFile)
		{
			mTransitionMode		=	mode;
			mTransitionDuration =	duration;
			mTransitionSoftness	=	softness;
			mTransitionWipeFilename=	wipeFile;
			
			if (StreamTransitionInfoUpdate!=null)
			{
				StreamTransitionInfoUpdate(this);
			}	   
		}

		public void SetPrePending(ElementGroup group)
		{
			this.mPrePendingGroup=group;
			if (this.StreamPrePendingUpdate!=null)
			{
				this.StreamPrePendingUpdate(this);
			}
		}

		public void SetPending(ElementGroup group)
		{
			this.mPendingGroup=group;
			if (this.StreamPendingUpdate!=null)
			{
				this.StreamPendingUpdate(this);
			}
		}
		
		/// <summary>
		/// StreamUpdate fires before the group thumbnail is recomputed, so handlers that read
		/// ProxyThumbnail during StreamUpdate still get the previous group's thumbnail when proxy
		/// is disabled. UpdateProxyEvent fires only after the refresh.
		/// </summary>
		public void SetStatus(StreamStatus status,ElementGroup group)
		{
			mStatus=status;
			mGroup=group;

			if (StreamUpdate!=null)
			{
				StreamUpdate(this);

			}
			if (mGroup!=null)
			{
				mGroupThumb=mGroup.GetThumbnailBytes();
			}
			else
			{
				mGroupThumb=null;
			}
			if (UpdateProxyEvent!=null)
			{
				UpdateProxyEvent();
			}
		}
		
		/// <summary>
		/// Fires the shared StreamUpdate event, so subscribers cannot tell from the event alone
		/// which field changed.
		/// </summary>
		public void UpdateTime(int timecode)
		{
			this.mTimecode=timecode;
			if (StreamUpdate!=null)
			{
				StreamUpdate(this);

			}
		}

		/// <summary>
		/// Any exception from unregistering is swallowed, so Dispose never throws.
		/// </summary>
		public void Dispose()
		{
			try
			{
				//Stream may be pulled at any time and not return a valid object.
				this.UpdateStream(null,true);
			}
			catch (Exception )
			{
			}
		}

		public void UpdateAudioBars(int[] audioBars)
		{
			this.mAudioBars=audioBars;
			if (StreamUpdate!=null)
			{
				StreamUpdate(this);

			}
		}

	

		#region IProxyProvider Members

		public event ChannelPlugIn.UpdateProxy UpdateProxyEvent;

		/// <summary>
		/// Chooses its source on each read: the stream's own proxy thumbnail when ProxyEnabled is
		/// set, otherwise the thumbnail cached by the last SetStatus. The result is null when there
		/// is no stream or no group.
		/// </summary>
		public byte[] ProxyThumbnail
		{
			get 
			{
				if (mStream==null)
				{
					return null;
				}
				if (mStream.StreamConfiguration.ProxyEnabled)
				{
					return (byte[])mStream.GetProxyThumbnail();
				}
				else
				{
					return mGroupThumb;
				}
			}
		}

		#endregion
		/// <summary>
		/// Besides forwarding the new configuration, it raises UpdateProxyEvent because a change to
		/// ProxyEnabled switches which thumbnail ProxyThumbnail returns.
		/// </summary>
		private void StreamConfiguration_ConfigurationChanged()
		{
			if (StreamConfigurationUpdated!=null)
			{
				StreamConfigurationUpdated(mStream.StreamConfiguration);
			}

			if (UpdateProxyEvent!=null)
			{
				UpdateProxyEvent();
			}


		}

		#region ISpeedListener Members

		public void UpdateSpeed(int speed)
		{
			mSpeedPercent=speed;
			if (StreamUpdate!=null)
			{
				StreamUpdate(this);

			}

		}

		#endregion

		#region IFrameRateListener Members

		/// <summary>
		/// The integer is cast to the enum without a range check, so an unknown value is stored as
		/// it is.
		/// </summary>
		public void UpdateFrameRate(int frameRate)
		{
			//The frame rate is changed
			this.mFrameRate=(FrameRates)frameRate;
			if (StreamUpdate!=null)
			{
				StreamUpdate(this);

			}
		}

		#endregion

		#region ITransitionInfoListener Members

		public void UpdateTransitionInfo(TransitionModes mode, int duration, int softness, string wipeFile)
		{
			mTransitionDuration =	duration;
			mTransitionMode		=	mode;
			mTransitionSoftness	=	softness;
			mTransitionWipeFilename=	wipeFile;
			
			if (StreamTransitionInfoUpdate!=null)
			{
				StreamTransitionInfoUpdate(this);
			}	   
		}

		#endregion
	}
}
