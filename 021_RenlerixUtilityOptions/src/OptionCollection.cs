using System;
using System.IO;
using System.Xml.Serialization;
using System.Collections;
using System.ComponentModel;
using Renlerix.Utility.Collections;

namespace Renlerix.Utility.Options
{
    // Simple struct for filename & text
    struct TextReaderData
    {
        public string fileName;
        public string text;

        public TextReaderData(string fileName, string text)
        {
            this.fileName = fileName;
            this.text = text;
        }
    }
    //
    // Here was the trick:
    // You need to either write a custom serialization implementation, (or write a
    // custom "collection" to do this too)...
    // The format needs to be:
    // <class-name>
    // {
    //<prop-name>stringofval</prop-name>
    //</class-name>
    // The value has to be with some "known" mechanism to turn it into the right class too..
    // For this particulat XmlSerialzier needs to be modified...
    //
    // The ClassFactory pattern would be nice here - potentially - I wonder if there is
    // a built-in .Net pattern to use instead though???
    [Serializable()]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class OptionCollection : IEnumerable, ICustomTypeDescriptor
    {
        /// <summary>
        /// Entries are keyed by the option's Guid. Each key must match the option's OptionId, or
        /// lookups and Remove miss.
        /// </summary>
        protected System.Collections.Hashtable mOptions;
        string mOptionsAsString;
        protected OptionTableType mTableType = OptionTableType.Detail;
        public OptionCollection()
        {
            mOptions = new System.Collections.Hashtable();
        }

        public void AddOption(IOption opt)
        {
            lock (mOptions.SyncRoot)
            {
                // Adding an option with an existing Guid replaces the one already stored instead
                // of adding a second.
                this[opt.OptionId] = opt;
            }
        }



        // find the first instance of the Option with a given name.
        // Need to search through and make syre TYPE is the same!!!
        public IOption FindByName(string theName)
        {
            lock (mOptions.SyncRoot)
            {
                foreach (System.Collections.DictionaryEntry d in mOptions)
                {
                    // The first match follows Hashtable order, which is not fixed, so with
                    // duplicate names the result is arbitrary.
                    IOption opt = d.Value as IOption;
                    if (opt.Name == theName)
                    {
                        return opt;
                    }
                }
            }
            return null;
        }

        // Find a particular option by Identifier
        public Option FindByIdentifier(string identifier)
        {
            // Don't lock - don't expect time critical code for this.
            foreach (System.Collections.DictionaryEntry d in mOptions)
            {
                // An entry that does not derive from Option gives null, and reading its Identifier
                // throws.
                Option opt = d.Value as Option;
                if (opt.Identifier == identifier)
                {
                    return opt;
                }
            }
            return null;
        }
        public System.Collections.IEnumerator GetEnumerator()
        {
            return mOptions.Values.GetEnumerator();
        }

        // A way to get at the underlying type...
        // This is strictly a "bridge" to the underlying OptionCollectionType (which is the GUID for "ALL" options).
        public string OptionCollectionType
        {
            get
            {
                // The type option is created the first time it is needed. KnownOptions must have
                // that prototype registered, or a null entry is stored and the ToString on the
                // next line throws.
                if (!mOptions.Contains(KnownOptions.OptionCollectionTypeGuid))
                {
                    mOptions[KnownOptions.OptionCollectionTypeGuid] = KnownOptions.CreateOption(KnownOptions.OptionCollectionTypeGuid);
                }
                return this[KnownOptions.OptionCollectionTypeGuid].ToString();
            }
            set
            {
                if (!mOptions.Contains(KnownOptions.OptionCollectionTypeGuid))
                {
                    mOptions[KnownOptions.OptionCollectionTypeGuid] = KnownOptions.CreateOption(KnownOptions.OptionCollectionTypeGuid);
                }
                this[KnownOptions.OptionCollectionTypeGuid].OptionValue = value;
            }
        }

        // Look through the given collections -- and return a collection which represntes the differences.
        // essentially this is what happens when a UI updates this colleciton - figure out what is different
        // and only propagate THAT.

        // Note - this still doesn't work quite right because nothing is hooked up - but should eventually be better.
        public OptionCollection Differences(OptionCollection NewValues)
        {
            OptionCollection difs = new OptionCollection();
            lock (mOptions.SyncRoot)
            {
                // Options only in this collection are never reported, so removals do not show up
                // in the result.
                foreach (System.Collections.DictionaryEntry ith in NewValues.mOptions)
                {
                    if (mOptions.ContainsKey(ith.Key))
                    {
                        IOption oldOption = mOptions[ith.Key] as IOption;
                        IOption newOption = NewValues.mOptions[ith.Key] as IOption;
                        // CompareTo can throw when the two options have different runtime types.
                        if (oldOption.CompareTo(newOption) != 0)
                        {
                            // Clones are stored so that later edits to NewValues do not change the
                            // result.
                            difs.AddOption(newOption.Clone());
                        }
                    }
                    else
                    {
                        IOption newOption = NewValues.mOptions[ith.Key] as IOption;
                        difs.AddOption(newOption.Clone());
                    }
                }
            }
            return difs;
        }

        public bool OptionExists(string id)
        {
            return mOptions.ContainsKey(new Guid(id));
        }
        public bool OptionExists(Guid guid)
        {
            return mOptions.ContainsKey(guid);
        }

        // This is "the" main community to get the current state of a given collection into
        // another version of the collection.  This is how attributes and the like become
        // updated when they change and get brought back to the expert.
        public void ApplyOptions(OptionCollection NewValues)
        {
            lock (mOptions.SyncRoot)
            {
                foreach (System.Collections.DictionaryEntry ith in NewValues.mOptions)
                {
                    // Existing options take only the new value; the name, the table flags and the
                    // other metadata stay as they were.
                    if (mOptions.ContainsKey(ith.Key))
                    {
                        IOption oldOption = mOptions[ith.Key] as IOption;
                        IOption newOption = NewValues.mOptions[ith.Key] as IOption;
                        if (newOption != null)
                        {
                            oldOption.OptionValue = newOption.OptionValue;
                        }
                    }
                    else
                    {
                        IOption newOption = ith.Value as IOption;
                        // A new option is cloned so this collection does not share the instance
                        // with NewValues.
                        IOption clonedOption = newOption.Clone();
                        AddOption(clonedOption);
                    }
                }
            }

        }

        // This is a simple "serializable" array list of descriptor information
        // it is needed so we can "ship" options across the wire - serialzation/deserial.
        public ArrayList SimpleDescriptors
        {
            get
            {
                ArrayList theList = new ArrayList();
                lock (mOptions.SyncRoot)
                {
                    foreach (System.Collections.DictionaryEntry entry in mOptions)
                    {
                        IOption opt = entry.Value as IOption;
                        theList.Add(opt.SimpleOptionDescriptor);
                    }
                }
                return theList;
            }
            set
            {
                ArrayList simpleList = value;
                // A null value throws here. Descriptors whose Guid is unknown are skipped, and an
                // error on one item is dropped so the rest still apply.
                foreach (object o in simpleList)
                {
                    try
                    {
                        SimpleOptionDescriptor simpleOption = o as SimpleOptionDescriptor;
                        Guid theId = simpleOption.ID;
                        IOption anOption = null;
                        if (mOptions.ContainsKey(theId))
                        {
                            anOption = mOptions[theId] as IOption;
                            anOption.SimpleOptionDescriptor = simpleOption;
                        }

                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }
        #region Collection properties
        public int Count
        {
            get
            {
                return mOptions.Count;
            }
        }
        // Accessors for the given options - which must be set in each item.
        #region Indexer (Guid)
        // Accessors for the given options - which must be set in each item.
        #endregion
        public IOption this[Guid index]
        {
            get
            {
                // An unknown Guid gives null instead of throwing.
                return mOptions[index] as IOption;
            }
            set
            {
                mOptions[index] = value;
            }
        }
        #region Indexer (string)
        #endregion
        public IOption this[string key]
        {
            get
            {
                return this[new Guid(key)];
            }
            set
            {
                // The option's Guid string has to match key exactly, in the lowercase dashed form
                // that Guid.ToString produces, so an uppercase key throws even when it names the
                // same Guid.
                if (value.OptionId.ToString() != key)
                {
                    throw new Exception("OptionID must match collection key");
                }
                this[new Guid(key)] = value;
            }


        }




        public void Remove(string theOptionID)
        {
            Remove(new Guid(theOptionID));
        }
        public void Remove(Guid theOptionID)
        {
            // Don't allow removing the INTERNAL library options
            if (theOptionID != KnownOptions.OptionCollectionTypeGuid)
            {
                mOptions.Remove(theOptionID);
            }
        }

        public void Remove(IOption theOption)
        {
            Remove(theOption.OptionId);
        }

        #endregion
        #region Cloning
        public OptionCollection Clone()
        {
            OptionCollection theCopy = new OptionCollection();
            // The clone does not take over mTableType, so a cloned collection goes back to showing
            // Detail.
            foreach (IOption opt in mOptions.Values)
            {
                IOption copyOption = opt.Clone();
                theCopy[opt.OptionId] = copyOption;
            }
            return theCopy;
        }

        #endregion



        // Useful to be able to merge two sets together.
        // it has to be done "whole" object to null values
        // won't get copied...
        public void AddOptions(OptionCollection theOptions, bool asDefaults)
        {
            // newOption is not reset on each pass, so with asDefaults an item that is skipped adds
            // the previous item again instead of nothing.
            IOption newOption = null;
            if (theOptions == null)
                return;
            foreach (IOption opt in theOptions)
            {
                if (asDefaults)
                {
                    // The identifier is never added as a default.
                    if ((opt is IDefaultable) && (opt.OptionId != KnownOptions.IdentifierGuid))
                    {
                        newOption = new DefaultOption(opt as IDefaultable);
                    }
                }
                else
                {
                    newOption = opt.Clone();
                }
                if (newOption != null)
                {
                    this[newOption.OptionId] = newOption;
                }
            }
        }
        // Do this ugly loop too - for performance
        public override string ToString()
        {
            string theReturn = string.Empty;
            // This locks the collection object, while other members lock mOptions.SyncRoot, so the
            // two do not exclude each other.
            lock (this)
            {
                ArrayList list = new ArrayList(mOptions.Values);
                // The entries are sorted by name so the text comes out the same each time,
                // whatever the Hashtable order.
                list.Sort(new OptionNameComparer());
                foreach (IOption opt in list)
                {
                    if (opt.ColumnData.GetColumnIncluded(OptionTableType.Summary))
                    {
                        theReturn += string.Format("{0}: {1}\n", opt.Name, opt.ToString());
                    }
                }
            }
            return theReturn;
        }

        // return the list of names for included summary options.
        public ArrayList GetOptionNames()
        {
            ArrayList names = new ArrayList();
            lock (this)
            {
                foreach (IOption opt in this)
                {
                    if (opt.ColumnData.GetColumnIncluded(OptionTableType.Summary))
                    {
                        names.Add(opt.Name);
                    }
                }
            }
            return names;
        }

        // a hack for the demo...
        public void XmlSerialize(string filename)
        {
            IOption[] opts = new IOption[mOptions.Count];
            mOptions.Values.CopyTo(opts, 0);
            // The serializer is built for Option[], so every entry has to be an Option.
            XmlSerializer ser = new XmlSerializer(typeof(Option[]));
            using (TextWriter w = new StreamWriter(filename))
            {
                ser.Serialize(w, opts);
            }
        }

        public void Merge(OptionCollection options)
        {
            foreach (IOption opt in options)
            {
                if (!OptionExists(opt.OptionId))
                {
                    // Merge adds the instances themselves without cloning, so both collections
                    // share them, and existing Guids are not overwritten.
                    AddOption(opt);
                }
            }
        }
        #region ICustomTypeDescriptor Members

        public string GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }

        public AttributeCollection GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }

        public String GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        public TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }

        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        public PropertyDescriptor GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(this, true);
        }

