/*
 * Connects the plugin to Lyric and routes playout, loading, macro and status calls to its frame
 * buffers. For each Lyric frame buffer the constructor builds a LogicalFrameBuffer, a
 * LyricInvestigator and a LyricFileObserver, kept at the same index in three lists. Most public
 * methods take a zero-based channel index and resolve it through FrameBuffer, which logs and
 * returns null when the index is out of range; those methods then do nothing or return false or an
 * empty result. Lyric server events, when enabled in the configuration, log status or trigger an
 * investigator poll. Each investigator's LyricPolled is passed on as this class's LyricPolled.
 */
namespace Renlerix.Isq.Plugin.LyricOutput
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using LyricLib;
    using Renlerix.Isq.Plugin.LyricOutput.Configuration;
    using Renlerix.Isq.Utilities.Logging;
    using Renlerix.Isq.Utilities.Macros;

    /// <summary>
    /// The plugin's connection to Lyric: one LogicalFrameBuffer and one LyricInvestigator per frame
    /// buffer, addressed by zero-based channel index.
    /// </summary>
    public class LyricInterface
    {
        /// <summary>
        /// Name matched by Process.GetProcessesByName when Lyric is killed on start.
        /// </summary>
        private const string LyricProcessName = "Lyric";
        /// <summary>
        /// The licence mask bit of the Pro edition.
        /// </summary>
        private const int LyricProLicenseMask = 0x2;
        /// <summary>
        /// The COM server object; its events and Shutdown are used directly.
        /// </summary>
        private readonly LyricServerClass mLyricServer;
        private readonly ILyricObject mLyricProxy;
        /// <summary>
        /// These three lists are filled together, so index n in each refers to the same frame
        /// buffer.
        /// </summary>
        private readonly List<LogicalFrameBuffer> mFrameBuffers = new List<LogicalFrameBuffer>();
        private readonly List<LyricInvestigator> mInvestigators = new List<LyricInvestigator>();
        private readonly List<LyricFileObserver> mFileObservers = new List<LyricFileObserver>();
        private bool mModalSuppressorEnabled;

        /// <summary>
        /// Raised, with this object as sender, whenever any investigator raises its own
        /// LyricPolled.
        /// </summary>
        public event EventHandler LyricPolled;

        public LyricInterface(bool killLyricOnStart)
        {
            if (killLyricOnStart)
            {
                // Every process named Lyric is killed, each given up to five seconds to exit,
                // before a new server is activated.
                foreach (Process lyric in Process.GetProcessesByName(LyricProcessName))
                {
                    lyric.Kill();
                    lyric.WaitForExit(5000);
                }
            }

            // Activation starts Lyric when it is not running.
            this.mLyricServer = new LyricServerClass();
            // The Lyric object is fetched once and kept for all later calls.
            this.mLyricProxy = (ILyricObject)this.mLyricServer.GetLyric();
            // The edition is Pro when the mask has bit 0x2 set: a mask of 3 gives 3 & 2 = 2, so
            // Pro; a mask of 1 gives 0.
            this.IsLyricPro = (this.mLyricProxy.LicenseMask & LyricProLicenseMask) != 0;

            // Lyric numbers frame buffers from 1; buffer i is stored at index i - 1, which is the
            // channel index callers use.
            for (int i = 1; i <= this.mLyricProxy.FrameBuffers; i++)
            {
                var frameBuffer = new LogicalFrameBuffer(this.mLyricProxy, (IFrameBufferProxy)this.mLyricProxy.FrameBuffer(i));
                var investigator = new LyricInvestigator(frameBuffer);
                investigator.LyricPolled += this.Investigator_LyricPolled;
                this.mFrameBuffers.Add(frameBuffer);
                this.mInvestigators.Add(investigator);
                this.mFileObservers.Add(new LyricFileObserver(this, i - 1));
            }

            // Status logging and event-driven polling are hooked only if they are enabled in the
            // configuration when this object is built.
            if (PluginConfiguration.Instance.LyricInterface_LogEvents)
            {
                this.mLyricServer.Status += this.LyricServer_Status;
            }
            if (PluginConfiguration.Instance.LyricInterface_StatusViaEvents)
            {
                this.mLyricServer.FrameEvent += this.LyricServer_FrameEvent;
                this.mLyricServer.TransitionEvent += this.LyricServer_TransitionEvent;
            }
            // Logged once, with the Lyric version and the number of frame buffers found.
            MasterLogger.Instance.LogInfo("Connected to Lyric " + this.mLyricProxy.Version() + " with " + this.mFrameBuffers.Count + " frame buffers");
        }

        #region Connection and mode

        public bool IsLyricPro { get; private set; }

        public int FrameBufferCount
        {
            get { return this.mFrameBuffers.Count; }
        }

        /// <summary>
        /// These three methods index the list directly, so an out-of-range index throws
        /// ArgumentOutOfRangeException instead of being logged.
        /// </summary>
        public int FrameBufferNumber(int index)
        {
            return this.mFrameBuffers[index].Number;
        }

        public bool HighDefinitionChannel(int index)
        {
            return this.mFrameBuffers[index].IsHd;
        }

        public string FrameBufferName(int index)
        {
            return this.mFrameBuffers[index].Name;
        }

        public bool AdvancedMode
        {
            set
            {
                // Turning advanced mode on also brings Lyric to the foreground; turning it off
                // does not.
                this.mLyricProxy.AdvancedMode = value;
                if (value)
                {
                    this.mLyricProxy.SetForeground();
                }
            }
        }

        /// <summary>
        /// The suppressor hooks Lyric's modal windows on Windows; there is none to hook here, so only
        /// the choice is kept.
        /// </summary>
        public void EnableModalSuppressor(bool enabled)
        {
            this.mModalSuppressorEnabled = enabled;
        }

        public void Disconnect()
        {
            // Investigators are unhooked and disposed before the server events are removed and the
            // server is shut down.
            foreach (LyricInvestigator investigator in this.mInvestigators)
            {
                investigator.LyricPolled -= this.Investigator_LyricPolled;
                investigator.Dispose();
            }
            this.mLyricServer.Status -= this.LyricServer_Status;
            this.mLyricServer.FrameEvent -= this.LyricServer_FrameEvent;
            this.mLyricServer.TransitionEvent -= this.LyricServer_TransitionEvent;
            this.mLyricServer.Shutdown();
        }

        #endregion

        #region Playout

        /// <summary>
        /// The frame buffer of a zero-based channel index, or null (logged) when there is none.
        /// </summary>
        private LogicalFrameBuffer FrameBuffer(int channel)
        {
            // Negative or too-large indexes log a warning; with 2 frame buffers, indexes 0 and 1
            // are valid and 2 logs.
            if (channel >= 0 && channel < this.mFrameBuffers.Count)
            {
                return this.mFrameBuffers[channel];
            }
            MasterLogger.Instance.LogWarning("No Lyric frame buffer for channel index " + channel);
            return null;
        }

        public void PlayMessage(int channel, string sceneName)
        {
            LogicalFrameBuffer frameBuffer = this.FrameBuffer(channel);
            if (frameBuffer != null)
            {
                frameBuffer.PlayScene(sceneName);
            }
        }

        public bool ActivateTransition(int channel, string sceneName, string transitionName)
        {
            LogicalFrameBuffer frameBuffer = this.FrameBuffer(channel);
            // Returns false both when the channel has no frame buffer and when the frame buffer
            // reports failure.
            return frameBuffer != null && frameBuffer.ActivateTransition(sceneName, transitionName);
        }

        public void UnloadAllMessagesOnAirWithEffectOut(int channel)
        {
            LogicalFrameBuffer frameBuffer = this.FrameBuffer(channel);
            if (frameBuffer != null)
            {
                frameBuffer.UnloadAllMessagesOnAirWithEffectOut();
                // After unloading, the same channel's observer is cleared of watched files and
                // reloaded messages.
                this.mFileObservers[channel].ClearWatchedFiles();
                this.mFileObservers[channel].ClearReloadedMessages();
            }
        }

        public void UnloadAllMessagesOnOutput(string sceneName, int channel)
        {
            LogicalFrameBuffer frameBuffer = this.FrameBuffer(channel);
            if (frameBuffer != null)
            {
                // Calls UnloadAllMessages rather than the effect-out unload above; the observer is
                // cleared the same way.
                frameBuffer.UnloadAllMessages();
                this.mFileObservers[channel].ClearWatchedFiles();
                this.mFileObservers[channel].ClearReloadedMessages();
            }
        }

        public void MessageUnload(int channel, string sceneName)
        {
            // Passes specificStop as false.
            this.MessageUnload(channel, sceneName, false);
        }

        public void MessageUnload(int channel, string sceneName, bool specificStop)
        {
            LogicalFrameBuffer frameBuffer = this.FrameBuffer(channel);
            if (frameBuffer != null)
            {
                // specificStop is passed through to the frame buffer's unload.
                frameBuffer.UnloadMessage(sceneName, specificStop);
            }
        }

        public void ClearFrameBufferClip(int channel)
        {
            LogicalFrameBuffer frameBuffer = this.FrameBuffer(channel);
            if (frameBuffer != null)
            {
                frameBuffer.ClearClip();
            }
        }

        public void Unpause(int channel, string sceneName)
        {
            LogicalFrameBuffer frameBuffer = this.FrameBuffer(channel);
            if (frameBuffer != null)
            {
                // Releases the pause of one named scene; UnpauseAll below calls ReleasePause
                // without a name.
                frameBuffer.ReleasePause(sceneName);
            }
        }

        public void UnpauseAll(int channel)
        {
            LogicalFrameBuffer frameBuffer = this.FrameBuffer(channel);
            if (frameBuffer != null)
            {
                frameBuffer.ReleasePause();
            }
        }

        public void WaitWhileSceneAnimating(int channel)
        {
            if (this.FrameBuffer(channel) != null)
            {
                // FrameBuffer only checks the index here; the wait runs on the investigator at the
                // same index.
                this.mInvestigators[channel].WaitWhileSceneAnimating();
            }
        }

        public void WaitWhileEffectInAnimating(int channel)
        {
            if (this.FrameBuffer(channel) != null)
            {
                this.mInvestigators[channel].WaitWhileEffectInAnimating();
            }
        }

        #endregion

        #region Loading

        public bool LoadMessageByNumber(int channel, string messageNumber, string sceneName)
        {
            LogicalFrameBuffer frameBuffer = this.FrameBuffer(channel);
            // Returns false when the channel has no frame buffer; no file watch is added, unlike
            // loading by file.
            return frameBuffer != null && frameBuffer.LoadMessageByNumber(messageNumber, sceneName);
        }

        /// <summary>
        /// A loaded scene file is watched, and reloaded on its channel when it changes.
        /// </summary>
        public bool LoadFrameBufferMessage(int channel, string fileName, string sceneName)
        {
            LogicalFrameBuffer frameBuffer = this.FrameBuffer(channel);
            bool loaded = frameBuffer != null && frameBuffer.LoadMessage(fileName, sceneName);
            // The file is watched only after a successful load, so a failed load leaves no watch.
            if (loaded)
            {
                this.mFileObservers[channel].AddFileToWatch(sceneName, fileName);
            }
            return loaded;
        }

        public void LoadFrameBufferMessage(int channel, string fileName, string sceneName, string effectIn, string effectOut, int inSpeed, int outSpeed, string inDir, string outDir)
        {
            LogicalFrameBuffer frameBuffer = this.FrameBuffer(channel);
            if (frameBuffer != null)
            {
                frameBuffer.LoadMessage(fileName, sceneName, effectIn, effectOut, inSpeed, outSpeed, inDir, outDir);
                // The watch is added after the load call whenever the frame buffer exists.
                this.mFileObservers[channel].AddFileToWatch(sceneName, fileName);
            }
        }

        /// <summary>
        /// A changed scene file is loaded again in place of the scene that came from it.
        /// </summary>
        public void ReloadFrameBufferMessage(int channel, string fileName, string sceneName)
        {
            LogicalFrameBuffer frameBuffer = this.FrameBuffer(channel);
            if (frameBuffer != null)
            {
                // The scene is removed from the canvas first, then loaded again from the file
                // under the same name; the file observer is left as it is.
                frameBuffer.RemoveMessageFromCanvas(sceneName);
                frameBuffer.LoadMessage(fileName, sceneName);
            }
        }

        public void SetMessageTitle(string title)
        {
            // Has effect only while Lyric uses alphanumeric messaging.
            if (this.mLyricProxy.UseAlphanumericMessaging)
            {
                this.mLyricProxy.AlphanumericMessage = title;
            }
        }

        #endregion

        #region Macros and queries

        public void ExecuteMacro(Macro macro, int channel)
        {
            LogicalFrameBuffer frameBuffer = this.FrameBuffer(channel);
            if (frameBuffer != null)
            {
                // ExecuteMacro goes to the shared Lyric proxy, not to the frame buffer, so the
                // frame buffer is activated first; the macro's result code is only logged.
                frameBuffer.Activate();
                int result = this.mLyricProxy.ExecuteMacro(macro.Name);
                MasterLogger.Instance.LogInfo("Executed macro " + macro.Name + " on frame buffer " + frameBuffer.Number + ", result " + result);
            }
        }

        public IEnumerable<ScenePlayoutSnapshot> GetFrameBufferStatus(int channel)
        {
            ScenePlayoutSnapshot[] snapshots = this.FrameBuffer(channel) == null ? null : this.mInvestigators[channel].GetInvestigationResults();
            // Never null: a missing frame buffer, or a null result from the investigator, gives an
            // empty array.
            return snapshots ?? new ScenePlayoutSnapshot[0];
        }

        public List<string> GetAvailableTransitions(string sceneName, int channel)
        {
            ISceneProxy scene = this.FindScene(sceneName, channel);
            var names = new List<string>();
            if (scene != null)
            {
                // Each element of the returned array is cast to ITransitionProxy; an unknown scene
                // or channel gives an empty list.
                foreach (ITransitionProxy transition in (object[])scene.Transitions())
                {
                    names.Add(transition.Name);
                }
            }
            return names;
        }

        public string GetSceneName(string sceneName, int channel)
        {
            ISceneProxy scene = this.FindScene(sceneName, channel);
            // Returns an empty string when the scene or channel is not found.
            return scene == null ? string.Empty : scene.Name;
        }

        public string GetSceneDescription(string sceneName, int channel)
        {
            ISceneProxy scene = this.FindScene(sceneName, channel);
            return scene == null ? string.Empty : scene.Description;
        }

        private ISceneProxy FindScene(string sceneName, int channel)
        {
            LogicalFrameBuffer frameBuffer = this.FrameBuffer(channel);
            // Searches all of the frame buffer's scenes by name.
            return frameBuffer == null ? null : frameBuffer.GetSceneByName(sceneName, FrameBufferScenesType.All);
        }

        public object NextMessage(object current)
        {
            // Steps Lyric's alphanumeric message forward and returns the message it then shows.
            this.mLyricProxy.NextAlphanumericMessage();
            return this.mLyricProxy.AlphanumericMessage;
        }

        public object PreviousMessage(object current)
        {
            // Same as NextMessage, one step back.
            this.mLyricProxy.PrevAlphanumericMessage();
            return this.mLyricProxy.AlphanumericMessage;
        }

        public bool IsAlphanumeric()
        {
            return this.mLyricProxy.UseAlphanumericMessaging;
        }

        #endregion

        #region Take state

        public static bool IsOnOutput(int takeState)
        {
            // Each test masks one TakeStates flag, so a state holding several flags passes each
            // test whose flag it has.
            return (takeState & (int)TakeStates.OnOutput) != 0;
        }

        public static bool IsPaused(int takeState)
        {
            return (takeState & (int)TakeStates.Paused) != 0;
        }

        public static bool IsTransitionFinished(int takeState)
        {
            return (takeState & (int)TakeStates.TransitionFinished) != 0;
        }

        #endregion

        #region Event handlers

        private void Investigator_LyricPolled(object sender, EventArgs e)
        {
            // Copied to a local before the null check, so a handler removed meanwhile cannot cause
            // a call through null.
            EventHandler handler = this.LyricPolled;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        private void LyricServer_Status(int type, string message)
        {
            MasterLogger.Instance.LogInfo("Lyric status " + type + ": " + message);
        }

        private int LyricServer_FrameEvent(int frameBuffer, int frame, int lyricEvent)
        {
            this.PollFrameBuffer(frameBuffer);
            // The poll happens for any frame event; the returned 0 meets the handler's int
            // signature.
            return 0;
        }

        private int LyricServer_TransitionEvent(int frameBuffer, int scene, string transition, int lyricEvent)
        {
            this.PollFrameBuffer(frameBuffer);
            return 0;
        }

        private void PollFrameBuffer(int number)
        {
            // Lyric events carry the frame buffer number, not the index, so the index is looked
            // up; a number with no frame buffer is ignored.
            int index = this.mFrameBuffers.FindIndex(frameBuffer => frameBuffer.Number == number);
            if (index >= 0)
            {
                this.mInvestigators[index].ExecuteNextPoll();
            }
        }

        #endregion
    }
}
