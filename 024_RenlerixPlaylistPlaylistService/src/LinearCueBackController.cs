/*
 * Cue-back rules with no wrap-around at the working playlist's ends: out-of-range positions clamp
 * to the first or last item.
 */
using System.Collections;
using System.Linq;

namespace Renlerix.Playlist.PlaylistService
{
    public class LinearCueBackController : CueBackController
    {
        public LinearCueBackController(IPlaylist oldPlaylist, IList oldPlaylistStatuses, IWorkingPlaylist workingPlaylist, OperationState operationState) : base(oldPlaylist, oldPlaylistStatuses, workingPlaylist, operationState) {
        }

        /// <summary>
        /// Walks the old playlist backward from the preview index, skipping nulls. It returns the
        /// working playlist's own instance of the first item whose ID the working playlist still
        /// contains.
        /// </summary>
        protected override IPlaylistItem FindItemBeforePreviewItem(int previewItemIndex) {
            return oldPlaylist.
                Cast<IPlaylistItem>().
                ToBackwardCueBack(previewItemIndex, operationState).
                Where(playlistItem => playlistItem != null && workingPlaylist.ContainsItem(playlistItem.ID)).
                Select(playlistItem => workingPlaylist.FindItem(playlistItem.ID)).
                FirstOrDefault();
        }

        protected override IPlaylistItem FindFallBack(int previewItemIndex, IPlaylistItem playlistItem) {
            // When there is no earlier match, cue back to the first working item.
            return workingPlaylist.FindItem(0);
        }

        protected override IPlaylistItem FindItemAfterItemBeforePreviewItem(int cueBackItemIndex) {
            // Clamp: with 5 items, 5 becomes index 4 and -1 becomes index 0.
            if (cueBackItemIndex >= workingPlaylist.ItemCount) {
                return workingPlaylist.FindItem(workingPlaylist.ItemCount - 1);
            }
            if (cueBackItemIndex < 0) {
                return workingPlaylist.FindItem(0);
            }
            return workingPlaylist.FindItem(cueBackItemIndex);
        }
    }
}
