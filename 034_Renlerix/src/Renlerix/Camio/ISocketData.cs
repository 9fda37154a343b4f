using System.Net.Sockets;

namespace Renlerix.Camio
{
    /// <summary>
    /// The text received on one connection, and the connection itself for replies.
    /// </summary>
    public interface ISocketData
    {
        /// <summary>
        /// The text received and not yet taken; the reader keeps an unfinished message here.
        /// </summary>
        string DataReceived { get; set; }

        Socket Socket { get; }
    }
}
