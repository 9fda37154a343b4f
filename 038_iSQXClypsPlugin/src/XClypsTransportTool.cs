/*
 * Defines the argument record for XClyps channel commands and two IXClypsTransportTool
 * implementations that deliver Load, Take, Stop and UnPause to a one-based channel number. The TCP
 * tool keeps one TCPInterface per channel at index channel minus one. It checks that the interface
 * is connected and has it create the command. Loads on non-transition channels are delayed on a
 * background thread until WaitWhileClipPlaying returns. The remoting tool checks the channel
 * against the interface's channel count and forwards each call to XClypsInterface. A failed check
 * is logged and the command is dropped.
 */
using System;
using Renlerix.Time;
using Renlerix.Logging;
using Renlerix.Logging.ITechLogger;
using ITechLogger = Renlerix.Logging.ITechLogger;
using Renlerix.Playlist;

namespace iSQXClypsPlugin
{
    /// <summary>
    /// Holds one command with its name, item ID, file ID and channel. Clone copies all four, and
    /// Equals compares all four, with strings compared by value.
    /// </summary>
    public class CommandArgs : ICloneable, IEquatable<CommandArgs>
    {
        private int mChannel;
        private string mItemID;
        private string mFileID;
        private string mXClypsCommand;

        public int Channel  
        {
            get
            {
                return mChannel;
            }
            set
            {
                mChannel = value;
            }
        }
        public string ItemID 
        {
            get
            {
                return mItemID;
            }
            set
            {
                mItemID = value;
            }
        }
        public string FileID   
        { 
            get
            {
                return mFileID;
            }
            set
            {
                mFileID = value;
            }
        }        
        public string XClypsCommand    
        {
            get
            {
                return mXClypsCommand;
            }
            set
            {
                mXClypsCommand = value;
            }
        }

        public CommandArgs(string XClypsCommand, string theItemID, string theFileID, int theChannel)
        {
            mXClypsCommand = XClypsCommand;
            mItemID = theItemID;
            mFileID = theFileID;
            mChannel = theChannel;
        }

        public object Clone()
        {
            return new CommandArgs(mXClypsCommand, mItemID, mFileID, mChannel);
        }


        /// <summary>
        /// The other instance must not be null, because its fields are read directly.
        /// </summary>
        public bool Equals(CommandArgs other)
        {
            return( mXClypsCommand == other.mXClypsCommand && 
                    mItemID == other.mItemID &&
                    mFileID == other.mFileID &&
                    mChannel == other.mChannel);
        }
    }

    public class XClypsTCPTransportTool : IXClypsTransportTool
    {
        ITechLogger.Logger mLogger;

        // Network information 
        private TCPInterface[] mNetInterface;

        public XClypsTCPTransportTool(TCPInterface[] XClypsInterface)
        {
            mLogger = new ITechLogger.Logger("iSQXClypsPlugin", "TransportTool");
            mNetInterface = XClypsInterface;

            // Every interface reports its connects to the same handler, which works out the
            // channel from the sender.
            foreach (TCPInterface tcpInterface in mNetInterface)
            tcpInterface.connectEvent += new EventHandler(netInterface_connectEvent);
            
        }

        /// <summary>
        /// Finds the sender's array index and asks it for the details of channel index plus one;
        /// for example, the interface at index 0 serves channel 1.
        /// </summary>
        private void netInterface_connectEvent(object sender, EventArgs e)
        {
            for (int i = 0; i < mNetInterface.Length; i++)
            {
                if ((object)mNetInterface[i] == sender)
                {
                    mNetInterface[i].GetChannelDetails(i + 1);
                }
            }
        }


        public void LoadItem(string itemID, string fileID, int channel)
        {
            string message;
            // The channel is one-based, so 0 or a value past the array length throws
            // IndexOutOfRangeException here.
            if (mNetInterface[channel - 1].IsConnected == false)
            {
                message = "Cannot send Load Command to channel {0}, the TCPInterface for this channel is disconnected";
                mLogger.LogError(String.Format(message, channel));
                return;
            }
            // Transition channels take the load at once; other channels wait for the playing clip.
            if (mNetInterface[channel - 1].IsTransitionChannel(channel))
            {
                mNetInterface[channel - 1].CreateCommand("LoadItem", itemID, fileID, channel);
            }
            else
            {
                // Blocks the caller for 200 ms before the background load is started.
                System.Threading.Thread.Sleep(200); //Prevent both Load and Stop commands from firing at the same time
                // The delegate captures itemID, fileID and channel, so the background thread sends
                // exactly the command it was given once the wait returns.
                System.Threading.ThreadStart job = new System.Threading.ThreadStart(
                delegate
                {
                    mNetInterface[channel - 1].WaitWhileClipPlaying(channel);
                    mNetInterface[channel - 1].CreateCommand("LoadItem", itemID, fileID, channel);
                });
                System.Threading.Thread loadThread = new System.Threading.Thread(job);
                // A background thread does not keep the process alive, so a load still waiting at
                // shutdown is never sent.
                loadThread.IsBackground = true;
                loadThread.Start();
            }
        }

