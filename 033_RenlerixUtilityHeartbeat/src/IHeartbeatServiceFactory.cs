namespace Renlerix.Utility.Heartbeat
{
    /// <summary>
    /// Creates the heartbeat service.
    /// </summary>
    public interface IHeartbeatServiceFactory
    {
        /// <summary>
        /// Returns the service.
        /// </summary>
        IHeartbeatService GetHeartbeatService();
    }
}
