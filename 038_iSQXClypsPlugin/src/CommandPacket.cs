/*
 * Carries one outgoing command string together with the replies expected for it and the command's
 * name, item, file and channel, so a queued command can later be matched to its responses.
 * TCPInterface.CreateCommand builds each packet with the seven-argument constructor and hands it
 * to the TCPInvestigator queue only after the bytes were written. Every field has a plain public
 * getter and setter with no checks, so a packet stays changeable after it is queued.
 */
using System;

namespace iSQXClypsPlugin
{
    /// <summary>
    /// This is a data structure class that can be placed on a queue and processed
    /// by the TCPInvestigator polling thread
    /// </summary>

    public class CommandPacket
    {
        #region Members
        private string mMessage = null;
        private string mExpectedResponse1 = null;
        private string mExpectedResponse2 = null;
        private long mTimeSent = 0;
        /// <summary>
        /// Not assigned by the two-argument constructor, so there it keeps the bool default of
        /// false, the same value the seven-argument constructor sets explicitly.
        /// </summary>
        private bool mReceivedInitialResponse;
        #endregion

        #region Command Members
        private string mCommandName = null;
        private string mItemID = null;
        private string mFileID = null;
        /// <summary>
        /// -1 stays in place for packets made with the two-argument constructor, which also leaves
        /// the command name, both IDs and the second expected response null.
        /// </summary>
        private int mChannel = -1;
        #endregion

        #region Constructor
        public CommandPacket(string message, string expectedResponse)
        {
            mMessage = message;
            mExpectedResponse1 = expectedResponse;
        }

        public CommandPacket(string message, string expectedResponse1, string expectedResponse2, 
            string commandName, string itemID, string fileID, int channel)
        {
            mReceivedInitialResponse = false;
            mMessage = message;
            mExpectedResponse1 = expectedResponse1;
            mExpectedResponse2 = expectedResponse2;
            mCommandName = commandName;
            mItemID = itemID;
            mFileID = fileID;
            mChannel = channel;
        }
        #endregion

        #region Public Accessors
        public string Message
        {
            get { return mMessage; }
            set { mMessage = value; }
        }

        public string ExpectedResponse1
        {
            get { return mExpectedResponse1; }
            set { mExpectedResponse1 = value; }
        }

        public string ExpectedResponse2
        {
            get { return mExpectedResponse2; }
            set { mExpectedResponse2 = value; }
        }

        public long TimeSent
        {
            get { return mTimeSent; }
            set { mTimeSent = value; }
        }

        public bool ReceivedInitialResponse
        {
            get { return mReceivedInitialResponse; }
            set { mReceivedInitialResponse = value; }
        }

        public int Channel
        {
            get { return mChannel; }
            set { mChannel = value; }
        }

        public String ItemID
        {
            get { return mItemID; }
            set { mItemID = value; }
        }

        public String FileID
        {
            get { return mFileID; }
            set { mFileID = value; }
        }

        public String CommandName
        {
            get { return mCommandName; }
            set { mCommandName = value; }
        }
        #endregion
    }
}
