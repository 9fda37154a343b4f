/*
 * Holds the common record data for a repository item (numeric ID, string identifier, title,
 * description, author, dates, system ID and options) plus settings in static fields that every
 * instance shares. An ID of -1 means the item is not persisted; once it has another value, the ID
 * and a non-null identifier can no longer be changed through their setters. The copy constructor,
 * Copy and InstanceAsCopy let callers duplicate an item and then turn the duplicate into a new,
 * unpersisted one.
 */
using System;
using Renlerix.Utility.Options;

namespace Renlerix.Solsavel.Shared.RepositoryCommon
{
    [Serializable]
    public class BasicItem
    {
        protected static bool mSecondaryStorageEnabled;
		
		protected static OperationalBehavior mCreation;
		protected static OperationalBehavior mDeletion;
		
        protected int mID = -1;
        protected string mIdentifier = null;
        protected string mTitle;
        protected string mDescription;
        protected string mAuthor;
        protected DateTime mDateCreated = DateTime.MinValue;
        protected DateTime mDateModified;

		/// <summary>
		/// This property stores the system ID for this object.
		/// </summary>
		protected string mSystemID;
		/// <summary>
		/// Static and read at construction time only, so changing DefaultSystemID later leaves
		/// existing items' SystemID as it was.
		/// </summary>
		protected static string mDefaultSystemID;

        protected OptionCollection mOptions = new OptionCollection();
        public const int FramesPerSecond = 30;

        public BasicItem()
        {
            mID = -1;
            mTitle = "title";
            mDescription = "Description";
            mAuthor = "user";
			// Takes whatever DefaultSystemID holds now, which is null if it was never assigned.
			mSystemID = mDefaultSystemID;
        }

        /// <summary>
        /// Copies every per-item field except mOptions, so the copy keeps the field initializer's
        /// own new OptionCollection rather than the source's. The ID is copied too, so a copy of a
        /// persisted item also reports IsPersisted.
        /// </summary>
        public BasicItem(BasicItem i)
        {
            mDateCreated = i.DateCreated;
            mDateModified = i.DateModified;
            mDescription = i.Description;
            mID = i.ID;
            mIdentifier = i.Identifier;
            mAuthor = i.UserName;
            mTitle = i.Name;
			mSystemID = i.SystemID;
        }

        public override string ToString()
        {
            return mTitle;
        }

        /// <summary>
        /// Writes the field directly and so bypasses the ID setter's lock; this is the only way
        /// shown to make a persisted item unpersisted again.
        /// </summary>
        public void ResetID()
        {
            mID = -1;
        }

        /// <summary>
        /// Clears the ID first, so the item becomes unpersisted, and then gives it a fresh GUID
        /// string, so it no longer matches its source's ID or identifier.
        /// </summary>
        public virtual void InstanceAsCopy()
        {
            ResetID();
            mIdentifier = Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Compares the same fields the copy constructor copies; Options is not compared.
        /// </summary>
        public bool Equals(BasicItem i)
        {
            if (i == null) return false;
            return mDateCreated == i.DateCreated &&
                mDateModified == i.DateModified &&
                mDescription == i.Description &&
                mID == i.ID &&
                mIdentifier == i.Identifier &&
                mAuthor == i.UserName &&
                mTitle == i.Name &&
				mSystemID == i.SystemID;
        }

        #region Properties
        public static bool SecondaryStorageEnabled
        {
            get { return BasicItem.mSecondaryStorageEnabled; }
            set { BasicItem.mSecondaryStorageEnabled = value; }
        }

		/// <summary>
		/// This property defines how the repository behaves when item objects are created (aka converted to records).
		/// </summary>
		public static OperationalBehavior Creation
		{
			get { return BasicItem.mCreation; }
			set { BasicItem.mCreation = value; }
		}

		/// <summary>
		/// This property defines how the repository behaves when item objects are destroyed (aka converted from records).
		/// </summary>
		public static OperationalBehavior Deletion
		{
			get { return BasicItem.mDeletion; }
			set { BasicItem.mDeletion = value; }
		}

		public static string DefaultSystemID
		{
			get { return BasicItem.mDefaultSystemID; }
			set { BasicItem.mDefaultSystemID = value; }
		}

		public string SystemID
		{
			get { return mSystemID; }
			set { mSystemID = value; }
		}

        public string Name
        {
            get{return mTitle;}
            set{mTitle = value;}
        }

        public string Description
        {
            get{return mDescription;}
            set{mDescription = value;}
        }

        public string UserName
        {
            get{return mAuthor;}
            set{mAuthor=value;}
        }

        public DateTime DateCreated
        {
            get{return mDateCreated;}
            set{mDateCreated=value;}
        }

        public DateTime DateModified
        {
            get{return mDateModified;}
            set{mDateModified = value;}
        }

        public int ID
        {
            get{return mID;}
            set
            {
                // For example, a new item with ID -1 accepts ID = 5, but a later ID = 6, or even
                // ID = -1, throws until ResetID is called.
                if (!IsPersisted)
                    mID = value;
                else
                    throw new InvalidOperationException("Cannot change item ID after it has been set");
            }
        }

        public string Identifier
        {
            get { return mIdentifier; }
            set 
            {
                // A null identifier can be set once even on a persisted item; after that, changes
                // are only allowed while the ID is -1.
                if (mIdentifier == null)
                    mIdentifier = value;
                else
                {
                    if (!IsPersisted)
                        mIdentifier = value;
                    else
                        throw new InvalidOperationException("Cannot change item identifier");
                }
            }
        }

        public bool IsPersisted
        {
            get
            {
                if (mID == -1)
                    return false;

                return true;
            }
        }

        public OptionCollection Options
        {
            get { return mOptions; }
            set { mOptions = value; }
        }
        #endregion        

        /// <summary>
        /// Virtual so subclasses can return their own type; this base version builds a BasicItem
        /// through the copy constructor.
        /// </summary>
        public virtual BasicItem Copy()
        {
            BasicItem b = new BasicItem(this);
            return b;
        }
    }
}
