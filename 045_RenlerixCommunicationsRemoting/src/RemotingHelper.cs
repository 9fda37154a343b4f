using System;
using System.Configuration;

namespace Renlerix.Communications.Remoting
{
	/// <summary>
	/// Settings shared by the remoting parts.
	/// </summary>
	public class RemotingHelper
	{
		/// <summary>
		/// The appSetting that holds the port this machine's remoting server listens on.
		/// </summary>
		public const string LocalServicePortKey = "LocalServicePort";
		public const int DefaultTcpPort = 5005;

		/// <summary>
		/// The port from appSetting LocalServicePort, or 5005 when it is missing or not a number.
		/// </summary>
		public static int GetRemotingTcpPort()
		{
			int thePort;
			if (Int32.TryParse(ConfigurationManager.AppSettings[LocalServicePortKey], out thePort))
			{
				return thePort;
			}
			return DefaultTcpPort;
		}

		/// <summary>
		/// The TCP URL of an object published under theUri on the given host and port.
		/// </summary>
		public static string GetTcpUrl(string theHost, int thePort, string theUri)
		{
			return "tcp://" + theHost + ":" + thePort + "/" + theUri;
		}
	}
}
