namespace Renlerix.Utility.Heartbeat
{
    /// <summary>
    /// Implement this interface to send heartbeat
    /// </summary>
    public interface IHeartbeatSender
    {
        /// <summary>
        /// Sends heartbeat
        /// </summary>
        void Heartbeat();
    }

}
