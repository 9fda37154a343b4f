using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using Renlerix.Time;
using Renlerix.Logging;

namespace Renlerix.Communications.Services
{
	/// <summary>
	/// BaseServiceAgent a base class for a service agent (client). 
	/// </summary>
	public class BaseServiceAgent : IServiceAgent, IDisposable
	{
		/// <summary>
		/// Milliseconds, used by the constructors that take no ping interval.
		/// </summary>
		protected const int DefaultPingInterval = 2000;

		/// <summary>
		/// Serialization keys; the serializing constructor and GetObjectData must use the same
		/// names.
		/// </summary>
		private const string Duration = "Duration";
		private const string ConnectionString = "Connection";
		private const string AgentFactory = "AgentFactory";
		private const string FactoryType = "FactoryType";

		protected Connection     mConnection = null;
		protected IServiceFactory   mFactory = null;

		protected ThreadTimer         mTimer = null;
		protected ILogger            mLogger = null;

		/// <summary>
		/// Changed through the Connected property so that listeners are told of each transition.
		/// </summary>
		protected bool         mConnected  = false;
		protected IService         mService = null;
		protected IServiceDefiner mServiceDefiner;
		protected string mModule;
		protected string mCase;

		/// <summary>
		/// Constructor for when the connection object is stored in the factory
		/// </summary>
		/// <param name="theFactory">The service factory that created this agent</param>
		protected BaseServiceAgent(IServiceFactory theFactory, string theModule, string theCase) : this(theFactory, DefaultPingInterval, theModule, theCase)
		{
			
		}

		/// <summary>
		/// The constructor for a serviceAgent, when the connection object is passed in at creation
		/// </summary>
		/// <param name="theFactory">The service factory that created this agent</param>
		/// <param name="theConnection">The connection object</param>
		protected BaseServiceAgent(IServiceFactory theFactory, Connection theConnection, string theModule, string theCase) : this(theFactory, theConnection, DefaultPingInterval, theModule, theCase)
		{
			
		}

		/// <summary>
		/// The A constructor for a serviceAgent, when the connection object is stored in the factory
		/// </summary>
		/// <param name="theFactory">The service factory that created this agent</param>
		/// <param name="pingInterval">The interval for pinging (10ms resolution)</param>
		protected BaseServiceAgent(IServiceFactory theFactory, int pingInterval, string theModule, string theCase)
		{
			// The connection is read from the factory, so the factory must already hold one when
			// the agent is built.
			mConnection = theFactory.Connection;
			mFactory = theFactory;
			mModule = theModule;
			mCase = theCase;

			// The tick handler is attached only in Start, so an agent built here does not ping
			// until it is started.
			mTimer = new ThreadTimer();
			mTimer.Duration = pingInterval;
			mConnected = false;
		}

		/// <summary>
		/// The constructor for a serviceAgent, when the connection object is passed in at creation
		/// </summary>
		/// <param name="theFactory">The service factory that created this agent</param>
		/// <param name="theConnection">The connection object</param>
		/// <param name="pingInterval">The interval for pinging (10ms resolution)</param>
		protected BaseServiceAgent(IServiceFactory theFactory, Connection theConnection, int pingInterval, string theModule, string theCase)
		{
			mConnection = theConnection;
			mFactory = theFactory;
			mModule = theModule;
			mCase = theCase;

			mTimer = new ThreadTimer();
			mTimer.Duration = pingInterval;
			mConnected = false;
		}

		/// <summary>
		/// Runs on each timer tick. A failure marks the service unavailable, but it is logged and
		/// announced only on the first failure after being connected, so repeated failures stay
		/// quiet.
		/// </summary>
		private void mTimer_Tick()
		{
			try
			{
				Ping();
			}
			catch(Exception e)
			{
				if(Connected)
				{
					Logger.LogException(e);
					Connected = false;
				}
			}
		}

		/// <summary>
		/// Get/set the connected flag
		/// </summary>
		protected bool Connected
		{
			get{return mConnected;}
			set
			{
				// Setting the current value again does nothing, so listeners hear only about real
				// changes.
				if(value == mConnected) return;
					
				mConnected = value;

				// Listeners run before the cached service is cleared, so on disconnect they can
				// still see the old service.
				ServiceAvailableChange();
				
				if(!mConnected)
				{	
					mService = null;
				}
			}
		}

