/*
 * Relays heartbeats over .NET Remoting: the factory gets a proxy for the service under the name
 * "HeartbeatService.rem", and the service is hosted either as one marshaled instance or as a new
 * instance per call. Receivers are kept in a static list, so every instance shares them. Each
 * heartbeat copies that list under a lock and starts each receiver's delegate asynchronously. The
 * callback ends each call and logs any exception it raises.
 */
using System;
using Renlerix.Logging;
using Renlerix.Communications.Remoting;
using System.Collections;
using System.Runtime.Remoting;

namespace Renlerix.Utility.Heartbeat.HeartbeatService
{
	public class NamespaceDoc
	{
		/// <summary>
		/// Creates an instance of the NamespaceDoc class.
		/// </summary>
		public NamespaceDoc()
		{
		}

	}
}
namespace Renlerix.Utility.Heartbeat.HeartbeatService
{
	/// <summary>
	/// Summary description for HeartbeatServiceFactory.
	/// </summary>
	[Serializable]
	public class HeartbeatServiceFactory : BaseRemotingFactory, IHeartbeatServiceFactory
	{

		public HeartbeatServiceFactory() : base(typeof(IHeartbeatService), "HeartbeatService.rem")
		{
		}

		public HeartbeatServiceFactory(int port,string name) : base(typeof(IHeartbeatService), "HeartbeatService.rem",port,name)
		{
		}

		public IHeartbeatService GetHeartbeatService()
		{
			// The as cast gives null instead of throwing if the returned object does not implement
			// IHeartbeatService.
			return GetRemoteObject() as IHeartbeatService;
		}
	}
}
namespace Renlerix.Utility.Heartbeat.HeartbeatService
{
	/// <summary>
	/// Summary description for HeartbeatService.
	/// </summary>
    public class HeartbeatService : System.MarshalByRefObject, IHeartbeatService, Renlerix.Communications.IPingable
	{
	    /// <summary>
	    /// The name of the remoting object.
	    /// </summary>
	    public const string RemotingName = "HeartbeatService.rem";

        /// <summary>
        /// Initializes the lifetime service.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            // A null lease means infinite lifetime, so a marshaled singleton is not disconnected
            // when idle.
            return null;
        }

		private static WellKnownServiceTypeEntry mRemotingEntry;
		private static HeartbeatService mSingleton;

		static HeartbeatService()
		{
			mRemotingEntry = new WellKnownServiceTypeEntry(typeof(HeartbeatService), RemotingName, WellKnownObjectMode.SingleCall);
			mHeartbeatReceivers = new ArrayList();

			mLogger = DefaultLoggingFactory.GetFromMORepo().CreateNewLogger("HeartbeatService","HeartbeatService");
		}

		public static void RegisterAsSingleton(HeartbeatService hs)
		{
			RemotingServices.Marshal(hs, RemotingName, typeof(IHeartbeatService));
			mSingleton = hs;
		}

		public static void RegisterAsSingleCall()
		{
			RemotingConfiguration.RegisterWellKnownServiceType(mRemotingEntry);
		}
		

		public HeartbeatService()
		{
			
		}

		/// <summary>
		/// Static so that registrations survive across SingleCall instances, which each serve only
		/// one call.
		/// </summary>
		private static ArrayList mHeartbeatReceivers;

        private static Renlerix.Logging.ILogger mLogger;
		

		public void Heartbeat(IHeartbeatSenderInfo sender)
		{
			IHeartbeatReceiver[] receivers;
			// Copying under the lock lets receivers be invoked outside it, and registration
			// changes during dispatch cannot disturb the loop.
			lock(mHeartbeatReceivers)
			{
				receivers = new IHeartbeatReceiver[mHeartbeatReceivers.Count];
				mHeartbeatReceivers.CopyTo(receivers);
			}

			foreach(IHeartbeatReceiver receiver in receivers)
			{
				HeartbeatReceiverDel hbr = receiver.HeartBeatReceiveMethod;
				if(hbr != null)
					hbr.BeginInvoke(sender, new AsyncCallback(CallbackMethod), hbr);
			}
		}

		/// <summary>
		/// Remove drops only the first match, and an absent receiver is ignored.
		/// </summary>
		public void UnregisterHeartbeatReceiver(IHeartbeatReceiver receiver)	
		{
			if(receiver != null)
				lock(mHeartbeatReceivers)
					mHeartbeatReceivers.Remove(receiver);
		}

		/// <summary>
		/// Duplicates are allowed, so a receiver registered twice is invoked twice per heartbeat.
		/// </summary>
		public void RegisterHeartbeatReceiver(IHeartbeatReceiver receiver)	
		{
			if(receiver != null)
				lock(mHeartbeatReceivers)
					mHeartbeatReceivers.Add(receiver);
		}

		public void Ping()
		{
			
		}

		private void CallbackMethod(IAsyncResult r)
		{
			try
			{
				HeartbeatReceiverDel del = r.AsyncState as HeartbeatReceiverDel;
				// EndInvoke rethrows any exception from the receiver, which is logged here.
				del.EndInvoke(r);
			}
			catch(Exception ex)
			{
				mLogger.LogException(ex);
			}
		}


	}
}
