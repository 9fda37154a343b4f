using System;
using System.Runtime.Serialization;

namespace Renlerix.Communications
{
	/// <summary>
	/// Defines a system from its connection: the ID is the machine, the process identifier is the
	/// address and port its remoting server listens on.
	/// </summary>
	[Serializable]
	public class SystemDefiner : Definer, ISystemDefiner
	{
		#region Constructors and Destructors

		public SystemDefiner(Connection theConnection) : base(MachineOf(theConnection).ToUpperInvariant())
		{
			mConnection = theConnection;
			mMachineName = MachineOf(theConnection);
			mProcessIdentifier = (theConnection.IPAddress ?? theConnection.Address) + ":" + theConnection.Port;
			Name = mMachineName;
		}

		protected SystemDefiner(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			mConnection = (Connection)info.GetValue(ConnectionName, typeof(Connection));
			mMachineName = info.GetString(MachineNameName);
			mProcessIdentifier = info.GetString(ProcessIdentifierName);
		}

		#endregion

		#region Public Properties

		public string MachineName
		{
			get { return mMachineName; }
		}

		public string ProcessIdentifier
		{
			get { return mProcessIdentifier; }
		}

		public Connection Connection
		{
			get { return mConnection; }
		}

		#endregion

		#region Public Functions

		/// <summary>
		/// Makes this process the local system (SystemInfo.SystemDefiner): this machine, on the
		/// remoting port. Only the first call makes it, so definers made earlier keep the same ID.
		/// </summary>
		public static void SetAsPrototype()
		{
			lock (mPrototypeLock)
			{
				if (SystemInfo.SystemDefiner == null)
				{
					SystemDefiner theSystem = new SystemDefiner(new Connection(Environment.MachineName, AddressType.ServerName));
					theSystem.Description = "Local system";
					SystemInfo.SystemDefiner = theSystem;
				}
			}
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue(ConnectionName, mConnection);
			info.AddValue(MachineNameName, mMachineName);
			info.AddValue(ProcessIdentifierName, mProcessIdentifier);
		}

		#endregion

		#region Protected Functions

		protected override IDefiner CreateNew()
		{
			return new SystemDefiner(mConnection);
		}

		#endregion

		#region Private Functions

		private static string MachineOf(Connection theConnection)
		{
			return theConnection.ComputerName ?? theConnection.Address;
		}

		#endregion

		#region Private Members

		private const string ConnectionName = "Connection";
		private const string MachineNameName = "MachineName";
		private const string ProcessIdentifierName = "ProcessIdentifier";
		private static readonly object mPrototypeLock = new object();

		private Connection mConnection;
		private string mMachineName;
		private string mProcessIdentifier;

		#endregion
	}
}
