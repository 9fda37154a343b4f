namespace Renlerix.Playlist.PlaylistService
{
	using System.Collections;
	using System.Linq;

	/// <summary>
	/// Cue-back for looping playlists: searches wrap around the old list and out-of-range indexes
	/// wrap into the working list.
	/// </summary>
	public class LoopingCueBackController : CueBackController
	{
		public LoopingCueBackController(IPlaylist oldPlaylist, IList oldPlaylistStatuses, IWorkingPlaylist workingPlaylist, OperationState operationState)
			: base(oldPlaylist, oldPlaylistStatuses, workingPlaylist, operationState)
		{
		}


		protected override IPlaylistItem FindItemBeforePreviewItem(int previewItemIndex)
		{
			return oldPlaylist.Cast<IPlaylistItem>().ToBackwardCueBack(previewItemIndex, operationState)
				.Where(playlistItem => playlistItem != null && this.workingPlaylist.ContainsItem(playlistItem.ID))
				.Select(playlistItem => this.workingPlaylist.FindItem(playlistItem.ID)).FirstOrDefault();
		}

		protected override IPlaylistItem FindFallBack(int previewItemIndex, IPlaylistItem previewItem)
		{
			// this situation applies to when there is only one item on air with a single item on the playlist
			if (oldPlaylist.NumItems == 1 && previewItemIndex == 0) {
				var newItemIndex = workingPlaylist.IndexOf(previewItem);
				// A lone item still at index 0 after the update cues the item one step along in
				// the play direction, wrapping at the ends.
				if (newItemIndex == previewItemIndex) {
					return this.FindItemAfterItemBeforePreviewItem(newItemIndex + DirectionFactor);
				}
				if(newItemIndex > previewItemIndex) {
					return workingPlaylist.FindItem(0);
				}
			}
			return workingPlaylist.FindItem(0);
		}

		protected override IPlaylistItem FindItemAfterItemBeforePreviewItem(int cueBackItemIndex)
		{
			// this takes care of a scenario where we wrap around the playlist for down operation.
			if (cueBackItemIndex >= workingPlaylist.ItemCount) {
				return workingPlaylist.FindItem(0);
			}
			
			// this takes care of the wraparound where the wrap index is -1
			if (cueBackItemIndex < 0) {
				return this.workingPlaylist.FindItem(this.workingPlaylist.ItemCount - 1);
			}
			
			return this.workingPlaylist.FindItem(cueBackItemIndex);
		}
	}
}
