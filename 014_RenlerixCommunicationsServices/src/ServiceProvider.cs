using System.Collections;
using Renlerix.Time;

namespace Renlerix.Communications.Services
{
	/// <summary>
	/// A service provider is the server of services. The service provider is itself
	/// a service; in that like other services it is identified with a service definer
	/// [hard-coded ID = ServiceFactoryID name = ServiceProvider]. Service objects
	/// in Renlerix.Comminications exist outside the service provider's purview and are part
	/// and parcel of the system. Service Providers on the other hand are managed objects.
	/// Once a service is registered anyone can ask for it. This is unlike a service
	/// provider that registers with a manager. 
	/// </summary>
	public class ServiceProvider : IRenlerixServiceProvider
	{
		private Hashtable mServiceFactories = null;
		private IServiceDefiner mServiceDefiner = null;

		// Service provider stuff
		public const string ServiceFactoryName = "ServiceProvider";
		/// <summary>
		/// A fixed ID, so every system identifies the provider service in the same way.
		/// </summary>
		public const string ServiceFactoryID = "2FF716A5-8ED4-427b-B4B8-184B0F115A15";
		private static ServiceProvider mInstance  = null;
		public static ServiceProvider Instance
		{
			get{return mInstance;}
		}

		static ServiceProvider()
		{
			mInstance = new ServiceProvider();
		}

		private ServiceProvider()
		{
			//Create the service definer for us
			mServiceDefiner = new BaseServiceDefiner(ServiceFactoryID, ServiceFactoryName);

			mServiceFactories = Hashtable.Synchronized(new Hashtable());
		}

		/// <summary>
		/// The service provider should register services that are created
		/// locally
		/// </summary>
		public void RegisterService(IServiceFactory theServiceFactory)
		{
			// Services from other systems are silently ignored. A service registered again with
			// the same ID replaces the earlier one.
			if(theServiceFactory != null && theServiceFactory.ServiceDefiner.SystemDefiner.ID == SystemInfo.ID)
				mServiceFactories[theServiceFactory.ServiceDefiner.ID] = theServiceFactory;
		}

		public void UnregisterService(IServiceFactory theServiceFactory)
		{
			// Only local services are removed, matching RegisterService.
			if(theServiceFactory != null && theServiceFactory.ServiceDefiner.SystemDefiner.ID == SystemInfo.ID)
				mServiceFactories.Remove(theServiceFactory.ServiceDefiner.ID);
		}

		/// <summary>
		/// Find the service object given it's service ID. The service is returned if known
		/// (no knowledge of the service id or the service availability) a null is returned.
		/// The service is returned whether local or remote.
		/// </summary>
		/// <param name="serviceID">The service id.</param>
		/// <returns>The service object.</returns>
		public IServiceFactory GetServiceFactory(string serviceID)
		{
			// Return the service, could be null
			IServiceFactory sf = null;
			lock(this)
			{
				sf = mServiceFactories[serviceID] as IServiceFactory;
			}
			return sf;
		}

		/// <summary>
		/// Returns all services that the DMO is providing. The services returned are remote service agents.
		/// </summary>
		/// <returns>The list of services.</returns>
		public ICollection GetAllServices()
		{
			// Collect all services and return them in a collection
			return (mServiceFactories.Clone() as Hashtable).Values;
		}

		/// <summary>
		/// The service definer of this service provider
		/// </summary>
		public IServiceDefiner ServiceDefiner
		{
			get
			{
				return mServiceDefiner;
			}
		}

		/// <summary>
		/// Builds the service provider definer using the remote contextual information
		/// </summary>
		/// <param name="c">The remote connection in which the DMO is to be created.</param>
		/// <returns>A service definer for this DMO.</returns>
		public static IServiceDefiner CreateServiceDefiner(Connection c)
		{
			// Builds the remote provider's definer from the connection, with the same fixed ID and
			// name as the local provider.
			return new BaseServiceDefiner(ServiceFactoryID, ServiceFactoryName, new SystemDefiner(c));
		}

		#region IPingable Members

		/// <summary>
		/// Ping does nothing
		/// </summary>
		public void Ping()
		{
		}

		#endregion
	}
}
