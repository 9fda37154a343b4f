using System.Collections;

namespace Renlerix.Communications.Services
{
	/// <summary>
	/// Interface for a service that handles service providers
	/// </summary>
	public interface IServiceProviderManager
	{		
		/// <summary>
		/// Returns null when the system has no registered provider.
		/// </summary>
		IServiceProviderFactory GetServiceProviderFactory(ISystemDefiner theSystem);
		/// <summary>
		/// Returns the provider factory of the local system.
		/// </summary>
		IServiceProviderFactory GetServiceProviderFactory();

		/// <summary>
		/// Returns all service factories of the requested service ID, in all known systems. 
		/// </summary>
		ICollection GetServicesOfType(string serviceID);
	}
}
