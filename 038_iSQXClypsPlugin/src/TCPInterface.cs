/*
 * Owns the TCP link to XClyps and turns named commands into the backslash-delimited text it
 * speaks. Connect starts an asynchronous connect, and ConnectionCompleted then wraps the socket in
 * a NetworkStream and hands that same stream to a TCPInvestigator, which polls it. CreateCommand
 * waits on resetEvent, builds the command and its expected replies, writes it through SendCommand
 * and queues a CommandPacket on the investigator. resetEvent is shared with the investigator, so a
 * new command waits until the previous one releases it, and every method that reaches the
 * investigator needs ConnectionCompleted to have run first.
 */
using System;
using System.Text;
using System.Threading;
using System.IO;
using System.Net;
using System.Net.Sockets;

using Renlerix.Logging.ITechLogger;

namespace iSQXClypsPlugin
{
    public class TCPInterface
    {
        #region Members
        private bool mIsConnected;
        private string mAddress;
        private int mPortNumber;
        private int mChannelNumber;
        private string mChannelNumberStr;
        private Logger mLogger;
        private CommandEncoding mEncoding;

        private Socket mSocket;
        private NetworkStream mNetStream;
        private TCPInvestigator mXClypsInvestigator;

        /// <summary>
        /// The backslashes are escaped, so LOAD_CLIP_PREFIX is V\5\3\ on the wire and
        /// WELL_FORMED_RESPONSE is a single asterisk followed by CRLF.
        /// </summary>
        private readonly string CLEAR_OUTPUT_PREFIX = "Y\\"+(Char)213+(Char)207+(Char)254; 
        private readonly string GROUP_MODIFY_PREFIX = "W\\";
        private readonly string LOAD_CLIP_PREFIX = "V\\5\\3\\";
        private readonly string NULL_PARAMETER = "";
        private readonly string PLAY_CLIP_PREFIX = "V\\6\\";
        private readonly string SET_FRAME_BUFFER_PREFIX = "Y\\"+(byte)213+(byte)247; 
        private readonly string CHANNEL_DETAIL_PREFIX = "L\\GC\\";
        private readonly string LOAD_SUCCESSFUL = "*V\\5\\\\\r\n";
        private readonly string LOAD_SUCCESSFUL_PREFIX = "*V\\5";
        private readonly string PLAY_SUCCESSFUL_PREFIX = "*V\\";
        private readonly string WELL_FORMED_RESPONSE = "*\r\n"; 

        /// <summary>
        /// Starts signaled so the first CreateCommand passes straight through; being auto-reset,
        /// each successful WaitOne clears it again, and the next command then blocks until
        /// something sets it: either CreateCommand after a failed send or the TCPInvestigator that
        /// is handed this same object.
        /// </summary>
        protected AutoResetEvent resetEvent = new AutoResetEvent( true );

        #endregion

        #region Events
        public event EventHandler connectEvent;
        #endregion

        #region Constructor
        /// <summary>
        /// An empty address falls back to the loopback address and a port of -1 falls back to
        /// 49513; any other value is stored as given and is only checked when Connect parses it.
        /// </summary>
        public TCPInterface(string address, int port)
        {
            mLogger = new Logger("ISQXClypsPlugin", "TCPInterface");
            //Default configure tp use SingleByteEncoding
            mEncoding = CommandEncoding.SingleByte;
            //set the port address
            if (address == string.Empty) 
            {
                mAddress = "127.0.0.1";
            }
            else 
            {
                mAddress = address;
            }
            //set the port number
            if (port == -1) 
            {
                //if nothing is passed for port number, revert to default value of 49513
                mPortNumber = 49513; 
            }
            else mPortNumber = port; //else set it to the arg value
        }
        #endregion

        public NetworkStream NetStream {
            get { return mNetStream; }
        }

        public bool IsConnected
        {
            get
            {
                return mIsConnected;
            }
        }

        public bool IsTransitionChannel(int channel)
        {
            return mXClypsInvestigator.isTransitionChannel(channel);
        }

