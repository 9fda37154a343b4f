using System.Linq;
using Renlerix.Communications;

namespace Renlerix.Utility.Heartbeat
{
    /// <summary>
    /// Our standard heartbeat service contract
    /// </summary>
    public interface IHeartbeatService : IPingable
    {
        /// <summary>
        /// This will send a heartbeat with the sender's info to the service, which
        /// notifies the receiving apps/services that the heartbeat was received
        /// </summary>
        void Heartbeat(IHeartbeatSenderInfo sender);

        /// <summary>
        /// Registers the receiving app/svc with the heartbeat service.
        /// </summary>
        void RegisterHeartbeatReceiver(IHeartbeatReceiver receiver);

        /// <summary>
        /// Unregisters the receiving app/svc from the heartbeat service.
        /// </summary>
        void UnregisterHeartbeatReceiver(IHeartbeatReceiver receiver);
    }

}
