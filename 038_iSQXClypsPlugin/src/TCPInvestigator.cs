using System;
using System.Net.Sockets;
using System.Text;
using System.Collections;
using System.Threading;
using System.Collections.Generic; 
using Renlerix.Playlist;

using Renlerix.Logging.ITechLogger;
namespace iSQXClypsPlugin
{
    /// <summary>
    /// Follows one clip server channel over an already connected stream: queues sent commands,
    /// matches line-terminated responses to them and keeps the channel view current.
    /// </summary>
    public class TCPInvestigator
    {
        /// <summary>
        /// Numeric codes the server may answer with; a response only counts as an error when
        /// Enum.IsDefined finds it here.
        /// </summary>
        private enum ErrorCodes
        {
            COMMAND_TERMINATOR_MISSING = 4190,      MALFORMED_COMMAND = 4192,
            CHECKSUM_FAILED = 5700,                 UNRECOGNIZED_XCLYPS_COMMAND = 5701,
            INVALID_GROUP_ID = 5703,                INVALID_STREAM = 5704,
            LOAD_FAILED = 5705,                     PLAY_FAILED = 5706,
            CLEAR_FAILED = 5707,                    UNEXPECTED_ERROR = 5708
        }

        /// <summary>
        /// Bit values of the channel mask carried by a ChannelDetails response; bit 1 marks a
        /// transition channel.
        /// </summary>
        private enum ChannelDetails
        {
            None = 0, Transition = 1
        }
        
        // Flag for telling the polling thread when to stop polling
        private bool mPolling;
        private Logger mLogger;

        // Commands which are sent/ awaiting response.
        private ArrayList mCurrentCommandsList;
        
        // String to buffer socket responses
		private string mRcvString;

		// The number of the channel being polled
		private string mChannelNumberStr;

		/// <summary>
		/// This field is never assigned here.
		/// </summary>
		private TCPCommForm commForm;
        // Thread in which the instance is polling the host
        private Thread mPollingThread;

        // Deals with whether a command is awaiting a response so that they are not sent at the same time.
        public AutoResetEvent ResetEvent
        {
            // Write-only; must be set before responses arrive, since ParseReceiveString calls Set
            // on it without a null check.
            set
            {
                mResetEvent = value;
            }
        }
        /// <summary>
        /// The number is kept as a string only for log lines; matching and snapshots use the
        /// channel carried by each packet.
        /// </summary>
        public void AssignChannelNumber(int channel)
        {
            mChannelNumberStr = channel.ToString();
        }

        // The values for these response strings is well defined by the XClypsTransportTool specifications, these will never change
        private readonly string WELL_FORMED_RESPONSE = "*\r\n";

        // Views both the current settings of the channels and what we expect them to be
        private ChannelView mChannel;

        // Keeps a record of whether the clips played by the plugin are transition clips or background/9-pan clips
        private Dictionary<string, bool> mChannelType;
        
        // Holds the encoding type for the channel
        private CommandEncoding mEncoding;

        private NetworkStream mNetStream;

        // Locks for waiting while various events are done.
        private Object mSnapshotLock;
        private Object mPlayingWaitLock;

        // Thread reset event
        private AutoResetEvent mResetEvent;


        /// <summary>
        /// Class constructor takes in a socket that has already connected to XClypsTransportTool
        /// </summary>
        public TCPInvestigator(NetworkStream stream)
        {
            // Initialise the poller to single byte communication
            mEncoding = CommandEncoding.SingleByte;
            
            // List of response strings to Parse
            mCurrentCommandsList = new ArrayList();

            
            // The logger is created before anything else that logs, because AddCommandToQueue may
            // run as soon as the object exists.
            mLogger = new Logger("ISQXClypsPlugin", "XClypsInvestigator");
            // Configures the socket
            mNetStream = stream;

            // Keyed by channel number as a string; ConfigureChannel overwrites the entry when a
            // second ChannelDetails response for the same channel arrives.
            mChannelType = new Dictionary<string, bool>();

            // Lock guarding the channel view
            mSnapshotLock = new object();

            // Waiters on this lock are woken by ReadPort when no clip is in the started stage.
            mPlayingWaitLock = new object();
        }


        /// <summary>
        /// Starts the read loop on its own thread; calling this twice leaves two threads reading
        /// the same stream and sharing the receive buffer.
        /// </summary>
        public void StartPolling()
        {
            // Set polling to true (so the polling thread will not abort)
            mPolling = true;

            // Create and launch the thread
            mPollingThread = new Thread(new ThreadStart(ReadPort));
            // Above normal priority so responses are drained promptly while command senders wait
            // on the reset event.
            mPollingThread.Priority = ThreadPriority.AboveNormal;
            // A background thread does not keep the process alive if Dispose is never called.
            mPollingThread.IsBackground = true;

            mPollingThread.Start();
        }

