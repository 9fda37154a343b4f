/*
 * Turns a "LoadItem" plugin command into a queued transport request whose form depends on the item
 * type. A Lyric item is loaded by message file name on its board number; a simple item is loaded
 * by message number on its physical channel. Both paths subtract one from the channel, so channel
 * 1 is sent as 0. Other item types and invalid arguments do nothing.
 */
namespace Renlerix.Isq.Plugin.LyricOutput.Commands
{
    using System;
    using Renlerix.Lyric.Playlist;
    using Renlerix.Playlist;

    public class LoadItemCommand : IPluginCommand
    {
        LyricTransportQueue mLyrTransport;

        public LoadItemCommand(LyricTransportQueue lyricTransport)
        {
            this.mLyrTransport = lyricTransport;
        }

        private bool VerifyArgsAreValid(object[] args)
        {
            return (args.Length == 1) && (args[0] is IPlaylistItem);
        }

        private void LoadItem(int Channel, string file, string itemId)
        {
            var splitItemId = itemId.Split(new[] { "*/'/'/*" }, StringSplitOptions.RemoveEmptyEntries);
            if (splitItemId.Length > 1)
            {
                splitItemId[1] = splitItemId[1].Trim();
                this.mLyrTransport.SetCommand("ForceLoadItem", splitItemId[1], 0, file, Channel - 1);
                return;
            }
            this.mLyrTransport.SetCommand("LoadItem", itemId, 0, file, Channel - 1);
        }

        private void LoadItemNumber(int channel, string msgId, string itemId)
        {
            this.mLyrTransport.SetCommand("LoadItemNumber", itemId, 0, msgId, channel - 1);
        }

        public string CommandName
        {
            get { return "LoadItem"; }
        }

        public void Execute(object[] args)
        {
            if (this.VerifyArgsAreValid(args))
            {
                // Invalid arguments and types other than the two handled below fall through
                // without any request being queued.
                var item = (args[0] as IPlaylistItem);
                if (item is LyricPlaylistItem)
                {
                    LyricPlaylistItem lyricItem = item as LyricPlaylistItem;
                    this.LoadItem(lyricItem.Channel.BoardNumber, lyricItem.Message.Filename, lyricItem.ID);
                }
                else if (item is SimplePlaylistItem)
                {
                    SimplePlaylistItem simpleItem = item as SimplePlaylistItem;
                    this.LoadItemNumber(simpleItem.PhysicalChannel, simpleItem.MessageNumber, simpleItem.ID);
                }
            }
        }

        public object[] ExecuteQuery(object[] args)
        {
            throw new NotSupportedException("This command does not support querying");
        }

    }
}
