/*
 * Forwards a "LoadItemNumber" command to the shared LyricTransportQueue. It takes an item number,
 * a playlist name and an item name, and checks their runtime types first. Querying is not
 * supported.
 */
using System;
using Renlerix.Lyric.Playlist;

namespace Renlerix.Isq.Plugin.LyricOutput.Commands
{
    public class LoadItemNumberCommand : IPluginCommand
    {
        private LyricTransportQueue mLyrTransport;

        public LoadItemNumberCommand(LyricTransportQueue lyricTransport)
        {
            mLyrTransport = lyricTransport;
        }

        #region IPluginCommand Members

        private bool VerifyArgsAreValid(object[] args)
        {
            // True only for exactly three arguments of type int, string and string, in that order.
            // A boxed long or a null name fails the is test.
            return args.Length == 3 && args[0] is Int32 && args[1] is String && args[2] is String;
        }
        /// <summary>
        /// Command name.
        /// </summary>
        public string CommandName
        {
            get { return "LoadItemNumber"; }
        }
        /// <summary>
        /// Execute method.
        /// </summary>
		/// <remarks>Required arguments: (int) itemnumber, (string) playlist name, (string) item name.</remarks>
        public void Execute(object[] args)
        {
            // Invalid arguments are ignored silently: nothing is queued and no exception is
            // raised.
            if (VerifyArgsAreValid(args))
            {
				// The item number reaches the transport reduced by one, so item 3 is sent as 2.
				int itemNum = (int)args[0];
                string listName = args[1] as String;
                string itemName = args[2] as String;

				// Finally queue commands with the transport.
                mLyrTransport.SetCommand("LoadItemNumber", listName, 0, itemName, itemNum - 1);
            }
        }
        /// <summary>
        /// Execute query.
        /// </summary>
        public object[] ExecuteQuery(object[] args)
        {
            throw new NotSupportedException("This command does not support querying");
        }

        #endregion
    }
}
