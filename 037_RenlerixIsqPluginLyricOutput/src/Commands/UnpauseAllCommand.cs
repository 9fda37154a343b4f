/*
 * Queues an "UnpauseAll" command for one channel on the shared transport queue, with no item,
 * pause count or file. The worker thread passes only the channel on to the transport tool. The
 * caller's channel number goes through the target agent's ChannelIndex first, so the queue gets
 * that index and not the raw value.
 */
using System;
using Renlerix.Isq.Utilities.Logging;
using Renlerix.Playlist;

namespace Renlerix.Isq.Plugin.LyricOutput.Commands
{
    //************************************************************************
    // Unpause All Lyric Command Class
    //************************************************************************
    public class UnpauseAllCommand : IPluginCommand
    {
        private LyricTransportQueue mLyrTransport;
        private LyricTargetAgent mTargetAgent;

        public UnpauseAllCommand(LyricTransportQueue lyrTransport, LyricTargetAgent targetAgent)
        {
            mLyrTransport = lyrTransport;
            mTargetAgent = targetAgent;
        }


        #region IPluginCommand Members

        private bool VerifyArgsAreValid(object[] args)
        {
            // Only a single boxed int is accepted; any other argument makes Execute do nothing.
            return ((args.Length == 1) && ((args[0]) is int));
        }

        public string CommandName
        {
            get { return "UnpauseAll"; }
        }

        public void Execute(object[] args)
        {
            if (VerifyArgsAreValid(args))
            {
                int channel = (int)args[0];
                int index = mTargetAgent.ChannelIndex(channel);
                mLyrTransport.SetCommand("UnpauseAll", null, 0, null, index);
            }
        }

        public object[] ExecuteQuery(object[] args)
        {
            throw new NotSupportedException("This command does not support querying");
        }
        #endregion
    }
}
