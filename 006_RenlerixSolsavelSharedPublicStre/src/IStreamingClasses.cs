using Renlerix.Solsavel.Shared.RepositoryCommon;


namespace Renlerix.Solsavel.Shared.PublicStreams
{
    /// <summary>
    /// Success must stay the first member, because callers compare every result against Success.
    /// </summary>
    public enum PublicStreamResult
    {
        Success,
        Failed,
        NotValid,
        Busy,
        Succeed = Success,
        Fail = Failed,
        GroupNotFound = NotValid
    }
    /// <summary>
    /// StreamType
    /// </summary>
    public enum StreamType
    {
        Air,
        Preview,
        VirtualProxy, // This is a virtual stream that takes cues and relays them to a real physical stream
        File = Air
    };

    /// <summary>
    /// Unknown is what COMPublicStream returns when it has no stream or a call fails.
    /// </summary>
    public enum StreamStatus
    {
        Idle,
        PlayCued,
        Playing,
        Stopped,
        RecordCued,
        Recording,
        Paused,
        Jogging,
        Transitioning,
        Unavailable,
        Unknown,
        // The names the stream, its poller, its views and the clip plugin read, as aliases; the
        // states no name above covers get values of their own.
        Loading,
        TransitionComplete,
        PlayException,
        Stopping,
        Checking,
        StartedUpdating,
        GoingToStand,
        STATUS_IDLE = Idle, STATUS_OK = Idle, Connected = Idle,
        STATUS_PRECUE = PlayCued, eCued = PlayCued, Queued = PlayCued, PlayingCue = PlayCued, StartingStream = PlayCued,
        STATUS_PLAYING = Playing, PLAYING = Playing, PlayingOut = Playing, Ready = Playing,
        STATUS_STOPPED = Stopped, CLEARED = Stopped,
        RecordingCue = RecordCued,
        PAUSED = Paused, Park = Paused,
        ParentalLock = Jogging,
        TRANSITIONING = Transitioning,
        STATUS_OFFLINE = Unavailable, Offline = Unavailable, NotConnected = Unavailable,
        UNKNOWN = Unknown, None = Unknown,
        LOADING = Loading, LoadingCue = Loading, STATUS_PREFLIGHT = Loading,
        TRANSITIONCOMPLETE = TransitionComplete,
        PLAY_EXCEPTION = PlayException,
        STATUS_STOP_REQ = Stopping,
        STATUS_CHECKING = Checking
    };

    /// <summary>
    /// TransitionModes
    /// </summary>
    public enum TransitionModes
    {
        Cut,
        Fade,
        Wipe,
        MixOut = Fade, MixItOut = Fade
    };
    /// <summary>
    /// FrameRateChange    
    /// </summary>
    public delegate void FrameRateChange(int framerate);

    /// <summary>
    /// StatusChange    
    /// </summary>
    public delegate void StatusChange(StreamStatus status, ElementGroup group);

    /// <summary>
    /// TransitionInfoChange    
    /// </summary>
    public delegate void TransitionInfoChange(TransitionModes mode, int duration, int softness, string wipeFile);

    /// <summary>
    /// TimecodeChange    
    /// </summary>
    public delegate void TimecodeChange(int timecode);

    /// <summary>
    /// SpeedChange    
    /// </summary>
    public delegate void SpeedChange(int speed);

    /// <summary>
    /// PrePending    
    /// </summary>
    public delegate void PrePending(ElementGroup group);

    /// <summary>
    /// Pending    
    /// </summary>
    public delegate void Pending(ElementGroup group);
}
