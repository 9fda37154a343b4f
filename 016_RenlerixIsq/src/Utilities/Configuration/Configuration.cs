using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using System.Drawing;

using Renlerix.Isq.Utilities.Logging;
using Renlerix.Isq.Utilities.Extensions._System._IO;

namespace Renlerix.Isq.Utilities.Configuration
{
    /// <summary>
    /// Selects the file layout used by Load and Save; unknown values make both return false.
    /// </summary>
    public enum Formats
    {
        Flat,
        Xml
    }

    /// <summary>
    /// Provides the minimum interface to this configuration support.
    /// </summary>
    public interface IConfiguration
    {
        /// <summary>
        /// Loads configuration settings into an internal dictionary from the on-disk
        /// flat file configuration file.
        /// </summary>
        /// <returns>Returns true if the load is successful, false otherwise</returns>
        bool Load();

        /// <summary>
        /// Save configuration setting in the internal dictionary to the on-disk
        /// flat file configuration file.
        /// </summary>
        /// <returns>Returns true if the save is successful, false otherwise</returns>
        bool Save();
    }

    /// <summary>
    /// Provides a mechanism for converting a type to and from flat file string"form"
    /// </summary>
    public interface IFlatTypeConverter
    {
        /// <summary>
        /// Called on a default-constructed instance, so the result is a new object built from the
        /// string rather than the receiver.
        /// </summary>
        object FlatDeserialize(string source);

        /// <summary>
        /// Receives the object itself as source; an empty result makes the saver fall back to
        /// ToString.
        /// </summary>
        string FlatSerialize(object source);
    }

    /// <summary>
    /// Provides a mechanism for converting a type to and from xml within the configuration file.
    /// </summary>
    public interface IXmlTypeConverter
    {
        object XmlDeserialize(XmlReader reader);

        /// <summary>
        /// Writes inside the element already opened for the setting, which the saver closes
        /// afterwards.
        /// </summary>
        void XmlSerialize(XmlWriter writer, object source);

    }

    /// <summary>
    /// This class provides a base interface into configuration settings
    /// that are loaded and stored to a text file.
    /// </summary>
    /// <typeparam name="EnumConstruct">
    /// Setting types must be an enum
    /// </typeparam>
    public class Configuration<EnumConstruct> : IConfiguration
    {
        /// <summary>
        /// The name of the metadata version variable
        /// </summary>
        private const string MetaDataVersion = "_Version";

        /// <summary>
        /// Provides the meta data version information
        /// </summary>
        private Version mVersion = new Version();

        /// <summary>
        /// Returns the metadata version for the configuration file
        /// </summary>
        public Version Version
        {
            // Stays 0.0 until a file with a version entry is loaded.
            get
            {
                return mVersion;
            }
        }

        /// <summary>
        /// The name of the configuration file to be managed
        /// </summary>
        private string mFileName = string.Empty;

        /// <summary>
        /// Gets/Sets the filename of the configuration file
        /// </summary>
        public string FileName
        {
            get
            {
                return mFileName;
            }
            set
            {
                mFileName = value;
            }
        }

        /// <summary>
        /// Provides storage for settings values read from the file
        /// </summary>
        private Dictionary<EnumConstruct, object> mSettings = new Dictionary<EnumConstruct,object>();

        /// <summary>
        /// The synchronization lock object
        /// </summary>
        private object mSyncLock = new object();

        /// <summary>
        /// Defines the "setting changed" event delegate
        /// </summary>
        /// <param name="setting">the setting value if the command is "CmSetSetting"</param>
        /// <param name="value">the setting value if the command is "CmSetSetting"</param>
        public delegate void SettingChangedDelegate(EnumConstruct setting, object value);

        /// <summary>
        /// Defines the "setting changed" event
        /// </summary>
        public event SettingChangedDelegate SettingChanged;

        /// <summary>
        /// Associates events with specific named configuration settings
        /// </summary>
        private Dictionary<EnumConstruct, List<SettingChangedDelegate>> mEventMap = new Dictionary<EnumConstruct, List<SettingChangedDelegate>>();

