using System;
using System.Data;
using System.ComponentModel;
using System.Runtime.Serialization;
using Renlerix.Utility.Collections;

namespace Renlerix.Utility.Options
{
    // First step was to create an interface (the basic capabilities needed of a property)
    // Next - the high "AI" it had, leant toward making a generic piece of code to
    // implement the interface common properties - which in this case is KNOWING enough to 
    // implemnet IOption.
    //
    // We also need to deal with some wierdness in a collection... you see the "things"
    // in the collection are Options... they are not individually exposed to the system as
    // properties in the OptionsControl.  
    //
    // The Class
    //
    /// <summary>
    /// Represents a specific piece of meta-data as required by the system.  The individual option directly exposed as
    /// properties in a control bound to the underlying options collection.  This base class provides "default"
    /// implementation for all the basic properties needed by the system.  More complicated/user base data types
    /// (i.e., these things Renlerix does not provide) can derive from this class. 
    /// </summary>
    /// <seealso cref="StringOption">StringOption</seealso>
    [Serializable()]
    [TypeConverter(typeof(Option))]
    public abstract class Option : IOption, IComparable, IDefaultable, IColumnData, IOptionValidator, ISerializable
    {
        /// <summary>
        /// Marker for "no width or height set"; mWidth and mHeight start at this value until a
        /// caller or a copied option sets them.
        /// </summary>
        public const int NoDefault = -1;

        // Name        
        protected string mCategory = "Misc";

        protected Guid mOptionId;
        protected string mName;

        protected string mDescription;
        private bool mReadOnly;
        private bool mTableEdit;
        private bool mActive;
        private OptionTableType mTablesTypes;
        private IOptionValidator mValidator;
        //
        // Table Stuff - may need to hack toget other properties in??
        //  
        protected IColumnData mColumnData;
        /// <summary>
        /// Both arrays are indexed by the int value of OptionTableType and hold one slot per table
        /// type below All, so All itself has no slot here.
        /// </summary>
        protected bool[] mVisibleTables;
        protected bool[] mIncludedTables;
        protected int mWidth = NoDefault;
        protected int mHeight = NoDefault;
        private int order;
        private string identifier;


        // This function will construct an instance of us from a serialized
        // version of the data we.
        protected Option(SerializationInfo info, StreamingContext context)
        {
            // The deserializing path skips the default constructor, so the option has to point its
            // column data and validator back at itself here, or ColumnData and OptionValidator
            // would stay null.
            mColumnData = this;
            mValidator = this;
            mName = info.GetString("Name");
            mDescription = info.GetString("Desc");
            mOptionId = new Guid(info.GetString("ID"));
            mCategory = info.GetString("Cat");
            mReadOnly = info.GetBoolean("ReadOnly");
            mTableEdit = info.GetBoolean("TblEdit");
            mActive = info.GetBoolean("Act");
            // These arrays are taken as written, so their length follows the writer's
            // OptionTableType rather than the current enum; a shorter array makes later index
            // lookups throw.
            mVisibleTables = info.GetValue("VisTbls", typeof(bool[])) as bool[];
            mIncludedTables = info.GetValue("IncTbls", typeof(bool[])) as bool[];
            mWidth = info.GetInt32("Width");
            mHeight = info.GetInt32("Height");

            // SetValue runs after the base fields are read but before a derived constructor body,
            // so an override must not depend on fields that the derived constructor sets.
            string val = info.GetString("Value");
            // a marker value means "null" - a way to flag this without 
            // using hundreds of bytes.
            if (val != "&&***&&*&*null")
            {
                SetValue(val);
            }


            // Version "2" adds Order, and "3" adds Identifier as well. Any other version leaves
            // order at 0 and identifier null. GetObjectData always writes "3", so a new field
            // needs a new case here.
            string version = info.GetString("Version");
            switch (version)
            {
                case "2":
                    order = info.GetInt32("Order");
                    break;

                case "3":
                    order = info.GetInt32("Order");
                    identifier = info.GetString("Identifier");
                    break;
            }



        }

