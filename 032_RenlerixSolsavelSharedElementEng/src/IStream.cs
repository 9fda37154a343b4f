/*
 * Declares the contract the GUI uses to drive and observe a playout stream, local or remote.
 * Read-only properties report position, status, audio levels, the current and pending groups and
 * the configuration. Settable properties adjust speed, standby and transition parameters. Methods
 * issue transport, cue, transition, jog and record commands. The delegate types beside the
 * interface mirror the argument-taking cue and transition overloads, so an implementation such as
 * RemoteStream can wrap those methods and start them with BeginInvoke. CueOptions lists the
 * first-frame display choices for cueing.
 */
using System;
using System.Collections;
using Renlerix.Utility ;
using Renlerix.Utility.Logging;
using static Renlerix.Utility.TimeCode;
using Renlerix.Solsavel.Shared.RepositoryCommon;
using Renlerix.Solsavel.Shared.PublicStreams;
using Renlerix.Solsavel.Shared.AppUtility;
using Renlerix.Solsavel.Shared.ChannelPlugIn;
using Renlerix.Solsavel.Shared.StreamManagement;
using Renlerix.Utility.StringParsing;
using Renlerix.Configuration;
using System.Windows.Forms;
using Renlerix.Utility.Gdi;
using Renlerix.Interfaces.Common;
 
namespace Renlerix.Solsavel.Shared.ElementEngineCommon
{
	/// <summary>
    /// Delegate for confirming if a play request coming through request events
    /// </summary>
	public delegate bool AboutToPlay(ElementGroup theGroup, bool recording);
    public delegate void GroupUpdate(ElementGroup newGroup);
    /// <summary>
    /// Its signature matches PlayCue(PublicPlayArguments). RemoteStream wraps that overload in this
    /// delegate to run the call asynchronously and end it in a callback.
    /// </summary>
    public delegate void CueFromInfoDelegate(PublicPlayArguments args);
	/// <summary>
	/// Matches TransitionCue(PublicTransitionArguments), and RemoteStream wraps it the same way.
	/// </summary>
	public delegate void CueTransitionFromInfoDelegate(PublicTransitionArguments args);
    /// <summary>
    /// Matches CueTransPlay(PublicPlayArguments). It has the same shape as CueFromInfoDelegate but
    /// is a distinct type, so each callback can cast AsyncState back to the exact delegate that
    /// started the call.
    /// </summary>
    public delegate void CueTransPlayDelegate(PublicPlayArguments args);

    #region IStream Members
    /// <summary>
    /// Interface for the local and remote stream.  This is used  by the GUI
    /// </summary>
    public interface IStream
    {
		int MaxAudio {get;}
		int MaxVideo {get;}

		string[] AudioIdentification {get;}

		ChannelControlFactory RecordFactory {get;}

		ChannelIngestControlFactory IngestFactory {get;}

        IRecordController RecordController { get;}
        IStreamMonitor StreamMonitor { get;}
        int StatusNumber { get; }

        StreamType StreamType { get; }
        StreamInfo Info { get; }

        #region StreamSettings
        StreamSettings StreamSettings { get; }
        #endregion StreamSettings

        int Frame { get; }
        int SpeedPercent { get; set; }
        Renlerix.Utility.TimeCode.FrameRates FrameRate { get; set; }
        RecordBundle RecordInfo { get; set; }
    
		StreamStatus Status{get;}
        int[] AudioBars { get; }

        ElementGroup Group { get; }

        ElementGroup PendingGroup { get; }

        /// <summary>
        /// Unlike Group and PendingGroup, this one is settable; RemoteStream ignores a null
        /// assignment.
        /// </summary>
        ElementGroup PrePendingGroup { get; set; }

        bool InStandBy { get; set; }

        bool TransitionEnabledChannel { get; }
        /// <summary>
        /// Sets the transition time in VIDEO frames for the next cue.
        /// Clear it to zero to disable transitions
        /// </summary>
        int TransitionDuration { get; set; }
        TransitionModes TransitionMode { get; set; }
        int TransitionSoftness { get; set; }
        string TransitionWipeFilename { get; set; }
        string WipeFileLocation { get; }
        void UpdateLoopParameters(ElementGroup group);
        void Pause();
        void UnPause();
        void StartPlay();
        void StartRecord();
        void PlayCue(ElementGroup group);
		void PlayCue(PublicPlayArguments args);
		void CueTransPlay(PublicPlayArguments args);
		void TransitionCue();
		void TransitionCue(PublicTransitionArguments args);
		void TransitionPlay();
		void TransitionPlay(PublicTransitionArguments args);
        void Play(ElementGroup group);
        void Play(ElementGroup group, int startFrame);
		void Play(PublicPlayArguments args);
        void UpdatePlaybackSpeed(double playSpeed);
        void GoToStandBy();
		void Stop();
        int StopWithFrameCount();
        /// <summary>
        /// RemoteStream throws ApplicationException here and in UnregisterUser, so callers holding
        /// an IStream cannot assume registration succeeds.
        /// </summary>
        void RegisterUser(IStreamUser user);
        void UnregisterUser(IStreamUser user);
		void JogBegin(ElementGroup group);
		void JogBegin(PublicPlayArguments info);

		void BlackOutBuffers();
		void JogEnd();
		void JogLocate(int theFrame);
        void GoToFrame(ElementGroup group, int frame);

        byte[] GetThumbFromFrame(VideoElement source, long theFrame);
		void RecordCue(ChannelRecordArgs args);
		void Record(ChannelRecordArgs args);		
        void CancelRecord(ArrayList elementsToCancel);
		bool ValidGroup(ElementGroup theGroup, bool checkAllElements);

		void SetEEMode(EEMode theMode);

		MediaTypeCollection SupportedTypes {get;}
        byte[] GetProxyThumbnail();
        IProxyControlFactory GetProxyControlFactory();

        StreamConfiguration StreamConfigurationCopy{get;}
        StreamConfiguration StreamConfiguration{get;}
        int ConfigurationNumber { get; }
        /// <summary>
        /// The default compression of the record file that will be sent to a stream from AMC
        /// </summary>
        int DefaultCompression { set; get; }
     }
        #endregion IStream

    public enum CueOptions
    {
        UseGroup,
        AlwaysHideFirstFrame,
        AlwaysShowFirstFrame,
        ShowFirstFrameWithID,
        /// <summary>
        /// An alias with UseGroup's underlying value 0, so the two cannot be told apart at run
        /// time.
        /// </summary>
        NeverChange = UseGroup
    }

}
