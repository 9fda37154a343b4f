/*
 * Defines a media type and a set of media types keyed by identifier. MediaTypeCollection stores
 * IMediaType values in a Hashtable by ID, and its ValidType overloads report whether any given
 * type shares an ID with a stored one. MediaType holds an ID, a display name, a file flag and a
 * settable extension list, and serializes the ID, name and extensions under fixed keys.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;

namespace Renlerix.Asset
{
	[Serializable]	
	public class MediaTypeCollection : ICollection
	{
		#region Private Data
		Hashtable mMediaTypes;
		#endregion

		public MediaTypeCollection()
		{
			mMediaTypes = new Hashtable();
		}

		public ICollection MediaTypes
		{
			get
			{
				return mMediaTypes.Values;
			}
		}

		/// <summary>
		/// Checks whether any of the given types is held by this collection.
		/// </summary>
		/// <param name="theTypes"></param>
		/// <returns></returns>
		public bool ValidType(MediaTypeCollection theTypes)
		{
			// Locks this instance; the single-type overload locks the same object again, which the
			// same thread may do.
			lock( this ) 
			{ 
				foreach(IMediaType type in theTypes)
				{
					if(ValidType(type))
					{
						return true;
					}
				}
				return false;		
			}
		}

		public bool ValidType(IMediaType theType)
		{
			lock( this ) 
			{ 
				if(mMediaTypes.Contains(theType.ID))						
					return true;

				return false;
			}
		}

		/// <summary>
		/// Takes no lock of its own, so each per-type check locks separately. Returns false for an
		/// empty list.
		/// </summary>
		public bool ValidType(IList theTypes)
		{
			foreach(IMediaType type in theTypes)
			{
				if(ValidType(type))
				{
					return true;
				}
			}
			return false;		
		}

		public void AddType(IMediaType theType)
		{
			lock( this ) 
			{ 		
				// A type whose ID is already present is ignored, so the first instance added for
				// an ID is kept.
				if(!mMediaTypes.Contains(theType.ID))
					mMediaTypes[theType.ID] = theType;
			}
		}

		public void RemoveType(IMediaType theType)
		{
			lock( this ) 
			{
				if(mMediaTypes.Contains(theType.ID))
				{
					mMediaTypes.Remove(theType.ID);
				}
			}
		}
		#region ICollection Members

		public bool IsSynchronized
		{
			get
			{
				return false;
			}
		}

		public int Count
		{
			get
			{
				return mMediaTypes.Values.Count;
			}
		}

		public void CopyTo(Array array, int index)
		{
			this.MediaTypes.CopyTo(array, index);
		}

		public object SyncRoot
		{
			get
			{
				return mMediaTypes.SyncRoot;
			}
		}

		#endregion

		#region IEnumerable Members

		public IEnumerator GetEnumerator()
		{
			return mMediaTypes.Values.GetEnumerator();
		}

		#endregion
	}

	[Serializable]
	public class MediaType : IMediaType
	{
		const string NameString = "name";
		const string IDName = "id";
		const string FileExtensionName = "fileextension";

		string mName;
		string mID;
		bool mIsFile = false;
		IList mFileExtensions;

		/// <summary>
		/// The two-argument form treats the type as a file type.
		/// </summary>
		public MediaType(string id, string name) : this(id,name,true) //default type
		{
		}

		public MediaType(string id, string name, bool isFile)
		{
			mName = name;
			mID = id;
			mIsFile = isFile;
		}
		
		public string ID
		{
			get { return mID; }
		}

		public string DisplayName
		{
			get
			{
				return mName;
			}
		}

		public bool IsFile
		{
			get { return mIsFile; }
		}

		public IList FileExtensions
		{
			get{ return mFileExtensions; }
			set{ mFileExtensions = value; }
		}

		#region Serialization

		protected MediaType( SerializationInfo info, StreamingContext context )
		{	
			mID = info.GetString(IDName);
			mName = info.GetString(NameString);
			// The as cast yields null if the stored value is not an IList.
			mFileExtensions= info.GetValue(FileExtensionName, typeof(IList)) as IList;
		}
		public void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			info.AddValue(NameString, this.DisplayName);
			info.AddValue(IDName, this.ID);
			info.AddValue(FileExtensionName, this.FileExtensions);
		}
		#endregion 
	}
}
