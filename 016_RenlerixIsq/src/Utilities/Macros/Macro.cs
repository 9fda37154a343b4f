using System;

namespace Renlerix.Isq.Utilities.Macros
{
    /// <summary>
    /// A named macro that a plugin can run on a channel. Each instance gets its own ID, which it
    /// keeps when it is sent over remoting.
    /// </summary>
    [Serializable]
    public class Macro
    {
        public Macro(string name, string description, bool embedded)
        {
            mName = name;
            mDescription = description;
            mEmbedded = embedded;
        }

        string mName;
        public string Name
        {
            get { return mName; }
        }

        string mDescription;
        public string Description
        {
            get { return mDescription; }
        }

        bool mEmbedded;
        /// <summary>
        /// The flag given at construction.
        /// </summary>
        public bool Embedded
        {
            get { return mEmbedded; }
        }

        string mId = Guid.NewGuid().ToString();
        public string ID
        {
            get { return mId; }
        }

        MacroGroup mParentGroup;
        /// <summary>
        /// The group the macro was added to.
        /// </summary>
        public MacroGroup ParentGroup
        {
            get { return mParentGroup; }
            set { mParentGroup = value; }
        }
    }
}