        /// <summary>
        /// Stops the host polling thread, close socket and ends communication
        /// </summary>
        public void Dispose()
        {
            // Set polling to false which will cause the thread to exit on it's own
            mPolling = false;

            // Abort the thread, which should exit anyway
            try
            {
                // Abort throws ThreadAbortException inside ReadPort, which may fall mid-parse;
                // Join waits at most one second for the thread to end.
                mPollingThread.Abort();
                mPollingThread.Join(1000);
            }
            catch { }
        }

        #region Getters and Setters
        /// <summary>
        /// Returns the ChannelView for the channel which is being polled
        /// </summary>
        public ChannelView GetChannelView()
        {
            // Hands back the reference itself, not a copy; the lock only guarantees the latest
            // reference is seen.
            ChannelView view;
            lock (mSnapshotLock)
            {
                view = mChannel; 
            }
            return view;
        }
        #endregion

        #region Command Setting Functions
        //-------------------------------------------------------------------------------------//
        
        
        /// <summary>
        /// Adds a command to a queue for sending. If the queue is empty, we send the command 
        /// right away. Otherwise we wait until the current command is confirmed before sending.
        /// </summary> 
        /// <param name="newCommand">The command to be sent.</param>
        public void AddCommandToQueue(CommandPacket newCommand)
        {
            String logInfo;

            // The read thread walks this list while parsing, so every change goes through the same
            // SyncRoot.
            lock (mCurrentCommandsList.SyncRoot)
            {
                // Order matters: a bare well-formed response is credited to the first packet still
                // lacking its initial response.
                mCurrentCommandsList.Add(newCommand);

                logInfo = "Channel {0}: Added CommandPacket with Parameters: {1}, {2}, {3}, {4}";
                mLogger.LogInfo(String.Format(logInfo, mChannelNumberStr, newCommand.CommandName, newCommand.ItemID, newCommand.FileID, newCommand.Channel));

                logInfo = "Channel {0}: Number of Packets awaiting responses: {1}";
                mLogger.LogInfo(String.Format(logInfo, mChannelNumberStr, mCurrentCommandsList.Count));
            }
        }


        /// <summary>
        /// Deletes a command from the list and set's the state back to IDLE
        /// </summary>
        /// <param name="index">Index of the command to be deleted and whose state will be set to IDLE</param>
        public void RemoveCommand(int index)
        {
            // Removal shifts later packets down by one, so callers that loop by index must stop
            // after calling this.
            CommandPacket packetToRemove;
            String logInfo;

            // Re-entrant: ParseReceiveString reaches here from inside its own parse pass.
            lock (mCurrentCommandsList.SyncRoot)
            {
                // Throws ArgumentOutOfRangeException if the index is not in the list.
                packetToRemove = (CommandPacket)mCurrentCommandsList[index];

                mCurrentCommandsList.RemoveAt(index);

                logInfo = "Channel {0}: Removed CommandPacket with Parameters: {1}, {2}, {3}, {4}";
                mLogger.LogInfo(String.Format(logInfo, mChannelNumberStr, packetToRemove.CommandName, packetToRemove.ItemID, packetToRemove.FileID, packetToRemove.Channel));

                logInfo = "Channel {0}: Number of Packets awaiting responses: {1}";
                mLogger.LogInfo(String.Format(logInfo, mChannelNumberStr, mCurrentCommandsList.Count));

                // Only clears the local; the packet object is still held by any caller that read
                // it.
                packetToRemove = null;
            }
        }
        #endregion

