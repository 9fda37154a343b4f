/*
 * Turns a macro request into an "ExecuteMacro" entry on the shared transport queue. Its worker
 * thread later looks up the macro with that ID in the configured macro groups and runs it on the
 * channel. The arguments are a macro ID string, optionally followed by an int channel, and any
 * other shape is ignored.
 */
using Renlerix.Isq.Utilities.Macros;

namespace Renlerix.Isq.Plugin.LyricOutput.Commands
{
    public class ExecuteMacroCommand : IPluginCommand
    {
        private LyricTransportQueue mLyrTransport;

        #region IPluginCommand Members

        public string CommandName
        {
            get { return "ExecuteMacro"; }
        }

        

        public ExecuteMacroCommand(LyricTransportQueue lyrTransport)
        {
            mLyrTransport = lyrTransport;
        }

        public void Execute(object[] args)
        {
            if (args != null)
            {
                if (args.Length == 1 && args[0] is string)
                {
                    // With only an ID, the macro goes to channel 0.
                    mLyrTransport.SetCommand(CommandName, (string)args[0], 0, string.Empty, 0);
                    return;
                }
                if (args.Length == 2 && args[0] is string && args[1] is int)
                {
                    mLyrTransport.SetCommand(CommandName, (string)args[0], 0, string.Empty, (int)args[1]);
                    return;
                }
            }
        }

        /// <summary>
        /// A query runs the command as Execute does and always returns null.
        /// </summary>
        public object[] ExecuteQuery(object[] args)
        {
            Execute(args);
            return null;
        }

        #endregion

    }
}
