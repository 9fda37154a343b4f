using System;
using System.Runtime.Serialization;
using Renlerix.Communications;

namespace Renlerix
{
	/// <summary>
	/// A service definer. The name given at construction is kept as ServiceName, the URI the service
	/// is published under, so callers may overwrite Name with a display name.
	/// </summary>
	[Serializable]
	public class BaseServiceDefiner : Definer, IServiceDefiner
	{
		#region Constructors and Destructors

		/// <summary>
		/// The service runs on this system; the local system definer is made when none exists yet.
		/// </summary>
		public BaseServiceDefiner(string theID, string theName) : this(theID, theName, null)
		{
		}

		public BaseServiceDefiner(string theID, string theName, ISystemDefiner theSystem) : base(theID)
		{
			if (theSystem == null)
			{
				if (SystemInfo.SystemDefiner == null)
				{
					Renlerix.Communications.SystemDefiner.SetAsPrototype();
				}
				theSystem = SystemInfo.SystemDefiner;
			}
			mServiceName = theName;
			mSystemDefiner = theSystem;
			Name = theName;
		}

		protected BaseServiceDefiner(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			mServiceName = info.GetString(ServiceNameName);
			mSystemDefiner = (ISystemDefiner)info.GetValue(SystemDefinerName, typeof(ISystemDefiner));
		}

		#endregion

		#region Public Properties

		public string ServiceName
		{
			get
			{
				return mServiceName;
			}
		}

		public ISystemDefiner SystemDefiner
		{
			get
			{
				return mSystemDefiner;
			}
		}

		/// <summary>
		/// The service of this system that items belong to when no service of their own is named.
		/// </summary>
		public static IServiceDefiner DefaultServiceDefiner
		{
			get
			{
				return new BaseServiceDefiner(DefaultServiceID, DefaultServiceID);
			}
		}

		#endregion

		#region Public Functions

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue(ServiceNameName, mServiceName);
			info.AddValue(SystemDefinerName, mSystemDefiner);
		}

		#endregion

		#region Protected Functions

		protected override IDefiner CreateNew()
		{
			return new BaseServiceDefiner(ID, mServiceName, mSystemDefiner);
		}

		#endregion

		#region Private Members

		private const string DefaultServiceID = "DefaultService";
		private const string ServiceNameName = "ServiceName";
		private const string SystemDefinerName = "SystemDefiner";

		private string mServiceName;
		private ISystemDefiner mSystemDefiner;

		#endregion
	}
}
