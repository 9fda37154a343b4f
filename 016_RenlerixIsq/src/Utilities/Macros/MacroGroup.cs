/*
 * Keeps an ordered list of macros under a group name, with a file name for saving and a fresh GUID
 * string as its ID. Adding a macro makes this group its parent. Macros can be found by position,
 * by exact name, or by name ignoring case.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Renlerix.Isq.Utilities.Macros
{
    [Serializable]
    public class MacroGroup : IEnumerable
    {
        public Macro this[int index]
        {
            get { return mMacros[index]; }
        }

        public Macro this[string name]
        {
            // Equals here is case sensitive, unlike GetMacroByName, so "Start" does not find
            // "start"; Find returns the first match, or null when no name matches.
            get { return mMacros.Find(macro => macro.Name.Equals(name)); }
        }

        public int Count
        {
            get { return mMacros.Count; }
        }

        string mFileName = string.Empty;
        /// <summary>
        /// Specified the name of the file, that this MacroGroup will be saved to
        /// </summary>
        public string FileName
        {
            get { return mFileName; }
            set { mFileName = value; }
        }

        string mName = string.Empty;
        /// <summary>
        /// Returns the name of this MacroGroup
        /// </summary>
        public string Name
        {
            get { return mName; }
            // The setter is protected, so only subclasses can rename a group after construction.
            protected set { mName = value; }
        }

        List<Macro> mMacros = new List<Macro>();

        /// <summary>
        /// A new ID is made for each instance as it is created.
        /// </summary>
        string mId = Guid.NewGuid().ToString();
        public string ID
        {
            get { return mId; }
        }


        public MacroGroup()
        {
        }

        public MacroGroup(string groupName)
        {
            mName = groupName;
        }

        public void AddMacro(Macro macro)
        {
            // A macro already in the list is skipped, so adding it twice neither duplicates it nor
            // sets its parent again.
            if (!mMacros.Contains(macro))
            {
                macro.ParentGroup = this;
                mMacros.Add(macro);
            }
        }

        public Macro GetMacroByName(string name)
        {
            foreach (Macro macro in mMacros)
            {
                // The comparison ignores case under the invariant culture and returns the first
                // macro that matches.
                if (macro.Name.Equals(name, StringComparison.InvariantCultureIgnoreCase))
                {
                    return macro;
                }
            }

            return null;
        }



        #region IEnumerable Members

        /// <summary>
        /// The enumerator is non-generic, so items come back typed as object.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return mMacros.GetEnumerator();
        }

        public override string ToString()
        {
            // Groups built with the parameterless constructor show as an empty string.
            return mName;
        }

        #endregion
    }
}
