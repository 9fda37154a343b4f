using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using IsqCamioIngestPlugin;
using Renlerix.Camio.Playlist.Translation;
using Renlerix.Isq.Service.Plugins.CamioIngestion;
using Renlerix.Isq.Service.Plugins.CamioIngestion.Configuration;
using Renlerix.Isq.Service.Plugins.CamioIngestion.FileWatcher;
using Renlerix.Isq.Service.Plugins.CamioIngestion.Model;
using Renlerix.Isq.Service.Plugins.CamioIngestion.Model.Traits;
using Renlerix.Playlist;
using Renlerix.Utility.Options.Translation;

namespace Renlerix.Camio
{
    /// <summary>
    /// Takes the CAMIO messages the server frames: hellos refresh the heartbeat, running orders
    /// (BMML) are queued, translated into playlists, checked against the stored versions and
    /// raised to the plugin.
    /// </summary>
    public class CamioPlaylistService : IParseableRunningOrderVisitor<bool>
    {
        #region Delegates and events

        public delegate bool PlaylistReceivedDelegate(IPlaylist playlist);
        public delegate void PlaylistReceivedMultiDataDelegate(IPlaylist[] playlists);

        public event PlaylistReceivedDelegate ReceivedPlaylistEvent;
        public event PlaylistReceivedMultiDataDelegate ReceivedMultiplePlaylistsEvent;
        public event StringDelegate SentOrReceivedDataEvent;

        #endregion

        #region Constants

        private const string BmmlTag = "</bmml:bmml>";
        private const string HelloTag = "</hello>";
        private static readonly string[] EndTags = { HelloTag, BmmlTag };

        /// <summary>
        /// The text sent to CAMIO to ask for the running orders again.
        /// </summary>
        public const string RunningOrderRequest = "<request>runningOrder</request>\n";

        /// <summary>
        /// How long playlists collected for a multiple update wait before they are raised anyway.
        /// </summary>
        public static TimeSpan ExpectedUpdatesTimeout = TimeSpan.FromSeconds(30);

        #endregion

        #region Members

        private readonly IServer mServer;
        private readonly BmmlTranslator mTranslator;
        private readonly RunningOrderProcessor mProcessor;
        private readonly BmmlFileWatcher mFileWatcher;
        private readonly object mLock = new object();

        private readonly Dictionary<string, ActiveRunningOrder> mRunningOrders = new Dictionary<string, ActiveRunningOrder>();
        private readonly Dictionary<string, EmptyRunningOrder> mHeldEmptyOrders = new Dictionary<string, EmptyRunningOrder>();
        private readonly List<IPlaylist> mCollectedPlaylists = new List<IPlaylist>();
        private DateTime mCollectingSince;
        private int mExpectedUpdates;
        private Socket mLastSocket;
        private System.Timers.Timer mReleaseTimer;

        #endregion

        public CamioPlaylistService(IServer server)
        {
            mServer = server;
            mTranslator = new BmmlTranslator(new OptionCollectionTranslator(
                typeof(CamioPlaylistService).Assembly.GetManifestResourceStream("CamioTranslation.xml")));
            mProcessor = new RunningOrderProcessor(this);
            mFileWatcher = new BmmlFileWatcher(mProcessor);
        }

        /// <summary>
        /// The number of running-order updates to gather and raise together as one array.
        /// </summary>
        public int ExpectedUpdates
        {
            get { return mExpectedUpdates; }
            set
            {
                lock (mLock)
                {
                    mExpectedUpdates = value;
                    mCollectingSince = DateTime.Now;
                }
            }
        }

        #region Start / Stop

        public void Start()
        {
            PlaylistHelper.LocalService.CreateRundownDictionary();
            mServer.MessageReceived += OnMessageReceived;
            mServer.Start();
            mProcessor.Start();

            mReleaseTimer = new System.Timers.Timer(1000);
            mReleaseTimer.Elapsed += (s, e) => ReleaseWaiting();
            mReleaseTimer.Start();

            PluginConfiguration config = PluginConfiguration.Instance;
            if (config.BmmlFile_Enabled && Directory.Exists(config.BmmlFile_WatchFolder))
            {
                mFileWatcher.Start(config.BmmlFile_WatchFolder);
            }
        }

