using System.Drawing;
using System.Windows.Forms;

using Renlerix.Playlist.PlaylistService;

namespace Renlerix.Isq.Plugin.InlinePlugin
{
    /// <summary>
    /// Inline viewers also get the common plugin lifecycle, health and command members from
    /// IISQPlugin.
    /// </summary>
    public interface IInlineViewerPlugin : IISQPlugin
    {
        /// <summary>
        /// Provides an icon that represents the screen inline, so that it
        /// can be displayed on a button or appear in a tree
        /// </summary>
        Image InlineButtonIcon
        {
            get;
        }

        /// <summary>
        /// Returns an inline UserControl which can be embedded into any parent window.
        /// </summary>
        UserControl InlineUserControl
        {
            get;
        }

        /// <summary>
        /// Provides a means to assign a particular target agent to this viewer
        /// </summary>
        /// <param name="targetAgent">an active target agent</param>
        void RegisterTargetAgent(ITargetAgent targetAgent, int channel);
    }
}
