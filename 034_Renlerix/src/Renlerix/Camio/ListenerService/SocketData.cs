/*
 * Holds the receive buffer for one accepted socket and the text gathered from it. The reader takes
 * complete messages out of that text and writes back any unfinished rest.
 */
using System.Net.Sockets;
using System.Text;

namespace Renlerix.Camio.ListenerService
{
    /// <summary>
    /// The receive buffer and the text gathered so far for one accepted connection.
    /// </summary>
    public class SocketData : ISocketData
    {
        public const int BufferSize = 4096;

        private readonly StringBuilder mData = new StringBuilder();

        public SocketData(Socket socket)
        {
            Socket = socket;
            DataBuffer = new byte[BufferSize];
        }

        public byte[] DataBuffer { get; private set; }

        public int DataBufferSize { get { return DataBuffer.Length; } }

        public Socket Socket { get; private set; }

        public string DataReceived
        {
            get { return mData.ToString(); }
            // Replaces the gathered text rather than adding to it.
            set { mData.Length = 0; mData.Append(value); }
        }

        /// <summary>
        /// Adds to what is already held, so a message can build up over several receives.
        /// </summary>
        public void AppendData(string text)
        {
            mData.Append(text);
        }
    }
}
