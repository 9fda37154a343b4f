using System.Collections;
using Renlerix.Communications.Services;

namespace Renlerix.Communications.Remoting
{
	/// <summary>
	/// Publishes this process's ServiceProvider, so remote callers can find the service factories
	/// that are registered here.
	/// </summary>
	public class RemotingServiceProvider : RenlerixMarshalByRefObject, IRenlerixServiceProvider
	{
		#region Constructors and Destructors

		protected RemotingServiceProvider()
		{
		}

		#endregion

		#region Public Properties

		public IServiceDefiner ServiceDefiner
		{
			get { return ServiceProvider.Instance.ServiceDefiner; }
		}

		#endregion

		#region Public Functions

		public IServiceFactory GetServiceFactory(string serviceID)
		{
			return ServiceProvider.Instance.GetServiceFactory(serviceID);
		}

		/// <summary>
		/// The factories as a list, which can be sent to the caller.
		/// </summary>
		public ICollection GetAllServices()
		{
			return new ArrayList(ServiceProvider.Instance.GetAllServices());
		}

		public void Ping()
		{
		}

		/// <summary>
		/// Publishes the provider on the server and registers it as the local provider with the
		/// ServiceManagerMO, which finds this system's services through it.
		/// </summary>
		public static void ExposeToRemoting(BaseRemotingServer theServer)
		{
			RemotingServiceProviderFactory theFactory = new RemotingServiceProviderFactory();
			theServer.ExposeService(typeof(RemotingServiceProvider), theFactory);
			ServiceManagerMO.Instance.RegisterServiceProvider(theFactory);
		}

		#endregion
	}
}