        /// <summary>
        /// Flag indicating if setting changes are logged
        /// </summary>
        private bool mLogChanges = false;

        /// <summary>
        /// Default construction for this base class
        /// </summary>
        public Configuration() { }

        /// <summary>
        /// Another constructor for deciding to log setting changes or not
        /// </summary>
        /// <param name="logChanges">do log changes if true, don't log changes if false</param>
        public Configuration(bool logChanges) 
        {
            mLogChanges = logChanges;
        }

        /// <summary>
        /// Hook in a callback for a specific setting name
        /// </summary>
        /// <param name="setting">The setting to watch</param>
        /// <param name="callback">The function to execute when the setting changes</param>
        public void WatchSetting(EnumConstruct setting, SettingChangedDelegate callback)
        {
            // Get the existing list for the setting if any
            List<SettingChangedDelegate> callbackList = new List<SettingChangedDelegate>();

            // If the setting is already there then retreive list
            if (mEventMap.ContainsKey(setting))
            {
                // Retreive the current list
                callbackList = mEventMap[setting];

                // If the current list doesn't already contain the callback then add it
                if (!callbackList.Contains(callback))
                {
                    // Add the connection
                    callbackList.Add(callback);
                }
            }
            // If the setting is not there then add
            else
            {
                // Add the connection
                callbackList.Add(callback);

                // Add to the dictionary
                mEventMap.Add(setting, callbackList);
            }
        }

        /// <summary>
        /// Stop watching a specific setting
        /// </summary>
        /// <param name="setting">The settin to stop watching</param>
        public void StopWatchingSetting(EnumConstruct setting)
        {
            // If the setting is present then remove
            if (mEventMap.ContainsKey(setting))
            {
                mEventMap.Remove(setting);
            }
        }

        /// <summary>
        /// Stop the watching of a setting
        /// </summary>
        /// <param name="setting">The name of the setting configuration to stop watching</param>
        /// <param name="callback">The function to remove</param>
        public void StopWatchingSetting(EnumConstruct setting, SettingChangedDelegate callback)
        {
            // If the setting is already there then retreive list
            if (mEventMap.ContainsKey(setting))
            {
                // Retreive the current list
                List<SettingChangedDelegate> callbackList = mEventMap[setting];

                // If the current list contains the callback then remove it
                if (callbackList.Contains(callback))
                {
                    // Remove the connection
                    callbackList.Remove(callback);
                }
            }
        }

