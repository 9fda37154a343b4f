namespace Renlerix.Communications.Services
{
	/// <summary>
	/// All services are objects that can be identified with a service ID and
	/// a name. These objects are created by the service provider service. Remote 
	/// services serverside are  created directly by the service provider itself. 
	/// Remote services at the client side are created by a service manager DMO. 
	/// Services that are not known locally are created by a DMO serviceprovider.
	/// Both the service provider and the manager receive services in the form of 
	/// service factories. Know examples of services in the system are:
	/// <see cref="ManagedObjectNetwork"></see>, <see cref="ManagedObjectServer"></see>, 
	/// <see cref="ServiceProvider"></see> and the <see cref="ServiceManager"></see>. 
	/// The service defined in Renlerix.Communications must contain the service definer.
	/// Subclasses may or may not contain this information as an attribute.
	/// </summary>
	public interface IService : IPingable
	{	
		/// <summary>
		/// The service definer contains the unique ID of the service as well as
		/// the friendly name of the service. Services can never be unknown.
		/// </summary>
		IServiceDefiner ServiceDefiner{get;}
	}
}
