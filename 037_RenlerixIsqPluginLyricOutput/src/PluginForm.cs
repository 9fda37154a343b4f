using System.Windows.Forms;

using Renlerix.Playlist;
using Renlerix.Playlist.PlaylistService;
using Renlerix.Isq.Plugin.OutputPlugin;

namespace Renlerix.Isq.Plugin.LyricOutput
{
    /// <summary>
    /// The window Program.Main runs a plugin in; it shows the plugin's name.
    /// </summary>
    public class PluginForm : Form
    {
        private IISQPlugin mPlugin;

        public IISQPlugin Plugin
        {
            set
            {
                mPlugin = value;
                Text = value.Name;
            }
        }

        public ITargetAgent TargetAgentProp
        {
            get
            {
                IOutputPlugin outputPlugin = mPlugin as IOutputPlugin;
                return outputPlugin == null ? null : outputPlugin.TargetAgent;
            }
        }
    }
}
