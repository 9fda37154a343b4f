using System;
using System.Collections;

namespace Renlerix
{
	/// <summary>
	/// Process wide store of managed objects, kept in named lists and found by their MOID.
	/// </summary>
	public class ManagedObjectRepository
	{
		#region Constructors and Destructors

		private ManagedObjectRepository()
		{
		}

		#endregion

		#region Public Properties

		public static ManagedObjectRepository Instance
		{
			get
			{
				return mInstance;
			}
		}

		#endregion

		#region Public Functions

		/// <summary>
		/// Adds the object to the named list, creating the list on first use. The same MOID may
		/// stand more than once in one list; a lookup finds the first one added.
		/// </summary>
		public void AddManagedObject(string theListName, IManagedObject theObject)
		{
			lock (mLists)
			{
				ArrayList theList = mLists[theListName] as ArrayList;
				if (theList == null)
				{
					theList = new ArrayList();
					mLists[theListName] = theList;
				}
				theList.Add(theObject);
			}
		}

		public void RemoveManagedObject(string theListName, IManagedObject theObject)
		{
			lock (mLists)
			{
				ArrayList theList = mLists[theListName] as ArrayList;
				if (theList != null)
				{
					theList.Remove(theObject);
				}
			}
		}

		/// <summary>
		/// Returns the first object of the list with the given MOID, or null.
		/// </summary>
		public IManagedObject GetManagedObjectByID(string theListName, string theID)
		{
			foreach (IManagedObject theObject in GetManagedObjectList(theListName))
			{
				if (theObject.MOID == theID)
				{
					return theObject;
				}
			}
			return null;
		}

		/// <summary>
		/// Returns a copy of the named list; an unknown name gives an empty list.
		/// </summary>
		public ArrayList GetManagedObjectList(string theListName)
		{
			lock (mLists)
			{
				ArrayList theList = mLists[theListName] as ArrayList;
				return theList == null ? new ArrayList() : new ArrayList(theList);
			}
		}

		#endregion

		#region Private Members

		private static readonly ManagedObjectRepository mInstance = new ManagedObjectRepository();
		private readonly Hashtable mLists = new Hashtable();

		#endregion
	}
}
