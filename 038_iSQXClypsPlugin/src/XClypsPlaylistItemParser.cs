/*
 * Reads a playlist item's file ID by taking the nested option collection stored under the
 * playable-item option and returning the string value of its filename GUID option. Both options
 * are cast directly, so a missing or differently typed option ends in an exception.
 */
using Renlerix.Playlist;
using Renlerix.Utility.Options;

namespace iSQXClypsPlugin
{
    class XClypsPlaylistItemParser
    {
        public static string GetFileIDFromItem(IPlaylistItem item)
        {
            OptionCollection options = item.OptionCollection;
            //Get the FileID
            OptionCollectionOption fileOptions = (OptionCollectionOption)options[PlaylistMediaItem.PlayableItemOptionID];
            OptionCollection fileOptionValues = fileOptions.Value;
            StringOption fileIDOption = (StringOption)fileOptionValues[Renlerix.Asset.BasePlayableItem.FilenameGuid];
            return fileIDOption.Value;
        }
    }
}
