using System;
using System.Collections;

namespace Renlerix.Status
{
	/// <summary>
	/// The statuses of one collection, at most one of each status type.
	/// </summary>
	[Serializable]
	public class StatusCollection : ICloneable
	{
		#region Constructors and Destructors

		public StatusCollection(string theID)
		{
			mID = theID;
		}

		#endregion

		#region Public Properties

		public string ID
		{
			get
			{
				return mID;
			}
		}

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

		public int Count
		{
			get
			{
				return mStatuses.Count;
			}
		}

		#endregion

		#region Public Functions

		/// <summary>
		/// Adds the status, replacing the one of the same type.
		/// </summary>
		public void AddStatus(IStatus theStatus)
		{
			mStatuses[theStatus.StatusTypeID] = theStatus;
		}

		public IStatus GetStatus(string theStatusTypeID)
		{
			return mStatuses[theStatusTypeID] as IStatus;
		}

		public void ClearStatus(string theStatusTypeID)
		{
			mStatuses.Remove(theStatusTypeID);
		}

		/// <summary>
		/// A new collection holding the same statuses.
		/// </summary>
		public object Clone()
		{
			StatusCollection theCopy = new StatusCollection(mID);
			theCopy.mName = mName;
			foreach (DictionaryEntry theEntry in mStatuses)
			{
				theCopy.mStatuses[theEntry.Key] = theEntry.Value;
			}
			return theCopy;
		}

		/// <summary>
		/// Equal when the collection ID and, for each status type, the status ID are the same.
		/// </summary>
		public override bool Equals(object obj)
		{
			StatusCollection theOther = obj as StatusCollection;
			if (theOther == null || theOther.mID != mID || theOther.Count != Count)
			{
				return false;
			}
			foreach (DictionaryEntry theEntry in mStatuses)
			{
				IStatus theOtherStatus = theOther.mStatuses[theEntry.Key] as IStatus;
				if (theOtherStatus == null || theOtherStatus.ID != ((IStatus)theEntry.Value).ID)
				{
					return false;
				}
			}
			return true;
		}

		public override int GetHashCode()
		{
			return mID == null ? 0 : mID.GetHashCode();
		}

		#endregion

		#region Private Members

		private string mID;
		private string mName;
		private Hashtable mStatuses = new Hashtable();

		#endregion
	}
}
