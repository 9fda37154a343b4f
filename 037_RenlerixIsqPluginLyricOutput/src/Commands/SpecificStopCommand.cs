/*
 * Plugin command "SpecificStop" that sends a stop for one playlist item to the Lyric transport
 * queue; querying is not supported.
 */
using System;
using Renlerix.Isq.Utilities.Logging;
using Renlerix.Playlist;

namespace Renlerix.Isq.Plugin.LyricOutput.Commands
{
    //************************************************************************
    // Specific Stop Lyric Command Class
    //************************************************************************
    public class SpecificStopCommand : IPluginCommand
    {
        private LyricTransportQueue mLyrTransport;

        public SpecificStopCommand(LyricTransportQueue lyricTransport)
        {
            mLyrTransport = lyricTransport;
        }

        #region IPluginCommand Members

        private bool VerifyArgsAreValid(object[] args)
        {
            // Needs exactly one argument, an IPlaylistItem; anything else makes Execute do
            // nothing, while a null array throws.
            return ((args.Length == 1) && ((args[0]) is IPlaylistItem));
        }

        public string CommandName
        {
            get { return "SpecificStop"; }
        }

        public void Execute(object[] args)
        {
            if (VerifyArgsAreValid(args))
            {
                IPlaylistItem playlistItem = args[0] as IPlaylistItem;
                // Sends the item's ID and its channel less one, so an item on channel 2 goes to
                // index 1.
                mLyrTransport.SetCommand(CommandName, playlistItem.ID, 0, null, playlistItem.PhysicalChannel - 1);
            }
        }

        public object[] ExecuteQuery(object[] args)
        {
            throw new NotSupportedException("This command does not support querying");
        }

        #endregion
    }
}
