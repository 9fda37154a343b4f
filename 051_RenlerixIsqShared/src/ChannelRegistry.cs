using Renlerix.Playlist.PlaylistService;

namespace Renlerix.Isq.Shared
{
    /// <summary>
    /// Hands the channels of the output plugins' target agents to the playlist service, so that
    /// loaded playlists find the agent that plays their target.
    /// </summary>
    public class ChannelRegistry
    {
        private static ChannelRegistry sInstance = new ChannelRegistry();
        public static ChannelRegistry Instance { get { return sInstance; } }

        private ChannelRegistry() { }

        /// <summary>
        /// A plugin without an agent, or an agent without channels, has nothing to register.
        /// </summary>
        public void RegisterAgentChannels(ITargetAgent agent)
        {
            if (agent == null || agent.GetTargetDefinitions().Length == 0)
                return;

            PlaylistServiceMO.GetInstanceFromMORepo().RegisterTarget(agent);
        }

        public void UnregisterAgentChannels(ITargetAgent agent)
        {
            if (agent == null)
                return;

            PlaylistServiceMO.GetInstanceFromMORepo().UnregisterTarget(agent);
        }
    }
}