        // This will serialize out the bits the make a collection up
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Every key written here must be read under the same name in the serialization
            // constructor; renaming one on either side breaks loading of saved data.
            info.AddValue("Version", "3");
            info.AddValue("Name", mName);
            info.AddValue("Desc", mDescription);
            info.AddValue("ID", mOptionId.ToString());
            info.AddValue("Cat", mCategory);
            info.AddValue("ReadOnly", mReadOnly);
            info.AddValue("TblEdit", mTableEdit);
            info.AddValue("Act", mActive);
            info.AddValue("Width", mWidth);
            info.AddValue("Height", mHeight);
            // A null value is written as the sentinel because the reader treats any other string
            // as a real value and passes it to SetValue.
            if (OptionValue == null)
            {
                info.AddValue("Value", "&&***&&*&*null");
            }
            else
            {
                info.AddValue("Value", OptionValue.ToString());
            }

            info.AddValue("VisTbls", mVisibleTables);
            info.AddValue("IncTbls", mIncludedTables);
            info.AddValue("Order", order);
            info.AddValue("Identifier", identifier);


        }

        #region Construction

        // Called when constructed - sets up default Parameters
        public Option()
        {
            mName = "Option Name";
            mDescription = "Option Description";
            mValidator = this;
            mColumnData = this;
            // mColumnData is this object, so this sets mTableEdit; it comes before InitTables,
            // which touches only the table arrays.
            mColumnData.TableEdit = true;
            InitTables();
            Active = true;
        }

        // Helper sets up default tables
        private void InitTables()
        {
            // The arrays get one slot per table type below All. GetColumnIncluded answers All
            // without indexing, so All needs no slot.
            mVisibleTables = new bool[(int)OptionTableType.All];
            mIncludedTables = new bool[(int)OptionTableType.All];
            for (int indx = 0; indx < mVisibleTables.Length; indx++)
            {
                mVisibleTables[indx] = true;
            }
            for (int indx = 0; indx < mVisibleTables.Length; indx++)
            {
                mIncludedTables[indx] = true;
            }
            // don't show summary by default
            mVisibleTables[(int)OptionTableType.Summary] = false;
        }


        public Option(Guid id, string name, string description)
            : this()
        {
            this.OptionId = id;
            this.Name = name;
            this.Description = description;

        }
        #endregion
        // Named SimpleOptionDescriptor
        // As like SimpleProperty (and soon to kick that out!)
        [Browsable(false)]
        public virtual SimpleOptionDescriptor SimpleOptionDescriptor
        {
            get
            {
                // Only the Detail table flags travel in the descriptor; the include and visible
                // settings for every other table are neither sent nor changed by the setter.
                SimpleOptionDescriptor simple = new SimpleOptionDescriptor();
                simple.ID = OptionId;
                simple.Name = this.Name;
                simple.Type = this.GetType().ToString();
                simple.Value = this.ToString();
                simple.Identifier = identifier;
                simple.DetailIncluded = mIncludedTables[(int)OptionTableType.Detail];
                simple.DetailVisible = mVisibleTables[(int)OptionTableType.Detail];
                return simple;
            }
            set
            {
                Name = value.Name;
                OptionId = value.ID;
                // The descriptor value is applied as a string, so the derived SetValue(string)
                // decides how it is parsed and what a bad value does.
                SetValue(value.Value);
                Identifier = value.Identifier;
                mIncludedTables[(int)OptionTableType.Detail] = value.DetailIncluded;
                mVisibleTables[(int)OptionTableType.Detail] = value.DetailVisible;
            }


        }


