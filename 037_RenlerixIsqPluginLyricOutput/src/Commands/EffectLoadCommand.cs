/*
 * Turns an "EffectLoad" plugin command into a queued Lyric transport request. Execute checks the
 * argument array, maps the item's physical channel to a channel index through the target agent,
 * and passes the item ID, the message file name, both effect names and both durations to the
 * transport queue. An argument array that fails the check is ignored without any error, and
 * querying always throws.
 */
namespace Renlerix.Isq.Plugin.LyricOutput.Commands
{
    using System;
    using Renlerix.Lyric.Playlist;
    using Renlerix.Playlist;

    public class EffectLoadCommand : IPluginCommand
    {
        private LyricTransportQueue mLyrTransport;
        private LyricTargetAgent mTargetAgent;

        public EffectLoadCommand(LyricTransportQueue lyrTransport, LyricTargetAgent targetAgent)
        {
            this.mLyrTransport = lyrTransport;
            this.mTargetAgent = targetAgent;
        }

        /// <summary>
        /// True only for exactly five arguments in the order item, in-effect name, out-effect name,
        /// in-duration, out-duration; a null element fails its type test.
        /// </summary>
        private bool VerifyArgsAreValid(object[] args)
        {
            return (args.Length == 5) && (args[0] is IPlaylistItem) &&
                   (args[1] is string) && (args[2] is string) && 
                   (args[3] is int) && (args[4] is int);
        }

        public string CommandName
        {
            get { return "EffectLoad"; }
        }

        public void Execute(object[] args)
        {
            if (this.VerifyArgsAreValid(args))
            {
                var item = (IPlaylistItem)args[0];
                var effectIn = (String)args[1];
                var effectOut = (String)args[2];
                var durationIn = (int)args[3];
                var durationOut = (int)args[4];

                var channelIndex = this.mTargetAgent.ChannelIndex(item.PhysicalChannel);

                // The item must really be a LyricPlaylistItem, because this cast throws
                // InvalidCastException for any other IPlaylistItem that passed validation.
                this.mLyrTransport.SetCommand(CommandName, item.ID, 0,
                    ((LyricPlaylistItem) item).Message.Filename, channelIndex, effectIn, effectOut, durationIn, durationOut);
            }
        }

        public object[] ExecuteQuery(object[] args)
        {
            throw new NotSupportedException("This command does not support querying");
        }
    }
}
