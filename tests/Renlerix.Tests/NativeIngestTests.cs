/*
 * Tests the native ingest plugin against a playlist that the playlist service already holds. A
 * playlist with the same ID is resent with one item added. Ingest should give every item the
 * target of its physical channel and copy the options of loaded items with matching IDs.
 */
using System;
using System.Collections.Generic;
using IsqNativeIngestPlugin;
using Renlerix.Isq.Plugin.IngestPlugin;
using Renlerix.Lyric;
using Renlerix.Lyric.Playlist;
using Renlerix.Playlist;
using Renlerix.Playlist.PlaylistService;
using Renlerix.Utility.Options;
using Xunit;

namespace Renlerix.Tests
{
	public class NativeIngestTests
	{
		private static readonly Guid sLevel = new Guid("5A3C1E0B-7D7B-4C5E-9E51-3F0A8E1D2B11");

		/// <summary>
		/// Items are added without target checks, so they start with no target; each gets a fresh
		/// message name and physical channel 3.
		/// </summary>
		private static Renlerix.Playlist.Playlist NewPlaylist(string id, params string[] itemIds)
		{
			Renlerix.Playlist.Playlist playlist = new Renlerix.Playlist.Playlist(id);
			foreach (string itemId in itemIds)
			{
				LyricPlaylistItem item = new LyricPlaylistItem(new LyricMessage(Guid.NewGuid().ToString()), itemId);
				item.PhysicalChannel = 3;
				playlist.AddItemsNoTargetChecks(new object[] { item });
			}
			return playlist;
		}

		/// <summary>
		/// A viewer resends a loaded playlist with a new item and no edited item: every item gets
		/// its channel's Lyric target, and the loaded item's options come back.
		/// </summary>
		[Fact]
		public void IngestGivesEveryItemItsTargetAndMergesTheLoadedOptions()
		{
			string id = Guid.NewGuid().ToString();
			IPlaylist loaded = NewPlaylist(id, "a", "b");
			loaded[0].UpdateOption(new IntOption(sLevel, "Level", "") { Value = 7 });
			// The service instance comes from the process-wide repository, so a new GUID keeps
			// this playlist apart from others.
			PlaylistServiceMO.GetInstanceFromMORepo().LoadPlaylist(loaded);

			IPlaylist resent = NewPlaylist(id, "a", "new", "b");
			IngestPluginManager manager = new IngestPluginManager(new List<IIngestPlugin> { new IsqNativeIngest() });

			// The same playlist object comes back, changed in place.
			Assert.Same(resent, manager.IngestData(resent, null, null, true));
			foreach (IPlaylistItem item in resent.PlaylistItems)
				Assert.Equal(LyricTargetDefiner.GetDefinerID("3"), item.Target.TargetDefiner.ID);
			// Item a carries Level 7 from its loaded copy. The new item had no loaded copy, so it
			// has no Level.
			Assert.Equal(7, resent[0].OptionCollection[sLevel].OptionValue);
			Assert.False(resent[1].OptionCollection.OptionExists(sLevel));
		}
	}
}
