/*
 * Submits a command to a remote command service and blocks the calling thread until that command's
 * completion callback arrives or a minute passes. The constructor resolves two factories from
 * ServiceManagerMO: one to reach the command service, and a client factory sent with each command
 * so the service can call back. SubmitCommand sends the command, registers a ManualResetEvent in
 * the per-process ServiceAgentCommandCollection, and waits. CommandClientService.CommandComplete
 * sets that event, after which the stored status is read and the entry is cleared.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using Renlerix;
using Renlerix.Command;
using Renlerix.Logging;
using Renlerix.Command.Client;
using Renlerix.Communications.Services;

namespace Renlerix.Command.CommandClient
{
	public class CommandServiceAgent : ICommandServiceAgent
    {
        protected ICommandServiceFactory mServiceFactory;
        protected IClientCommandServiceFactory mClientFactory;
        
        protected string mQueueID;
        protected ServiceAgentCommandCollection mCommandCollection;
        /// <summary>
        /// 60 * 1000 = 60000 milliseconds, the wait passed to WaitOne.
        /// </summary>
        private static int CommandTimeout = 60 * 1000;
        private bool mStopServiceAgent;
        /// <summary>
        /// Once true, SubmitCommand returns null without sending; commands already waiting are not
        /// affected.
        /// </summary>
        public bool StopServiceAgent
        {
            get
            {
                return mStopServiceAgent;
            }
            set
            {
                this.mStopServiceAgent = value;
            }
        }


		public CommandServiceAgent(string queueID, IServiceDefiner commandService)
		{
            mQueueID = queueID;
            mServiceFactory = ServiceManagerMO.Instance.GetServiceFactory(commandService) as ICommandServiceFactory;
            mClientFactory = ServiceManagerMO.Instance.GetServiceFactory(CommandUtility.CommandClientDefiner) as IClientCommandServiceFactory;
            mCommandCollection = ServiceAgentCommandCollection.CreateInstance(commandService.SystemDefiner);
            mServiceFactory.UpdateServiceDefiner();
            mStopServiceAgent = false;
        }

        /// <summary>
        /// Asks the remote service directly by queue ID and does not read the local collection.
        /// </summary>
        public CommandStatus GetCommandStatus(ICommand theCommand)
        {
            return this.mServiceFactory.GetCommandService().GetCommandStatus(this.mQueueID, theCommand);
        }

        
		public CommandStatus SubmitCommand(ICommand theCommand)
		{
            if (mStopServiceAgent)
            {
                return null;
            }
            ManualResetEvent manEvent = new ManualResetEvent(false);
            ServiceAgentCommandCollection aCollection = mCommandCollection;
            try
            {
               // If the service definer now reports a different process identifier, the collection
               // is switched to match it before the send, so a callback for that process that
               // arrives before the send returns finds it.
               if (mServiceFactory != null
                   && aCollection.MOID != mServiceFactory.ServiceDefiner.SystemDefiner.ProcessIdentifier)
                {
                    // services may have changed
                    aCollection = ServiceAgentCommandCollection.CreateInstance(mServiceFactory.ServiceDefiner.SystemDefiner);
                    this.mCommandCollection = aCollection;
                }
                CommandStatus aStatus = null;
                // Only the send and Validate are serialized per agent; the wait below is outside
                // the lock, so other threads can submit while one waits.
                lock (this)
                {
                    aStatus = mServiceFactory.GetCommandService().SubmitCommand(mQueueID, theCommand, mClientFactory);
                    aStatus.Validate();                    
                }
                // Registration comes after the send, so a callback may already have arrived; in
                // that case AddCommandHandle finds the stored status and sets the event at once,
                // and WaitOne returns immediately.
                aCollection.AddCommandHandle(theCommand, manEvent);
                // sleep as long as necessary for finish
                if(!manEvent.WaitOne(CommandTimeout, false))
                {
                    // The finally block still clears the command and closes the event after this
                    // throw.
                    throw new Exception("Command did not complete within timeout period");
                }
                // Throws instead of returning if the stored state is FAILED.
                return aCollection.GetCompletedCommandStatus(theCommand);
            }
            finally
            {
                    // Runs on success, timeout or a failing send, removing the command from both
                    // tables so completed statuses do not build up.
                    aCollection.ClearCommand(theCommand);
                    manEvent.Close();
            }
        }
    }
}
