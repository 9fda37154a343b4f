using System;
using System.Linq;

namespace Renlerix.Utility.Heartbeat
{
    /// <summary>
    /// This delegate is called whenever we receive a heartbeat from the item we care about
    /// </summary>
    public delegate void HeartbeatReceiverDel(IHeartbeatSenderInfo sender);

    /// <summary>
    /// This interface is for notifications of heartbeat from other apps/services.
    /// 
    /// When the heartbeat hooks are checked, the appropriate heartbeat delegate will be called, 
    /// and the caller can do its own handling such as set a boolean flag for hung-checks, etc.
    /// </summary>
    public interface IHeartbeatReceiver
    {
        /// <summary>
        /// We received a heartbeat from app/svc "sender."
        /// </summary>
        void Heartbeat(IHeartbeatSenderInfo sender);

        /// <summary>
        /// How often we expect heartbeats
        /// </summary>
        Int32 TimeoutInterval{ get ; }

        /// <summary>
        /// Method to call whenever we receive heartbeat
        /// </summary>
        HeartbeatReceiverDel HeartBeatReceiveMethod{get ;}
    }
}
