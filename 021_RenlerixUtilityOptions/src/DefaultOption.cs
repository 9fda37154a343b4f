/*
 * Wraps a shared default option from an IDefaultable and keeps a private override copy, which is
 * cloned from the default the first time anything writes to it. Property reads go through
 * ReturnOption. Property writes go through NewOption, so the shared default is never changed by
 * this wrapper. IsModified only reports whether the override copy exists, and ResetOption drops
 * the copy.
 */
using System;
using System.Data;
using System.ComponentModel;

namespace Renlerix.Utility.Options {
	[ Serializable() ] 
	public class DefaultOption : IDefaultOption {
		
		private IDefaultable mDefaultable;
		private IOption mNewOption; 
		private Guid mNewGuid;
		private string mNewName;
		private string mNewCategory = "Misc";
		private bool mReadOnly;
		
		/// <summary>
		/// Passes the default's own ID and name, so the setters find no difference, no override
		/// copy is made and IsModified stays false.
		/// </summary>
		public DefaultOption(IDefaultable defaultableOption) : this(defaultableOption, defaultableOption.DefaultOption.OptionId, defaultableOption.DefaultOption.Name) {
			
		}

		public DefaultOption(IDefaultable defaultableOption, Guid optionGuid, string name) {
			this.mDefaultable = defaultableOption;
			this.NewID = optionGuid;
			this.NewName = name;
		}

		public SimpleOptionDescriptor SimpleOptionDescriptor {
			get {
				return new SimpleOptionDescriptor();
			}
			set {
				
			}

		}

		public string GetOptionValueForXml() {
			return this.ReturnOption.GetOptionValueForXml();
		}

		/// <summary>
		/// On first access this clones the default and stamps the stored ID and name onto the
		/// clone. A null stored name keeps the default's name. From then on every write lands on
		/// this copy.
		/// </summary>
		protected IOption NewOption {
			get {
				if(mNewOption == null) {
					mNewOption = mDefaultable.DefaultOption.Clone();
					
					if(mNewGuid != (mNewOption.OptionId)) {
						mNewOption.OptionId = this.NewID;
					}

					if (mNewName != (null)) {
						mNewOption.Name = this.NewName;
					}
				}
				return mNewOption;
			}
		}

		protected string NewCategory {
			get {
				return mNewCategory;
			}
			set {
				mNewCategory = value;
				// The stored category is kept even when it equals the default's category; only a
				// different one forces the override copy to exist.
				if(mNewCategory != mDefaultable.DefaultOption.Category) {
					NewOption.Category = value;	
				}
			}
		}

		protected string NewName {
			get {
				return mNewName;
			}
			set {
				mNewName = value;
				// As with NewCategory, only a name that differs from the default's name creates
				// the override; an equal name is remembered but changes nothing.
				if(mNewName != mDefaultable.DefaultOption.Name) {
					NewOption.Name = value;
				}
			}
		}

		protected Guid NewID {
			get {
				return mNewGuid;
				
			}
			set {
				mNewGuid = value;
				// A constructor ID that differs from the default's ID therefore leaves the wrapper
				// modified from the moment it is built.
				if(mNewGuid != mDefaultable.DefaultOption.OptionId) {
					NewOption.OptionId = value;
				}	
			}
		}

		/// <summary>
		/// When an override exists it is returned directly. Otherwise NewOption builds a temporary
		/// clone, that clone is cloned again, and ResetOption discards the temporary. An untouched
		/// wrapper thus hands out a fresh copy of the default on each read, and edits made to that
		/// copy are lost.
		/// </summary>
		public IOption ReturnOption {
			get {
				if(IsModified)
				return NewOption;
				else {
					IOption option = NewOption.Clone();
					ResetOption();
					return option;
				}
			}
		}

		/// <summary>
		/// ReadOnly is checked in both SetValue overloads; the write then creates the override if
		/// there is none yet.
		/// </summary>
		public void SetValue(string val){
			if(ReadOnly) {
				throw new Exception("This option may not be modified");
			}
			NewOption.SetValue(val);
		}

		public virtual void SetValue(Object val) {
			if(ReadOnly) {
				throw new Exception("This option may not be modified");
			}
			NewOption.SetValue(val);
		}

		public int CompareTo(Object o)	{
			return this.ReturnOption.CompareTo(o);
		}

		public virtual object GetSpecializedEditor() {
			return ReturnOption.GetSpecializedEditor();
		}

		public virtual TypeConverter GetTypeConverter() {
			return ReturnOption.GetTypeConverter();
		}

		/// <summary>
		/// Each setter writes through NewOption, so assigning any of these properties, even to its
		/// current value, creates the override and makes IsModified true.
		/// </summary>
		public Guid OptionId	{
			get {
				return ReturnOption.OptionId;
			}
			set {
				NewOption.OptionId = value;
			}
		}

		public string Name
		{
			get {
				return ReturnOption.Name;
			}
			set {
				NewOption.Name = value;
			}
		}
		
		public string Category {
			get {
				return ReturnOption.Category;
			}
			set {
				NewOption.Category = value;
			}
		}

		public string Description
		{
			get {
				return ReturnOption.Description;
			}
			set {
				NewOption.Description = value;
			}
		}

		public bool Active {
			get {
				return ReturnOption.Active;
			}
			set {
				NewOption.Active = value;
			}
		}

		/// <summary>
		/// The copy starts from the same defaultable with the default's ID and name. Only a
		/// modified source then passes on its name, ID, value, description and active flag, which
		/// gives the copy its own override.
		/// </summary>
		public IOption Clone() {
			DefaultOption theCopy = new DefaultOption(this.mDefaultable);
			IOption theCopyOption = this.ReturnOption.Clone();
			theCopy.ReadOnly = this.ReadOnly;
			if(IsModified){
				theCopy.ChangeName(this.mNewName);
				theCopy.ChangeID(this.mNewGuid);
				theCopy.OptionValue = theCopyOption.OptionValue;
				theCopy.Description = theCopyOption.Description;
				theCopy.Active = theCopyOption.Active;
			}
			return theCopy;
		}
		
		public Object OptionValue	{
			get
			{
				return ReturnOption.OptionValue;
			}
			set
			{
				NewOption.OptionValue = value;
			}
		}

		public Object TableValue {
			get {
				return ReturnOption.TableValue;
			}
		}

		public IColumnData ColumnData {
			get {
				return ReturnOption.ColumnData;
			}
		}

		public IOptionValidator OptionValidator {
			get {
				return ReturnOption.OptionValidator;
			}
		}
		
		public void AddToRow(DataRow theRow)
		{
			ReturnOption.AddToRow(theRow);
		}

		/// <summary>
		/// Later reads fall back to the default; the next write builds a fresh clone.
		/// </summary>
		public void ResetOption() {
			this.mNewOption = null;
		}

		public bool IsModified {
			get
			{
				return (this.mNewOption != null);
			}
		}

		public bool ReadOnly {
			get {
				return mReadOnly;
			}
			set{
				mReadOnly = value;
			}
		}

		public void ChangeName(string name) {
			NewName = name;
		}

		public void ChangeID(Guid ID) {
			NewID = ID;
		}

		/// <summary>
		/// Reads the shared default directly and ignores any override.
		/// </summary>
		public Object OriginalValue()
		{
			return this.mDefaultable.DefaultOption.OptionValue;
		}
		
	}
}
