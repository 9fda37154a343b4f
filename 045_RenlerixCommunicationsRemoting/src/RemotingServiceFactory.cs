using System;
using System.Runtime.Serialization;
using Renlerix.Communications.Services;

namespace Renlerix.Communications.Remoting
{
	/// <summary>
	/// A service factory that travels to clients and reaches the service over TCP remoting: at the
	/// address of the definer's system, on its port or the one given, under the definer's URI.
	/// </summary>
	[Serializable]
	public class RemotingServiceFactory : IServiceFactory
	{
		#region Constructors and Destructors

		public RemotingServiceFactory(Type theInterface, IServiceDefiner theDefiner) : this(theInterface, theDefiner, NoPort)
		{
		}

		public RemotingServiceFactory(Type theInterface, IServiceDefiner theDefiner, int thePort)
		{
			mFactoryType = theInterface;
			mServiceDefiner = theDefiner;
			mPort = thePort;
		}

		protected RemotingServiceFactory(SerializationInfo info, StreamingContext context)
		{
			mFactoryType = Type.GetType(info.GetString(FactoryTypeName), true);
			mServiceDefiner = (IServiceDefiner)info.GetValue(ServiceDefinerName, typeof(IServiceDefiner));
			mPort = info.GetInt32(PortName);
		}

		#endregion

		#region Public Properties

		public IServiceDefiner ServiceDefiner
		{
			get { return mServiceDefiner; }
			protected set { mServiceDefiner = value; }
		}

		/// <summary>
		/// The interface the service is published and reached under.
		/// </summary>
		public Type FactoryType
		{
			get { return mFactoryType; }
		}

		public Connection Connection
		{
			get { return mServiceDefiner.SystemDefiner.Connection; }
		}

		/// <summary>
		/// Where the service is reached.
		/// </summary>
		public string Url
		{
			get
			{
				Connection theConnection = Connection;
				return RemotingHelper.GetTcpUrl(theConnection.IPAddress ?? theConnection.Address,
					mPort == NoPort ? theConnection.Port : mPort, mServiceDefiner.ServiceName);
			}
		}

		#endregion

		#region Public Functions

		/// <summary>
		/// A proxy to the service; calls on it fail while the service can't be reached.
		/// </summary>
		public IService GetService()
		{
			return Activator.GetObject(mFactoryType, Url) as IService;
		}

		/// <summary>
		/// Takes the definer the running service gives of itself.
		/// </summary>
		public void UpdateServiceDefiner()
		{
			IService theService = GetService();
			if (theService != null)
			{
				mServiceDefiner = theService.ServiceDefiner;
			}
		}

		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue(FactoryTypeName, mFactoryType.AssemblyQualifiedName);
			info.AddValue(ServiceDefinerName, mServiceDefiner);
			info.AddValue(PortName, mPort);
		}

		#endregion

		#region Private Members

		private const int NoPort = -1;
		private const string FactoryTypeName = "FactoryType";
		private const string ServiceDefinerName = "ServiceDefiner";
		private const string PortName = "Port";

		private Type mFactoryType;
		private IServiceDefiner mServiceDefiner;
		private int mPort;

		#endregion
	}
}
