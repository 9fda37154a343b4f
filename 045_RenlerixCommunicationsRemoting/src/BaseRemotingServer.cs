using System;
using System.Collections;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;
using Renlerix.Communications.Services;

namespace Renlerix.Communications.Remoting
{
	/// <summary>
	/// The remoting server of a process: one TCP channel on the LocalServicePort, on which
	/// services are published and registered with the local ServiceProvider.
	/// </summary>
	public class BaseRemotingServer
	{
		#region Constructors and Destructors

		public BaseRemotingServer(string theName)
		{
			mName = theName;
		}

		#endregion

		#region Public Properties

		public string Name
		{
			get { return mName; }
		}

		#endregion

		#region Public Functions

		/// <summary>
		/// Opens the TCP channel on appSetting LocalServicePort (default 5005). The full type filter
		/// lets factories, commands and callbacks cross.
		/// </summary>
		public void StartServer()
		{
			if (mChannel != null)
			{
				return;
			}
			IDictionary theProperties = new Hashtable();
			theProperties["name"] = mName;
			theProperties["port"] = RemotingHelper.GetRemotingTcpPort();
			BinaryServerFormatterSinkProvider theServerSink = new BinaryServerFormatterSinkProvider();
			theServerSink.TypeFilterLevel = TypeFilterLevel.Full;
			mChannel = new TcpChannel(theProperties, new BinaryClientFormatterSinkProvider(), theServerSink);
			ChannelServices.RegisterChannel(mChannel, false);
		}

		/// <summary>
		/// Creates the service at once, publishes it under the URI of the factory's definer and
		/// registers the factory with the local ServiceProvider.
		/// </summary>
		public void ExposeService(Type theImplementation, IServiceFactory theFactory)
		{
			MarshalByRefObject theService = (MarshalByRefObject)Activator.CreateInstance(theImplementation, true);
			RemotingServices.Marshal(theService, theFactory.ServiceDefiner.ServiceName, theFactory.FactoryType);
			ServiceProvider.Instance.RegisterService(theFactory);
		}

		public void ExposeService(Type theImplementation, IServiceDefiner theDefiner, Type theInterface)
		{
			ExposeService(theImplementation, new RemotingServiceFactory(theInterface, theDefiner));
		}

		#endregion

		#region Private Members

		private string mName;
		private TcpChannel mChannel;

		#endregion
	}
}