		/// <summary>
		/// Multicast listeners for availability changes, altered only under the synchronized add
		/// and remove accessors.
		/// </summary>
		ServiceAvailableDel mSAD;
		/// <summary>
		/// Notify anyone listening to an availability change
		/// </summary>
		protected virtual void ServiceAvailableChange()
		{
			// A throwing listener is logged and swallowed so that it cannot break the ping cycle.
			try
			{
				if (mSAD != null)
					mSAD(this);
			}
			catch(Exception e)
			{
				Logger.LogException(e);
			}
		}

		protected ILogger Logger
		{
			get
			{
				// Created on first use, because the deserializing constructor can log before
				// anything else is set up.
				if(mLogger == null)
				{
					// Create a new logger (annonymous)
					mLogger = DefaultLoggingFactory.GetFromMORepo().CreateNewLogger(mModule, mCase);
				}

				return mLogger;
			}
		}

		/// <summary>
		/// The order is: ping the connection, fetch the service once, then update. An exception
		/// from any step reaches the tick handler and marks the agent unavailable.
		/// </summary>
		protected void Ping()
		{
			// Ping the connection
			mConnection.Ping();

			// Get the value of the connection
			if(mConnection.IsAvailable)
			{
				// The service is cached and fetched again only after a disconnect has cleared it.
				if(mService == null)
					mService = mFactory.GetService();
				
				Connected = Update();
			}
			else
			{
				Connected = false;
			}
		}

		/// <summary>
		/// Subclasses may override this to check more; returning false marks the service
		/// unavailable.
		/// </summary>
		protected virtual bool Update()
		{
			mService.Ping();
			mServiceDefiner = mService.ServiceDefiner;
			return true;
		}

		#region IServiceAgent Members

		/// <summary>
		/// Server availability event
		/// </summary>
		public event ServiceAvailableDel ServiceAvailableEvent
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				mSAD+=value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				mSAD-=value;
			}
		}

		/// <summary>
		/// Returns the state of availability
		/// </summary>
		public bool ServiceAvailable
		{
			get
			{
				return mConnected;
			}
		}

		/// <summary>
		/// Gets the service definer or null if unavailable
		/// </summary>
		public IServiceDefiner ServiceDefiner
		{
			get
			{
				return mServiceDefiner;
			}
		}

		/// <summary>
		/// Stops the agent
		/// </summary>
		public virtual void Stop()
		{
			if(mTimer != null)
			{
				// Detaches the same handler that Start attached. Calling Start again without Stop
				// adds a second handler.
				mTimer.Tick -= new Tick(mTimer_Tick);
				mTimer.Stop();
			}
		}

		/// <summary>
		/// Starts the agent
		/// </summary>
		public virtual void Start()
		{
			if(mTimer != null)
			{
				mTimer.Tick += new Tick(mTimer_Tick);
				mTimer.Start();
			}
		}

		#endregion

		#region ISerializable Members

		/// <summary>
		/// Provides a constructor for this class (deserializer)
		/// </summary>
		protected BaseServiceAgent(SerializationInfo info, StreamingContext context)
		{
			try
			{
				// Recover the connection object
				mConnection = info.GetValue(ConnectionString, typeof(Connection)) as Connection;

				// Recover the ping interval
				mTimer = new ThreadTimer();
				// Unlike the other constructors, this one attaches the tick handler here, and
				// Start attaches another.
				mTimer.Tick += new Tick(mTimer_Tick);
				mTimer.Duration = info.GetInt32(Duration);

				// Recover the factory
				mFactory = info.GetValue(AgentFactory, typeof(IServiceFactory)) as IServiceFactory;
			}
			catch(Exception e)
			{
				Logger.LogException(e);
			}
		}

		/// <summary>
		/// Provides a serialize for this class.
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			try
			{
				// Store away the connection
				info.AddValue(ConnectionString, mConnection);

				// Store away the interval value
				info.AddValue(Duration, mTimer.Duration);

				// Store away the service factory
				info.AddValue(AgentFactory, mFactory );
			}
			catch(Exception e)
			{
				// mLogger is used directly and may still be null here.
				mLogger.LogException(e);
			}
		}

		#endregion

		public void Dispose()
		{
			mTimer.Dispose();
		}
	}
}
