/*
 * Serves as the per-process meeting point between threads that submit commands and completion
 * callbacks arriving from the remote service. Two synchronized hashtables keyed by command ID hold
 * waiting events and completed statuses. Either order of arrival works: a completion that comes
 * first stores its status so a later AddCommandHandle sets the event at once, and a handle that
 * comes first is set by CommandCompleted. Instances are built only by CreateInstance, which reuses
 * the one in ManagedObjectRepository found by ListName and the process identifier that MOID
 * reports.
 */
using System;
using System.Collections;
using System.Threading;
using System.Runtime.CompilerServices;

using Renlerix;
using Renlerix.Command;
using Renlerix.Communications.Remoting;

namespace Renlerix.Command.CommandClient
{
	public class ServiceAgentCommandCollection : IManagedObject
	{
		/// <summary>
		/// Every instance is registered under this list name and is told apart from the others by
		/// MOID.
		/// </summary>
		public const string ListName = "SeviceAgentCommandCollectionListName"; 
        protected Hashtable mCommandsWaiting;
        protected Hashtable mCommandsCompleted;
        private string mName;
        private ISystemDefiner mSystem;

        public static ServiceAgentCommandCollection GetFromMORepo(ISystemDefiner theSystem)
        {
            return ServiceAgentCommandCollection.GetFromMORepo(theSystem, ManagedObjectRepository.Instance);
        }
        /// <summary>
        /// Returns null if nothing is registered for that process identifier or the registered
        /// object is not this type.
        /// </summary>
        public static ServiceAgentCommandCollection GetFromMORepo(ISystemDefiner theSystem, ManagedObjectRepository theRepo)
        {
            return theRepo.GetManagedObjectByID(ServiceAgentCommandCollection.ListName, theSystem.ProcessIdentifier) 
                   as ServiceAgentCommandCollection;
        }
        private ServiceAgentCommandCollection(ISystemDefiner theSystem)
        {
            mCommandsCompleted = Hashtable.Synchronized(new Hashtable());
            mCommandsWaiting = Hashtable.Synchronized(new Hashtable());
            // The name is the same for every instance; only MOID differs.
            mName = "ServiceAgentCollection";
            mSystem = theSystem;
        }
        /// <summary>
        /// Returns the registered instance if one exists, otherwise builds one and adds it to the
        /// repository so later lookups and callbacks find it.
        /// </summary>
        public static ServiceAgentCommandCollection CreateInstance(ISystemDefiner theSystem)
        {
            ServiceAgentCommandCollection aCollection = ServiceAgentCommandCollection.GetFromMORepo(theSystem);
            if(aCollection == null)
            {
                aCollection = new ServiceAgentCommandCollection(theSystem);
                ManagedObjectRepository.Instance.AddManagedObject(ServiceAgentCommandCollection.ListName, aCollection);
            }            
            return aCollection;            
        }
		public void AddCommandHandle(ICommand theCommand, ManualResetEvent e)
		{
            // A second handle for the same command ID is refused rather than replacing the first
            // event.
            if(this.mCommandsWaiting.Contains(theCommand.ID))
            {
                throw new Exception("Command already added");
            }
            // CommandCompleted takes the same lock, so checking the completed table and adding to
            // the waiting table cannot be split by a completion that would otherwise find no event
            // and never signal.
            lock(this)
            {
                if(this.mCommandsCompleted.Contains(theCommand.ID))
                {
                    // already completed and sent
                    e.Set();
                }
                else
                {
                    this.mCommandsWaiting.Add(theCommand.ID, e);
                }
            }
		}

        public void ClearCommand(ICommand theCommand)
        {
            lock (this)
            {
                this.mCommandsCompleted.Remove(theCommand.ID);
                this.mCommandsWaiting.Remove(theCommand.ID);
            }
        }

		public void CommandCompleted(ICommand theCommand)
		{
            lock (this)
            {
                // a completed command can only be removed when all the tcp/ip clients call ClearCommand
                mCommandsCompleted[theCommand.ID] = theCommand.CommandStatus;
                // The status is stored whether or not anyone waits yet, and a repeated completion
                // for one ID overwrites it; the event is set only if a handle was already added.
                if(this.mCommandsWaiting.Contains(theCommand.ID))
                {
                    ManualResetEvent e = mCommandsWaiting[theCommand.ID] as ManualResetEvent;
                    e.Set();
                }
            }
		}

        /// <summary>
        /// A FAILED status is turned into an exception carrying its message and the service's
        /// exception as inner exception.
        /// </summary>
        public CommandStatus GetCompletedCommandStatus(ICommand theCommand)
        {
            lock(this)
            {
                CommandStatus aStatus = mCommandsCompleted[theCommand.ID] as CommandStatus;
                if(aStatus.CommandState == CommandState.FAILED)
                {
                    throw new Exception(aStatus.Message, aStatus.CommandException);
                }
                return aStatus;
            }
        }

        #region IManagedObject Members

        public object ManagedObject
        {
            get
            {
                return this;
            }
        }

        public string MOName
        {
            get
            {
                return mName;
            }
        }


        public bool Create()
        {
            return false;
        }

        /// <summary>
        /// The process identifier that GetFromMORepo and CommandClientService look up by, and that
        /// CommandServiceAgent compares to spot a changed service.
        /// </summary>
        public string MOID
        {
            get
            {
                return mSystem.ProcessIdentifier;
            }
        }

        #endregion

        #region IManagedObject Members




        public bool Local
        {
            get
            {
                return true;
            }
        }

        #endregion
        #region IManagedObject Members


        /// <summary>
        /// Nothing is released on shutdown, so any thread still waiting runs to its timeout.
        /// </summary>
        public void ShuttingDown()
        {
        }

        #endregion
    }
}