        public void Stop()
        {
            mFileWatcher.Stop();
            if (mReleaseTimer != null)
                mReleaseTimer.Stop();
            mServer.MessageReceived -= OnMessageReceived;
            mServer.Stop();
            mProcessor.Stop();
        }

        #endregion

        #region Messages

        /// <summary>
        /// Takes every complete message out of the connection's text and leaves an unfinished one
        /// there. Text without an end tag comes only when the connection closes.
        /// </summary>
        public void OnMessageReceived(ISocketData socketData)
        {
            string text = socketData.DataReceived;
            int start = 0;
            while (true)
            {
                int end = -1;
                string endTag = null;
                foreach (string tag in EndTags)
                {
                    int index = text.IndexOf(tag, start, StringComparison.Ordinal);
                    if (index >= 0 && (end < 0 || index < end))
                    {
                        end = index;
                        endTag = tag;
                    }
                }
                if (end < 0)
                    break;
                end += endTag.Length;
                HandleMessage(text.Substring(start, end - start).Trim(), endTag, socketData.Socket);
                start = end;
            }

            if (start == 0)
            {
                // Disconnected: whatever is left is incomplete.
                CloseSocket(socketData.Socket);
            }
            socketData.DataReceived = text.Substring(start);
        }

        private void HandleMessage(string message, string endTag, Socket socket)
        {
            lock (mLock)
            {
                mLastSocket = socket;
            }
            if (endTag == HelloTag)
            {
                IsqCamioIngest.LastHeartbeatTimestamp = DateTime.Now;
                SendOrReceived("@Received heartbeat from CAMIO");
            }
            else
            {
                SendOrReceived("@Received BMML from CAMIO (" + message.Length + " characters)");
                mProcessor.Enqueue(new UnparsedRunningOrder(message));
            }
        }

        private void SendOrReceived(string text)
        {
            if (SentOrReceivedDataEvent != null)
                SentOrReceivedDataEvent(text);
        }

