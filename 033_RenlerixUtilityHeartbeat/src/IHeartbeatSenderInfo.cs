using System;

namespace Renlerix.Utility.Heartbeat
{
    /// <summary>
    /// This will be sent by the heartbeat service and received by the heartbeat receivers.
    /// It tells who sent it for identification.
    /// </summary>
    public interface IHeartbeatSenderInfo
    {
        /// <summary>
        /// ID of the app/svc giving the heartbeat.
        /// </summary>
        String ID
        {
            // Read-only; receivers get the sender's identity from this value alone, so it should
            // stay stable.
            get;
        }
    }
}
