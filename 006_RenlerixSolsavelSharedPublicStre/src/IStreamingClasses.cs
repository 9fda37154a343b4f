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
        Busy
    }
    /// <summary>
    /// StreamType
    /// </summary>
    public enum StreamType
    {
        Air,
        Preview,
        VirtualProxy // This is a virtual stream that takes cues and relays them to a real physical stream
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
        Unknown
    };

    /// <summary>
    /// TransitionModes
    /// </summary>
    public enum TransitionModes
    {
        Cut,
        Fade,
        Wipe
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