        /// <summary>
        /// Provides a method for getting strongly typed _internal_ setting instance
        /// values, where strongly typed means that the value that's returned is a 
        /// .NET type that can eventually be returned and nothing more.
        /// </summary>
        /// <typeparam name="SettingType">The type of setting to return</typeparam>
        /// <param name="setting">The name of the setting</param>
        /// <param name="defaultValue">The default value if the setting is not found</param>
        /// <returns>The intended type object with the setting value</returns>
        protected SettingType GetSetting<SettingType>(EnumConstruct setting, SettingType defaultValue)
        {
            // First, check the list items to see if they match the requested setting

            // Declare a variable to hold the type casted value of the item
            object item = null;

            // Gain access to the list and attempt to retreive the setting
            lock (mSyncLock)
            {
                // Values read from a file are held as raw strings (flat) or outer-XML strings
                // (XML) until first requested, then replaced by the converted value.
                if (mSettings.ContainsKey(setting))
                {
                    item = mSettings[setting];
                }
                else
                {
                    // Stored as the default's boxed value, so a null default is stored as null.
                    mSettings.Add(setting, defaultValue);
                    return defaultValue;
                }
            }

            // A stored null has no type to convert from, so the default is returned
            if (item == null)
                return defaultValue;

            // If there's an item then attempt to return it to the caller
            if (item.GetType().Equals(typeof(SettingType)))
            {
                // Return it
                return (SettingType)item;
            }

            // If the item exists but is  not of the right type check other conditions
            object returnVal = null;
            try
            {
                // Handles IConvertible conversions such as the string "42" to int; a
                // FormatException is not caught here and reaches the caller.
                returnVal = Convert.ChangeType(item, typeof(SettingType));
            }
            catch (InvalidCastException)
            {
                // Declare a success flag
                bool success = true;

                // Typeof setting type
                Type settingType = typeof(SettingType);

                // Attempt other conversions
                try
                {
                    // Enum names are parsed case-sensitively from the stored text, for example
                    // "Red" to a colour enum member.
                    if (settingType.IsEnum)
                    {
                        returnVal = Enum.Parse(typeof(SettingType), item.ToString());
                    }
                    else if (typeof(IFlatTypeConverter).IsAssignableFrom(settingType))
                    {
                        // Obtain a reference to the generic instance information for the converter instance
                        SettingType obj = (SettingType)(Activator.CreateInstance<SettingType>());
                        IFlatTypeConverter instance = obj as IFlatTypeConverter;

                        // Call the converter to instance the setting
                        returnVal = (SettingType)instance.FlatDeserialize(item.ToString());
                    }
                    else if (typeof(IXmlTypeConverter).IsAssignableFrom(settingType))
                    {
                        // Obtain a reference to the generic instance information for the converter
                        SettingType obj = (SettingType)(Activator.CreateInstance<SettingType>());
                        IXmlTypeConverter instance = obj as IXmlTypeConverter;

                        // Construct a memory stream
                        MemoryStream ms = new MemoryStream(System.Text.Encoding.Default.GetBytes(item.ToString()));

                        // Construct a reader from the memory stream
                        XmlReader reader = XmlReader.Create(ms);

                        // Call the converter to instance the setting
                        returnVal = (SettingType)instance.XmlDeserialize(reader);

                        // Dispose of the reader
                        if (reader != null) reader.Close();

                        // Dispose of the memory stream and data
                        if (ms != null)
                        {
                            ms.Close();
                            ms.Dispose();
                        }                        
                    }
                    else if (settingType.Equals(typeof(System.Drawing.Color)))
                    {
                        // Colours are stored as their signed ARGB integer, so opaque red reads
                        // back from -65536.
                        returnVal = System.Drawing.Color.FromArgb(int.Parse(item.ToString()));
                    }
                    else
                    {
                        success = false;
                    }
                }
                catch(Exception) 
                {
                    // Any conversion failure falls back to the default value instead of throwing.
                    success = false;
                }
                // A type matching none of the branches counts as a failure, so the default is
                // stored and returned.
                if (!success)
                    returnVal = defaultValue;
            }
            // update our fields..
            lock (mSyncLock)
            {
                // The converted value replaces the raw string so later reads take the fast
                // exact-type path.
                mSettings[setting] = returnVal;
            }

            return (SettingType)returnVal;
        }

        /// <summary>
        /// Provides the mechanism for setting a setting in memory (object must be C# marshalable to a flat file)
        /// </summary>
        /// <param name="setting">The setting to set</param>
        /// <param name="value">The value of the setting</param>
        protected void SetSetting(EnumConstruct setting, object value)
        {
            // Test for setting validity
            lock (mSyncLock)
            {
                if (mSettings.ContainsKey(setting))
                {
                    // Update the setting
                    mSettings[setting] = value;
                }
                else
                {
                    // Add the setting
                    mSettings.Add(setting, value);
                }
            }

            // Log the change if indicated
            if (mLogChanges)
            {
                // A null value throws here, after the value has already been stored.
                MasterLogger.Instance.LogInfo(string.Format("Setting updated -- {0} = {1}", setting.ToString(), value.ToString()));
            }

            // Handle the event
            if (SettingChanged != null)
            {
                // Call into routine
                SettingChanged(setting, value);
            }

            // If the event is in the map then handle the event
            if (mEventMap.ContainsKey(setting))
            {
                // Get the collection of callbacks
                List<SettingChangedDelegate> callbackList = mEventMap[setting];

                // Go through the list of callbacks and call them in sync
                foreach (SettingChangedDelegate handler in callbackList)
                {
                    // Call into the delegate instance
                    handler(setting, value);
                }
            }
        }