        public object GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        public EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }


        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            return GetProperties();
        }

        public OptionTableType TableType
        {
            get
            {
                return mTableType;
            }
            set
            {
                mTableType = value;
            }
        }
        public PropertyDescriptorCollection GetProperties()
        {
            // Only options visible in mTableType appear in the property grid; setting TableType
            // changes the list of properties it shows.
            PropertyDescriptorCollection returnProperties = new PropertyDescriptorCollection((PropertyDescriptor[])null);

            foreach (IOption opt in mOptions.Values)
            {
                if (opt.ColumnData.GetColumnVisible(mTableType))
                {
                    returnProperties.Add(new OptionCollectionPropertyDescriptor(opt));
                }
            }
            return returnProperties;
        }

        #endregion
    }




    public class OptionCollectionPropertyDescriptor : PropertyDescriptor
    {
        private IOption mOption;
        public OptionCollectionPropertyDescriptor(IOption opt)
            : base(opt.Name, null)
        {
            mOption = opt;
        }

        public IOption Option
        {
            get
            {
                return mOption;
            }
        }

        public override AttributeCollection Attributes
        {
            get
            {
                return TypeDescriptor.GetAttributes(mOption);
            }
        }

        public override string Category
        {
            get
            {
                return mOption.Category;
            }
        }

        public override System.ComponentModel.TypeConverter Converter
        {
            get
            {
                return mOption.GetTypeConverter();
            }
        }

        public override bool CanResetValue(object component)
        {
            return true;
        }

        public override Type ComponentType
        {
            get
            {
                return mOption.GetType();
            }
        }

        public override string DisplayName
        {
            get
            {
                return mOption.Name;
            }
        }
        public override string Description
        {
            get
            {
                return mOption.Description;
            }
        }
        public override object GetValue(object component)
        {
            return mOption.TableValue;
        }

        public override bool IsReadOnly
        {
            get
            {
                return !mOption.ColumnData.TableEdit;
            }
        }

        public override string Name
        {
            get
            {
                return mOption.ToString();
            }
        }

        public override Type PropertyType
        {
            get
            {
                // A null value reports the type DBNull.
                return mOption.TableValue.GetType();
            }
        }

        public override void ResetValue(object component)
        {

        }

        public override bool ShouldSerializeValue(object component)
        {
            return true;
        }

        public override void SetValue(object component, object value)
        {
            // This goes through SetValue(object), so a null value throws.
            mOption.SetValue(value);
        }

        public override object GetEditor(Type editorBaseType)
        {
            object specialized = mOption.GetSpecializedEditor();
            if (specialized != null)
                return specialized;

            return base.GetEditor(editorBaseType);
        }

        // need a way to look at the order of the underlying property
        public int Order
        {
            get
            {
                Option o = (mOption as Option);
                if (o != null)
                    return o.Order;
                else
                    return 0;
            }
        }

    }

}
