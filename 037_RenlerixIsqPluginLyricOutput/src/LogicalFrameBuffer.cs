/*
 * Wraps one Lyric frame buffer proxy. It loads messages by file or by number and tags the new
 * scene with Name and FileName values under the "ISQLyricServer::ISQ" custom properties. It later
 * finds scenes again by those tags to play, pause, erase or delete them, and it takes status
 * snapshots. A successful file load records the canvas scene that PlayScene and effect setup act
 * on, so that load must come first. Most public methods catch every exception, log it and return a
 * failure value. One lock object serialises many of the calls that enumerate or change scenes.
 */
namespace Renlerix.Isq.Plugin.LyricOutput
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using Renlerix.Isq.Plugin.LyricOutput.Configuration;
    using Renlerix.Isq.Utilities.Logging;
    using LyricLib;

    /// <summary>
    /// Class representing a LEIF logical frame buffer.
    /// </summary>
    public class LogicalFrameBuffer
    {
        private const int AllScenes = 100;
        private const int AsyncPlay = 0; // play will return immediately.
        private const int FrameBufferStopAll = 1;
        private const int OutputScenes = 2;
        private const short EraseScene = 2;
        /// <summary>
        /// Added to the frame buffer Number to form the Erase argument in UnloadAllMessages; for
        /// example, buffer 2 gives 6.
        /// </summary>
        private const short EraseFrameBufferOffset = 4;
        private const string FrameBufferReleasePauseError = "An unexpected error occurred when releasing a pause on frame buffer {0}, {1}, {2}";
        private const string PauseWasReleased = "Pause was released on {0} in frame buffer {1}.";
        private const string PauseWasNotReleased = "Pause was not released on {0} in frame buffer {1}.";
        private const string ReleasePauseFailed = "Release pause failed on {0} in frame buffer {1} because {2}, {3}.";
        private const string ReleasePauseCompleted = "Release pause on frame buffer {0} completed in {1}ms.";
        private const string SnapshotLoggingFormat = "Frame Buffer: {0}, Scene: {1}, Stage: {2}";
        private const string StopOutputErrorMessage = "Could not stop frame buffer output. Active scene is invalid.";
        private const string UnresolvedScene = "Unknown";
        private const string UntitledSceneFileName = "Untitled";
        /// <summary>
        /// Every scene lookup, load, selection and delete in this class goes through this proxy.
        /// </summary>
        private readonly IFrameBufferProxy mFrameBufferProxy;
        /// <summary>
        /// Held by ActiveTransition, the loads, the pause releases, snapshots and unloads while
        /// they walk or change scenes; scene lookups by tag take no lock of their own.
        /// </summary>
        private readonly object mStatusCollectionLock;
        private ILyricObject mLyricProxy;
        /// <summary>
        /// Scene that was current right after the last successful file load; it stays null until
        /// then, and PlayScene does nothing while it is null.
        /// </summary>
        private ISceneProxy mCanvasSceneProxy;

        /// <summary>
        /// Name, number and HD flag are read once from the proxy here and cached for the life of
        /// the object.
        /// </summary>
        public LogicalFrameBuffer(ILyricObject lyricProxy, IFrameBufferProxy frameBufferProxy)
        {
            this.mFrameBufferProxy = frameBufferProxy;
            this.Name = this.mFrameBufferProxy.Name;
            this.Number = this.mFrameBufferProxy.FBIndex;
            this.IsHd = this.mFrameBufferProxy.IsHD;
            this.mLyricProxy = lyricProxy;
            this.mStatusCollectionLock = new object();
        }

        /// <summary>
        /// Working while any on-output scene has an active transition named exactly "Effect In"
        /// whose take state is not finished, otherwise None, which includes a buffer with no
        /// scenes; Lyric exceptions are not caught here.
        /// </summary>
        public Transition ActiveTransition
        {
            get
            {
                lock (this.mStatusCollectionLock)
                {
                    var transitionActive = false;
                    object[] arg = (object[])mFrameBufferProxy.Scenes(AllScenes);
                    foreach (LyricLib.ISceneProxy tsp in arg)
                    {
                        int state = tsp.TakeState;
                        if (LyricInterface.IsOnOutput(state))
                        {
                            var tr = tsp.ActiveTransition as ITransitionProxy;
                            // ReferenceEquals guards against the as-cast yielding null before Name
                            // is read.
                            if (((!ReferenceEquals(tr, null)) && tr.Name.Equals("Effect In")) && !LyricInterface.IsTransitionFinished(state))
                            {
                                transitionActive = true;
                            }
                        }
                    }
                    return transitionActive ? Transition.Working : Transition.None;
                }
            }
        }

        public string Name { get; private set; }

        public int Number { get; private set; }

        public bool IsHd { get; private set; }

        /// <summary>
        /// Writes the tag onto whichever scene the proxy reports as current, so it is meaningful
        /// only right after a load has made the new scene current; GetSceneByName later matches
        /// this value.
        /// </summary>
        private string ActiveSceneName
        {
            set
            {
                ISceneProxy activeSceneProxy = (ISceneProxy)mFrameBufferProxy.Scene;
                ICustPropsProxy scenePropertiesProxy = (ICustPropsProxy)activeSceneProxy.Properties("ISQLyricServer::ISQ");
                scenePropertiesProxy.SetValue("Name", value);
            }
        }

        /// <summary>
        /// Same pattern as ActiveSceneName for the FileName tag that GetSceneByFileName matches on.
        /// </summary>
        private string ActiveSceneFileName
        {
            set
            {
                ISceneProxy activeSceneProxy = (ISceneProxy)mFrameBufferProxy.Scene;
                ICustPropsProxy scenePropertiesProxy = (ICustPropsProxy)activeSceneProxy.Properties("ISQLyricServer::ISQ");
                scenePropertiesProxy.SetValue("FileName", value);
            }
        }

        /// <summary>
        /// Makes this buffer Lyric's active frame buffer by its number; a failure is only logged,
        /// so the caller cannot tell whether it took effect.
        /// </summary>
        public void Activate()
        {
            try
            {
                this.mLyricProxy.ActiveFrameBuffer = this.Number;
                MasterLogger.Instance.LogInfo("Activated frame buffer " + this.Number);
            }
            catch (Exception e)
            {
                MasterLogger.Instance.LogWarning("Unexpected Lyric exception in Activate: " + e.Message);
                MasterLogger.Instance.LogException(e);
            }
        }

        /// <summary>
        /// Looks a scene up by Lyric's own file name rather than the custom tags, and Lyric
        /// exceptions reach the caller.
        /// </summary>
        public ISceneProxy GetSceneProxy(string itemId)
        {
            return (ISceneProxy)this.mFrameBufferProxy.SceneByFilename(itemId);
        }

        /// <summary>
        /// Returns the first scene whose stored Name matches exactly, or null when none matches or
        /// Lyric throws. A scene with no stored Name is passed over.
        /// </summary>
        public ISceneProxy GetSceneByName(string sceneName, FrameBufferScenesType scenesType)
        {
            try
            {
                // A Scenes result that is not an object array throws here and is caught below, so
                // the method returns null.
                object[] arg = (object[])mFrameBufferProxy.Scenes((int)scenesType);
                foreach (ISceneProxy tsp in arg)
                {
                    var properties = (ICustPropsProxy)tsp.Properties("ISQLyricServer::ISQ");
                    object value = properties.GetValue("Name");
                    if (value != null && value.ToString() == sceneName)
                    {
                        return tsp;
                    }
                }
            }
            catch (Exception e)
            {
                MasterLogger.Instance.LogWarning("Unexpected Lyric exception in GetSceneByName: " + e.Message);
                MasterLogger.Instance.LogException(e);
            }
            return null;
        }

        /// <summary>
        /// Same scan as GetSceneByName, but it matches the FileName tag, which file loads set to
        /// the loaded path; a scene without that tag is passed over.
        /// </summary>
        public ISceneProxy GetSceneByFileName(string fileName, FrameBufferScenesType scenesType)
        {
            try
            {
                object[] arg = (object[])mFrameBufferProxy.Scenes((int)scenesType);
                foreach (ISceneProxy tsp in arg)
                {
                    var properties = (ICustPropsProxy)tsp.Properties("ISQLyricServer::ISQ");
                    object value = properties.GetValue("FileName");
                    if (value != null && value.ToString() == fileName)
                    {
                        return tsp;
                    }
                }
            }
            catch (Exception e)
            {
                MasterLogger.Instance.LogWarning("Unexpected Lyric exception in GetSceneByName: " + e.Message);
                MasterLogger.Instance.LogException(e);
            }
            return null;
        }

        /// <summary>
        /// Returns true only when an output scene matches by Name tag or, failing that, by FileName
        /// tag, so callers may pass either value. The scene must also have a transition with the
        /// given name, which is activated after the scene is selected. Every other outcome,
        /// including a Lyric exception, returns false.
        /// </summary>
        public bool ActivateTransition(string SceneName, string TransitionName)
        {
            try
            {
                ISceneProxy sceneProxy = this.GetSceneByName(SceneName, FrameBufferScenesType.Output) ??
                                         this.GetSceneByFileName(SceneName, FrameBufferScenesType.Output);

                if (sceneProxy != null)
                {
                    this.mFrameBufferProxy.SelectScene(sceneProxy);
                    var transitionProxy = (ITransitionProxy)sceneProxy.TransitionByName(TransitionName);
                    if (transitionProxy != null)
                    {
                        transitionProxy.Activate();
                        return true;
                    }
                }
            }
            catch (Exception e)
            {
                MasterLogger.Instance.LogWarning("Unexpected Lyric exception in ActivateTransition: " + e.Message);
                MasterLogger.Instance.LogException(e);
            }
            return false;
        }

        /// <summary>
        /// For each on-output scene, this starts its "Effect Out" transition when one exists, and
        /// deletes the scene at once when it does not. The completion message is logged even when
        /// no scene was on output. A Lyric exception stops the loop partway, so earlier scenes stay
        /// handled and later ones are skipped.
        /// </summary>
        public void UnloadAllMessagesOnAirWithEffectOut()
        {
            try
            {
                lock (this.mStatusCollectionLock)
                {
                    object[] arg = (object[])mFrameBufferProxy.Scenes(OutputScenes);
                    foreach (ISceneProxy tsp in arg)
                    {
                        if (tsp != null)
                        {
                            this.mFrameBufferProxy.SelectScene(tsp);
                            var transitionProxy = (ITransitionProxy)tsp.TransitionByName("Effect Out");
                            if (transitionProxy != null)
                            {
                                transitionProxy.Activate();
                            }
                            else
                            {
                                this.mFrameBufferProxy.SelectScene(tsp);
                                this.mFrameBufferProxy.DeleteScene(tsp);
                            }
                        }
                    }
                }
                MasterLogger.Instance.LogInfo("Stopped all scenes on frame buffer " + this.Number + " output with Effect Out transition");
            }
            catch (Exception e)
            {
                MasterLogger.Instance.LogWarning("Unexpected Lyric exception in ActivateTransitionForAllMessagesOnAir: " + e.Message); 
                MasterLogger.Instance.LogException(e);
            }
        }

        /// <summary>
        /// Plays the canvas scene from the last successful file load, not a scene found by name;
        /// sceneName is used only in the log line.
        /// </summary>
        public void PlayScene(string sceneName)
        {
            try
            {
                if (this.mCanvasSceneProxy != null)
                {
                    lock (this.mStatusCollectionLock)
                    {
                        this.mCanvasSceneProxy.Play(FrameBufferStopAll, AsyncPlay);
                    }
                    MasterLogger.Instance.LogInfo("Played scene " + sceneName);
                }
            }
            catch (Exception e)
            {
                MasterLogger.Instance.LogWarning("Unexpected Lyric exception: " + e.Message);
                MasterLogger.Instance.LogException(e);
            }
        }

        /// <summary>
        /// Loads a file, then tags the scene that is now current with sceneName and fileName and
        /// keeps it as the canvas scene. It returns false when Lyric refuses the load or throws.
        /// The tag writes run inside the same lock as the load, so no other locked call can change
        /// the current scene in between.
        /// </summary>
        public bool LoadMessage(string fileName, string sceneName)
        {
            bool load = false;
            try
            {
                lock (this.mStatusCollectionLock)
                {
                    // The config setting only adds timing and a log line; both branches load the
                    // same way.
                    if (PluginConfiguration.Instance.LogicalFrameBuffer_MessageLoadStopwatch)
                    {
                        Stopwatch loadStopWatch = Stopwatch.StartNew();
                        load = this.mFrameBufferProxy.Load(fileName, 0);
                        MasterLogger.Instance.LogInfo(string.Format("Loaded message,{0} through LEIF.  Elapsed load time = {1}ms.", fileName, loadStopWatch.ElapsedMilliseconds));
                    }
                    else
                    {
                        load = this.mFrameBufferProxy.Load(fileName, 0);
                    }

                    if (load)
                    {
                        this.ActiveSceneName = sceneName;
                        this.ActiveSceneFileName = fileName;
                        this.mCanvasSceneProxy = (ISceneProxy)this.mFrameBufferProxy.Scene;
                        MasterLogger.Instance.LogInfo("Loaded message, FileName: " + fileName + ", SceneName: " + sceneName);
                    }
                    else
                    {
                        MasterLogger.Instance.LogInfo("Message failed to load, FileName: " + fileName + ", SceneName: " + sceneName);
                    }
                }
            }
            catch (Exception e)
            {
                MasterLogger.Instance.LogWarning("Unexpected Lyric exception in LoadMessage: " + e.Message);
                MasterLogger.Instance.LogException(e);
            }
            return load;
        }

        /// <summary>
        /// Loads and tags the scene the same way as the two-argument form. Then, outside the lock,
        /// it looks up the in and out effects by name and applies both durations and directions to
        /// the canvas scene. The effects are applied only when both names resolve, and otherwise
        /// the message stays loaded without them. Nothing is returned, so a failed load shows only
        /// in the log.
        /// </summary>
        public void LoadMessage(string fileName, string sceneName, string effectIn, string effectOut, int inSpeed, int outSpeed, string inDir, string outDir)
        {
            try
            {
                bool load = false;
                lock (this.mStatusCollectionLock)
                {
                    load = this.mFrameBufferProxy.Load(fileName, 0);
                    if (load)
                    {
                        MasterLogger.Instance.LogInfo("Loaded message " + fileName);
                        this.ActiveSceneName = sceneName;
                        this.ActiveSceneFileName = fileName;
                        this.mCanvasSceneProxy = (ISceneProxy)this.mFrameBufferProxy.Scene;
                        MasterLogger.Instance.LogInfo("1) LoadMessage/2 - Loaded message, FileName: " + fileName + ", SceneName: " + sceneName);
                    }
                    else
                    {
                        MasterLogger.Instance.LogInfo("1) LoadMessage/2 - Message failed to load, FileName: " + fileName + ", SceneName: " + sceneName);
                    }
                }

                if (load)
                {
                    var inEffect = (IFBEffectProxy)this.mFrameBufferProxy.Effect(effectIn, true);
                    var outEffect = (IFBEffectProxy)this.mFrameBufferProxy.Effect(effectOut, false);

                    if ((inEffect != null) && (outEffect != null))
                    {
                        inEffect.Duration = inSpeed;
                        inEffect.Direction = inDir;
                        outEffect.Duration = outSpeed;
                        outEffect.Direction = outDir;

                        this.mCanvasSceneProxy.SetEffects(inEffect, outEffect);

                        MasterLogger.Instance.LogInfo(string.Format("Set effects on scene:{0} ,Effect In: {1} ,Direction In: {2} ,Speed In: {3} ,Effect Out: {4}, Direction Out: {5}, Speed Out: {6}",
                            sceneName, effectIn, inDir, inSpeed, effectOut, outDir, outSpeed));
                    }
                }
            }
            catch (Exception e)
            {
                MasterLogger.Instance.LogWarning("Unexpected Lyric exception in LoadMessage: " + e.Message);
                MasterLogger.Instance.LogException(e);
            }
        }

        /// <summary>
        /// Loads by a message number parsed from text; for example, "12" loads message 12, while
        /// "12a" returns false without calling Lyric.
        /// </summary>
        public bool LoadMessageByNumber(string messageNumberString, string sceneName)
        {
            bool load = false;
            try
            {
                int messageNumber = 0;
                bool ret = int.TryParse(messageNumberString, out messageNumber);
                if (ret == true)
                {
                    lock (this.mStatusCollectionLock)
                    {
                        load = this.mFrameBufferProxy.Load(messageNumber, 0);
                        if (load)
                        {
                            // Only the Name tag is written and the canvas scene is not updated, so
                            // PlayScene and FileName lookups do not see this load.
                            this.ActiveSceneName = sceneName;
                            MasterLogger.Instance.LogInfo("Loaded message " + messageNumber);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                MasterLogger.Instance.LogWarning("Unexpected Lyric exception in LoadMessageByNumber: " + e.Message);
                MasterLogger.Instance.LogException(e);
            }
            return load;
        }

        /// <summary>
        /// Releases the pause on one output scene found by Name tag; it returns false and logs a
        /// warning when no output scene carries that name, and also when Lyric throws.
        /// </summary>
        public bool ReleasePause(string sceneName)
        {
            try
            {
                ISceneProxy sceneProxy = this.GetSceneByName(sceneName, FrameBufferScenesType.Output);

                if (sceneProxy != null)
                {
                    lock (this.mStatusCollectionLock)
                    {
                        sceneProxy.ReleasePause();
                    }
                    MasterLogger.Instance.LogInfo("Released pause on " + sceneName);
                    return true;
                }
                MasterLogger.Instance.LogWarning("Could not release pause because output scene was not found: " + sceneName);
            }
            catch (Exception e)
            {
                MasterLogger.Instance.LogWarning("Unexpected Lyric exception in ReleasePause: " + e.Message);
                MasterLogger.Instance.LogException(e);
            }
            return false;
        }

        /// <summary>
        /// Walks every scene under the lock and releases the pause only on scenes that are both on
        /// output and paused. One outcome is recorded per scene proxy and all outcomes are logged
        /// after every release has been attempted, followed by the elapsed milliseconds. A failure
        /// on one scene is logged and recorded as not released, and the loop continues.
        /// </summary>
        public void ReleasePause()
        {
            lock (this.mStatusCollectionLock)
            {
                try
                {
                    var startTicks = Environment.TickCount;
                    var results = new List<Tuple<string, bool>>();

                    var scenes = this.mFrameBufferProxy.Scenes(AllScenes);
                    // A null or non-array result ends the call quietly, without the completion
                    // log.
                    if (scenes == null || !(scenes is object[]))
                        return;

                    foreach (object scene in (object[])scenes)
                    {
                        var sceneProxy = scene as ISceneProxy;
                        if (sceneProxy != null)
                        {
                            // A scene without a name is reported as "Unknown" in the log lines.
                            string sceneName = sceneProxy.GetName() ?? UnresolvedScene;
                            var pauseReleased = false;

                            try
                            {
                                var state = sceneProxy.TakeState;
                                if (LyricInterface.IsOnOutput(state) && LyricInterface.IsPaused(state))
                                {
                                    sceneProxy.ReleasePause();
                                    pauseReleased = true;
                                }
                            }
                            catch (Exception ex)
                            {
                                MasterLogger.Instance.LogError(string.Format(ReleasePauseFailed, sceneName, this.Number, ex.Message, ex.StackTrace));
                            }
                            finally
                            {
                                // The finally block adds exactly one result per scene proxy,
                                // whether the release ran, was skipped or threw.
                                results.Add(new Tuple<string, bool>(sceneName, pauseReleased));
                            }
                        }
                    }

                    foreach (Tuple<string, bool> pauseResult in results)
                    {
                        if (pauseResult.Second)
                        {
                            MasterLogger.Instance.LogInfo(string.Format(PauseWasReleased, pauseResult.First, this.Number));
                        }
                        else
                        {
                            MasterLogger.Instance.LogInfo(string.Format(PauseWasNotReleased, pauseResult.First, this.Number));
                        }
                    }

                    MasterLogger.Instance.LogInfo(string.Format(ReleasePauseCompleted, this.Number, Environment.TickCount - startTicks));
                }
                catch (Exception e)
                {
                    MasterLogger.Instance.LogError(string.Format(FrameBufferReleasePauseError, this.Number, e.Message, e.StackTrace));
                }
            }
        }

        public void ClearClip()
        {
            try
            {
                mFrameBufferProxy.ClearClip();
                MasterLogger.Instance.LogInfo("Cleared clip on frame buffer " + this.Number);
            }
            catch (Exception e)
            {
                MasterLogger.Instance.LogWarning("Unexpected Lyric exception in ClearClip: " + e.Message);
                MasterLogger.Instance.LogException(e);
            }
        }

        /// <summary>
        /// Releases the pause on the whole buffer, stops all output unless the
        /// LyricPro_StopAllItems setting is on, and then erases the current scene. The Erase
        /// argument is chosen by buffer number and equals Number plus EraseFrameBufferOffset. For
        /// example, buffer 3 erases with 7. Buffers outside 1 to 4 skip the erase. When there is no
        /// current scene, an error is logged and the call ends.
        /// </summary>
        public void StopOutput()
        {
            try
            {
                mFrameBufferProxy.ReleasePause();
                if (!PluginConfiguration.Instance.LyricPro_StopAllItems)
                {
                    mFrameBufferProxy.Stop(FrameBufferStopAll);
                }

                ISceneProxy activeScene = (ISceneProxy)mFrameBufferProxy.Scene;
                if (activeScene == null)
                {
                    MasterLogger.Instance.LogError(StopOutputErrorMessage);
                    return;
                }

                switch (Number)
                {
                    case 1:
                        activeScene.Erase(5);
                        break;
                    case 2:
                        activeScene.Erase(6);
                        break;
                    case 3:
                        activeScene.Erase(7);
                        break;
                    case 4:
                        activeScene.Erase(8);
                        break;
                }
            }
            catch (Exception e)
            {
                MasterLogger.Instance.LogWarning("Unexpected Lyric exception in StopOutput: " + e.Message);
                MasterLogger.Instance.LogException(e);
            }
        }

        /// <summary>
        /// Returns one snapshot for each scene that has been saved to a file, skipping scenes whose
        /// file name is empty or "Untitled". A scene that throws while being read is logged and
        /// left out, and the rest are still collected. If the scene listing itself fails, an empty
        /// array is returned, never null.
        /// </summary>
        public ScenePlayoutSnapshot[] GetSceneSnapshots()
        {
            object[] scenes;
            var snapshots = new List<ScenePlayoutSnapshot>();

            string name;
            string fileName;
            int takeState;

            try
            {
                lock (this.mStatusCollectionLock)
                {
                    scenes = (object[])this.mFrameBufferProxy.Scenes(AllScenes);
                    // Capacity is sized to the full scene count; skipped scenes leave it larger
                    // than the final array.
                    snapshots = new List<ScenePlayoutSnapshot>(scenes.Length);

                    foreach (ISceneProxy sceneProxy in scenes)
                    {
                        fileName = sceneProxy.Filename;
                        bool sceneNotSavedAsFile = (string.Empty == fileName) || (fileName == UntitledSceneFileName);
                        if (!sceneNotSavedAsFile)
                        {
                            try
                            {
                                name = sceneProxy.GetName();
                                takeState = sceneProxy.TakeState;

                                ScenePlayoutSnapshot snapshot = new ScenePlayoutSnapshot(name, sceneProxy.GetFileName(), takeState);

                                if (PluginConfiguration.Instance.LogicalFrameBuffer_LogSceneSnapshots)
                                {
                                    MasterLogger.Instance.LogInfo(string.Format(SnapshotLoggingFormat, this.Number, snapshot.Name, snapshot.TakeStage));
                                }

                                snapshots.Add(snapshot);
                            }
                            catch (Exception e)
                            {
                                MasterLogger.Instance.LogWarning("Unexpected Lyric exception in GetSceneSnapshots: " + e.Message);
                                MasterLogger.Instance.LogException(e);
                            }
                        }

                    }
                    return snapshots.ToArray();
                }
            }
            catch (Exception e)
            {
                MasterLogger.Instance.LogWarning("Unexpected Lyric exception in GetSceneSnapshots: " + e.Message);
                MasterLogger.Instance.LogException(e);
            }
            return new ScenePlayoutSnapshot[] { };
        }

        /// <summary>
        /// Releases the pause on the whole buffer first, then selects and erases the canvas scene
        /// whose Name tag matches; nothing is erased when no canvas scene carries that name.
        /// </summary>
        public void RemoveMessageFromCanvas(string sceneName)
        {
            try
            {
                mFrameBufferProxy.ReleasePause();
                ISceneProxy sceneProxy = this.GetSceneByName(sceneName, FrameBufferScenesType.Canvas);

                if (sceneProxy != null)
                {
                    lock (this.mStatusCollectionLock)
                    {
                        this.mFrameBufferProxy.SelectScene(sceneProxy);
                        sceneProxy.Erase(EraseScene);
                    }
                }
            }
            catch (Exception e)
            {
                MasterLogger.Instance.LogWarning("Unexpected Lyric exception in RemoveMessageFromCanvas: " + e.Message);
                MasterLogger.Instance.LogException(e);
            }
        }

        /// <summary>
        /// Returns true as soon as any scene is both persistent and on output. It runs without the
        /// lock, and Lyric exceptions reach UnloadMessage's handler.
        /// </summary>
        private bool PersistentMessageOnAir()
        {
            object[] sceneObjects = (object[])mFrameBufferProxy.Scenes(AllScenes);

            foreach (var scene in sceneObjects)
            {
                ISceneProxy sceneProxy = (ISceneProxy) scene;
                if (sceneProxy.Persistent && sceneProxy.IsOnOutput())
                    return true;
            }

            return false;
        }

        public void UnloadMessage(string message)
        {
            UnloadMessage(message, false);
        }

        /// <summary>
        /// Finds the scene by Name tag among all scenes and releases its pause only when no
        /// persistent scene is on output. It then selects and deletes the scene under the lock. An
        /// unknown name does nothing.
        /// </summary>
        public void UnloadMessage(string message, bool specificStop)
        {
            try
            {
                ISceneProxy sceneProxy = this.GetSceneByName(message, FrameBufferScenesType.All);
                if (sceneProxy != null)
                {
                    bool persistentMessageOnAir = this.PersistentMessageOnAir();
                    if (!persistentMessageOnAir && sceneProxy.IsPaused())
                    {
                        sceneProxy.ReleasePause();
                    }
                    
                    lock (this.mStatusCollectionLock)
                    {
                        this.mFrameBufferProxy.SelectScene(sceneProxy);
                        this.mFrameBufferProxy.DeleteScene(sceneProxy);
                    }
                }
            }
            catch (Exception e)
            {
                MasterLogger.Instance.LogWarning("Unexpected Lyric exception in UnloadMessage: " + e.Message); 
                MasterLogger.Instance.LogException(e);
            }
        }

        /// <summary>
        /// Calls StopOutput first; that method handles its own errors, so a failure there does not
        /// prevent the loop. Then, for each on-output scene, this selects it, releases its pause,
        /// erases it and deletes it.
        /// </summary>
        public void UnloadAllMessages()
        {
            try
            {
                this.StopOutput();
                lock (this.mStatusCollectionLock)
                {
                    var scenes = (object[])this.mFrameBufferProxy.Scenes(OutputScenes);
                    foreach (ISceneProxy scene in scenes)
                    {
                        this.mFrameBufferProxy.SelectScene(scene);
                        scene.ReleasePause();

                        short eraseMessageOutput = (short)(this.Number + EraseFrameBufferOffset);
                        scene.Erase(eraseMessageOutput);

                        this.mFrameBufferProxy.DeleteScene(scene);
                    }
                }
                MasterLogger.Instance.LogInfo("Stopped all scenes on frame buffer " + this.Number + " output.");
            }
            catch (Exception e)
            {
                MasterLogger.Instance.LogWarning("Unexpected Lyric exception in UnloadAllMessages: " + e.Message); MasterLogger.Instance.LogException(e);
            }
        }
    }
}