        /// <summary>
        /// Provides the configuration load method.  This class defaults to read operations in the flat text configuration file format.
        /// Override this method in child classes for alternative reading methods (e.g. XML)
        /// </summary>
        /// <returns>true if the load succeeds, false otherwise</returns>
        public virtual bool Load()
        {
            // Flat is the default format; derived classes override to load XML.
            return Load(Formats.Flat);
        }

        /// <summary>
        /// Provides the general interface to loading configuration files using the provided format.
        /// </summary>
        /// <param name="format">Provide an "Enum" for the format to read/write</param>
        /// <returns>true if the load succeeds, false otherwise</returns>
        public bool Load(Formats format)
        {
            // Depending upon format call into a helper function
            switch (format)
            {
                case Formats.Flat:
                    return LoadFlat();

                case Formats.Xml:
                    return LoadXML();

                default:
                    return false;
            }
        }

        /// <summary>
        /// Provides the configuration load method in flat text format.  Settings are read
        /// from a traditional "key-value" pair dictionary where the keys are the configuration
        /// setting names, and the values are the configuration setting values.
        /// </summary>
        /// <returns>true if the load succeeds, false otherwise</returns>
        private bool LoadFlat()
        {
            // Initialize the I/O objects to null for cleanup
            TextReader reader = null;
            // Names not in the enum are skipped, so stale keys from older files are ignored and
            // dropped on the next save.
            StreamReader file = null;

            // Abide
            try
            {
                // Obtain a reference to the setting names enumerated members
                List<string> names = new List<string>(Enum.GetNames(typeof(EnumConstruct)));

                // Construct a file info object so that the directory can be created
                // if the configuration doesn't already exist.  Doing so prevents
                // a subsequent save action from throwing an exception
                FileInfo info = new FileInfo(mFileName);
                // Creates the missing directory so a later save can write there; a missing file
                // still throws and returns false.
                info.VerifyDirectory();

                // Open the file
                file = new StreamReader(mFileName);
                reader = file;

                // Read until end of file
                while (reader.Peek() != -1)
                {
                    // Read a line and clean up the data
                    string line = reader.ReadLine();

                    // If the line contains the name/value separator the parse and import
                    if (line.Contains("="))
                    {
                        // Determine the contents of each side of the dictionary entry
                        int index = line.IndexOf("=");
                        // Splits at the first '=', so values may contain '=': "Path=a=b" gives key
                        // "Path" and value "a=b".
                        string setting = line.Substring(0, index);
                        string value = line.Substring(index + 1);

                        // Determine the setting name
                        if (names.Contains(setting))
                        {
                            // Convert the setting
                            EnumConstruct settingName = (EnumConstruct)Enum.Parse(typeof(EnumConstruct), setting);

                            // Add the setting into the dictionary
                            lock (mSyncLock)
                            {
                                // Loaded values overwrite settings already in memory; settings
                                // absent from the file keep their current values.
                                if (mSettings.ContainsKey(settingName))
                                {
                                    mSettings[settingName] = value;
                                }
                                else
                                {
                                    mSettings.Add(settingName, value);
                                }
                            }
                        }
                        else if (setting.Equals(MetaDataVersion))
                        {
                            // Update the metadata version
                            mVersion = new Version(value);
                        }
                    }
                }
            }
            // Catch all so that any failures are cleanly handled
            catch 
            {
                // Since the load has failed return failure
                return false;
            }
            // Finally block so that I/O object are always released
            finally
            {
                // Release the file
                if (reader != null)
                {
                    // Reader and file are the same stream object, so it is closed and disposed
                    // twice, which StreamReader tolerates.
                    reader.Close();
                    reader.Dispose();
                }
                if (file != null)
                {
                    file.Close();
                    file.Dispose();
                }   
            }

            // Return successfully loaded
            return true;
        }

