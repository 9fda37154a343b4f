// Stand-in for the graphics renderer behind LyricLib: its coclass LyricServerClass and the objects it
// hands out (application, frame buffers, scenes with take states, transitions, custom properties,
// effects) and its events. The renderer is a program that can't be had here and COM doesn't run
// under Mono, so this is a plain in-process model. Like an out-of-process server, every
// LyricServerClass connects to one renderer, which lives as long as the process named Lyric (see
// Lyric.c) that activation starts. Scenes play no graphics: a take animates for AnimationTime, then
// holds in a pause until it is released, then completes. Licence queries always refuse.
namespace LyricLib
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.Remoting.Messaging;
    using System.Runtime.Remoting.Proxies;
    using System.Threading;

    /// <summary>The take-state bits of a scene (ISceneProxy.TakeState) in this renderer.</summary>
    [Flags]
    public enum TakeStates
    {
        OnCanvas = 1,
        OnOutput = 2,
        Animating = 4,
        Paused = 8,
        TransitionFinished = 16,
        Completed = 32,
    }

    public class LyricServerClass : ILyricServer, _ILyricServerEvents_Event
    {
        private readonly Renderer mRenderer;

        public event _ILyricServerEvents_EventEventHandler Event;
        public event _ILyricServerEvents_EventExEventHandler EventEx;
        public event _ILyricServerEvents_StatusEventHandler Status;
        public event _ILyricServerEvents_TransitionEventEventHandler TransitionEvent;
        public event _ILyricServerEvents_FrameEventEventHandler FrameEvent;

        public LyricServerClass()
        {
            mRenderer = Renderer.Connect(this);
        }

        public object GetLyric()
        {
            return RendererProxy.Wrap<ILyricObject>(mRenderer);
        }

        public void Shutdown()
        {
            mRenderer.Disconnect(this);
        }

        internal void RaiseStatus(int type, string message)
        {
            Status?.Invoke(type, message);
        }

        internal void RaiseTransition(int frameBuffer, int scene, string transition, int evt)
        {
            TransitionEvent?.Invoke(frameBuffer, scene, transition, evt);
        }

        internal void RaiseFrame(int frameBuffer, int frame, int evt)
        {
            FrameEvent?.Invoke(frameBuffer, frame, evt);
        }
    }

    /// <summary>Hands interface calls on to the same-named public members of a model object.</summary>
    internal class RendererProxy : RealProxy
    {
        private readonly object mTarget;

        private RendererProxy(Type type, object target) : base(type)
        {
            mTarget = target;
        }

        internal static T Wrap<T>(object target)
        {
            return (T)new RendererProxy(typeof(T), target).GetTransparentProxy();
        }

        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            // Binds by name and argument count only, taking the first public match, so overloads
            // with the same number of arguments can't be told apart, and a member the model lacks
            // fails only when called, with NotSupportedException; a COM proxy of the real server
            // binds each call to its interface member instead.
            MethodInfo method = mTarget.GetType().GetMethods().FirstOrDefault(m => m.Name == call.MethodName && m.GetParameters().Length == call.ArgCount);
            if (method == null)
                return new ReturnMessage(new NotSupportedException("The renderer stand-in has no " + call.MethodName), call);
            try
            {
                // The out-argument list is left null, so a value the model writes into a ref or
                // out parameter is not passed back to the caller, unlike a COM call, which returns
                // it.
                return new ReturnMessage(method.Invoke(mTarget, call.Args), null, 0, call.LogicalCallContext, call);
            }
            catch (TargetInvocationException e)
            {
                return new ReturnMessage(e.InnerException, call);
            }
        }
    }

    /// <summary>The renderer's application object (ILyricObject).</summary>
    internal class Renderer
    {
        internal const int AnimationTime = 400;
        private const string ProcessName = "Lyric";
        private static Renderer sCurrent;
        private static readonly object sLock = new object();

        private readonly List<LyricServerClass> mClients = new List<LyricServerClass>();
        private readonly FrameBuffer[] mFrameBuffers;
        private readonly int mProcessId;
        internal int mNextSceneId;

        private Renderer(int processId)
        {
            mProcessId = processId;
            mFrameBuffers = new[] { new FrameBuffer(this, 1, "Frame Buffer 1", true), new FrameBuffer(this, 2, "Frame Buffer 2", false) };
        }

        internal object Lock { get { return sLock; } }

        /// <summary>Activation: keeps the renderer while its process runs, else takes a running Lyric or starts one; a new process is a new renderer.</summary>
        internal static Renderer Connect(LyricServerClass client)
        {
            lock (sLock)
            {
                Process[] running = Process.GetProcessesByName(ProcessName);
                Process process = running.FirstOrDefault(p => sCurrent != null && p.Id == sCurrent.mProcessId) ?? running.FirstOrDefault() ?? StartProcess();
                int id = process == null ? 0 : process.Id;
                if (sCurrent == null || sCurrent.mProcessId != id)
                    sCurrent = new Renderer(id);
                sCurrent.mClients.Add(client);
                return sCurrent;
            }
        }

        private static Process StartProcess()
        {
            string path = Path.Combine(Path.GetDirectoryName(typeof(Renderer).Assembly.Location), ProcessName);
            return File.Exists(path) ? Process.Start(new ProcessStartInfo(path) { UseShellExecute = false }) : null;
        }

        internal void Disconnect(LyricServerClass client)
        {
            lock (sLock)
                mClients.Remove(client);
        }

        internal void Raise(Action<LyricServerClass> raise)
        {
            LyricServerClass[] clients;
            lock (sLock)
                clients = mClients.ToArray();
            foreach (LyricServerClass client in clients)
                raise(client);
        }

        internal void After(int milliseconds, Action action)
        {
            Timer timer = null;
            timer = new Timer(state => { timer.Dispose(); lock (sLock) action(); }, null, milliseconds, Timeout.Infinite);
        }

        public int FrameBuffers { get { return mFrameBuffers.Length; } }

        public object FrameBuffer(int p1)
        {
            return RendererProxy.Wrap<IFrameBufferProxy>(mFrameBuffers[p1 - 1]);
        }

        public int ActiveFrameBuffer { get; set; } = 1;

        public bool AdvancedMode { get; set; }

        public bool UseAlphanumericMessaging { get; set; }

        public object AlphanumericMessage { get; set; } = "";

        public void SetForeground()
        {
        }

        public int ExecuteMacro(string bMacroScript)
        {
            Console.WriteLine("Lyric: macro " + bMacroScript + " run on frame buffer " + ActiveFrameBuffer);
            Raise(client => client.RaiseStatus(0, "Macro executed: " + bMacroScript));
            return 0;
        }

        public object Version()
        {
            // A fixed text here, whichever process was found or started.
            return "stand-in";
        }

        public object License { get { return null; } set { } }

        public int LicenseMask { get { return 0; } set { } }

        public int QueryDongle(int p1)
        {
            return 0;
        }
    }

    internal class FrameBuffer
    {
        private static readonly string[] sEffects = { "None", "Dissolve", "Hinge", "Page Turn", "Push", "Sqz-In", "Sqz-Out", "Wipe" };
        internal readonly Renderer mRenderer;
        internal readonly List<Scene> mScenes = new List<Scene>();
        private Scene mCurrent;

        internal FrameBuffer(Renderer renderer, short index, string name, bool hd)
        {
            mRenderer = renderer;
            FBIndex = index;
            Name = name;
            IsHD = hd;
        }

        public string Name { get; set; }
        public short FBIndex { get; set; }
        public bool IsHD { get; set; }

        public object Scene
        {
            get { lock (mRenderer.Lock) return mCurrent == null || !mScenes.Contains(mCurrent) ? null : mCurrent.Proxy; }
            // Writes are dropped in this stub; the current scene changes only through Load and
            // SelectScene, and a deleted scene reads as null.
            set { }
        }

        /// <summary>0 and 100 give every scene, 1 the canvas scenes, 2 the scenes on output.</summary>
        public object Scenes(object pSceneCollection)
        {
            int code = Convert.ToInt32(pSceneCollection);
            TakeStates filter = code == 1 ? TakeStates.OnCanvas : code == 2 ? TakeStates.OnOutput : 0;
            lock (mRenderer.Lock)
                return mScenes.Where(s => filter == 0 || (s.State & filter) != 0).Select(s => s.Proxy).ToArray();
        }

        /// <summary>Loads a scene file (or a message number) onto the canvas, in place of the scene there.</summary>
        public bool Load(object pFilename, int iOptions)
        {
            // iOptions is not used here. A non-string argument is named after its number and skips
            // the file check, so Load(12, 0) always succeeds, with a scene named Message 12.
            string file = pFilename is string ? (string)pFilename : "Message " + Convert.ToInt32(pFilename);
            if (pFilename is string && !File.Exists(file))
                return false;
            lock (mRenderer.Lock)
            {
                mScenes.RemoveAll(s => s.State == TakeStates.OnCanvas);
                mCurrent = new Scene(this, ++mRenderer.mNextSceneId, file);
                mScenes.Add(mCurrent);
                Console.WriteLine("Lyric: scene " + mCurrent.Name + " loaded on frame buffer " + FBIndex + " from " + file);
            }
            mRenderer.Raise(c => c.RaiseFrame(FBIndex, 0, 1));
            return true;
        }

        public object SceneByFilename(string pSceneFilename)
        {
            lock (mRenderer.Lock)
                return mScenes.Where(s => s.Filename == pSceneFilename).Select(s => s.Proxy).FirstOrDefault();
        }

        public sbyte SelectScene(object pScene)
        {
            Scene scene = Find(pScene);
            if (scene != null)
                mCurrent = scene;
            return (sbyte)(scene == null ? 0 : 1);
        }

        public sbyte DeleteScene(object pScene)
        {
            lock (mRenderer.Lock)
                return (sbyte)(mScenes.Remove(Find(pScene)) ? 1 : 0);
        }

        private Scene Find(object proxy)
        {
            lock (mRenderer.Lock)
                return mScenes.FirstOrDefault(s => ReferenceEquals(s.Proxy, proxy));
        }

        public bool ClearClip()
        {
            // Does nothing and reports success.
            return true;
        }

        public void ReleasePause()
        {
            lock (mRenderer.Lock)
                foreach (Scene scene in mScenes.ToArray())
                    scene.ReleasePause();
        }

        /// <summary>Stops playback: scenes on output end where they are.</summary>
        public bool Stop(int iOptions)
        {
            // iOptions is not used here.
            lock (mRenderer.Lock)
                foreach (Scene scene in mScenes.Where(s => s.IsOnOutput()))
                {
                    scene.State = TakeStates.OnOutput | TakeStates.Completed;
                    Console.WriteLine("Lyric: scene " + scene.Name + " stopped on frame buffer " + FBIndex);
                }
            return true;
        }

        public object Effect(string pEffectName, bool pbIn)
        {
            return sEffects.Contains(pEffectName) ? new FBEffect(pEffectName) : null;
        }
    }

    internal class Scene
    {
        private readonly FrameBuffer mFrameBuffer;
        private readonly Dictionary<string, CustProps> mProperties = new Dictionary<string, CustProps>();
        private readonly Dictionary<string, Transition> mTransitions = new Dictionary<string, Transition>();
        internal readonly ISceneProxy Proxy;
        internal readonly int mId;
        internal TakeStates State = TakeStates.OnCanvas;
        internal FBEffect mEffectIn, mEffectOut;

        internal Scene(FrameBuffer frameBuffer, int id, string file)
        {
            mFrameBuffer = frameBuffer;
            mId = id;
            Filename = file;
            Name = Path.GetFileNameWithoutExtension(file);
            Proxy = RendererProxy.Wrap<ISceneProxy>(this);
            mTransitions["Effect In"] = new Transition(this, "Effect In");
            mTransitions["Effect Out"] = new Transition(this, "Effect Out");
        }

        private Renderer Renderer { get { return mFrameBuffer.mRenderer; } }

        public string Filename { get; set; }
        public string Name { get; set; }
        public string Description { get; set; } = "";
        public bool Persistent { get; set; }
        /// <summary>
        /// Writes to TakeState are dropped; the state changes only through takes, transitions, Stop
        /// and Erase.
        /// </summary>
        public int TakeState { get { return (int)State; } set { } }
        public object ActiveTransition { get; set; }

        public object Properties(string p1)
        {
            lock (Renderer.Lock)
            {
                if (!mProperties.ContainsKey(p1))
                    mProperties[p1] = new CustProps();
                return mProperties[p1];
            }
        }

        public object TransitionByName(string p1)
        {
            Transition transition;
            return mTransitions.TryGetValue(p1, out transition) ? transition : null;
        }

        public object Transitions()
        {
            return mTransitions.Values.Cast<object>().ToArray();
        }

        public sbyte SetEffects(object varEffectIn, object varEffectOut)
        {
            mEffectIn = varEffectIn as FBEffect;
            mEffectOut = varEffectOut as FBEffect;
            Console.WriteLine("Lyric: scene " + Name + " effects in " + EffectInHolderName + " " + mEffectIn?.Direction + ", out " + EffectOutHolderName + " " + mEffectOut?.Direction);
            return 1;
        }

        public string EffectInHolderName { get { return mEffectIn == null ? "" : mEffectIn.Name; } set { } }
        public string EffectOutHolderName { get { return mEffectOut == null ? "" : mEffectOut.Name; } set { } }

        /// <summary>Takes the scene from the canvas to output: it animates in, then holds in a pause.</summary>
        public void Play(short iPlayTarget, short iPlayBlock)
        {
            // iPlayTarget and iPlayBlock are not used here; every take runs the Effect In
            // transition.
            lock (Renderer.Lock)
                Animate(mTransitions["Effect In"], TakeStates.OnOutput | TakeStates.Paused | TakeStates.TransitionFinished);
            Console.WriteLine("Lyric: scene " + Name + " taken on frame buffer " + mFrameBuffer.FBIndex);
        }

        internal void Animate(Transition transition, TakeStates end)
        {
            lock (Renderer.Lock)
                StartAnimation(transition, end);
        }

        private void StartAnimation(Transition transition, TakeStates end)
        {
            State = TakeStates.OnOutput | TakeStates.Animating;
            ActiveTransition = transition;
            int generation = ++mGeneration;
            Renderer.After(Renderer.AnimationTime, () =>
            {
                if (generation != mGeneration || !mFrameBuffer.mScenes.Contains(this))
                    return;
                State = end;
                if (end == 0)
                    mFrameBuffer.mScenes.Remove(this);
                Renderer.Raise(c => c.RaiseTransition(mFrameBuffer.FBIndex, mId, transition.Name, 2));
            });
            Renderer.Raise(c => c.RaiseTransition(mFrameBuffer.FBIndex, mId, transition.Name, 1));
        }

        private int mGeneration;

        public void ReleasePause()
        {
            lock (Renderer.Lock)
                if (IsPaused())
                    Animate(mTransitions["Effect In"], TakeStates.OnOutput | TakeStates.Completed | TakeStates.TransitionFinished);
        }

        /// <summary>2 erases the scene from the canvas; 5 to 8 erase the output of frame buffer 1 to 4.</summary>
        public void Erase(short iEraseOption)
        {
            lock (Renderer.Lock)
            {
                // Only two frame buffers exist, so only options 5 and 6 can match, each on its own
                // buffer. On frame buffer 2, option 6 removes every scene on output and option 5
                // does nothing. Any other option is ignored.
                if (iEraseOption == 2)
                {
                    State &= ~TakeStates.OnCanvas;
                    if (!IsOnOutput())
                        mFrameBuffer.mScenes.Remove(this);
                }
                else if (iEraseOption - 4 == mFrameBuffer.FBIndex)
                {
                    mFrameBuffer.mScenes.RemoveAll(s => s.IsOnOutput());
                }
            }
        }

        public bool IsOnOutput()
        {
            return (State & TakeStates.OnOutput) != 0;
        }

        public bool IsPaused()
        {
            return (State & TakeStates.Paused) != 0;
        }
    }

    internal class Transition : ITransitionProxy
    {
        private readonly Scene mScene;

        internal Transition(Scene scene, string name)
        {
            mScene = scene;
            Name = name;
        }

        public string Name { get; private set; }

        /// <summary>"Effect Out" animates the scene off output and removes it; others replay on output.</summary>
        public void Activate()
        {
            mScene.Animate(this, Name == "Effect Out" ? 0 : TakeStates.OnOutput | TakeStates.TransitionFinished);
        }
    }

    internal class CustProps : ICustPropsProxy
    {
        private readonly Dictionary<string, object> mValues = new Dictionary<string, object>();

        /// <summary>A key never set reads as an empty string.</summary>
        public object GetValue(string name)
        {
            object value;
            return mValues.TryGetValue(name, out value) ? value : "";
        }

        public void SetValue(string name, object value)
        {
            mValues[name] = value;
        }
    }

    internal class FBEffect : IFBEffectProxy
    {
        internal FBEffect(string name)
        {
            Name = name;
        }

        internal string Name { get; private set; }
        public int Duration { get; set; }
        public string Direction { get; set; }
    }
}