        public void Stop(string itemID, string fileID, int channel)
        {
            if (mNetInterface[channel - 1].IsConnected == false)
            {
                string message = "Cannot send Stop Command to channel {0}, the TCPInterface for this channel is disconnected";
                mLogger.LogError(String.Format(message, channel));
                return;
            }
            mNetInterface[channel - 1].CreateCommand("Stop", itemID, fileID, channel);
        }

        public void Take(string itemID, string fileID, int channel)
        {
            if (mNetInterface[channel - 1].IsConnected == false)
            {
                string message = "Cannot send Take Command to channel {0}, the TCPInterface for this channel is disconnected";
                mLogger.LogError(String.Format(message, channel));
                return;
            }
            mNetInterface[channel - 1].CreateCommand("Take", itemID, fileID, channel);
        }

        public void UnPause(string itemID, string fileID, int channel)
        {
        }


        /// <summary>
        /// Stops at the first disconnected interface, so later channels are not queried; with three
        /// channels and channel 2 down, only channel 1 is asked.
        /// </summary>
        public void GetChannelDetails()  // get channel information
        {
            for (int i = 0; i < mNetInterface.Length; i++)
            {
                if (mNetInterface[i].IsConnected == false)
                {
                    string message = "Unable to get details channel {0}, the TCPInterface for this channel is disconnected";
                    mLogger.LogError(String.Format(message, i + 1));
                    return;
                }
                mNetInterface[i].GetChannelDetails(i + 1);
            }
        }
    }
    /// <summary>
    /// This is the XClypsRemoting version of the transport tool
    /// </summary>
    public class XClypsRemotingTransportTool : IXClypsTransportTool
    {
        #region Variables
        XClypsInterface mXClypsInterface;
        ITechLogger.Logger mLogger;
        #endregion

        public XClypsRemotingTransportTool(XClypsInterface theXClypsInterface)
        {
            mLogger = new ITechLogger.Logger("ISQXClypsPlugin", "TransportTool");
            mXClypsInterface = theXClypsInterface;
        }

        #region IXClypsTransportTool Members

        public void LoadItem(string itemID, string fileID, int channel)
        {
            // Only the upper bound is checked; with 2 channels, channel 3 is logged and dropped,
            // while channel 2 goes through.
            if (channel > mXClypsInterface.NumChannels)
            {
                mLogger.LogError(string.Format("Unable to LoadItem on Channel {0}, XClyps currently has {1} channel(s).", channel.ToString(), mXClypsInterface.NumChannels.ToString()));
                return;
            }

            mXClypsInterface.LoadItem(itemID, fileID, channel);
        }
        public void Stop(string itemID, string fileID, int channel)
        {
            if (channel > mXClypsInterface.NumChannels)
            {
                mLogger.LogError(string.Format("Unable to Stop on Channel {0}, XClyps currently has {1} channel(s).", channel.ToString(), mXClypsInterface.NumChannels.ToString()));
                return;
            }

            mXClypsInterface.Stop(itemID, fileID, channel);
        }
        public void Take(string itemID, string fileID, int channel)
        {
            if (channel > mXClypsInterface.NumChannels)
            {
                mLogger.LogError(string.Format("Unable to Take on Channel {0}, XClyps currently has {1} channel(s).", channel.ToString(), mXClypsInterface.NumChannels.ToString()));
                return;
            }

            mXClypsInterface.Take(itemID, fileID, channel);
        }
        /// <summary>
        /// UnPause is forwarded without the channel-count check.
        /// </summary>
        public void UnPause(string itemID, string fileID, int channel)
        {
            mXClypsInterface.UnPause(itemID, fileID, channel);
        }
        #endregion
    }
}