        // Makes a deep copy of the item
        //
        // This still is not really finished up - just look at derived classes
        // and help... (we could do this as its currently "setup" and track each
        // derived class implementation too).
        protected virtual void CopyTo(IOption theCopy)
        {
            // Copy order matters only in the last steps: ReadOnly is copied before Active, and
            // TableEdit comes through CopyColumnData, so a read-only copy still reports TableEdit
            // false because of the getter check.
            theCopy.Category = Category;
            theCopy.Description = Description;
            theCopy.Name = Name;
            theCopy.OptionId = OptionId;
            // The value is assigned by reference, so a mutable value object ends up shared between
            // the copy and the original.
            theCopy.OptionValue = this.OptionValue;
            // UpdateValidation replaces the copy's validator with this option's validator object.
            // The copy can therefore keep a reference to the original as its validator, not to
            // itself.
            theCopy.OptionValidator.UpdateValidation(this.OptionValidator);
            theCopy.ColumnData.CopyColumnData(ColumnData);
            // Order and Identifier live only on Option, so an IOption that does not derive from
            // Option skips them.
            if (theCopy as Option != null)
            {
                (theCopy as Option).Order = Order;
                (theCopy as Option).Identifier = Identifier;
            }
            if (theCopy is IDefaultable)
                (theCopy as IDefaultable).ReadOnly = this.ReadOnly;
            theCopy.Active = this.Active;

        }

        public virtual void CopyColumnData(IColumnData theData)
        {
            TableEdit = theData.TableEdit;
            // The loop stops before All, which has no slot in the arrays.
            for (int indx = 0; indx < (int)OptionTableType.All; indx++)
            {
                OptionTableType ind = (OptionTableType)indx;
                // This reads the source's table flags through its getters but writes both flags
                // back together, so the two arrays stay in step.
                SetColumnTableInfo(ind, theData.GetColumnIncluded(ind), theData.GetColumnVisible(ind));
            }
            DefaultWidth = theData.DefaultWidth;
            DefaultHeight = theData.DefaultHeight;


        }

        // Nice to have - a way
        // of making a "this is what you get" version
        // of the ToString - of what IS in an option
        public override string ToString()
        {
            return Name;
        }


        // Creates a data Column that maps to us.
        // This may (or may not) actually exist in
        // the context of a table...
        // For instance - should this be bool readonly??
        public OptionDataColumn CreateDataColumn(OptionTableType theType)
        {
            // A null return means the option takes no column in that table; callers must check for
            // it.
            if (GetColumnIncluded(theType))
            {
                return new OptionDataColumn(this, theType);
            }
            else
            {
                return null;
            }
        }
        //---------------------------------------------------------------------------
        // IColumnData implementation
        //---------------------------------------------------------------------------
        /// <summary>
        /// Returns the DataTable column name of this UI Property mapped to 
        /// a DataColumn
        /// </summary>
        /// <value></value>
        public string DataColumnName
        {
            get
            {
                // The column name is the Guid string, so two options with the same Guid collide in
                // one DataTable.
                return OptionId.ToString();
            }
        }

        public bool GetColumnIncluded(OptionTableType theType)
        {
            // All has no array slot, so it is answered directly; passing All to GetColumnVisible
            // or SetColumnTableInfo indexes past the end and throws.
            if (theType == OptionTableType.All)
            {
                return true;
            }
            else
            {
                return mIncludedTables[(int)theType];
            }
        }

        public bool GetColumnVisible(OptionTableType theType)
        {
            return mVisibleTables[(int)theType];
        }

        public void SetColumnTableInfo(OptionTableType theType, bool included, bool visible)
        {
            mIncludedTables[(int)theType] = included;
            mVisibleTables[(int)theType] = visible;
        }
        public bool Active
        {
            get
            {
                return mActive;
            }
            set
            {
                mActive = value;
            }
        }

        #region IOption properties
        /// <summary>
        /// Allows for the given property to be "active" or now.  This is at some point the basis for an INI
        /// file - which I believe will live in the SharedOptionDefinitions object - and be a OptionCollection.
        /// </summary>		
        #region Active
        /// <summary>
        /// Allows for the given property to be "active" or now.  This is at some point the basis for an INI
        /// file - which I believe will live in the SharedOptionDefinitions object - and be a OptionCollection.
        /// </summary>		
        #endregion
        // The Unique ID of option (as a string representation of "Guid"
        #region OptionId
        // The Unique ID of option (as a string representation of "Guid"
        #endregion
        [Browsable(false)]
        public Guid OptionId
        {
            get
            {
                return mOptionId;
            }
            set
            {
                mOptionId = value;
            }
        }
        // Name of the Option (if part of attributes it is the attribute name)
        #region Name
        // Name of the Option (if part of attributes it is the attribute name)
        #endregion
        [Browsable(false)]
        public string Name
        {
            get
            {
                return mName;
            }
            set
            {
                mName = value;
            }
        }

