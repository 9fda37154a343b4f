using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Renlerix.Isq.Utilities.Configuration;
using Renlerix.Isq.Utilities.Macros;

namespace Renlerix.Isq.Plugin.LyricOutput.Macros
{
    /// <summary>
    /// The macro groups of the configuration. In the flat configuration file they stand as one
    /// line, the serialized groups in base 64, so every macro keeps its ID.
    /// </summary>
    [Serializable]
    public class LyricMacroGroups : IEnumerable, IFlatTypeConverter
    {
        private List<MacroGroup> mMacroGroups;

        public LyricMacroGroups()
            : this(new List<MacroGroup>())
        {
        }

        public LyricMacroGroups(List<MacroGroup> macroGroups)
        {
            mMacroGroups = macroGroups;
        }

        public List<MacroGroup> MacroGroups
        {
            get { return mMacroGroups; }
        }

        public IEnumerator GetEnumerator()
        {
            return mMacroGroups.GetEnumerator();
        }

        #region IFlatTypeConverter Members

        public object FlatDeserialize(string source)
        {
            if (string.IsNullOrEmpty(source))
            {
                return new LyricMacroGroups();
            }
            using (MemoryStream stream = new MemoryStream(Convert.FromBase64String(source)))
            {
                return new LyricMacroGroups((List<MacroGroup>)new BinaryFormatter().Deserialize(stream));
            }
        }

        public string FlatSerialize(object source)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                new BinaryFormatter().Serialize(stream, ((LyricMacroGroups)source).mMacroGroups);
                return Convert.ToBase64String(stream.ToArray());
            }
        }

        #endregion
    }
}
