using System;
using System.Runtime.Serialization;
using Renlerix.Communications.Services;

namespace Renlerix.Communications.Remoting
{
	/// <summary>
	/// Reaches the service provider of a system: made for this process it gives the local
	/// ServiceProvider, set to the connection of another it gives that system's published provider.
	/// </summary>
	[Serializable]
	public class RemotingServiceProviderFactory : RemotingServiceFactory, IServiceProviderFactory
	{
		#region Constructors and Destructors

		public RemotingServiceProviderFactory() : base(typeof(IRenlerixServiceProvider), ServiceProvider.Instance.ServiceDefiner)
		{
		}

		protected RemotingServiceProviderFactory(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		#endregion

		#region Public Functions

		public IRenlerixServiceProvider GetServiceProvider()
		{
			if (ServiceDefiner.SystemDefiner.ProcessIdentifier == SystemInfo.SystemDefiner.ProcessIdentifier)
			{
				return ServiceProvider.Instance;
			}
			return Activator.GetObject(FactoryType, Url) as IRenlerixServiceProvider;
		}

		/// <summary>
		/// Points the factory at the provider of the system on the connection.
		/// </summary>
		public void SetConnection(Connection theConnection)
		{
			ServiceDefiner = ServiceProvider.CreateServiceDefiner(theConnection);
		}

		#endregion
	}
}
