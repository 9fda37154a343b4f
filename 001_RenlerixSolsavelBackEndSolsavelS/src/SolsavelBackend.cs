/*
 * Hosts the server side of the system over .NET Remoting. InitializeChannels registers a Genuine
 * Channels shared-memory channel, a TCP channel or both. Each Start method then publishes one or
 * more server objects at fixed URIs, and clients reach them only through registered channels. Each
 * Start method catches its own failure, logs it and returns false, and the Running flags are set
 * only after a start has succeeded. Dispose reverses the work: it disconnects every published
 * object that was stored, then unregisters the channels.
 */
using System;
using System.Collections;
using System.IO;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;

using Belikov.GenuineChannels;
using Belikov.GenuineChannels.DotNetRemotingLayer;
using Belikov.GenuineChannels.GenuineSharedMemory;

using Renlerix.Solsavel.BackEnd.Repository;
using Renlerix.Solsavel.Shared.BackEndCommon;
using Renlerix.Solsavel.Shared.ElementEngineCommon;
using Renlerix.Solsavel.Shared.RepositoryCommon;
using Renlerix.Utility;
using Renlerix.Utility.Logging;
using Renlerix.Utility.Util;

namespace Renlerix.Solsavel.BackEnd.SolsavelServer
{
    public class SolsavelBackend :IDisposable
    {
        #region Member Variables For Startup and Logging
        public const string TestRemoting = "TestRemoting.rem";

        //share memory
        public const string SharedMemoryPortName = "SolsavelSharedMem"; //general name not SolsavelServerSharedMem
        protected GenuineSharedMemoryServerChannel channel;

        //tcp
        public const string TCPPortName = "SolsavelTCP"; //General Name don't change

        public const string HTTPPortName = "SolsavelHTTP"; //General Name don't change

        /// <summary>
        /// Set to true only at the end of a successful StartRepository or StartElementEngine, and
        /// read back through the is...Running accessors.
        /// </summary>
        protected bool mRepositoryRunning;
        protected bool mElementEngineRunning;

        protected string mLogFileName;

        protected bool mExposeSharedMemoryChannel;
        protected bool mExposeTCPChannel;
        protected bool mExposeHttpChannel;


        /// <summary>
        /// Instance logger used for channel events and shutdown messages. The Start methods log
        /// through the static Logger with explicit module names instead.
        /// </summary>
        protected Logger mLogger;

        protected const string ModuleName = "Backend";
        protected string mName;
        public string Name
        {
            get
            {
                return mName;
            }
            set
            {
                mName = value;
            }
        }

        /// <summary>
        /// Copied verbatim into the TCP channel's "port" property, so it must be a port number in
        /// string form.
        /// </summary>
        protected string mTcpPort;
        protected string mHttpPort;
        #endregion

        #region Shared Objects

        //Public Stream List Object
        protected System.Runtime.Remoting.ObjRef mPublicStreamListRef;
        protected PublicStreamList mPublicStreamList;

        //Group Transfer Object
        protected System.Runtime.Remoting.ObjRef mGroupTransferManagerRef;
        protected GroupTransferManager mGroupTransferManager;

        //Element Engine Object
        protected System.Runtime.Remoting.ObjRef mStreamManagerRef;
        protected StreamManager mStreamManager;

        //Repository Monitor Object
        protected System.Runtime.Remoting.ObjRef mRepositoryMonitorRef;
        protected RepositoryMonitor mRepositoryMonitor;

        //SolsavelInfo Object
        protected System.Runtime.Remoting.ObjRef mSolsavelInfoRef;
        protected SolsavelInfo mSolsavelInfo;
        protected bool mSysInfoRunning;

        #endregion

        #region Constructors

        /// <summary>
        /// Starts with no service running. Only the name and the log config path are stored, and
        /// nothing is registered or published until the Initialize and Start methods run.
        /// </summary>
        public SolsavelBackend(string theServerName,string theLogConfigFileName)
        {
            mRepositoryRunning = false;
            mName = theServerName;
            mElementEngineRunning = false;
            mSysInfoRunning = false;
            mLogFileName = theLogConfigFileName;
            mLogger = new Logger("SolsavelBackend","SolsavelBackend");
        }