        private static void CloseSocket(Socket socket)
        {
            try
            {
                if (socket != null)
                    socket.Close();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Asks CAMIO on its last connection to send its running orders again.
        /// </summary>
        public void RequestRunningOrder()
        {
            Socket socket;
            lock (mLock)
            {
                socket = mLastSocket;
            }
            try
            {
                if (socket == null || !socket.Connected)
                    throw new InvalidOperationException("no open CAMIO connection");
                socket.Send(Encoding.UTF8.GetBytes(RunningOrderRequest));
                SendOrReceived("Requested the running orders from CAMIO");
            }
            catch (Exception ex)
            {
                CamioLogger.LogInfo("running order request failed: " + ex.Message);
                SendOrReceived("Could not request the running orders: " + ex.Message);
            }
        }

        /// <summary>
        /// Writes the stored BMML of every running order seen to &lt;folder&gt;/&lt;name&gt;.bmml.
        /// </summary>
        public void SaveBMML(string folder)
        {
            foreach (string name in GetActiveRunningOrders().Select(r => r.Moniker))
            {
                if (!PlaylistHelper.LocalService.DictionaryHasRundown(name))
                    continue;
                string path = Path.Combine(folder, name + ".bmml");
                File.WriteAllText(path, PlaylistHelper.LocalService.GetStoredBmml(name));
                SendOrReceived("Saved BMML to " + path);
            }
        }

        /// <summary>
        /// The running orders seen so far, with their captions and whether they are active.
        /// </summary>
        public List<ActiveRunningOrder> GetActiveRunningOrders()
        {
            lock (mLock)
            {
                return mRunningOrders.Values.ToList();
            }
        }

        #endregion

        #region Processing (visitor)

        /// <summary>
        /// Runs on the processor's thread for each queued running order. A malformed one is
        /// logged and dropped.
        /// </summary>
        public void ProcessBmml(IParseableRunningOrder runningOrder)
        {
            try
            {
                runningOrder.Accept(this);
            }
            catch (Exception ex)
            {
                CamioLogger.LogInfo("BMML ignored: " + ex);
                SendOrReceived("Ignored a BMML message that could not be read: " + ex.Message);
            }
        }

        public bool VisitUnparsedRunningOrder(UnparsedRunningOrder runningOrder)
        {
            int version;
            ActiveRunningOrder header;
            IParsedRunningOrder parsed = mTranslator.Translate(runningOrder.Bmml, out version, out header);

            IPlaylistService cache = PlaylistHelper.LocalService;
            bool known = cache.DictionaryHasRundown(header.Moniker);
            if (known && cache.GetStoredVerNumber(header.Moniker) >= version)
            {
                cache.RedundantUpdateReceived(header.Moniker, version, null);
                SendOrReceived("@Running order " + header.Moniker + " version " + version + " already loaded");
                return false;
            }

            // Only a running order the plugin took counts as loaded (it drops playlists while
            // ingest is off), and its active flag goes to the notifier once its playlists are in.
            if (!parsed.Accept(this))
                return false;
            if (known)
                cache.ReplaceRundownVersion(header.Moniker, version, runningOrder.Bmml);
            else
                cache.AddRundownVersionBmml(header.Moniker, version, runningOrder.Bmml);
            lock (mLock)
            {
                mRunningOrders[header.Moniker] = header;
            }
            return true;
        }

        public bool VisitRunningOrder(RunningOrder runningOrder)
        {
            lock (mLock)
            {
                // A running order with items replaces an empty one still held for the same name.
                mHeldEmptyOrders.Remove(runningOrder.Name);
            }
            return Publish(runningOrder.Playlists);
        }

        public bool VisitEmptyRunningOrder(EmptyRunningOrder runningOrder)
        {
            if (PluginConfiguration.Instance.General_DelayEmptyRunningOrderUpdates && !runningOrder.CanRestore())
            {
                lock (mLock)
                {
                    mHeldEmptyOrders[runningOrder.Name] = runningOrder;
                }
                SendOrReceived("Empty running order " + runningOrder.Name + " held for " +
                    PluginConfiguration.Instance.General_EmptyRunningOrderDelayTimeout + " s");
                return true;
            }
            lock (mLock)
            {
                mHeldEmptyOrders.Remove(runningOrder.Name);
            }
            return Publish(runningOrder.Playlists);
        }

        /// <summary>
        /// Raises the playlists, or gathers them while a multiple update is expected. False when
        /// the plugin did not take them.
        /// </summary>
        private bool Publish(IEnumerable<IPlaylist> playlists)
        {
            IPlaylist[] collected = null;
            lock (mLock)
            {
                if (mExpectedUpdates > 0)
                {
                    mCollectedPlaylists.AddRange(playlists);
                    if (--mExpectedUpdates > 0)
                        return true;
                    collected = mCollectedPlaylists.ToArray();
                    mCollectedPlaylists.Clear();
                }
            }

            if (collected != null)
            {
                if (ReceivedMultiplePlaylistsEvent != null)
                    ReceivedMultiplePlaylistsEvent(collected);
                return true;
            }
            bool taken = true;
            foreach (IPlaylist playlist in playlists)
            {
                taken &= ReceivedPlaylistEvent != null && ReceivedPlaylistEvent(playlist);
            }
            return taken;
        }

        /// <summary>
        /// Requeues held empty running orders whose delay is over, and raises collected playlists
        /// when the expected updates did not all come in time.
        /// </summary>
        public void ReleaseWaiting()
        {
            List<EmptyRunningOrder> released;
            IPlaylist[] collected = null;
            lock (mLock)
            {
                released = mHeldEmptyOrders.Values.Where(o => o.CanRestore()).ToList();
                released.ForEach(o => mHeldEmptyOrders.Remove(o.Name));
                if (mExpectedUpdates > 0 && DateTime.Now - mCollectingSince > ExpectedUpdatesTimeout)
                {
                    mExpectedUpdates = 0;
                    collected = mCollectedPlaylists.ToArray();
                    mCollectedPlaylists.Clear();
                }
            }
            foreach (EmptyRunningOrder runningOrder in released)
            {
                mProcessor.Enqueue(runningOrder);
            }
            if (collected != null && ReceivedMultiplePlaylistsEvent != null)
                ReceivedMultiplePlaylistsEvent(collected);
        }

        #endregion
    }
}
