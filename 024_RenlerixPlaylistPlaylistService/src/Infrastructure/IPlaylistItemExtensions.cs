/*
 * Reads an item's effect and speed options by fixed option IDs, falling back to defaults.
 */
using System;

namespace Renlerix.Playlist.PlaylistService.Infrastructure {
	public static class IPlaylistItemExtensions {
        private const string EffectOptionId = "6e4c8196-925f-41cf-a216-03c1c87014df";
		private const string SpeedOptionId = "e0806be3-f31f-452f-bb38-8011b370ce6f";

	    public static string GetEffect(this IPlaylistItem playlistItem) {
            var effect = "None";
            if (playlistItem.OptionCollection.OptionExists(EffectOptionId)) {
                var item = playlistItem.OptionCollection[EffectOptionId].OptionValue.ToString();
                // A missing option, or an option whose value text is empty, leaves the default
                // "None".
                if (item != string.Empty) {
                    effect = item;
                }
            }
            return effect;
        }

		public static int GetSpeed(this IPlaylistItem playlistItem) {
			int speed = 1;
			// A missing option leaves speed at 1. A value that Convert.ToInt32 cannot parse also
			// gives 1, but only FormatException is caught.
			if (playlistItem.OptionCollection[SpeedOptionId] != null) {
				try {
					speed = Convert.ToInt32(playlistItem.OptionCollection[SpeedOptionId].OptionValue);
				}
				catch (FormatException) {
					speed = 1;
				}
			}
			return speed;
		}
	}
}