        /// <summary>
        /// Provides the configuration load method in xml format.
        /// </summary>
        /// <returns>true if the load succeeds, false otherwise</returns>
        private bool LoadXML()
        {
            // Initialize the I/O objects to null for cleanup
            XmlReader reader = null;
            StreamReader file = null;

            // Abide
            try
            {
                // Obtain a reference to the setting names enumerated members
                List<string> names = new List<string>(Enum.GetNames(typeof(EnumConstruct)));

                // Construct a file info object so that the directory can be created
                // if the configuration doesn't already exist.  Doing so prevents
                // a subsequent save action from throwing an exception
                FileInfo info = new FileInfo(mFileName);
                info.VerifyDirectory();

                // Open the file
                file = new StreamReader(mFileName);
                // The XmlReader is created without CloseInput, so the stream is closed separately
                // in the finally block.
                reader = XmlReader.Create(file);

                // Abide while reading the file (maybe an enum would be strictly better here
                // but ya know, maybe some other means of setting detection is required =) )
                bool metaData = false;
                // ReadOuterXml below moves the reader past the element, so the next Read may skip
                // a sibling that directly follows it.
                while (reader.Read())
                {
                    // Handle the nodes
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        // Handle the settings
                        if (metaData)
                        {
                            // Handle the meta data
                            if (reader.LocalName.Equals(MetaDataVersion))
                            {
                                // Only a _Version element inside MetaData is recognised; other
                                // metadata elements are ignored.
                                mVersion = new Version(reader["value"]);
                            }
                        }
                        else if (reader.LocalName.Equals("MetaData"))
                        {
                            metaData = true;
                        }
                        else if (names.Contains(reader.LocalName))
                        {
                            // Convert the value
                            EnumConstruct settingName = (EnumConstruct)Enum.Parse(typeof(EnumConstruct), reader.LocalName);

                            // Get the value attribute, or else the node as an xml string
                            string xml = reader["value"] ?? reader.ReadOuterXml();

                            // Add the setting into the dictionary 
                            lock (mSyncLock)
                            {
                                if (mSettings.ContainsKey(settingName))
                                {
                                    mSettings[settingName] = xml;
                                }
                                else
                                {
                                    // A plain value is stored as its text; any other element
                                    // as XML text for an IXmlTypeConverter to parse on first access.
                                    mSettings.Add(settingName, xml);
                                }
                            }
                        }
                    }
                    else if (reader.NodeType == XmlNodeType.EndElement)
                    {
                        // Handle the settings
                        if (reader.LocalName.Equals("MetaData"))
                        {
                            metaData = false;
                        }
                    }
                }
            }
            // Catch all so that any failures are cleanly handled
            catch 
            {
                // Since the load has failed return failure
                return false;
            }
            // Finally block so that I/O object are always released
            finally
            {
                // Release the file
                if (reader != null)
                {
                    reader.Close();
                }
                if (file != null)
                {
                    file.Close();
                    file.Dispose();
                }
            }

            // Return successfully loaded
            return true;
        }

        /// <summary>
        /// Provides the configuration save method, which defaults to flat file format.  Overload this method to save a different format
        /// </summary>
        /// <returns>true if the save succeeds, false otherwise</returns>
        public virtual bool Save()
        {
            // Flat format, overwriting the file rather than appending.
            return Save(Formats.Flat, false);
        }

        /// <summary>
        /// Provides the configuration save method.
        /// </summary>
        /// <param name="format">the format to read/write</param>
        /// <param name="append">append to end of file if true, create if false</param>
        /// <returns>true if the save succeeds, false otherwise</returns>
        public bool Save(Formats format, bool append)
        {
            switch (format)
            {
                case Formats.Flat:
                    return SaveFlat(append);

                case Formats.Xml:
                    return SaveXML();

                default:
                    return false;
            }
        }

