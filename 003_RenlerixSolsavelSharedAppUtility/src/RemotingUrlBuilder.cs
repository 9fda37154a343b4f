/*
 * Builds remoting URLs by joining a scheme, a host or port name, and a port, with a trailing
 * slash.
 */
using System;

namespace Renlerix.Solsavel.Shared.AppUtility
{
    public class RemotingUrlBuilder
    {
	public static String SharedMemUrl(String SharedMemPortName)
	{
		return "gshmem://" + SharedMemPortName + "/";
	}
	public static String TCPUrl(String IPAddress, String port)
	{
		return "tcp://"+ IPAddress + ":" + port + "/";
	}
	public static String HTTPUrl(String IPAddress, String port)
	{
		return "ghttp://" + IPAddress + ":" + port + "/";
	}
    }
}