        /// <summary>
        /// Loops checking for response from host, parses data to check for correct response
        /// </summary>
        public void ReadPort()
        {
            // Only checked once per pass, so after Dispose clears the flag the loop may still
            // finish one read and parse.
            while (mPolling)
            {
                // Polling DataAvailable keeps Read from blocking, so the flag and Abort can stop
                // the thread between reads.
                if (mNetStream.DataAvailable)
                {
                    // Reads at most 128 bytes per pass; a response longer than that, or split
                    // across reads, is completed later in mRcvString.
                    Byte[] readBuffer = new Byte[128];
        
                    // A multi-byte character split at the buffer edge is decoded as two broken
                    // characters in the Unicode and UTF8 cases.
                    int dataLength = mNetStream.Read(readBuffer, 0, readBuffer.Length);
                    
                    if (dataLength > 0)
                    {
                        string response = string.Empty;
                        switch (mEncoding)
                        {
                            case CommandEncoding.DoubleByte:
                                response = Encoding.Unicode.GetString(readBuffer, 0, dataLength);
                                break;
                            case CommandEncoding.VariableByte:
                                response = Encoding.UTF8.GetString(readBuffer, 0, dataLength);
                                break;
                            // Single byte: each byte maps straight to the char of the same value,
                            // e.g. 0x2A becomes '*', without any code page.
                            default:
                                StringBuilder decoder = new StringBuilder();
                                for (int i = 0; i < dataLength; i++)
                                {
                                    decoder.Append((char)readBuffer[i]);
                                }
                                response = decoder.ToString();
                                break;
                        }
                        
                        // Add whatever we just read onto the end of this variable which can buffer up many responses
                        mRcvString += response;
                    }

                    // Look through the string in the buffer for valid responses
                    ParseReceiveString();



                    // Channel 1 is passed, but HasPlayingClip only reads the single channel view,
                    // so the argument has no effect.
                    if (!HasPlayingClip(1))
                    {
                        // Signal any threads wait for channels to be ready to send new commands
                        lock (mPlayingWaitLock)
                        {
                            // Wakes every WaitWhileClipPlaying caller; waiters that arrive between
                            // pulses keep waiting until the next data arrives.
                            Monitor.PulseAll(mPlayingWaitLock);
                        }
                    }

                }
                // We don't want to just sit there and spam the socket buffer, do add small sleep
                Thread.Sleep(100);
            }
        }