        /// <summary>
        /// Writes to name.tmp then swaps it into place through CommitFile, so readers never see a
        /// half-written file under the real name.
        /// </summary>
        private bool SaveFlat(bool append)
        {
            // Initialize the I/O objects to null for cleanup
            TextWriter writer = null;
            StreamWriter file = null;

            // Determine the write and bak files
            string writeFile = mFileName + ".tmp";
            string bakFile = mFileName + ".bak";

            // Abide
            try
            {
                // This temp copy stuff is to preserve config settings for sections of configs where multiple entities may write at different times (e.g. Router)
                // Acheive the goals below. 
                // 1) Some consumers may write to the configuration file to preserve sections of the config that other consumers manage
                // 2) Consumers can be independently coded and instanced and we don't know when this will happen, thus the bak_ file is only loosely speaking
                //    a "backup", rather, it's a place holder while the reader writer is still busy so that it doesn't clobber the destination
                //    file attempting to copy where its still being used

                // Construct a file info object to copy the flat file so that the directory can be created if the configuration doesn't already exist
                FileInfo info = new FileInfo(writeFile);
                // Creates the directory for the temporary file, which is also the directory of the
                // real file.
                info.VerifyDirectory();

                FileInfo copy = new FileInfo(mFileName);
                if (copy.Exists)
                {
                    // Copying the existing file first lets append mode keep its content; CopyTo
                    // throws if a leftover .tmp exists, and the save returns false.
                    copy.CopyTo(info.FullName);
                }

                // Open the file for writing, append if desired
                file = new StreamWriter(writeFile, append);
                writer = file;

                // Sort the setting in question (this isn't appropriate for large numbers of settings but it makes a difference for human readable)
                List<EnumConstruct> settingNames = new List<EnumConstruct>(mSettings.Keys);
                // Sorted by name text, not enum value, so the file reads alphabetically.
                settingNames.Sort
                (
                    delegate(EnumConstruct x, EnumConstruct y)
                    {
                        return x.ToString().CompareTo(y.ToString());
                    }
                );

                // Add in the meta data (version information) if the file isn't being appended
                if (!append)
                {
                    // Records the running application's version; appended saves write no version
                    // line.
                    writer.WriteLine(string.Format("{0}={1}", MetaDataVersion, Application.ProductVersion));
                }

                // Write each setting until exhausted
                foreach (EnumConstruct setting in settingNames)
                {
                    // Only write the setting if this instance still contains it 
                    if (mSettings.ContainsKey(setting))
                    {
                        // Obtain a setting value
                        object settingRawValue = mSettings[setting];

                        // Before going further determine of the setting on the right hand side would benefit from
                        // custom file serializing by using an converter.
                        string settingValue = string.Empty;

                        // Determine if the setting has a conversion handler.  Prefer Flat over XML.
                        if (settingRawValue is IFlatTypeConverter)
                        {
                            // Cast to know the object
                            IFlatTypeConverter instance = settingRawValue as IFlatTypeConverter;

                            // And give it a go
                            settingValue = instance.FlatSerialize(settingRawValue);
                        }

                        // If the custom serialization ended up with empty string then serialize with a default operation.
                        if (settingValue == string.Empty) settingValue = settingRawValue.ToString();

                        // Write the setting
                        writer.WriteLine(string.Format("{0}={1}", setting.ToString(), settingValue));
                    }
                }
                // Only a fully written temporary file is swapped in; a failed swap returns false.
                writer.Close();
                CommitFile(writeFile, mFileName, bakFile);
                return true;
            }
            // Catch all so that any failures are cleanly handled
            catch 
            {
                // Since the save has failed return failure
                return false;
            }
            // Finally block so that I/O object are always released
            finally
            {
                // Release the file
                if (writer != null)
                {
                    writer.Close();
                    writer.Dispose();
                }
                if (file != null)
                {
                    file.Close();
                    file.Dispose();
                }

                // A temporary file left by a failed save is discarded.
                File.Delete(writeFile);
            }
        }

