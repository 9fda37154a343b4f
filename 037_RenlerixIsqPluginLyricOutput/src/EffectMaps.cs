using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Xml;
using System.IO;

using System.Xml.Serialization;

using Renlerix.Isq.Config;

namespace Renlerix.Isq.Plugin.LyricOutput
{
    /// <summary>
    /// Class is mainly built for serialized storage of a list of effects.
    /// </summary>
    [Serializable]
    [XmlRoot("EffectMappings", IsNullable = false)]
    public class EffectMapXML
    {
        // List of the Effect mappings
        List<EffectMapping> mEffectMaps = null;

        /// <summary>
        /// Default Constructor
        /// </summary>
        public EffectMapXML()
        {
            mEffectMaps = new List<EffectMapping>();
        }

        /// <summary>
        /// Serialize to XML, stores one or more alias mappings
        /// </summary>
        /// <param name="filepath">Where to store the XML document</param>
        /// <returns>True if all is well; false if documetn could not be opened or created</returns>
        public bool Save(string filepath)
        {
            try
            {
                // Create a serializer for the whole map so it is written with the Mappings/Map
                // layout set by the attributes.
                XmlSerializer serializer = new XmlSerializer(typeof(EffectMapXML));
                using (TextWriter writer = new StreamWriter(filepath))
                {
                    serializer.Serialize(writer, this);
                }
                return true;
            }
            catch (Exception)
            {
                // Every exception, I/O or serialization, is reduced to false and the cause is
                // lost.
                return false; // XML gen problem?
            }
        }

        /// <summary>
        /// Load in from XML, loads a list of effect mappings
        /// </summary>
        /// <param name="filepath">XML file path on local machine</param>
        /// <returns>Object populated if XML parses, null if not </returns>
        public static EffectMapXML Load(string filepath)
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(EffectMapXML));
                using (TextReader reader = new StreamReader(filepath))
                {
                    // A root element of another type gives null, the same result as a parse failure.
                    EffectMapXML ret = serializer.Deserialize(reader) as EffectMapXML;
                    reader.Close();
                    return ret;
                }
            }
            catch (Exception)
            {
                return null;
            }

        }

        /// <summary>
        /// Creates an Effect mapping that contains something which should be mostly listed in
        /// the Lyric external package.  The XML file will need to be updated to match your system
        /// </summary>
        public static EffectMapXML CreateDefaultEffectMapXML()
        {
            // These Effect names should closely match the ones listed in Lyric server's external Effects
            return new EffectMapXML()
            {
                EffectMappings = { 
                    new EffectMapping("Push", "Push", "Push","Left", "Right"),
                    new EffectMapping("Wipe", "Wipe", "Wipe","Right", "Left")   // Yes, switched
                }
            };
        }

        public EffectMapping GetMappingForAlias(string alias)
        {
            // A null alias never matches; a map entry with a null Alias throws on Equals.
            if (alias == null) return null;

            // The alias is the key.  If you were going to have more than just this list of aliases,
            // you should make this class into a Dictionary<string, EffectMapping> class
            foreach (EffectMapping map in mEffectMaps)
            {
                // The match is exact and case-sensitive, and the first entry with that alias wins
                // over later duplicates.
                if (map.Alias.Equals(alias))
                    return map;
            }
            return null;
        }

        /// <summary>
        /// List of effect mappings
        /// </summary>
        [XmlArray("Mappings")]
        [XmlArrayItem("Map", typeof(EffectMapping))]
        public List<EffectMapping> EffectMappings
        {
            get { return mEffectMaps; }
            // Deserialization may replace the list, and a null value makes GetMappingForAlias
            // throw.
            set { mEffectMaps = value; }
        }
    }

    /// <summary>
    /// Container for storing and XML serializing and Effect mapping to Lyric server's external
    /// effects.  By adding more tags to this class, more Lyric effect parameters can be
    /// included.  However, the iSQ Lyric plugin would need to be updated to use them.
    /// </summary>
    [Serializable]
    public class EffectMapping
    {
        // Search key and short-name for a user
        string mAlias = null;
        // Name of the In effect on the Lyric server
        string mEffectIn = null;
        // Name of the Out effect on the Lyric Server
        string mEffectOut = null;

        /// <summary>
        /// Direction names sent to the server alongside the In and Out effects.
        /// </summary>
        string mInDir = null;
        string mOutDir = null;

        /// <summary>
        /// XmlSerializer needs this public parameterless constructor.
        /// </summary>
        public EffectMapping() { }
        public EffectMapping(string alias, string effectIn, string effectOut, string inDir, string outDir)
        {
            mAlias = alias;
            mEffectIn = effectIn;
            mEffectOut = effectOut;
            mInDir = inDir;
            mOutDir = outDir;
        }

        [XmlAttribute("Alias")]
        public string Alias
        {
            get { return mAlias; }
            set { mAlias = value; }
        }

        [XmlAttribute("EffectIn")]
        public string EffectIn
        {
            get { return mEffectIn; }
            set { mEffectIn = value; }
        }

        [XmlAttribute("EffectOut")]
        public string EffectOut
        {
            get { return mEffectOut; }
            set { mEffectOut = value; }
        }

        [XmlAttribute("InDirection")]
        public string InDirection
        {
            get { return mInDir; }
            set { mInDir = value; }
        }

        [XmlAttribute("OutDirection")]
        public string OutDirection
        {
            get { return mOutDir; }
            set { mOutDir = value; }
        }
    }
}
