/*
 * Checks for a single playlist item and queues a "Stop" for its ID on the shared transport queue.
 * The worker thread later calls the transport tool's Stop with that ID and channel, and skips the
 * call when the ID is empty. Querying is not supported.
 */
using System;
using Renlerix.Isq.Utilities.Logging;
using Renlerix.Playlist;

namespace Renlerix.Isq.Plugin.LyricOutput.Commands
{
    //************************************************************************
    // Stop Lyric Command Class
    //************************************************************************
    public class StopCommand : IPluginCommand
    {
        private LyricTransportQueue mLyrTransport;

        public StopCommand(LyricTransportQueue lyricTransport)
        {
            mLyrTransport = lyricTransport;
        }

        #region IPluginCommand Members

        private bool VerifyArgsAreValid(object[] args)
        {
            return ((args.Length == 1) && ((args[0]) is IPlaylistItem));
        }

        public string CommandName
        {
            get { return "Stop"; }
        }

        public void Execute(object[] args)
        {
            if (VerifyArgsAreValid(args))
            {
                IPlaylistItem playlistItem = args[0] as IPlaylistItem;
                // The item's PhysicalChannel is lowered by one before it is queued, so a
                // PhysicalChannel of 3 is sent as channel 2.
                int thisChannel = playlistItem.PhysicalChannel - 1;
                mLyrTransport.SetCommand("Stop", playlistItem.ID, 0, null, thisChannel);
            }
        }

        public object[] ExecuteQuery(object[] args)
        {
            throw new NotSupportedException("This command does not support querying");
        }

        #endregion
    }
}
