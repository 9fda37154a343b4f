using Renlerix.Playlist.PlaylistService;

namespace Renlerix.Isq.Plugin.OutputPlugin
{
    /// <summary>
    /// Provides the "backend" into the ISQ plugin system, which is broken into
    /// plugins that are segmented into "operational" groups.  The "Output" group
    /// usually refers to GTV device control.
    /// </summary>
    public interface IOutputPlugin : IISQPlugin
    {
        /// <summary>
        /// Return the PlaylistService target agent related to this output plug in.
        /// When the ISQP starts up it will look at the mediaservers that are configured
        /// and match their playlist service registrations, via the "ConnectedTargetAgent"
        /// method.  If the names of the output plugin, multiple output plugins, and mediaservers
        /// can be matched, then the target agent returned by this method will be registered
        /// and made available.
        /// </summary>
        ITargetAgent TargetAgent
        {
            // Matched by name to configured media servers at startup; only then is this agent
            // registered.
            get;
        }
    }
}