        /// <summary>
        /// Checks the receive string buffer for any valid responses, and if adequate for the current stored command remove it from the queue.
        /// </summary>
        public void ParseReceiveString()
        {
            // Handles one complete line per pass; text after the last CRLF stays buffered until
            // the rest arrives.
            while (mRcvString.Contains("\r\n"))
            {
                Boolean acceptResponse = false;

                int endOfResponseIndex = mRcvString.IndexOf("\r\n");

                // Get the response out of the receive string
                String newResponse = mRcvString.Substring(0, endOfResponseIndex + 2); //Include \r\n

                // Boolean for whether we have configured our channel size
                Boolean hasConfiguredChannel = false;

                // Only meaningful when hasConfiguredChannel is set by a ChannelDetails match.
                int configChannelMask = 0;

                ChannelAreaSnapshot newSnapshot = null;

                mLogger.LogInfo(String.Format("Channel {0}: <<<Received Response: {1}", mChannelNumberStr, newResponse));

                // Each response is matched against at most one packet; every matching branch ends
                // with break.
                for (int i = 0; i < mCurrentCommandsList.Count; i++)
                {
                    CommandPacket currentPacket = (CommandPacket)mCurrentCommandsList[i];

                    // "*\r\n" is the acknowledgement; final results and errors arrive as separate
                    // lines later.
                    if (newResponse == WELL_FORMED_RESPONSE)
                    {
                        // If we receive a well formed response
                        // then we mark the first sent packet that has not yet had its initial response
                        if (currentPacket.ReceivedInitialResponse)
                        {
                            // Packets already acknowledged are skipped so acknowledgements pair
                            // with packets in send order.
                            continue;
                        }

                        currentPacket.ReceivedInitialResponse = true;

                        // A Stop with no second response expected is finished by its
                        // acknowledgement alone.
                        if (currentPacket.CommandName == "Stop" && currentPacket.ExpectedResponse2 == string.Empty)
                        {
                            // The view is cleared below through InsertSnapshot with a null
                            // snapshot.
                            RemoveCommand(i);
                            newSnapshot = null;
                            acceptResponse = true;
                        }
                        else if(currentPacket.CommandName == "Take")
                        {
                            // A Take is marked started on acknowledgement and completed only when
                            // its second response arrives.
                            newSnapshot = new ChannelAreaSnapshot(currentPacket.Channel, currentPacket.ItemID, currentPacket.FileID, TakeStage.StartedStage.ToString());
                            acceptResponse = true;
                        }
                        else
                        { 
                            // Other commands stay queued with ReceivedInitialResponse set and wait
                            // for their final response.
                            acceptResponse = false;
                        }

                        if (acceptResponse)
                        {
                            // Runs only for Stop and Take, so a plain acknowledgement never
                            // touches the channel view.
                            InsertSnapshot(currentPacket.Channel, newSnapshot);
                        }


                        // Signal that we can send a new command if there are any waiting
                        mResetEvent.Set();

                        // Leave the loop, we have found what we were looking for
                        break;
                    }
                    else
                    {
                        // Trim any \r\n tags
                        newResponse = newResponse.TrimEnd("\r\n".ToCharArray());

                        // StartsWith also matches when ExpectedResponse2 is empty, so an empty
                        // expectation accepts any non-acknowledgement line.
                        if (currentPacket.ExpectedResponse2 == newResponse || newResponse.StartsWith(currentPacket.ExpectedResponse2))
                        {
                            #region Handle FinalResponse
                            switch (currentPacket.CommandName)
                            {
                                #region LoadItem
                                case "LoadItem":
                                    // Each case resets the flag; only ChannelDetails rebuilds the
                                    // view instead of inserting a snapshot.
                                    hasConfiguredChannel = false;
                                    newSnapshot = new ChannelAreaSnapshot(currentPacket.Channel, currentPacket.ItemID, currentPacket.FileID, TakeStage.LoadedStage.ToString());
                                    break;
                                #endregion

                                #region Take
                                case "Take":
                                    hasConfiguredChannel = false;
                                    newSnapshot = new ChannelAreaSnapshot(currentPacket.Channel, currentPacket.ItemID, currentPacket.FileID, TakeStage.CompletedStage.ToString());
                                    break;
                                #endregion
                                #region Stop
                                case "Stop":
                                    hasConfiguredChannel = false;
                                    // A null snapshot makes InsertSnapshot clear the on-air area.
                                    newSnapshot = null;
                                    break;
                                #endregion
                                #region ChannelDetails
                                case "ChannelDetails":
                                    // Indexing assumes the response has at least three
                                    // backslash-separated fields and that the third is numeric;
                                    // otherwise this throws out of the read loop.
                                    hasConfiguredChannel = true;
                                    // Get the channel details from the packet - format of: \p\channel\channelMask
                                    String[] packetElements = newResponse.Split('\\');

                                    // Set the channel mask
                                    configChannelMask = Int32.Parse(packetElements[2]);
                                    break;
                                #endregion
                                // Unknown command names fall through with newSnapshot null, which
                                // clears the on-air area below.
                                default:
                                    break;
                            }
                            #endregion

                            // Handle configuring a new channel
                            if (hasConfiguredChannel)
                            {
                                // Replaces the whole channel view, so any snapshot held before is
                                // dropped.
                                ConfigureChannel(currentPacket.Channel, configChannelMask);
                            }
                            else
                            {
                                InsertSnapshot(currentPacket.Channel, newSnapshot);
                            }

                            // Now we found the matching packet, we should always remove it from the list of awaiting responses
                            // regardless of the outcome
                            RemoveCommand(i);

                            // Leave the loop
                            break;
                        }
                        else
                        {
                            #region Handle Errors
                            // Check if we have an error message
                            if (newResponse.StartsWith("V\\5\\"))
                            {
                                // for now we only want to check load responses
                                if (currentPacket.CommandName != "LoadItem")
                                {
                                    // Continue moves on to the next packet, so the same error line
                                    // can match a later LoadItem.
                                    continue;
                                }

                                if (!currentPacket.ReceivedInitialResponse)
                                {
                                    // The acknowledgement will not come, so the reset event is set
                                    // here to release the sender.
                                    RemoveCommand(i);
                                    mResetEvent.Set();
                                    break;
                                }
                            }
                            else
                            {
                                // If we get an error code should remove the command on that packet
                                int errorCode;
                                // Int32.Parse throws on any non-numeric line, such as a partial or
                                // unrelated response; the catch below skips it for this packet.
                                try
                                {
                                    errorCode = Int32.Parse(newResponse);
                                    // HANDLE ERROR CODE RESPONSE
                                    if (Enum.IsDefined(typeof(ErrorCodes), errorCode))
                                    {
                                        // Check that we have an error code on channel we sent command too, else break out of loop
                                        switch (errorCode)
                                        {
                                            // Play failure removes only a Take; the event is set
                                            // only if the acknowledgement never came, since
                                            // otherwise it was already set.
                                            case (int)ErrorCodes.PLAY_FAILED:
                                                if (currentPacket.CommandName == "Take")
                                                {
                                                    mLogger.LogError(String.Format("Channel {0}: Received Error Response {1}, Removing Packet with following settings: Command: {2}, ItemID: {3}, Channel{4}", mChannelNumberStr, newResponse, currentPacket.CommandName, currentPacket.ItemID, currentPacket.Channel));
                                                    RemoveCommand(i);
                                                    if (!currentPacket.ReceivedInitialResponse)
                                                    {
                                                        mResetEvent.Set();
                                                    }
                                                }
                                                break;
                                            // Invalid stream removes a Stop only while still
                                            // unacknowledged; an acknowledged Stop stays queued.
                                            case (int)ErrorCodes.INVALID_STREAM:
                                                // Specfically the invalid screen is an expected error after using restart on the screen, as the control tool does unpause after this selection.
                                                if (currentPacket.CommandName == "Stop")
                                                {
                                                    if (!currentPacket.ReceivedInitialResponse)
                                                    {
                                                        mLogger.LogError(String.Format("Channel {0}: Received Error Response {1}, Removing Packet with following settings: Command: {2}, ItemID: {3}, Channel{4}", mChannelNumberStr, newResponse, currentPacket.CommandName, currentPacket.ItemID, currentPacket.Channel));
                                                        RemoveCommand(i);
                                                        mResetEvent.Set();
                                                    }
                                                }
                                                break;
                                            default:
                                                break;
                                        }
                                        // Any recognised code stops the search even when no packet
                                        // was removed, so one error code affects at most the first
                                        // packet examined.
                                        break;
                                    }
                                }
                                catch { } //incomplete packet
                                #endregion
                            }
                        }
                    }
                }
                // Strip the last  processed response from the rcv string
                if (mRcvString.Length > endOfResponseIndex + 2)
                {
                    mRcvString = mRcvString.Substring(endOfResponseIndex + 2);
                }
                else
                {
                    mRcvString = String.Empty;
                }
            } //end while loop
        }

