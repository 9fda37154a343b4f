/*
 * Keeps the two snapshot slots of one channel, pending and on-air, and picks the slot for each
 * snapshot from its take stage. Callers feed snapshots through AssignSnapshot and empty the slots
 * with the two Clear methods. Index 0 of the shared array is the pending slot and index 1 is the
 * on-air slot.
 */
using Renlerix.Playlist;

namespace iSQXClypsPlugin
{
    public class ChannelView
    {
        private bool mIsTransitionChannel = false;
        private ChannelAreaSnapshot[] mAreaSnapshots;


        #region Properties

        public bool IsTransitionChannel { get { return mIsTransitionChannel; } }

        #endregion

        #region Constructors
        public ChannelView(bool isTransition)
        {
            mIsTransitionChannel = isTransition;
            mAreaSnapshots = new ChannelAreaSnapshot[2]; // pending and on-air
        }
        #endregion

        #region Methods


        #region queries
        public ChannelAreaSnapshot[] AreaSnapshots { get { return mAreaSnapshots; } }
        public ChannelAreaSnapshot PendingAreaSnapshot
        {
            set { mAreaSnapshots[0] = value; }
            get { return mAreaSnapshots[0]; }
        }
        public ChannelAreaSnapshot OnAirAreaSnapshot
        {
            set { mAreaSnapshots[1] = value; }
            get { return mAreaSnapshots[1]; }
        }

        #endregion

        #region updating

        /// <summary>
        /// Matches the stage string against the TakeStage names. A stage that matches none of the
        /// three leaves both slots untouched, and a null snapshot throws when its TakeStage is
        /// read.
        /// </summary>
        public void AssignSnapshot(ChannelAreaSnapshot snapshot)
        {
            if (snapshot.TakeStage == TakeStage.LoadedStage.ToString())
            {
                // On a transition channel a loaded item waits in the pending slot; on other
                // channels it goes straight to the on-air slot.
                if (mIsTransitionChannel)
                    PendingAreaSnapshot = snapshot;
                else
                    OnAirAreaSnapshot = snapshot;
            }
            else if (snapshot.TakeStage == TakeStage.StartedStage.ToString())
            {
                OnAirAreaSnapshot = snapshot;
            }
            else if (snapshot.TakeStage == TakeStage.CompletedStage.ToString())
            {
                if (OnAirAreaSnapshot != null && OnAirAreaSnapshot.ItemID == snapshot.ItemID)
                    OnAirAreaSnapshot = snapshot;
                OnAirAreaSnapshot = snapshot;
            }
        }

        public void ClearOnAirSnapshot()
        {
            OnAirAreaSnapshot = null;
        }

        public void ClearPendingSnapshot()
        {
            PendingAreaSnapshot = null;
        }

        #endregion
        #endregion
    }
}
