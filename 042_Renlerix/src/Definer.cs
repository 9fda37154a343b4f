using System;
using System.Runtime.Serialization;
using Renlerix.Logging;

namespace Renlerix
{
	/// <summary>
	/// Base of the definers: an ID with a name and description that can be cloned and serialized.
	/// Subclasses say how a blank copy is made (CreateNew) and what a copy takes over (CreateCopy).
	/// </summary>
	[Serializable]
	public abstract class Definer : IDefiner, ISerializable
	{
		#region Constructors and Destructors

		protected Definer(string theID)
		{
			mID = theID;
			mName = theID;
		}

		protected Definer(SerializationInfo info, StreamingContext context)
		{
			mID = info.GetString(IDName);
			mName = info.GetString(NameName);
			mDescription = info.GetString(DescriptionName);
		}

		#endregion

		#region Public Properties

		public virtual string ID
		{
			get
			{
				return mID;
			}
		}

		public virtual string Name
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

		public virtual string Description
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

		#region Public Functions

		public object Clone()
		{
			return CreateCopy(CreateNew());
		}

		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue(IDName, mID);
			info.AddValue(NameName, mName);
			info.AddValue(DescriptionName, mDescription);
		}

		#endregion

		#region Protected Functions

		/// <summary>
		/// A blank definer of the same type; subclasses with state of their own build it themselves.
		/// </summary>
		protected virtual IDefiner CreateNew()
		{
			return (IDefiner)MemberwiseClone();
		}

		/// <summary>
		/// Takes this definer's name and description over into the copy.
		/// </summary>
		protected virtual IDefiner CreateCopy(IDefiner theCopy)
		{
			Definer theDefiner = theCopy as Definer;
			if (theDefiner != null)
			{
				theDefiner.mID = mID;
				theDefiner.mName = mName;
				theDefiner.mDescription = mDescription;
			}
			return theCopy;
		}

		protected ILogger Logger
		{
			get
			{
				if (mLogger == null)
				{
					mLogger = DefaultLoggingFactory.GetFromMORepo().CreateNewLogger("Renlerix", GetType().Name);
				}
				return mLogger;
			}
		}

		#endregion

		#region Private Members

		private const string IDName = "DefinerID";
		private const string NameName = "Name";
		private const string DescriptionName = "Description";

		private string mID;
		private string mName;
		private string mDescription;
		[NonSerialized]
		private ILogger mLogger;

		#endregion
	}
}
