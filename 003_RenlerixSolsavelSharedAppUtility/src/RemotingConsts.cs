/*
 * Fixed remoting ports. The TCP and HTTP ports are strings to match RemotingUrlBuilder's string
 * port parameters, while the socket port is an int.
 */
namespace Renlerix.Solsavel.Shared.AppUtility
{
    public struct RemotingConsts
    {
      public const string SharedMemoryPort = "SHMEM";

      public const string DefaultTCPPort = "8866";
 
      public const string DefaultHTTPPort = "80";

      public const int DefaultSocketPort = 8867;
    }
}
