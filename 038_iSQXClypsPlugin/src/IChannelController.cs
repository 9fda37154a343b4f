/*
 * Declares load, take, stop and unpause calls, each naming an item ID and a file ID.
 */
namespace iSQXClypsPlugin
{
    interface IChannelController
    {
        void Load(string itemID, string fileID);
        void Take(string itemID, string fileID);
        void Stop(string itemID, string fileID);
        void UnPause(string itemID, string fileID);
    }
}