        // This is the "category" - this is really for UI only - but makes sense
        // here (as a string so it can be localized!!)
        #region Category
        // This is the "category" - this is really for UI only - but makes sense
        // here (as a string so it can be localized!!)
        #endregion
        [Browsable(false)]
        public string Category
        {
            get
            {
                return mCategory;
            }
            set
            {
                mCategory = value;
            }
        }

        // Description - this is probably a ToolTip in the UI
        #region Description
        // Description - this is probably a ToolTip in the UI
        #endregion		
        [Browsable(false)]
        public string Description
        {
            get
            {
                return mDescription;
            }
            set
            {
                mDescription = value;
            }
        }

        #endregion

        // Derived classes should implement this to turn the string into
        // the class data (if a complicated type - one should consider "stringize"/"destringize"
        // methods in the class definition??
        // Sets an option's value from the string representation.
        // See GetOptionValueForXml as well		
        public abstract void SetValue(string val);
        // Helper to map from passed in string to underlying machanism.
        // Not sure about this... needed perhaps for "GetOptionValueForXml"
        // to "know" what is there - if so - we might need accessors
        public abstract object OptionValue
        {
            get;
            set;
        }

        // this used to be the ToString... however
        // the options are long and a good ToString
        // should translate/conver into a more readable
        // form most of the time
        public virtual string GetOptionValueForXml()
        {
            // This throws when OptionValue is null, unlike TableValue, which maps null to DBNull.
            return OptionValue.ToString();
        }

        // Abstract functions to derived classes
        // Clones an Option, with it's current values.  This is a deep copy - so cloning a
        // Collection will get every item in the collection too.
        #region Clone
        // Clones an Option, with it's current values.  This is a deep copy - so cloning a
        // Collection will get every item in the collection too.
        #endregion
        protected abstract IOption CreateNew();

        // Since there is no way (at this time) to indicate a min/max, derived
        // classes can override these methods to allow the TypeEditors to
        // know there are min/max allowed values...
        public virtual void SetMaxValue(object val) { }
        public virtual void SetMinValue(object val) { }

        // this function takes a variant type, and trys to set the value of the property (if possible)
        [Browsable(false)]
        public virtual void SetValue(object val) { SetValue(val.ToString()); }
        // Should return an object which can represents a given data type as closely as possible (for instance say an Int Option would return a 
        // Int32) - and the Clocks style Collection Editor would then "Understand" how to interpret this back to an Option...
        // This is the whole trick - and where we want to be a little genertic - this is the only thing needed to get enough
        // intelligence out of the "Type Converters"
        [Browsable(false)]
        public virtual object GetSpecializedEditor() { return null; }

        // If a derived class wants to provide addiotional TypeConverter interaction they can...
        // Default return the TypeConverter for the OptionTableType of the Data
        [Browsable(false)]
        public virtual TypeConverter GetTypeConverter()
        {
            // This asks for a converter for the value's instance, which is DBNull when the value
            // is null.
            return TypeDescriptor.GetConverter(TableValue);
        }
        #region Clone
        // Clones an Option, with it's current values.  This is a deep copy - so cloning a
        // Collection will get every item in the collection too.
        #endregion
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual IOption Clone()
        {
            // CreateNew gives a fresh instance of the derived type, and CopyTo then fills in the
            // shared state. Derived classes with extra fields must copy those fields in a CopyTo
            // override. The Synchronized attribute locks on this instance only while cloning.
            IOption theCopy = CreateNew();
            CopyTo(theCopy);
            return theCopy;
        }

        #region IDataColumn stuff
        public virtual Type TableColumnType
        {
            get
            {
                // A null value gives the type DBNull, not the option's declared type.
                return TableValue.GetType();
            }
        }