        /// <summary>
        /// Registers a shared-memory channel when exposeSharedMemChannel is set and a TCP channel
        /// when exposeTCPChannel is set. It returns true once all requested registrations succeed.
        /// On any exception it logs and returns false, and a channel registered before the failure
        /// stays registered.
        /// </summary>
        public bool InitializeChannels(bool exposeSharedMemChannel, string SharedMemPortName,
                                        bool exposeTCPChannel, string tcpPort,
                                        bool exposeHTTPChannel, string httpPort)
        {
            try
            {
                mLogger.LogInfo("Initializing Channels: SharedMem=" + (exposeSharedMemChannel ? "Yes" : "No") + " Tcp=" + (exposeTCPChannel ? "Yes:" + tcpPort : "No") + " HTTP=" + (exposeHTTPChannel ? "Yes:" + httpPort : "No") + ".");
                //
                // CHANNELS
                //
                mExposeSharedMemoryChannel = exposeSharedMemChannel;
                mExposeTCPChannel = exposeTCPChannel;
                mExposeHttpChannel = exposeHTTPChannel;
                mTcpPort = tcpPort;

                // Create the SharedMem Channel.
                if (mExposeSharedMemoryChannel)
                {
                    IDictionary smConfig = new Hashtable();
                    smConfig["name"] = SharedMemoryPortName;
                    smConfig["priority"] = "100";
                    smConfig["listen"] = "gshmem://" + SharedMemPortName;
                    GenuineSharedMemoryServerChannel sharedMemChan = new GenuineSharedMemoryServerChannel(smConfig, null, null);
                    ChannelServices.RegisterChannel(sharedMemChan);
                    // The handler is attached after registration and logs every event the channel
                    // raises, along with any exception carried on it.
                    sharedMemChan.GenuineChannelsEvent += new GenuineChannelsGlobalEventHandler(this.SharedMemChan_GenuineChannelsEvent);
                }

                //Create the TCP Channel
                if (mExposeTCPChannel)
                {
                    // Server sink provider.
                    BinaryServerFormatterSinkProvider serverProvider = new BinaryServerFormatterSinkProvider();
                    BinaryClientFormatterSinkProvider clientProvider = new BinaryClientFormatterSinkProvider();
                    IDictionary props = new Hashtable();
                    // Full deserialization on the server formatter lets incoming calls carry
                    // object references, such as the ITransferListener and ITransferManager
                    // objects handed to SourceTransferManager. The default Low level rejects
                    // these.
                    serverProvider.TypeFilterLevel = TypeFilterLevel.Full;
                    props["port"] = mTcpPort;
                    props["name"] = "TCPSolsavelServer";
                    // Given both a client and a server provider, this channel can send calls as
                    // well as listen on mTcpPort.
                    TcpChannel tcpChan = new TcpChannel(props,
                                                 clientProvider,
                                                 serverProvider);

                    ChannelServices.RegisterChannel(tcpChan);
                }

                return true;

            }
            catch (Exception e)
            {
                mLogger.LogError("Exception while Initializing Channels..." + e.ToString());
                return false;
            }
        }


        #endregion

        #region Accessor Methods

        public bool isRepositoryRunning()
        {
            return mRepositoryRunning;
        }

        public bool isElementEngineRunning()
        {
            return mElementEngineRunning;
        }

        public bool isSystemInfoRunning()
        {
            return mSysInfoRunning;
        }

        /// <summary>
        /// Writes a static member of Repository, so the setting applies to every Repository
        /// instance, including the ones created per call by the SingleCall registration in
        /// StartRepository.
        /// </summary>
        public void SetRepositoryConnectionString(string theConnectionString)
        {
            Renlerix.Solsavel.BackEnd.Repository.Repository.ConnectionString = theConnectionString;
        }

    	public void SetRepositoryDatabases(string primaryServer, string failoverServer)
        {
            Renlerix.Solsavel.BackEnd.Repository.Repository.SetRepositoryDatabases(primaryServer, failoverServer);
        }

        public void SetConnectionTimeout(int timeOutValue)
        {
            Renlerix.Solsavel.BackEnd.Repository.Repository.SetConnectionTimeout(timeOutValue);
        }

        #endregion

        #region StartUp Functions