        #region Public Methods
        public void Connect()
        {
            try
            {
                //try to grab the IP address for connect
                string hostname = Dns.GetHostName(); //get the hostname
                // The connection target is the configured address (127.0.0.1 by default).
                String aHostInfo = mAddress; //use this to build the address

                // IPAddress.Parse accepts only a literal address, not a host name, and a bad
                // string ends in the generic catch below with mIsConnected left false.
                // BeginConnect returns at once, and the outcome is handled in ConnectionCompleted,
                // so errors in the connect itself never reach these catches.
                IPEndPoint rEndPoint = new IPEndPoint(IPAddress.Parse( aHostInfo ), mPortNumber);
                mSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

                mSocket.SetSocketOption( SocketOptionLevel.Socket, SocketOptionName.SendTimeout, 5000 ); /// msec
                mSocket.SetSocketOption( SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, 5000 ); /// msec
                
                //Connect the socket to the specified port
                mSocket.BeginConnect( rEndPoint, new AsyncCallback( this.ConnectionCompleted ), mSocket );
            }
            catch(SocketException sob1)
            {
                mLogger.LogException(sob1);
                mIsConnected = false;
            }
            catch(Exception exp)
            {
                mLogger.LogException(exp);
                mIsConnected = false;
            }
        }

        /// <summary>
        /// Runs as the BeginConnect callback. The stream and investigator are created only when the
        /// socket reports itself connected, and the 3000 ms read and 5000 ms write timeouts bound
        /// each blocking call on that stream. Polling starts before connectEvent is raised, so a
        /// listener can send commands as soon as it is notified.
        /// </summary>
        public void ConnectionCompleted( IAsyncResult ar )
        {
            if( mSocket.Connected )
            {
                mSocket.EndConnect( ar );

                mNetStream = new NetworkStream( mSocket );
                mNetStream.ReadTimeout = 3000;
                mNetStream.WriteTimeout = 5000;
                mIsConnected = true;

                mXClypsInvestigator = new TCPInvestigator( mNetStream );
                //share the resetEvent object with the TCPInvestigator class
                mXClypsInvestigator.ResetEvent = this.resetEvent;

                mXClypsInvestigator.StartPolling();

                mLogger.LogInfo( string.Format( "TCP Connection established with IPAddress: {0}, Port {1}", mAddress, mPortNumber ) );

                //generate an event to notify the parent class that the connection has been completed
                connectEvent( this, new EventArgs() );
            }
            else 
            {
                mLogger.LogError( string.Format( "Unable to connect to port: {0}", mPortNumber ) );
            }
        }
        
        /// <summary>
        /// Acts only when a connection was completed. The investigator is disposed before the
        /// stream it reads from is closed. The stream and socket are then closed and cleared, so a
        /// later Connect starts fresh. Only SocketException is caught here.
        /// </summary>
        public void Disconnect()
        {
            try
            {
                if (mIsConnected)
                {
                    mXClypsInvestigator.Dispose();
                    
                    if ( mNetStream!= null)
                    {
                        mNetStream.Close(1);  //flush remaing data and close
                    }
                    
                    if (mSocket != null)
                    {
                        mSocket.Shutdown(SocketShutdown.Both);
                        mSocket.Close(1); //wait one second to flush data
                        
                    }
                    mSocket = null;
                    mNetStream = null;
                    mIsConnected = false;
                }
            }
            catch(SocketException sob)
            {
                mLogger.LogException(sob);
            }
        }

        /// <summary>
        /// Caches the channel number and its text form, which CreateCommand uses as the log prefix
        /// for this and later commands. It then sends L\GC\&lt;channel&gt;\\ and only afterwards
        /// passes the channel number to the investigator.
        /// </summary>
        public void GetChannelDetails(int channel)
        {
            mChannelNumber = channel;
            mChannelNumberStr = mChannelNumber.ToString();

            CreateCommand( "ChannelDetails", NULL_PARAMETER, NULL_PARAMETER, channel );
            mXClypsInvestigator.AssignChannelNumber( mChannelNumber );
        }

