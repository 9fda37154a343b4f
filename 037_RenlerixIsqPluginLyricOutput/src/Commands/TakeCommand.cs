using System;
using Renlerix.Isq.Shared;
using Renlerix.Playlist;
using Renlerix.Playlist.PlaylistService;
using Renlerix.Isq.Plugin.LyricOutput.Commands;

namespace Renlerix.Isq.Plugin.LyricOutput.Commands
{
    /// <summary>
    /// Takes the given lyric scene in the given channel.
    /// </summary>
    public class TakeCommand : IPluginCommand
    {
        /// <summary>
        /// Commands are not sent directly; they are queued on this transport, which delivers them
        /// to the engine.
        /// </summary>
        private LyricTransportQueue mLyrTransport;
        private LyricTargetAgent mTargetAgent;

        /// <summary>
        /// Take, in use in Route-To-Air
        /// </summary>
        /// <param name="lyrTransport">The lyric transport queue to give the commands to.</param>
        public TakeCommand(LyricTransportQueue lyrTransport, LyricTargetAgent targetAgent)
        {
            mLyrTransport = lyrTransport;
            mTargetAgent = targetAgent;
        }

        #region [ private ] IPluginCommand Members

        /// <summary>
        /// Accepts exactly one argument that is an IPlaylistItem. A null array throws here rather
        /// than returning false.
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
            get { return "Take"; }
        }

        /// <summary>
        /// Executes the plugin command.
        /// </summary>
        /// <param name="args">(IPlaylistItem)</param>
        public void Execute(object[] args)
        {
            // Any other argument shape is ignored without error, so a malformed call sends no
            // take.
            if (VerifyArgsAreValid(args))
            {
                IPlaylistItem item = args[0] as IPlaylistItem;

                // Find the channel index for the LyricTransportQueue.
                int physicalChannel = this.mTargetAgent.ChannelIndex(item.PhysicalChannel);

                // The item's channel is first mapped to an index through the target agent, because
                // the queue addresses channels by that index.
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
            // Take is fire-and-forget; callers must not use it as a query.
            throw new NotSupportedException("This command does not support querying");
        }

        #endregion IPluginCommand Members
    }
}
