namespace Renlerix.Communications.Services
{
	/// <summary>
	/// The service provider factory is a special service factory
	/// that does not provide any service functionality, nor does
	/// it provide the ability to create static services, but rather
	/// it is used as a software quirk, to provide the service agent
	/// of an exisiting or future/present serviceprovider service (DMO).
	/// </summary>
	public interface IServiceProviderFactory : IServiceFactory
	{
		/// <summary>
		/// Every service provider factory creates one type of service (agent)
		/// This is the serviceprovider agent itself.
		/// </summary>
		/// <returns>Returns <see cref="IRenlerixServiceProvider"/> wrapped in a serviceagent</returns>
		IRenlerixServiceProvider GetServiceProvider();

		/// <summary>
		/// Sets the connection to be used by the service agent for a connection
		/// attempt to the actual service provider in that system.
		/// </summary>
		/// <param name="theConnection">Connection object.</param>
		void SetConnection(Connection theConnection);
	}
}
