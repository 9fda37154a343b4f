using System;
using System.Collections;
using Renlerix.Logging;
using Renlerix.Communications;

namespace Renlerix.Communications.Services
{
	/// <summary>
	/// The service manager object is a managed object root, created a
	/// prototype. The service manager manages all services and service providers as well
	/// as other things. Where possible the service manager will manage these objects as
	/// a list of managed objects. If certain requirements of the MO requirements cannot
	/// work where services are concerned then the service manager will have special abilities
	/// to accomplish this task. Ideally those features will be done through managed object
	/// interfaces and or collections. Currently the service manager maintains a list of service
	/// providers (DMOs) which are effectively all DMOs providing services or the local service
	/// provider. The service manager does not maintain the list of individual services. The service
	/// manager should not be registered as a path prototype.
	/// </summary>
	
	public class ServiceManagerMO : IServiceProviderManager, Renlerix.IManagedObject
	{
		private Hashtable mServiceProviderFactories;
		/// <summary>
		/// Process-wide singleton, created by the static constructor.
		/// </summary>
		private static ServiceManagerMO mInstance  = null;
		public static ServiceManagerMO Instance
		{
			get{return mInstance;}
		}
		public const string ManagedName = "ServiceManager";
		public const string ListName = "Services";
		public const string ManagedID   = "FDA1A3DE-26EB-41d7-9EE3-006651E06FED";

		/// <summary>
		/// Creates the single instance
		/// </summary>
		static ServiceManagerMO()
		{
			mInstance = new ServiceManagerMO();
		}
		public ServiceManagerMO()
		{
			// Creates the SystemInfo definer if it doesnt already exist
			if(SystemInfo.SystemDefiner == null)
				SystemDefiner.SetAsPrototype();

			// The table is keyed by the provider system's process identifier, so there is at most
			// one provider factory per process.
			mServiceProviderFactories = Hashtable.Synchronized(new Hashtable());

			// Add the service provider factory path object to the Renlerix.Communications Managed Object Model
			ManagedObjectRepository.Instance.AddManagedObject(ListName, this);
		}
		
		#region IServiceProviderManager Members

		/// <summary>
		/// Get the current service providers
		/// </summary>
		public IList ServiceProviders
		{
			get
			{
				IList list;
				// Returns a snapshot array, so callers can enumerate it while others register or
				// unregister providers.
				lock(this)
				{
					IServiceProviderFactory [] spf = new IServiceProviderFactory[mServiceProviderFactories.Count];
					mServiceProviderFactories.Values.CopyTo(spf, 0);
					list = spf;
				}
				return list;
			}
			
		}

		/// <summary>
		/// Gets the factory of the service from the service provider of its system
		/// </summary>
		/// <param name="theService">The definer of the service.</param>
		/// <returns>The service factory, null if the provider doesn't know the service.</returns>
		public IServiceFactory GetServiceFactory(IServiceDefiner theService)
		{
			//Get the Service Provider Factory
			IServiceProviderFactory spf = GetServiceProviderFactory(theService.SystemDefiner);

			// An unknown system is an error here, while an unknown service on a known system gives
			// null.
			if(spf == null)
				throw(new Exception("Service provider not registered"));

			//Get the service provider
			IRenlerixServiceProvider sp = spf.GetServiceProvider();

			return sp.GetServiceFactory(theService.ID);
		}

		/// <summary>
		/// All services are provided by a system. The service provider representing a particular
		/// service type and system can be queried by passing in the system definer.
		/// Currently the system definer <see cref="SystemInfo"/> must be equal to the
		/// system definer of the queried service. If they are not equal then null is returned.
		/// </summary>
		/// <param name="theSystem">The system definer of the service being queried.</param>
		/// <returns>The <see cref="IServiceProviderFactory"/> if it exists, null otherwise.</returns>
		public IServiceProviderFactory GetServiceProviderFactory(ISystemDefiner theSystem)
		{
			// Lookup is by process identifier only, so two definers with the same process
			// identifier match the same provider.
			return (GetServiceProviderFactory(theSystem.ProcessIdentifier));
		}

		/// <summary>
		/// All services are provided by a system. The service provider representing a particular
		/// system can be queried by passing in the process identifier of that system.
		/// </summary>
		/// <param name="processID">The process identifier of the system being queried.</param>
		/// <returns>The <see cref="IServiceProviderFactory"/> if it exists, null otherwise.</returns>
		public IServiceProviderFactory GetServiceProviderFactory(string processID)
		{
			// A null identifier gives null instead of the exception that Hashtable throws for a
			// null key.
			if(processID != null)
				return mServiceProviderFactories[processID] as IServiceProviderFactory;

			return null;
		}

		/// <summary>
		/// Gets the local service registerer
		/// </summary>
		/// <returns>The local service registerer</returns>
		public IServiceProviderFactory GetServiceProviderFactory()
		{
			// The local provider is found through the local system definer, so it must have
			// registered under that identifier.
			return (GetServiceProviderFactory(SystemInfo.SystemDefiner));
		}

		/// <summary>
		/// Returns all service factories of the requested service ID, in all known systems.
		/// For the service provider ID the service provider factories are returned.
		/// </summary>
		public ICollection GetServicesOfType(string serviceID)
		{
			// Local
			if(serviceID == ServiceProvider.ServiceFactoryID)
				return ServiceProviders;

			ArrayList list = new ArrayList();
			lock(this)
			{
				// Calls each provider's GetServiceFactory while the lock is held, and these may be
				// remote agents. Providers that do not know the ID are skipped, and no match gives
				// an empty list.
				foreach(IServiceProviderFactory spf in ServiceProviders)
				{
					IServiceFactory sf = spf.GetServiceProvider().GetServiceFactory(serviceID);
					if(sf != null)
						list.Add(sf);
				}
			}
			return list;
		}

		/// <summary>
		/// Called by the managed network object service provider factory
		/// to register the created service provider. 
		/// </summary>
		public void RegisterServiceProvider(IServiceProviderFactory theProvider)
		{
			lock(this)
			{	
				// Registering again for the same process replaces the earlier factory.
				mServiceProviderFactories[theProvider.ServiceDefiner.SystemDefiner.ProcessIdentifier] = theProvider;
			}
		}

		public void UnregisterServiceProvider(IServiceProviderFactory theProvider)
		{
			lock(this)
			{
				mServiceProviderFactories.Remove(theProvider.ServiceDefiner.SystemDefiner.ProcessIdentifier);
			}
		}

		public void UnRegisterService(IServiceFactory theFactory)
		{
			lock(this)
			{
				// Only this one service is removed; the provider of its system, and so its other
				// services, stay reachable.
				ServiceProvider.Instance.UnregisterService(theFactory);
			}
		}

		public void ShuttingDown()
		{
		}

		#endregion

		#region IManagedObject Members

		/// <summary>
		/// Gets the managed object (itself)
		/// </summary>
		public object ManagedObject
		{
			get { return this;}
		}

		/// <summary>
		/// The managed object name
		/// </summary>
		public string MOName
		{
			get{return ManagedName;}
		}

		/// <summary>
		/// Registers the object. Always returns false because this path object automatically
		/// gets registered when the service factory is created
		/// </summary>
		/// <returns>Always false.</returns>
		public bool Create()
		{
			// Returns false because the constructor already added this object to the repository.
			return false;
		}

		/// <summary>
		/// Returns the managed ID
		/// </summary>
		public string MOID
		{
			get{return ManagedID;}
		}

		/// <summary>
		/// Always true because this managed object is never remote
		/// </summary>
		public bool Local
		{
			get { return true; }
		}


		#endregion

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
