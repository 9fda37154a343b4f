using Renlerix.Isq.Shared;
using Renlerix.Playlist;
using Renlerix.Playlist.PlaylistService;
using Renlerix.Isq.Plugin.LyricOutput.Commands;

namespace Renlerix.Isq.Plugin.LyricOutput.Commands
{
    /// <summary>
    /// Unpauses the given lyric scene in the given channel.
    /// </summary>
    public class UnpauseCommand : IPluginCommand
    {
        /// <summary>
        /// Commands are queued here for delivery to the engine, not sent directly.
        /// </summary>
        private LyricTransportQueue mLyrTransport;
        private LyricTargetAgent mTargetAgent;

        /// <summary>
        /// Unpause
        /// </summary>
        /// <param name="lyrTransport">The lyric transport queue to give the commands to.</param>
        public UnpauseCommand(LyricTransportQueue lyrTransport, LyricTargetAgent targetAgent)
        {
            mLyrTransport = lyrTransport;
            mTargetAgent = targetAgent;
        }

        #region [ private ] IPluginCommand Members

        /// <summary>
        /// Exactly one IPlaylistItem argument is required. A null array throws.
        /// </summary>
        private bool VerifyArgsAreValid(object[] args)
        {
            bool ret = false;

            if ((args.Length == 1) &&
                (args[0] is IPlaylistItem))
                ret = true;

            return ret;
        }

        #endregion IPluginCommand Members

        #region IPluginCommand Members

        /// <summary>
        /// The name of this command.
        /// </summary>
        public string CommandName
        {
            get { return "Unpause"; }
        }

        /// <summary>
        /// Executes the plugin command.
        /// </summary>
        /// <param name="args">(IPlaylistItem)</param>
        public void Execute(object[] args)
        {
            // Invalid arguments are ignored without error, so nothing is sent.
            if (VerifyArgsAreValid(args))
            {
                IPlaylistItem item = args[0] as IPlaylistItem;

                // Find the channel index for the LyricTransportQueue.
                int physicalChannel = this.mTargetAgent.ChannelIndex(item.PhysicalChannel);

                // The channel is mapped to the queue's index through the target agent before
                // queuing.
                mLyrTransport.SetCommand(CommandName, item.ID, 0, null, physicalChannel);
            }
        }

        /// <summary>
        /// Executes a query on the plugin command.
        /// </summary>
        /// <param name="args">args[0] The IPlaylistItem to query.</param>
        /// <returns>One argument, the object you're queried for.</returns>
        public object[] ExecuteQuery(object[] args)
        {
            // Unpause supports only Execute.
            throw new System.NotSupportedException("This command does not support querying");
        }

        #endregion IPluginCommand Members
    }
}
