using System;

namespace Renlerix.Communications
{
	/// <summary>
	/// How the address of a connection is given. IP and IPAddress are the same kind.
	/// </summary>
	[Serializable]
	public enum AddressType
	{
		ServerName,
		IPAddress,
		IP = IPAddress
	}
}