        /// <summary>
        /// Returns null until ConnectionCompleted has created the investigator.
        /// </summary>
        public ChannelView GetChannelView()
        {
            if (mXClypsInvestigator == null)
            {
                return null;
            }
            return mXClypsInvestigator.GetChannelView();
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Blocks on resetEvent with no timeout before building anything. Example: Take on channel
        /// 2 sends V\6\2\\ plus CRLF and expects an asterisk line, then *V\2. Unpause sends the
        /// same text as Take but with empty expected replies. An unrecognised name leaves the
        /// command empty, so only CRLF is sent.
        /// </summary>
        public void CreateCommand( string XClypsCommand, string itemID, string fileID, int channel ) 
        {        
            //Only send a command if the response to the last command has been received ( defect #32582 )
            resetEvent.WaitOne();

            string command = string.Empty;
            string expectedResp = string.Empty;
            string expectedResp2 = string.Empty;

            switch( XClypsCommand ) 
            {
                case "LoadItem":
                    command = LOAD_CLIP_PREFIX; //"V\\5\\3\\";
                    // For channel 2 and file ID clip7 this gives V\5\3\1\2\clip7\1\\.
                    command += "1\\"+channel+"\\"+fileID+"\\1\\\\";
                    expectedResp = WELL_FORMED_RESPONSE;
                    expectedResp2 = LOAD_SUCCESSFUL_PREFIX;
                    break;
                case "Take":
                    command = PLAY_CLIP_PREFIX; //"V\\6\\";
                    command += channel+"\\\\";
                    expectedResp = WELL_FORMED_RESPONSE;
                    expectedResp2 = PLAY_SUCCESSFUL_PREFIX+channel;
                    break;
                case "Unpause":
                    command = PLAY_CLIP_PREFIX; //"V\\6\\"
                    command += channel+"\\\\";
                    break;
                case "Stop":
                    command = CLEAR_OUTPUT_PREFIX;
                    command += channel+"\\\\";
                    expectedResp = WELL_FORMED_RESPONSE;
                    expectedResp2 = string.Empty;
                    break;
                case "ChannelDetails":
                    command = CHANNEL_DETAIL_PREFIX; //"L\\GC\\#\\\\"
                    command += channel+"\\\\";
                    expectedResp = WELL_FORMED_RESPONSE;
                    expectedResp2 = "*"+CHANNEL_DETAIL_PREFIX;
                    break;
            }

            //terminate every command type with CRLF
            command = AppendCRLF( command );

            // The event is reset before the send, so it stays unsignaled while the command is on
            // the wire; only the failure branch below signals it again.
            CommandPacket pkt = new CommandPacket( command, expectedResp, expectedResp2, XClypsCommand, itemID, fileID , channel );
            //Block the next command until the response is returned on TCPInvestigator
            resetEvent.Reset(); 
            //queue the command only if it was sent successfully
            if( SendCommand( command ) )
            {
                mXClypsInvestigator.AddCommandToQueue( pkt );
                mLogger.LogInfo( string.Format( "Channel {0}: >>>Sent Command: {1}", mChannelNumberStr, command ) );
            }
            else 
            {
                // Without the Set that follows, the next CreateCommand would wait on the event
                // with no timeout and never return.
                mLogger.LogError( string.Format( "Channel {0}: !!!>>>Failed to Send Command {1}", mChannelNumberStr, command ) );
                //no response will come for a command that was not sent
                resetEvent.Set();
            }
        }

        /// <summary>
        /// Encodes one byte per character by keeping only the low 8 bits, so characters 0 to 255 go
        /// out unchanged; for example, the (Char)213 in CLEAR_OUTPUT_PREFIX becomes byte 213. Any
        /// failure, including a call before a stream exists, is logged and returned as false rather
        /// than thrown.
        /// </summary>
        public bool SendCommand(string iiCommand)
        {

            try
            {
                byte[] CommandBytes = null;

                StringBuilder sb = new StringBuilder();

                for (int i = 0; i < iiCommand.Length; i++)
                {
                    Char c = iiCommand[i];
                    sb.Append( c );
                }
    
                CommandBytes = new byte[sb.Length];

                for (int i = 0; i < sb.Length; i++)  CommandBytes[i] = (byte)sb[i];
               
                //write the data out to the network
                this.mNetStream.Write( CommandBytes, 0, CommandBytes.Length );

                this.mNetStream.Flush();
                return true;
            }
            catch(System.IO.IOException exp2)
            {
                mLogger.LogException(exp2);
                return false;
            }
            catch(Exception exp)
            {
                mLogger.LogException(exp);
                return false;
            }
        }

        /// <summary>
        /// Passes straight to the investigator, so it needs a completed connection; how long it
        /// blocks is decided there.
        /// </summary>
        public void WaitWhileClipPlaying(int channel)
        {
            mXClypsInvestigator.WaitWhileClipPlaying(channel);
        }

        #endregion

        public string AppendCRLF(string str)
        {
            str += "\r\n";
            return str;
        }
    }
}
