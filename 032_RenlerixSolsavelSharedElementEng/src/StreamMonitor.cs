using System;
using System.Windows.Forms;

using Renlerix.Solsavel.Shared.PublicStreams;
using Renlerix.Solsavel.Shared.ChannelPlugIn;
using Renlerix.Solsavel.Shared.RepositoryCommon;
using static Renlerix.Utility.TimeCode;


namespace Renlerix.Solsavel.Shared.ElementEngineCommon
{
///<summary>The main interface that all Stream monitors must implement.</summary>
    public interface IStreamMonitor : IDisposable, IProxyProvider
    {
///<summary>Occurs every time a new frame is ready in this Stream</summary>
        event StreamUpdate StreamUpdate;
///<summary>Occurs every time a new pending Stream is created</summary>
        event StreamUpdate StreamPendingUpdate;
///<summary>Occurs every time a new pre pending Stream is created </summary>
        event StreamUpdate StreamPrePendingUpdate;
///<summary>Occurs every time there is an update to the Transition Info</summary>
        event StreamUpdate StreamTransitionInfoUpdate;
///<summary>occurs every time a status message arrives from the stream</summary>
        event StreamConfigurationDel  StreamConfigurationUpdated;
///<summary>Values for a 16-length Audio Level Meter.</summary>
    int[] AudioBars {get;}
///<summary>The most recent Frame rendered by this stream</summary>
    int Timecode{get;}
///<summary>The current playback speed in percent (e.g. 50 percent = half speed)</summary>
    int SpeedPercent{get;}
///<summary>The transition duration in number of frames</summary>
    int TransitionDuration{get;}
///<summary>The transition mode: Cut or Wipe</summary>
    TransitionModes TransitionMode{get;}
///<summary>The transition softness in percent</summary>
    int TransitionSoftness{get;}
///<summary>The name of the file being used for wiping</summary>
    string TransitionWipeFilename{get;}
///<summary>The Frame Rate of the Stream</summary>
    FrameRates FrameRate{get;}
///<summary>The current status of the stream</summary>
    StreamStatus Status{get;}
///<summary> true if nothing is queued to play or is currently transitioning in</summary>
    bool InStandBy{get;}
///<summary>When Loaded, this is the group being played by this Stream</summary>
    ElementGroup Group{get;}
///<summary>The group that is transitioning in</summary>
    ElementGroup PendingGroup{get;}
///<summary>The group that is about to be transitioning in</summary>
    ElementGroup PrePendingGroup{get;}
///<summary>The underlying Stream</summary>
    IStream Stream{get;}
///<summary>The factory used to create proxy controls for this stream</summary>
    IProxyControlFactory ProxyControlFactory{get;}
///<summary>Call this to update the stream after a new one has been loaded
///@param newStream The Stream to plug into this object</summary>
        void UpdateStream(IStream newStream, bool unRegisterWithPrevious);
    }
    
    /// <summary>
    /// Extends IStreamMonitor with an explicit refresh, so callers holding only the base interface
    /// must check for this one before asking a monitor to redraw its status.
    /// </summary>
    public interface IStreamMonitor2 : IStreamMonitor
    {
        ///<summary>Call this to update the monitor's visual state</summary>
        void UpdateStatus();
    }
    /// <summary>This delegate is called every time the stream playback state changes </summary>
    /// <param name="sender">StreamMonitor that has reported a change</param>
    public delegate void StreamUpdate(IStreamMonitor sender);
    /// <summary>
    /// This delegate is called every time the Transition information has been updated 
    /// </summary>
    /// <param name="mode">The Transition Mode:wipe/cut</param>
    /// <param name="duration">Transition duration in number of frames</param>
    /// <param name="softness">Transition softness in percent</param>
    /// <param name="wipeFile">The file that is used for wiping</param>
    
    public delegate void TransitionInfoUpdate(TransitionModes  mode, int duration, int softness, string wipeFile);

    /// <summary>
    /// Chooses where preset values come from: the group's own setting, no preset at all, or the
    /// default preset regardless of the group.
    /// </summary>
    public enum PresetOptions
    { UseGroup, NeverUsePreset ,  AlwaysUseDefaultPreset }
    
    /// <summary>
    /// Speed arrives as a double here, while IStreamMonitor.SpeedPercent reports an int percent;
    /// callers converting between them must agree on the scale, for example 50 percent against a
    /// factor.
    /// </summary>
    public delegate void UpdatePlaybackSpeedDelegate(double playSpeed);
    /// <summary>
    /// Internal only, so code outside this assembly cannot be handed a proxy factory and parent
    /// control through this callback.
    /// </summary>
    internal delegate void UpdateProxy(IProxyControlFactory fac , Control proxyParent);

    /// <summary>
    /// Starts a group from a given frame number, counted in the frames of the stream's FrameRate.
    /// </summary>
    public delegate void PlayFromDelegate(ElementGroup group, int frame);
    /// <summary>
    /// Same request as PlayFromDelegate with the group and start point carried in one arguments
    /// object.
    /// </summary>
    public delegate void PlayFromInfoDelegate(PublicPlayArguments args);
    /// <summary>
    /// Variant that carries transition settings as well as the play request.
    /// </summary>
    public delegate void PlayTransitionFromInfoDelegate(PublicTransitionArguments args);
}
