/*
 * Base for choosing the item to cue back to after a playlist changes. It locates the item that was
 * loaded or loading in the old playlist and asks a subclass for the nearest earlier item that
 * still exists in the working playlist. It then steps one position from that item in the current
 * direction. Subclasses supply the three lookups; the base keeps the empty-playlist check and the
 * final rejection rules.
 */
using System;
using System.Collections;

namespace Renlerix.Playlist.PlaylistService
{
    public abstract class CueBackController
    {
        protected readonly IPlaylist oldPlaylist;
        protected readonly IList oldPlaylistStatuses;
        protected readonly IWorkingPlaylist workingPlaylist;
        protected readonly OperationState operationState;

        protected CueBackController(IPlaylist oldPlaylist, IList oldPlaylistStatuses, IWorkingPlaylist workingPlaylist, OperationState operationState)
        {
            this.oldPlaylist = oldPlaylist;
            this.oldPlaylistStatuses = oldPlaylistStatuses;
            this.workingPlaylist = workingPlaylist;
            this.operationState = operationState;
        }

        protected abstract IPlaylistItem FindItemBeforePreviewItem(int previewItemIndex);
        protected abstract IPlaylistItem FindFallBack(int previewItemIndex, IPlaylistItem previewItem);
        protected abstract IPlaylistItem FindItemAfterItemBeforePreviewItem(int cueBackIndex);

        /// <summary>
        /// +1 for Forward or any direction other than Backward, -1 for Backward; it is added to a
        /// working-playlist index.
        /// </summary>
        protected int DirectionFactor {
            get {
                return operationState.Direction == OperationDirection.Backward ? -1 : 1;
            }
        }

        public IPlaylistItem FindCueBackItem()
        {
            if (workingPlaylist.ItemCount == 0) {
                return null;
            }

            var previewItem = oldPlaylist.FindLoadedOrLoadingItem(oldPlaylistStatuses);
            if (previewItem != null) {
                var cueBackItem = FindCueBackItem(previewItem);
                // A candidate equal to the preview item itself, or already on air in the old
                // statuses, yields null, so the preview is not re-cued.
                if (cueBackItem != null && cueBackItem.ID != previewItem.ID && !cueBackItem.IsOnAir(oldPlaylistStatuses)) {
                    return cueBackItem;
                }
            }
            return null;
        }

        private IPlaylistItem FindCueBackItem(IPlaylistItem previewItem)
        {
            int previewItemIndex = oldPlaylist.GetIndex(previewItem);

            IPlaylistItem itemBeforePreviewItem = FindItemBeforePreviewItem(previewItemIndex);
            if (itemBeforePreviewItem == null) {
                return FindFallBack(previewItemIndex, previewItem);
            }

            int itemBeforePreviewItemIndex = workingPlaylist.IndexOf(itemBeforePreviewItem);

            // E.g. with the earlier item at working index 3, Forward gives 4 and Backward gives 2;
            // the subclass handles out-of-range results.
            int cueBackItemIndex = itemBeforePreviewItemIndex + DirectionFactor;
            return FindItemAfterItemBeforePreviewItem(cueBackItemIndex);
        }
    }
}