        /// <summary>
        /// Inserts a ChannelAreaSnapshot into the channel view
        /// </summary>
        /// <param name="channel">The number of the channel the snapshot is for</param>
        /// <param name="snapshot">The ChannelAreaSnapshot to be inserted</param>
        public void InsertSnapshot(int channel, ChannelAreaSnapshot snapshot)
        {
            // Shares the lock with GetChannelView and HasPlayingClip so readers never see a
            // half-applied change.
            lock (mSnapshotLock)
            {
                if (snapshot == null)
                {
                    // mChannel is only created by ConfigureChannel, so snapshots arriving before
                    // ChannelDetails throw NullReferenceException here.
                    mChannel.ClearOnAirSnapshot();
                }
                else
                {
                    mChannel.AssignSnapshot(snapshot);
                }
            }
        }

        /// <summary>
        /// Builds a fresh channel view from the low bit of the mask: e.g. mask 3 is a transition
        /// channel, mask 2 is not.
        /// </summary>
        public void ConfigureChannel(int channel, int channelMask)
        {
            bool isTransitionChannel;
            lock (mSnapshotLock)
            {
                if ((channelMask & 1) == 1)
                {
                    isTransitionChannel = true;
                }
                else
                {
                    isTransitionChannel = false;
                }
                mChannel = new ChannelView(isTransitionChannel);
                mChannelType[channel.ToString()] = isTransitionChannel;
            }
        }
        #region Wait Commands


        /// <summary>
        /// Waits until the channel is not in the started state anymore, meaning the clip has finished.
        /// *only applies after the clip has been taken at least once
        /// </summary>
        public void WaitWhileClipPlaying(int channel)
        {
            // Checked while holding the wait lock, so a pulse cannot land between the check and
            // the wait.
            lock (mPlayingWaitLock)
            {
                // Wait
                if (HasPlayingClip(channel))
                {
                    // Has no timeout; returns only when ReadPort pulses after reading data.
                    Monitor.Wait(mPlayingWaitLock);
                }
            }
        }

        public bool HasPlayingClip(int channel)
        {
            // The catch turns a missing view or missing on-air snapshot into "not playing".
            try
            {
                lock (mSnapshotLock)
                {
                    if (mChannel.OnAirAreaSnapshot.TakeStage == TakeStage.StartedStage.ToString())
                    {
                        return true;
                    }
                }
            }
            catch
            {
                return false;
            }
            return false;
        }

        // This function does not lock the channel type dictionary
        public bool isTransitionChannel(int channel)
        {
            return mChannelType[channel.ToString()];
        }

        #endregion
    }
    #region Public Enums

    // Text encoding used for the channel's socket communication
    public enum CommandEncoding
    {
        /// <summary>
        /// Selects how ReadPort decodes bytes: raw bytes, UTF-16 little endian, or UTF-8.
        /// </summary>
        SingleByte = 0, DoubleByte = 1, VariableByte = 2
    }
    #endregion
}