        /// <summary>
        /// Publishes the repository in three steps: the Repository type under two SingleCall URIs,
        /// the repository monitor object, and then the static database settings. mRepositoryRunning
        /// becomes true only if every step completes. An exception at any step is logged and
        /// returns false, and steps already done stay in place.
        /// </summary>
        public bool StartRepository(string thePrimaryConnection, string theFailoverConnection, string channelName)
        {
            try
            {
                string information ="Starting Repository with Connection: "+thePrimaryConnection;
                // An empty failover string leaves the failover part out of the log line. For
                // example, "A" and "" log only "Starting Repository with Connection: A ...".
                if (theFailoverConnection != string.Empty)
                {
                    information = information + ", and Failover Connection: " + theFailoverConnection;
                }
                Logger.LogInfo(ModuleName, "Repository", information+" ...");

                //register reader type
                string TypeName = "Reader";
                // With SingleCall, remoting creates a new Repository for every incoming call.
                // Nothing carries over between calls except static state, such as the databases
                // set further down.
                WellKnownServiceTypeEntry reader = new WellKnownServiceTypeEntry(typeof(Renlerix.Solsavel.BackEnd.Repository.Repository), TypeName, WellKnownObjectMode.SingleCall);
                RemotingConfiguration.RegisterWellKnownServiceType(reader);

                //register writer type
                TypeName = "Writer";
                // The same Repository type is registered under a second URI, so "Reader" and
                // "Writer" differ only in the URI a client uses.
                WellKnownServiceTypeEntry writer = new WellKnownServiceTypeEntry(typeof(Renlerix.Solsavel.BackEnd.Repository.Repository), TypeName, WellKnownObjectMode.SingleCall);
                RemotingConfiguration.RegisterWellKnownServiceType(writer);

                //create monitor object
                mRepositoryMonitor = RepositoryMonitor.Instance;
                // Published with IRepositoryMonitor as the requested type, so the ObjRef
                // advertises the interface. The instance is kept in mRepositoryMonitor so Dispose
                // can disconnect it.
                mRepositoryMonitorRef = RemotingServices.Marshal(mRepositoryMonitor,"RepositoryMonitor",typeof(Renlerix.Solsavel.Shared.RepositoryCommon.IRepositoryMonitor));

                //set repository connectionstring
                Renlerix.Solsavel.BackEnd.Repository.Repository.SetRepositoryDatabases(thePrimaryConnection, theFailoverConnection);
                // Copies the application's SystemID into BasicItem's static default once the
                // repository is configured.
                BasicItem.DefaultSystemID = AppMOFactory.AppMO.SystemID;
                mRepositoryRunning = true;
                Logger.LogInfo(ModuleName, "Repository", "Repository Started.");
                return true;
            }
            catch(Exception e)
            {
                Logger.LogError(ModuleName, "Repository", "Exception while starting repository..."+e.ToString());
                return false;
            }
        }

        /// <summary>
        /// Publishes the public stream list and the stream manager. If the second Marshal throws,
        /// the first object stays published, the flag stays false and false is returned.
        /// </summary>
        public bool StartElementEngine()
        {

            try
            {
                //create PublicStreamList Remoteobject
                mPublicStreamList = PublicStreamList.Instance;
                Logger.LogInfo(ModuleName, "ElementEngine", "Starting Element Engine..");

                // No requested type is given, so the ObjRef describes the object's own type rather
                // than an interface.
                mPublicStreamListRef=RemotingServices.Marshal(mPublicStreamList,"PublicStreamRemotingObject");

                //create stream manager remoteobject
                mStreamManager = StreamManager.Instance;
                mStreamManagerRef = RemotingServices.Marshal(mStreamManager, "StreamManager",typeof(IStreamManager));
                
                mElementEngineRunning = true;
                Logger.LogInfo(ModuleName, "ElementEngine", "Element Engine Started.");
                return true;
            }
            catch(Exception e)
            {
                Logger.LogError(ModuleName, "ElementEngine", "Exception while starting ElementEngine..."+e.ToString());
                return false;
            }
        }

        /// <summary>
        /// Unlike the other services, it constructs a new SolsavelInfo on each call rather than
        /// taking an Instance.
        /// </summary>
        public bool StartSystemInfoService()
        {
            try
            {
                Logger.LogInfo("SolsavelServer", "SolsavelBackend", "Starting System Info Service..");

                mSolsavelInfo = new SolsavelInfo();
                mSolsavelInfoRef = RemotingServices.Marshal(mSolsavelInfo, "SolsavelInfo");
                mSysInfoRunning = true;

                Logger.LogInfo("SolsavelServer", "SolsavelBackend", "Starting System Info Service Started");
                return true;
            }
            catch (Exception e)
            {
                Logger.LogError("SolsavelServer", "SolsavelBackend", "Exception while starting System Info Service..." + e.ToString());
                return false;
            }
        }

