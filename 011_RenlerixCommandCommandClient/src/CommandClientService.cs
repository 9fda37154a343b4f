/*
 * Receives remote completion callbacks for submitted commands and hands each one to the
 * ServiceAgentCommandCollection registered for the calling system's process identifier, which
 * wakes the thread waiting on that command. The repository and logger are static and set once by
 * the static constructor, so every instance the remoting layer creates shares them.
 * ExposeToRemoting registers the type with a remoting server through CommandClientFactory, and
 * Ping's empty body only lets a caller confirm the service still answers.
 */
using Renlerix;
using Renlerix.Communications.Remoting;
using Renlerix.Communications;
using Renlerix.Communications.Services;
using Renlerix.Logging;
namespace Renlerix.Command.CommandClient
{
	public class CommandClientService : RenlerixMarshalByRefObject, IClientCommandService, IPingable
	{
        private static ManagedObjectRepository mRepository;
        private static ILogger mLogger;

        private static ILogger Logger
        {
            get
            {
                return CommandClientService.mLogger;
            }
            set
            {
                CommandClientService.mLogger = value;
            }
        }


        private static ManagedObjectRepository ManagedObjectRepository
        {
            get
            {
                return CommandClientService.mRepository;
            }
            set
            {
                CommandClientService.mRepository = value;
            }
        }

        static CommandClientService()
        {
            CommandClientService.ManagedObjectRepository = ManagedObjectRepository.Instance;
            CommandClientService.Logger = DefaultLoggingFactory.GetFromMORepo().CreateNewLogger();
        }


		/// <summary>
		/// The collection is found by list name plus theSystem.ProcessIdentifier, which must match
		/// the MOID of the collection the submitting agent registered; a miss only logs a warning,
		/// so the waiter is never woken and runs to its timeout.
		/// </summary>
		public void CommandComplete(ISystemDefiner theSystem, ICommand theCommand)
		{
            ServiceAgentCommandCollection aServiceAgentCollection = 
                CommandClientService.mRepository.GetManagedObjectByID(ServiceAgentCommandCollection.ListName, theSystem.ProcessIdentifier) as ServiceAgentCommandCollection;
            
            if(aServiceAgentCollection == null)
            {
                CommandClientService.mLogger.LogWarning("Command complete notification not found");
                return;
            }
            aServiceAgentCollection.CommandCompleted(theCommand);
                
        }
        public void Ping()
        {
            // This call is to verify the lifetime lease is proper and the service is alive

        }


        /// <summary>
        /// Returns the same CommandUtility.CommandClientDefiner that CommandServiceAgent uses to
        /// fetch the client factory it hands to the command service.
        /// </summary>
        public IServiceDefiner ServiceDefiner
        {
            get
            {
                return CommandUtility.CommandClientDefiner;
            }
        }


        public static void ExposeToRemoting(BaseRemotingServer theServer)
        {

            theServer.ExposeService(typeof(CommandClientService), new CommandClientFactory());
        }


	}
}
