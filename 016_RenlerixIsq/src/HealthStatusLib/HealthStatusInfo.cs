/*
 * Collects health messages for one named object in a system group, and reports its state as the
 * worst state among those messages. That overall state is computed afresh on each read, so it
 * always reflects every message added so far. HealthMessage is a plain pair of text and state that
 * cannot be changed after construction. The creation time is taken once, in local time, when the
 * status is built.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Renlerix.Isq.HealthStatusLib
{
    [Serializable]
    public class HealthStatus
    {
        /// <summary>
        /// Declaration order matters. Red &lt; Yellow &lt; Green, so a lower value means a worse
        /// state. The plugins' names for the states share those values.
        /// </summary>
        public enum HealthState
        {
            Red, Yellow, Green,
            /// <summary>
            /// Each alias shares the value of its base state, so Critical and Error both compare
            /// equal to Red, and a stored value cannot tell which alias was used to set it.
            /// </summary>
            Critical = Red, Error = Red, Warning = Yellow, Caution = Yellow, warning = Yellow, Normal = Green, ok = Green
        }
        /// <summary>
        /// The plugins' names for their systems share the values of the ingest and output groups.
        /// </summary>
        public enum SystemName { Ingest, Output, Destination, ISQ = Ingest, none = Ingest, LyricPlugin = Output, eISQPlugin = Output }

        private string mObjectName;
        private SystemName mSystemName;
        private List<HealthMessage> mMessages;
        private DateTime mCreationTimestamp;

        public HealthStatus(SystemName systemName, string objectName)
        {
            mSystemName = systemName;
            mObjectName = objectName;
            mMessages = new List<HealthMessage>();
            // Set once here, so adding messages later never moves the timestamp.
            mCreationTimestamp = DateTime.Now;
        }

        public void AddMessage(string msg, HealthState state)
        {
            mMessages.Add(new HealthMessage(msg, state));
        }

        private HealthState ComputeOverallState()
        {
            // Starting at Green means a status with no messages reports Green; for messages
            // Yellow, Red, Green the loop lowers the state to Yellow, then to Red, and ends at
            // Red.
            HealthState state = HealthState.Green;
            foreach (HealthMessage message in mMessages)
            {
                if (message.State < state)
                    state = message.State;
            }
            return state;
        }

        public SystemName SystemGroupName
        {
            get { return mSystemName; }
        }

        public string ObjectName
        {
            get { return mObjectName; }
        }

        public HealthState CurrentHealthState
        {
            get { return ComputeOverallState(); }
        }

        public HealthMessage[] Messages
        {
            // ToArray gives a new array on each read, so callers cannot add to or remove from the
            // internal list through it.
            get { return mMessages.ToArray(); }
        }
        
        public DateTime Timestamp
        {
            get { return mCreationTimestamp; }
        }
    }

    [Serializable]
    public class HealthMessage
    {
        private string mMessage;
        private HealthStatus.HealthState mState;
        public HealthMessage(string message, HealthStatus.HealthState state)
        {
            mMessage = message;
            mState = state;
        }

        public string Message
        {
            get { return mMessage; }
        }

        public HealthStatus.HealthState State
        {
            get { return mState; }
        }
    }
}