        // Adds this piece o data to the given data row - since we are derived classed, we can use our
        // base function - derived classes can override for fancier behavior
        public virtual void AddToRow(DataRow theRow)
        {
            // The row's table must already hold a column named by the Guid string, or this indexer
            // throws.
            theRow[ColumnData.DataColumnName] = TableValue;
        }

        public virtual object TableValue
        {
            get
            {
                if (OptionValue == null)
                {
                    // DBNull is what DataRow and DataTable expect for a missing value; plain null
                    // is not accepted in its place.
                    return DBNull.Value;
                }
                else
                {
                    return OptionValue;
                }
            }
        }


        public virtual bool TableEdit
        {
            get
            {
                // ReadOnly takes priority: while it is set, the stored flag is kept but reported
                // as false.
                if (mReadOnly)
                {
                    return false;
                }
                return mTableEdit;
            }
            set
            {
                mTableEdit = value;
            }
        }
        #region IColumnData Properties
        public virtual IColumnData ColumnData
        {
            get
            {
                return mColumnData;
            }
        }
        public virtual int DefaultWidth
        {
            get
            {
                return mWidth;
            }
            set
            {
                mWidth = value;
            }
        }
        public virtual int DefaultHeight
        {
            get
            {
                return mHeight;
            }
            set
            {
                mHeight = value;
            }
        }

        #endregion

        #endregion

        #region IOptionValidator implementation
        public virtual IOptionValidator OptionValidator
        {
            get
            {
                return mValidator;
            }
            set
            {
                mValidator = value;
            }
        }
        #endregion

        #region IDefaultOption

        public virtual IDefaultOption CreateDefaultOption()
        {
            // DefaultOption gets its ReadOnly set from here as well.
            DefaultOption theDefault = new DefaultOption(this);
            theDefault.ReadOnly = ReadOnly;
            return theDefault;
        }

        public IOption DefaultOption
        {
            get
            {
                // The option is its own default, so UpdateDefaultOptionValue writes straight into
                // this option's value.
                return this;
            }
        }
        public virtual void UpdateDefaultOptionValue(object theValue)
        {
            OptionValue = theValue;
        }
        public bool ReadOnly
        {
            get
            {
                return mReadOnly;
            }
            set
            {
                mReadOnly = value;
            }
        }
        #endregion

        #region IOptionValidator Implementation
        // Tests the validity of the given value.


        // Functions now implemented to allow supporting Backward Compatibility... (at least as
        // far as derived classes "old" interfaces - who knows what else may see this!)
        //
        public bool Validate(object theNewValue, ref string errorMessage)
        {
            // The base validator accepts every value; derived classes supply any real check.
            return true;
        }


        // This routine for instance - trys to get clone the property we are passing in - this is
        // a hack - we need to validate the property i is of the *right* time - perhaps through
        // a factory (hardcoded or dymanic) - to then do a more "setvalue" vs UpdateValidation.
        public void UpdateValidation(object objectValidatorChangeParams)
        {
            // Any argument that is not an IOptionValidator is ignored without an error.
            if (objectValidatorChangeParams is IOptionValidator)
            {
                OptionValidator = objectValidatorChangeParams as IOptionValidator;
            }
        }
        #endregion

        #region IOption Properties
        // Allows an option to be ordered (possible number 1, 2 or millions of options in
        // a collection
        public int Order
        {
            get
            {
                return order;
            }
            set
            {
                order = value;
            }
        }

        // Allow identify numbers etc to be held over
        // this is in the wrong place - perhaps
        // but it allows things to be storable
        public string Identifier
        {
            get
            {
                return identifier;
            }
            set
            {
                identifier = value;
            }
        }
        #endregion


        #region IComparable Members

        /// <summary>
        /// Equal means the values compare equal; StringOption compares only its value, not the Guid
        /// or the name.
        /// </summary>
        public abstract int CompareTo(object obj);


        #endregion

        public bool Equals(string optionId)
        {
            // The Guid constructor throws if optionId is null or is not a Guid string.
            return mOptionId.CompareTo(new Guid(optionId)) == 0;
        }


    }
}
