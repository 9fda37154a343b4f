using System.Collections;

namespace Renlerix.Communications.Services
{
	/// <summary>
	/// A service provider is the server of services. The Service Provider DMO
	/// is itself a service; in that like other services it is identified with 
	/// a service definer (hard-coded ID = ServiceFactoryID name = ServiceProvider). 
	/// Service objects in Renlerix.Comminications exist outside the service provider's purview 
	/// and are part and parcel of the system. Service Providers on the other hand are 
	/// managed objects. Once a service is registered anyone can ask for it. This is 
	/// unlike a service provider that registers with a manager. When creating a service
	/// in Renlerix.Communications on needs to register with the service provider.
	/// </summary>
	public interface IRenlerixServiceProvider : IPingable
	{
		/// <summary>
		/// Find the service object given it's service ID. The service is returned if known
		/// (no knowledge of the service id or the service availability) a null is returned.
		/// The service is returned whether local or remote.
		/// </summary>
		/// <param name="serviceID">The service id.</param>
		/// <returns>The service object.</returns>
		IServiceFactory GetServiceFactory(string serviceID);

		/// <summary>
		/// Returns all services that the DMO is providing. The services returned are remote service agents.
		/// </summary>
		/// <returns>The list of services.</returns>
		ICollection GetAllServices();

		/// <summary>
		/// The service provider exists accross the domain but is also a service and
		/// is therefore uniquely identified. The service definer property provides
		/// the service definer for the service DMO.
		/// </summary>
		/// <value>The service definer of this service provider or null if unknown.</value>
		IServiceDefiner ServiceDefiner {get;}
	}
}
