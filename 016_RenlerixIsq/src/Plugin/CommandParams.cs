/*
 * Holds a command name and its argument array; the array is kept and returned as given, so changes
 * made by either side are shared.
 */
namespace Renlerix.Isq.Plugin
{
    public class CommandParams
    {
        private string mName;
        private object[] mArgs;

        public CommandParams(string name, object[] args)
        {
            mName = name;
            mArgs = args;
        }

        public string Name
        {
            get { return mName; }
        }

        public object[] Args
        {
            get { return mArgs; }
        }
    }
}
