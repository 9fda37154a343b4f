using System;
using Renlerix.Communications;

namespace Renlerix.Communications.Remoting
{
	/// <summary>
	/// Reaches an object published under a fixed URI on a remoting server: this machine's on the
	/// LocalServicePort, or the named server on the given port. It travels by value, so a client
	/// that gets it from a service reaches that service's machine.
	/// </summary>
	[Serializable]
	public class BaseRemotingFactory
	{
		#region Constructors and Destructors

		public BaseRemotingFactory(Type theType, string theUri) : this(theType, theUri, RemotingHelper.GetRemotingTcpPort(), LocalAddress())
		{
		}

		public BaseRemotingFactory(Type theType, string theUri, int thePort, string theServerName)
		{
			mType = theType;
			mUri = theUri;
			mPort = thePort;
			mServerName = theServerName;
		}

		#endregion

		#region Public Functions

		public object GetRemoteObject()
		{
			return Activator.GetObject(mType, RemotingHelper.GetTcpUrl(mServerName, mPort, mUri));
		}

		#endregion

		#region Private Functions

		private static string LocalAddress()
		{
			if (SystemInfo.SystemDefiner == null)
			{
				SystemDefiner.SetAsPrototype();
			}
			Connection theConnection = SystemInfo.SystemDefiner.Connection;
			return theConnection.IPAddress ?? theConnection.Address;
		}

		#endregion

		#region Private Members

		private Type mType;
		private string mUri;
		private int mPort;
		private string mServerName;

		#endregion
	}
}