        /// <summary>
        /// The diagnostics object is not stored in a field and sets no running flag. Dispose
        /// reaches it again through DiagnosticBackEnd.Instance.
        /// </summary>
        public bool StartDiagnostics()
        {
            try
            {
                Logger.LogInfo("SolsavelServer", "SolsavelBackend", "Starting Diagnostics..");

                RemotingServices.Marshal(Renlerix.Diagnostics.DiagnosticBackEndCommon.DiagnosticBackEnd.Instance,
                                         "DiagnosticBackEnd");
                Logger.LogInfo("SolsavelServer", "SolsavelBackend", "Diagnostics started");
                return true;
            }
            catch (Exception e)
            {
                Logger.LogError("SolsavelServer", "SolsavelBackend", "Exception while starting Diagnostics..." + e.ToString());
                return false;
            }
        }

        /// <summary>
        /// Sets the scavenger's timer to one second, then publishes the transfer manager at
        /// "TransferManager". No running flag records this service. SourceTransferManager reports
        /// finished transfers back through GroupTransferManager.Instance.
        /// </summary>
        public bool StartTransferService()
        {

            try
            {
                BusinessObjectScavenger.TimerFrequency = TimeSpan.FromSeconds(1);
                Logger.LogInfo("SolsavelServer", "SolsavelBackend", "Starting Transfer Service..");

                //create Object
                mGroupTransferManager = GroupTransferManager.Instance;

                mGroupTransferManagerRef = RemotingServices.Marshal(mGroupTransferManager, "TransferManager");


                Logger.LogInfo("SolsavelServer", "SolsavelBackend", "Transfer Service Started");
                return true;
            }
            catch (Exception e)
            {
                Logger.LogError("SolsavelServer", "SolsavelBackend", "Exception while starting System Info Service..." + e.ToString());
                return false;
            }
        }


        #endregion

        #region Shutdown/Disposal

        /// <summary>
        /// Formats an event as its type, then " From:", then the URL, giving "&lt;EventType&gt;
        /// From:&lt;url&gt;".
        /// </summary>
        string getStringFromGEA(GlobalEventArgs e)
        {
            string output = e.EventType.ToString() + " From:" + e.Url;
            return output;
        }


        private void TCPChannel_GenuineChannelsEvent(object sender, GlobalEventArgs e)
        {
            mLogger.LogInfo("TCPChannel Event= " + getStringFromGEA(e));
            if (e.SourceException != null)
                mLogger.LogException(e.SourceException);
        }

        private void SharedMemChan_GenuineChannelsEvent(Object sender, GlobalEventArgs e)
        {
            mLogger.LogInfo("ShmemChannel Event= " + getStringFromGEA(e));
            if (e.SourceException != null)
                mLogger.LogException(e.SourceException);
        }


        /// <summary>
        /// A null argument means the service was never started, so it is skipped. Any exception is
        /// logged and swallowed, so one failing object does not stop Dispose from disconnecting the
        /// rest.
        /// </summary>
        protected void Disconnect(MarshalByRefObject o)
        {
            try
            {
                if (o == null)
                {
                    return;
                }

                mLogger.LogInfo(String.Format("Disconnecting object: {0}", o.ToString()));
                RemotingServices.Disconnect(o);
            }
            catch (Exception e)
            {
                mLogger.LogException(e);
            }
        }

        /// <summary>
        /// Disconnects the published objects first and then unregisters channels. Each channel is
        /// handled in its own try, so one failed unregister does not leave the others open. Any
        /// other exception is logged rather than thrown out of Dispose.
        /// </summary>
        public void Dispose()
        {
            try
            {
                mLogger.LogInfo("Shutting down akronbackend");

                Disconnect(mRepositoryMonitor);
                Disconnect(mStreamManager);
                Disconnect(mGroupTransferManager);
                Disconnect(mPublicStreamList);
                Disconnect(mSolsavelInfo);
                Disconnect(Renlerix.Diagnostics.DiagnosticBackEndCommon.DiagnosticBackEnd.Instance);

                // RegisteredChannels covers every channel in the application domain, not only the
                // ones InitializeChannels registered, so all of them are unregistered.
                foreach (IChannel channel in ChannelServices.RegisteredChannels)
                {
                    try
                    {
                        mLogger.LogInfo(String.Format("Closing Channel: {0}", channel.ChannelName));
                        ChannelServices.UnregisterChannel(channel);
                    }
                    catch (Exception e)
                    {
                        mLogger.LogException(e);
                    }
                }


            }
            catch (Exception e)
            {
                mLogger.LogException(e);
            }
        }

        #endregion

    }
}
