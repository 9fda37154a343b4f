using System.Collections;
using System.Collections.Generic;
using Renlerix.Communications.Services;
using Renlerix.Debug;

namespace Renlerix.Playlist
{
	/// <summary>
	/// A handshake between the GUI and the poller. The poller may publish an update only while it
	/// holds the lock, and the GUI may take the lock only once an update is ready.
	/// </summary>
	public class CGuiInstruction
	{
		#region Member Variables

		private bool[] mGuiInstructions;
		private object mOperationPhaseLock = new object();
		private IOperationState mCurrentAgentOperationState;
		private IList mChangedStatuses;
		private OperationPhase mOperationPhase;
		private bool mUpdateReadyForGUI;

		#endregion
		#region Construction
		public CGuiInstruction()
		{
			// Three flags. What each slot means is up to the callers.
			mGuiInstructions = new bool[3];
			mCurrentAgentOperationState = null;
			mChangedStatuses = null;
		}
		#endregion
		#region Properties

		public bool[] GuiInstructions
		{
			get
			{
				return mGuiInstructions;
			}
			set
			{
				mGuiInstructions = value;
			}
		}

		public IOperationState AgentOperationState
		{
			get
			{
				return mCurrentAgentOperationState;
			}
			set
			{
				mCurrentAgentOperationState = value;
			}
		}

		public IList ChangedStatuses
		{
			get
			{
				return mChangedStatuses;
			}
			set
			{
				mChangedStatuses = value;
			}
		}
		#endregion

		#region Methods

		// ************************************************
		// Routine: TrySetOperationPhase
		// Description: Trys to set the phase of an operation.
		// ************************************************
		public bool TrySetOperationPhase(OperationPhase newState)
		{
		    bool bOperationSet;
			lock(mOperationPhaseLock)
			{
				// Stops a lock from being taken or changed while one is already held. For example,
				// LockedByGUI to LockedByPoller is refused until NoLocksHeld is set.
				if (mOperationPhase != OperationPhase.NoLocksHeld && newState != OperationPhase.NoLocksHeld)
				{
					bOperationSet = false;
					return bOperationSet;
				}
				//If somebody asks you to lock by the GUI for an update, and an update isn't ready, then you should refuse the request
				if (newState == OperationPhase.LockedByGUI && mUpdateReadyForGUI == false)
				{
					bOperationSet = false;
					return bOperationSet;
				}
				//If somebody asks you to lock by the poller while an update is still waiting for the GUI, then you should refuse the request
				if (newState == OperationPhase.LockedByPoller && mUpdateReadyForGUI == true)
				{
					bOperationSet = false;
					return bOperationSet;
				}
				mOperationPhase = newState;
			    bOperationSet = true;
			}
			return bOperationSet;
		}

		// ************************************************
		// Routine: TrySetUpdateReady
		// Description: Lets the gui know if an update is ready
		// ************************************************
		public bool TrySetUpdateReady(bool bNewUpdateReadyValue)
		{
		    bool bUpdateReadySet;
			lock(mOperationPhaseLock)
			{
				// Clearing the flag is refused unless the GUI holds the lock, so an update is
				// consumed only by the GUI.
				if (mOperationPhase != OperationPhase.LockedByGUI && bNewUpdateReadyValue == false)
				{
					bUpdateReadySet = false;
					return bUpdateReadySet;
				}
				// Setting the flag is refused unless the poller holds the lock.
				if (mOperationPhase != OperationPhase.LockedByPoller)
				{
					if(bNewUpdateReadyValue == true)
					{
						bUpdateReadySet = false;
						return bUpdateReadySet;
					}
				}
				mUpdateReadyForGUI = bNewUpdateReadyValue;
			    bUpdateReadySet = true;
			}
			return bUpdateReadySet;
		}


		/// <summary>
		/// NoLocksHeld is the default value, so a new instance starts with no lock held.
		/// </summary>
		public enum OperationPhase
		{
			NoLocksHeld,
			LockedByGUI,
			LockedByPoller
		}
		#endregion
	}
}
