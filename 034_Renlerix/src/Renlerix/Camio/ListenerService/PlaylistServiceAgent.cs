/*
 * Adds no behaviour of its own: both constructors pass their arguments unchanged to
 * BaseServiceAgent.
 */
using Renlerix.Communications.Services;

namespace Renlerix.Camio.ListenerService
{
    /// <summary>
    /// Camio implementation of the playlist service agent.
    /// </summary>
    public class PlaylistServiceAgent : BaseServiceAgent
    {
        /// <summary>
        /// Passes no ping interval, so the base constructor decides it.
        /// </summary>
        public PlaylistServiceAgent(IServiceFactory theFactory, string theModule, string theCase) : base(theFactory, theModule, theCase) { }

        /// <summary>
        /// Passes the caller's ping interval on to the base.
        /// </summary>
        public PlaylistServiceAgent(IServiceFactory theFactory, int pingInterval, string theModule, string theCase) : base(theFactory, pingInterval, theModule, theCase) { }

    }
}
