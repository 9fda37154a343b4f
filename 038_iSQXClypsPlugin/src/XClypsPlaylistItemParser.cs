using Renlerix.Playlist;
using Renlerix.Utility.Options;

namespace iSQXClypsPlugin
{
    class XClypsPlaylistItemParser
    {
        /// <summary>
        /// Reads the file ID from a nested option collection; a missing option throws
        /// NullReferenceException and a wrong option type throws InvalidCastException.
        /// </summary>
        public static string GetFileIDFromItem(IPlaylistItem item)
        {
            OptionCollection options = item.OptionCollection;
            //Get the FileID
            OptionCollectionOption xclypsProfile = (OptionCollectionOption)options["8B3064B4-6950-4215-9F30-3E335E0D6A74"];
            OptionCollection goodies = xclypsProfile.Value;
            StringOption fileIDOption = (StringOption)goodies["9170b2fc-a901-44db-a4e2-7694e371adc4"];
            return fileIDOption.Value;
        }
    }
}