        private bool SaveXML()
        {
            // Initialize the I/O objects to null for cleanup.
            XmlWriter writer = null;

            StreamWriter file = null;
            string writeFile = string.Format("{0}.tmp", mFileName);
            string bakFile = string.Format("{0}.bak", mFileName);

            // Abide
            try
            {
                // Construct a file info object to create the directory if it doesn't already exist.
                FileInfo info = new FileInfo(writeFile);
                info.VerifyDirectory();

                // Open the file for writing
                file = new StreamWriter(writeFile);

                // Open the xml writer and derive the necessary settings
                XmlWriterSettings settings = new XmlWriterSettings();
                // CloseOutput makes closing the writer also close the stream, so the later file
                // close is a second close.
                settings.CloseOutput = true;
                settings.Indent = true;
                settings.IndentChars = "    ";
                settings.OmitXmlDeclaration = true;
                writer = XmlWriter.Create(file, settings);

                // Sort the setting in question (this isn't appropriate for large numbers of settings but it makes a difference for human readable)
                List<EnumConstruct> settingNames = new List<EnumConstruct>(mSettings.Keys);
                settingNames.Sort
                (
                    delegate(EnumConstruct x, EnumConstruct y)
                    {
                        return x.ToString().CompareTo(y.ToString());
                    }
                );

                // Resulting layout:
                //<Settings>
                //    <MetaData>
                //         <_Version value="" />
                //    </MetaData>
                //    <SoundIn attr="" />
                //    <SoundOut attr="" />
                //</Settings>

                // Start off the metadata
                writer.WriteStartElement("Settings");
                // Version metadata comes first so LoadXML reads the version before the settings.
                writer.WriteStartElement("MetaData");
                writer.WriteStartElement(MetaDataVersion);
                writer.WriteStartAttribute("value");
                writer.WriteValue(Application.ProductVersion);
                writer.WriteEndAttribute();
                writer.WriteEndElement();
                writer.WriteEndElement();

                // Write each setting until exhausted
                foreach (EnumConstruct setting in settingNames)
                {
                    // Only write the setting if this instance still contains it 
                    if (mSettings.ContainsKey(setting))
                    {
                        // Use the setting name as a node
                        writer.WriteStartElement(setting.ToString());

                        // Obtain a setting value
                        object settingRawValue = mSettings[setting];

                        // Determine if the setting has a conversion handler
                        if (settingRawValue is IXmlTypeConverter)
                        {
                            // Cast to know the object
                            IXmlTypeConverter instance = settingRawValue as IXmlTypeConverter;

                            // And give it a go
                            instance.XmlSerialize(writer, settingRawValue);
                        }
                        // Otherwise, just write out the value as a value
                        else
                        {
                            writer.WriteStartAttribute("value");
                            // Non-converter values are stored as their ToString text in a value
                            // attribute.
                            writer.WriteValue(settingRawValue.ToString());
                            writer.WriteEndAttribute();
                        }

                        // Finish off the data write
                        writer.WriteEndElement();
                    }
                }

                // Only a fully written temporary file is swapped in; a failed swap returns false.
                writer.WriteEndElement();
                writer.Close();
                writer = null;
                CommitFile(writeFile, mFileName, bakFile);
                return true;
            }
            // Catch all so that any failures are cleanly handled
            catch 
            {
                // Since the save has failed return failure
                return false;
            }
            // Finally block so that I/O object are always released
            finally
            {
                // Release the file; the writer is still set only when the save failed part way
                if (writer != null)
                {
                    writer.Close();
                }
                if (file != null)
                {
                    file.Close();
                    file.Dispose();
                }

                // A temporary file left by a failed save is discarded.
                File.Delete(writeFile);
            }
        }

        /// <summary>
        /// Swaps the temporary file in with a backup: destination moves to the backup name,
        /// temporary moves to destination, and on error the backup is restored.
        /// </summary>
        private void CommitFile(string temporaryFile, string destinationFile, string backupFile)
        {
            // Abide
            try
            {
                // Get rid of the destination file if it exists
                if (File.Exists(destinationFile))
                {
                    // Clone the destination file and then get rid of it
                    File.Move(destinationFile, backupFile);
                    // The destination has just been moved away, so this delete finds nothing.
                    File.Delete(destinationFile);
                }

                // Move over the temporary file into the destination hoping it fits
                File.Move(temporaryFile, destinationFile);
            }
            catch
            {
                // If the destination file is missing then attempt to restore it from the bak file
                if (File.Exists(backupFile))
                {
                    // Restores the previous file only if the backup was made, i.e. the failure
                    // came after the first move.
                    File.Delete(destinationFile);
                    File.Move(backupFile, destinationFile);
                }

                // Let the caller report the failed swap
                throw;
            }
            // Finally, get rid of the temprary file
            finally
            {
                // The backup is deleted whether the commit worked or not, so no .bak survives a
                // save.
                File.Delete(temporaryFile);
                File.Delete(backupFile);
            }
        }
    }
}
