using System;

namespace Renlerix.Communications.Services
{
	/// <summary>
	/// Marked serializable so the delegate type can cross serialization boundaries.
	/// </summary>
	[Serializable()]
	/// <summary>
	/// Notifies a change in the availability of the service of a service agent.
	/// </summary>
	public delegate void ServiceAvailableDel(IServiceAgent theAgent);

	/// <summary>
	/// A service is usually created by a service factory. Service
	/// objects are responsible for representing services. There are
	/// two types of services. Local services representing services
	/// actually present and running locally under the aegis of a 
	/// service provider. In this case the service DMO wraps a service
	/// object. In addition to the <see cref="IService"/> interface,
	/// local services implement the <see cref="IDefiner"/> interface.
	/// Remote services are represented by a serviceagent. This wrapper
	/// will implement the service interface if available, but will
	/// usually not implement the <see cref="IDefiner"/> interface. For 
	/// this reason service agents usually only return the service definer.
	/// </summary>
	public interface IServiceAgent
	{
		/// <summary>
		/// The serviceAgent can expose changes in the availability
		/// of the service.
		/// </summary>
		event ServiceAvailableDel ServiceAvailableEvent;
	
		/// <summary>
		/// The agent handles the ping of the service to know whether it
		/// is still available. If the service is known to be unavailable
		/// a null is returned regardless of the cached service.
		/// </summary>
		bool ServiceAvailable {get;}

		/// <summary>
		/// The service definer ID represents the service definition of this
		/// service implementation. Remote service agents that don't implement
		/// the service interface, will usually only return the service definer.
		/// </summary>
		IServiceDefiner ServiceDefiner {get;}

		/// <summary>
		/// Stops the agent
		/// </summary>
		void Stop();

		/// <summary>
		/// Starts the agent
		/// </summary>
		void Start();
	}
}
