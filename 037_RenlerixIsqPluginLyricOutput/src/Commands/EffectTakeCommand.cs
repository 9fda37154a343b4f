/*
 * Turns an "EffectTake" plugin command into a queued request for Lyric. Execute checks the five
 * arguments, converts the item's physical channel into an index through the target agent, and
 * places an EffectTake command on the shared transport queue. Arguments that fail the check are
 * dropped without error or logging.
 */
using System;
using Renlerix;
using Renlerix.Isq.Plugin.LyricOutput;
using Renlerix.Playlist;

namespace Renlerix.Isq.Plugin.LyricOutput.Commands
{
    public class EffectTakeCommand : IPluginCommand
    {
        /// <summary>
        /// Queue that receives the command.
        /// </summary>
        LyricTransportQueue mLyrTransport;
        LyricTargetAgent mTargetAgent;

        public EffectTakeCommand(LyricTransportQueue lyrTransport, LyricTargetAgent targetAgent)
        {
            mLyrTransport = lyrTransport;
            mTargetAgent  = targetAgent;
        }

        /// <summary>
        /// Returns false for any count other than five or any argument of the wrong type, so a null
        /// effect string or a boxed long duration fails the check.
        /// </summary>
        private bool VerifyArgsAreValid(object[] args)
        {
            if (args.Length != 5)
                return false;

            // args[0] = Item to load
            // args[1] = In Effect
            // args[2] = Out Effect
            // args[3] = In Duration
            // args[4] = Out Duration

            return args[0] is IPlaylistItem && args[1] is string && args[2] is string &&
                   args[3] is int           && args[4] is int;
        }

        #region IPluginCommand Members
        public string CommandName
        {
            get { return "EffectTake"; }
        }

        public void Execute(object[] args)
        {
            if (VerifyArgsAreValid(args))
            {
                IPlaylistItem pli = args[0] as IPlaylistItem;
                string theInEffect = args[1] as string;
                string theOutEffect = args[2] as string;
                int inDuration = (int)args[3];
                int outDuration = (int)args[4];

                // ChannelIndex subtracts one, so physical channel 2 becomes index 1; the queued
                // call passes count 0 and no file.
                int channelIndex = mTargetAgent.ChannelIndex(pli.PhysicalChannel);

                // args[0] = The item being taken
                // args[1] = The In effect
                // args[2] = The Out effect
                // args[3] = The In duration
                // args[4] = The Out duration
                mLyrTransport.SetCommand("EffectTake", pli.ID, 0, null, channelIndex, theInEffect, theOutEffect, inDuration, outDuration);
            }
        }

        /// <summary>
        /// Callers must use Execute; querying always throws NotSupportedException.
        /// </summary>
        public object[] ExecuteQuery(object[] args)
        {
            throw new NotSupportedException("This command does not support querying");
        }

        #endregion
    }
}
