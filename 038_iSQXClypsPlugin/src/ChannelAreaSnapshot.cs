/*
 * Holds one channel's view of a playlist item at a moment: the channel number, the item and file
 * identifiers, and the take stage as text, which ChannelView compares with TakeStage names to
 * choose the slot that stores the snapshot.
 */
using Renlerix.Playlist;

namespace iSQXClypsPlugin
{
    public class ChannelAreaSnapshot
    {
        private int mChannel;
        private string mItemID;
        private string mFileID;
        private string mTakeStage;

        #region Properties

        public int Channel { get { return mChannel; } set { mChannel = value; } }

        public string ItemID { get { return mItemID; } set { mItemID = value; } }

        public string FileID { get { return mFileID; } set { mFileID = value; } }

        public string TakeStage { get { return mTakeStage; } set { mTakeStage = value; } }

        #endregion

        #region Constructors
        public ChannelAreaSnapshot(int channel, string itemID, string fileID, string takeStage)
        {
            mChannel = channel;
            mItemID = itemID;
            mFileID = fileID;
            mTakeStage = takeStage;
        }
        #endregion
    }
}
