using System;
using System.Collections;
using System.Runtime.Remoting;

using Renlerix.Communications.Remoting;
using Renlerix.Logging;

namespace Renlerix.Lyric {

	/// <summary>
	/// Summary description for LyricObsever.
	/// </summary>
	public class LyricObsever : RenlerixMarshalByRefObject, ILyricStatusListener, IDisposable {

		#region members

		/// <summary>
		/// Created on first use of Logger, under a lock on this instance.
		/// </summary>
		private ILogger	mLogger;
		private string	mID;
		private IList	mListeners;
		private Hashtable mStatus;
		private ILyricStatusProvider	mProvider;
		private bool	mDisposed;

		#endregion members

		#region properties

		private ILogger Logger {
			get {
				lock (this) {
					if (mLogger == null) {
						mLogger = DefaultLoggingFactory.GetFromMORepo().CreateNewLogger("Lyric.Target", "LyricMediator");
					}
				}
				return mLogger;
			}
		}

		#endregion properties

		#region construction

		/// <summary>
		/// Registers with the provider before reading its current statuses, so a change announced
		/// in between is not lost; the constructor throws if the provider or its status list is
		/// null.
		/// </summary>
		public LyricObsever(ILyricStatusProvider theProvider) {
			// Create a guid so that inadvertant duplicate activations are dealt with.
			mID = Guid.NewGuid().ToString();
			// Sync because we enumerate.
			mListeners = ArrayList.Synchronized(new ArrayList());
			mStatus = new Hashtable();
			mProvider = theProvider;
			if (mProvider == null) {
				throw new Exception("Status provider may not be null");
			}
			// Register the observer.
			mProvider.RegisterStatusListener(this);
			// Seeds the cache keyed by channel ID, so the first StatusChange only forwards
			// statuses that differ from these.
			IList stats = theProvider.CurrentStatuses;
			if (stats == null) {
				throw new Exception("No status provided");
			}
			foreach (ChannelStatus s in stats) {
				mStatus[s.Channel.ID] = s;
			}
		}

		/// <summary>
		/// This method is required in the case when a lyric mediator restarts without having properly
		/// shut down. 
		/// </summary>
		public void ReRegisterStatusListener(ILyricStatusProvider theProvider) {
			// Replaces the provider used by Dispose, and never unregisters from the old one.
			mProvider = theProvider;
			mProvider.RegisterStatusListener(this);
		}

		#endregion construction

		#region listener

		/// <summary>
		/// Listeners want to know whenever a status has been changed.
		/// </summary>
		/// <param name="theListener"></param>
		public void AddListener(ILyricChannelListener theListener) {
			// Locks on the synchronized list's root so the Contains check and the Add happen as
			// one step.
			lock (mListeners.SyncRoot) {
				// Don't allow duplicates.
				if (!mListeners.Contains(theListener)) {
					mListeners.Add(theListener);
				}
			}
		}

		public void RemoveListener(ILyricChannelListener theListener) {
			mListeners.Remove(theListener);
		}

		#endregion listener

		#region status listening

		public string ID { 
			get {
				// Return the guid so that duplicates can be id'ed.
				return mID;
			}
		}

		/// <summary>
		/// Give the observer a new set of statuses. These will be newer and will replace the old
		/// status list. Note that the interface replaces the LyricMediator exactly because we are
		/// already acting as a voter and don't want to "equal 2" votes. Therefore we really must 
		/// be able to replace the list of statuses -- we don't know which are newer and which are not.
		/// </summary>
		/// <param name="newStatuses"></param>
		public void StatusChange(IList newStatuses) {
			// A null list is ignored; an empty list changes nothing.
			if (newStatuses == null) {
				return;
			}
			// Holding the list lock for the whole pass keeps AddListener and RemoveListener from
			// changing the list while it is enumerated.
			lock (mListeners.SyncRoot) {
				foreach (ChannelStatus newStatus in newStatuses) {
					// Only forward the status if it has changed.
					if (!newStatus.Equals(GetStatus(newStatus.Channel))) {
						// Send out the messages.
						foreach (ILyricChannelListener listener in mListeners) {
							try {
								// Listeners are matched by board number, not by channel ID, and a
								// listener with no channel never receives anything.
								if (listener.InterestingChannel != null && newStatus.Channel != null &&
									(listener.InterestingChannel.BoardNumber == newStatus.Channel.BoardNumber)) {
									listener.StatusChange(newStatus);
								}
							}
							catch(Exception ex) {
								// Log this but don't stop.
								Logger.LogException(ex);
							}
						}
						// Update the status with the new one.
						mStatus[newStatus.Channel.ID] = newStatus;
					}
				}
			}
		}

		/// <summary>
		/// Returns null for a channel never seen, so the first status for it always counts as
		/// changed.
		/// </summary>
		public ChannelStatus GetStatus(LyricChannelDefiner theDefiner) {
			return mStatus[theDefiner.ID] as ChannelStatus;
		}

		#endregion status listening

		#region dispose

		/// <summary>
		/// Runs only once; later calls do nothing. Each teardown step logs its failure and carries
		/// on, so one failing step does not block the others.
		/// </summary>
		public void Dispose() {
			lock (this) {
				if (!mDisposed) {
					// Kill all listeners.
					mListeners.Clear();
					try {
						mProvider.UnregisterStatusListener(this);
					}
					catch(Exception ex) {
						Logger.LogException(ex);
					}
					// No more remoting.
					try {
						RemotingServices.Disconnect(this);
					}
					catch(Exception ex) {
						Logger.LogException(ex);
					}
					mProvider = null;
					mDisposed = true;
				}
			}
		}
		#endregion dispose
	}
}
