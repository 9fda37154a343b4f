using System;
using System.Runtime.Serialization;

namespace Renlerix.Communications.Services
{
	/// <summary>
	/// A factory creates services in the domain.
	/// Local services must register directly with the service provider
	/// dmo locally, while remote services must first become registered
	/// with their system's master service provider.
	/// </summary>
	public interface IServiceFactory : ISerializable
	{
		/// <summary>
		/// One of the responsibilities of a service provider service (DMO). DMOs can provide one or more
		/// service factories. The service factory is used to create services in the
		/// system that can be used by anyone in the makeup of the system. The service
		/// factory also contains the definer of the service. A service defined
		/// by the factory can be shared across many systems. This is what is called
		/// a typed service and it can be used to generically search for services
		/// in the system by type. In addition to the definer, the factory contains
		/// information about where the service resides.
		/// </summary>
		IService GetService();

		/// <summary>
		/// Sometimes the service definer about the service itself can be updated.
		/// When this happens every service factory with IServiceProviderFactory
		/// should tell anyone knowing about the factory about the update.
		/// </summary>
		void UpdateServiceDefiner();

		/// <summary>
		/// The serviceDefiner property returns the service identification
		/// information for the service to which this factory creates.
		/// </summary>
		IServiceDefiner ServiceDefiner{get;}

		/// <summary>
		/// The FactoryType is the type of the factory: typically this
		/// will always be the IServiceFactory type but not necessarily.
		/// </summary>
		Type FactoryType{get;}

		/// <summary>
		/// Some services may or may not have a connection object. It is up to the
		/// factory to provide locaters and factory construction information
		/// for the service that the factory is producing. The most common
		/// way of doing this is through a connection object. If a service
		/// connection is not provided and it isnt required
		/// the a null connection should be returned and the factory
		/// should contain any informatation it needs to locate the
		/// service.
		/// </summary>
		Connection Connection{get;}
	}
}
