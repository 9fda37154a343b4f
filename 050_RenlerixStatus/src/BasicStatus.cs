/*
 * A serializable status that pairs its own ID, kept by the Definer base, with the ID of its status
 * type, which decides the StatusCollection entry it replaces. Serialization writes the type ID
 * under StatusTypeID beside the base fields, and the protected constructor reads it back.
 */
using System;
using System.Runtime.Serialization;

namespace Renlerix.Status
{
	/// <summary>
	/// A status identified by its own ID within a status type.
	/// </summary>
	[Serializable]
	public class BasicStatus : Definer, IStatus
	{
		#region Constructors and Destructors

		public BasicStatus(string theStatusTypeID, string theID)
			: base(theID)
		{
			mStatusTypeID = theStatusTypeID;
		}

		protected BasicStatus(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			mStatusTypeID = info.GetString(StatusTypeIDName);
		}

		#endregion

		#region Public Properties

		public string StatusTypeID
		{
			get
			{
				return mStatusTypeID;
			}
		}

		#endregion

		#region Public Functions

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			// Read back by the same key in the serialization constructor.
			info.AddValue(StatusTypeIDName, mStatusTypeID);
		}

		/// <summary>
		/// Shows the display name, not the ID.
		/// </summary>
		public override string ToString()
		{
			return Name;
		}

		#endregion

		#region Private Members

		private const string StatusTypeIDName = "StatusTypeID";
		private string mStatusTypeID;

		#endregion
	}
}
