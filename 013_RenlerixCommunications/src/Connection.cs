using System;
using System.Net;
using System.Net.Sockets;
using Renlerix.Communications.Remoting;

namespace Renlerix.Communications
{
	/// <summary>
	/// Where a system is reached: a server name or an IP address, resolved to both, and a port.
	/// Ping tries a TCP connect to that port.
	/// </summary>
	[Serializable]
	public class Connection
	{
		#region Constructors and Destructors

		public Connection(string theAddress, AddressType theType) : this(theAddress, theType, null)
		{
		}

		/// <summary>
		/// A computer name given here is kept instead of the one looked up.
		/// </summary>
		public Connection(string theAddress, AddressType theType, string theComputerName)
		{
			mPort = RemotingHelper.GetRemotingTcpPort();
			UpdateConnectionData(theAddress, theType);
			if (theComputerName != null)
			{
				mComputerName = theComputerName;
			}
		}

		#endregion

		#region Public Properties

		public string Address
		{
			get { return mAddress; }
		}

		public AddressType AddressType
		{
			get { return mAddressType; }
		}

		public string ComputerName
		{
			get { return mComputerName; }
		}

		/// <summary>
		/// The address as an IP, or null when a name can't be resolved.
		/// </summary>
		public string IPAddress
		{
			get { return mIPAddress; }
		}

		public int Port
		{
			get { return mPort; }
			set { mPort = value; }
		}

		/// <summary>
		/// The result of the last Ping.
		/// </summary>
		public bool IsAvailable
		{
			get { return mIsAvailable; }
		}

		#endregion

		#region Public Functions

		/// <summary>
		/// Takes a new address. A server name is resolved to its first IPv4 address; an IP address
		/// is looked up for its computer name, a loopback address being this machine.
		/// </summary>
		public void UpdateConnectionData(string theAddress, AddressType theType)
		{
			mAddress = theAddress;
			mAddressType = theType;
			mIPAddress = null;
			mComputerName = theAddress;
			try
			{
				if (theType == AddressType.ServerName)
				{
					foreach (System.Net.IPAddress theIP in Dns.GetHostAddresses(theAddress))
					{
						if (theIP.AddressFamily == AddressFamily.InterNetwork)
						{
							mIPAddress = theIP.ToString();
							break;
						}
					}
				}
				else
				{
					System.Net.IPAddress theIP = System.Net.IPAddress.Parse(theAddress);
					mIPAddress = theIP.ToString();
					mComputerName = System.Net.IPAddress.IsLoopback(theIP) ? Environment.MachineName : Dns.GetHostEntry(theIP).HostName;
				}
			}
			catch (Exception)
			{
				// An unknown name keeps no IP; an unknown IP keeps itself as the name.
			}
		}

		/// <summary>
		/// Connects to the port and closes again; IsAvailable keeps the answer.
		/// </summary>
		public bool Ping()
		{
			try
			{
				using (TcpClient theClient = new TcpClient())
				{
					mIsAvailable = theClient.ConnectAsync(mIPAddress ?? mAddress, mPort).Wait(PingTimeout) && theClient.Connected;
				}
			}
			catch (Exception)
			{
				mIsAvailable = false;
			}
			return mIsAvailable;
		}

		#endregion

		#region Private Members

		private const int PingTimeout = 2000;

		private string mAddress;
		private AddressType mAddressType;
		private string mComputerName;
		private string mIPAddress;
		private int mPort;
		private bool mIsAvailable;

		#endregion
	}
}
