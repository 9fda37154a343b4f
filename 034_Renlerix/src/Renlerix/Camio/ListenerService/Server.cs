/*
 * A TCP server that accepts connections on a background thread. For each connection it gathers
 * decoded text until a configured end tag appears, then raises MessageReceived with that
 * connection's SocketData. StartListening loops on BeginAccept and waits on m_acceptDone;
 * OnAccepted sets the event to let the loop post the next accept, and Stop sets it to end the
 * loop. OnAccepted starts a receive chain per socket, and OnDataReceived decodes each chunk,
 * appends it and posts the next receive. mSocketLock and mSocketDisposed stop OnAccepted from
 * using the listener once ShutdownSocket has closed it.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Net.Sockets;
using System.Threading;
using System.Security.Permissions;
using System.Collections;
using Renlerix.Camio;
using Renlerix.Logging;
using Renlerix.Isq.Service.Plugins.CamioIngestion;

namespace Renlerix.Camio.ListenerService
{
    public class Server : IServer
    {
        private ILogger mLogger;
        /// <summary>
        /// Created on first access from the shared logging factory.
        /// </summary>
        protected ILogger Logger
        {
            get
            {
                if (this.mLogger == null)
                {
                    this.mLogger = DefaultLoggingFactory.GetFromMORepo().CreateNewLogger("ListenerService", "Server");
                }

                return this.mLogger;
            }
        }

		private string m_name;

		private int m_port;
		/// <summary>
		/// Backlog of pending connections passed to Listen.
		/// </summary>
		private int m_socketQueueSize = 5;

		private Thread m_serverThread;
		/// <summary>
		/// Starts true, so the accept loop runs only after Start clears it.
		/// </summary>
		private bool m_stopping = true;

		/// <summary>
		/// Reset before each BeginAccept, so only one accept is outstanding at a time.
		/// </summary>
		private ManualResetEvent m_acceptDone = new ManualResetEvent(false);

		private Socket m_socketListener;

		/// <summary>
		/// A Decoder keeps state between calls, so a UTF-8 character split across two chunks is
		/// completed on the next GetChars call.
		/// </summary>
		private Decoder m_decoder = null;
        private bool mSocketDisposed = false;
        private ArrayList mEndTags;
        private object mSocketLock;

        #region Event Handling
        public event EventHandler ServerStopped;
        public event EventHandler ServerStarted;
        #endregion

        public event Action<ISocketData> MessageReceived;

        /// <summary>
        /// A null decoder falls back to UTF-8.
        /// </summary>
        public Server(string name, int port, Decoder decoder)
        {
            this.m_name = name;
            this.m_port = port;
            this.m_decoder = decoder;
            if (this.m_decoder == null)
            {
                this.m_decoder = Encoding.UTF8.GetDecoder();
            }

            mEndTags = new ArrayList();
            mSocketDisposed = false;
            mSocketLock = new object();            
        }

        public void AddEndTag(string theTag)
        {
            mEndTags.Add(theTag);
        }

		public void Start()
		{
			ThreadStart threadStart = new ThreadStart(this.StartListening);
			this.m_serverThread = new Thread(threadStart);
			this.m_serverThread.IsBackground = true;
			this.m_serverThread.Name = this.m_name;
			// Cleared before the thread starts so its loop is entered.
			m_stopping = false;
			this.m_serverThread.Start();
		}

		public void Start(int port)
		{
			this.m_port = port;
			this.Start();
		}

		/// <summary>
		/// Setting the event wakes the waiting loop, which then sees m_stopping, leaves the loop
		/// and closes the listener.
		/// </summary>
		public void Stop()
		{
			m_stopping = true;
			m_acceptDone.Set();
		}

		protected void StartListening()
		{
			try
			{
				this.m_socketListener = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                mSocketDisposed = false;

				this.m_socketListener.Bind(new IPEndPoint(IPAddress.Any, this.m_port));
				this.m_socketListener.Listen(this.m_socketQueueSize);

                if (this.ServerStarted != null)
                    this.ServerStarted(this, EventArgs.Empty);

				while (!m_stopping)
				{
					m_acceptDone.Reset();

					m_socketListener.BeginAccept(
						new AsyncCallback(this.OnAccepted),
						null);

					this.m_acceptDone.WaitOne();
				}

				// Closes the listener through ShutdownSocket, so an accept callback still pending
				// returns without calling EndAccept.
				ShutdownSocket(this.m_socketListener);
			}
			catch(SocketException se)
			{
                Logger.LogException(se);
			}

            if (this.ServerStopped != null) 
                this.ServerStopped(this, EventArgs.Empty);
		}

		/// <summary>
		/// Sets m_acceptDone before finishing this connection, so the loop can post the next accept
		/// without waiting for it.
		/// </summary>
		protected void OnAccepted(IAsyncResult asyn)
		{
            lock (mSocketLock)
            {
                if (mSocketDisposed) return;

                m_acceptDone.Set();
                try
                {
                    Socket handler = this.m_socketListener.EndAccept(asyn);
                    if (handler != null)
                    {
                        SocketData socketData = new SocketData(handler);

                        handler.BeginReceive(
                            socketData.DataBuffer,
                            0,
                            socketData.DataBufferSize,
                            SocketFlags.None,
                            new AsyncCallback(this.OnDataReceived),
                            socketData);
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogException(ex);
                }
            }
		}

		/// <summary>
		/// Every branch with data posts the next receive on the same SocketData. A zero-byte read
		/// means the peer closed the connection, so the gathered data is raised once more and no
		/// further receive is posted.
		/// </summary>
		protected void OnDataReceived(IAsyncResult asyn)
		{
			try
			{
				SocketData socketData = (SocketData) asyn.AsyncState;
				Socket socket = socketData.Socket;

				int numBytes = socket.EndReceive(asyn);

				if (numBytes > 0)
				{
					char[] charBuffer = new char[numBytes];
					// The character buffer is sized to the byte count, which is enough because
					// each UTF-8 byte yields at most one char.
					int numChars = this.m_decoder.GetChars(
						socketData.DataBuffer,
						0,
						numBytes,
						charBuffer,
						0);
					string inputStr = new string(charBuffer, 0, numChars);

					socketData.AppendData(inputStr);

                    bool found = false;
					foreach (String endStr in mEndTags)
				    {
				        // A result above -1 means the tag occurs anywhere in the gathered text, so
				        // a tag that arrives split across two chunks is still found once the
				        // second chunk is appended.
				        if (socketData.DataReceived.LastIndexOf(endStr)> -1)
				        {
				            found = true;
				        }
				    }

                    if (found)
                    {
                        if (this.MessageReceived != null)
                        {
                            this.MessageReceived(socketData);
                        }
                        socket.BeginReceive(socketData.DataBuffer, 0, socketData.DataBufferSize, SocketFlags.None, new AsyncCallback(this.OnDataReceived), socketData);
                    }
                    else
                    {
                        CamioLogger.LogInfo("End tag of CAMIO BMML not received. Continuing to ingest more data...");

                        //continue receiving until we get the last character
                        socket.BeginReceive(socketData.DataBuffer, 0, socketData.DataBufferSize, SocketFlags.None,
                            new AsyncCallback(this.OnDataReceived), socketData);
                    }
				}
                else
                {
                    //we're disconnecting, send the last packet we've got
                    if (this.MessageReceived != null)
                    {
                        this.MessageReceived(socketData);
                    }
                }
			}
			catch (Exception ex)
			{
                Logger.LogException(ex);
			}
		}


        /// <summary>
        /// Closes the socket and sets the disposed flag under the same lock that OnAccepted takes,
        /// so an accept callback cannot run halfway through the close.
        /// </summary>
        public void ShutdownSocket(Socket s)
        {
            lock (mSocketLock)
            {
                try
                {
                    s.Close();

                    mSocketDisposed = true;

                    bool b = s.Connected;
                }
                catch (Exception e)
                {

                }
            }
        }

	}
}
