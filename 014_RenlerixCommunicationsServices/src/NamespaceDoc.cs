namespace Renlerix.Communications.Services
{
	/// <summary>
	/// The Services segment is responsible for providing services in the renlerix comm system.
	/// Services are client-server objects created by the service provider to manage services
	/// that are not bound by any hardware and can therefore float in the system. The server
	/// side services are created by a service provider Factory. The Services are wrapped in
	/// service objects for persistance and for domain communications. The client side services
	/// are created by a service agent factory (one operating on each client-service). Finally
	/// both the client and server factories are created by service providers for persistance.
	/// Enterprise services are located in the Renlerix.Communications.ManagedObjects namespace.
	/// The features within the Renlerix.Communications.Services namespace consist of three
	/// managed objects: a service manager which manages service providers, the service providers
	/// and thethe service providers wrap services. The service manager is responsible for manage
	/// the service providers (some of which are non-local), yet the service manager does not maintain
	/// a list of all the services actually present in the system. Instead the list of the services
	/// are maintained by the service providers. The SM maintains a list of providers (local as well
	/// as non-local). Two service factories only, are provided:
	/// <list type="generic">
	/// <item><see cref="ServiceProvider"/></item>
	/// <item><see cref="ManagedObjectServer"/></item>
	/// </list>
	/// </summary>
	public class NamespaceDoc
	{
		/// <summary>
		/// This class only holds the namespace documentation and has no behavior.
		/// </summary>
		public NamespaceDoc()
		{

		}
	}
}
