/*
 * Declares load, take, stop and unpause calls that each take an item ID, a file ID and a channel
 * number.
 */
namespace iSQXClypsPlugin
{
    public interface IXClypsTransportTool
    {
        void LoadItem(string itemID, string fileID, int channel);
        void Stop(string itemID, string fileID, int channel);
        void Take(string itemID, string fileID, int channel);
        void UnPause(string itemID, string fileID, int channel);
    }
}
