/*
 * Walks playlist items outward from a starting index by a fixed step, without wrapping. The
 * enumerator is its own enumerable, so GetEnumerator returns this same instance along with its
 * current position. Before the first MoveNext, Current is the starting item, and each read looks
 * the item up by index. Reset returns to the starting index.
 */
namespace Renlerix.Playlist.PlaylistService
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Linq;

	public class LinearCueBackEnumerator : ICueBackEnumerator, IEnumerator<IPlaylistItem>, IDisposable, IEnumerator, IEnumerable<IPlaylistItem>, IEnumerable
	{
		private readonly IEnumerable<IPlaylistItem> playlistItems;
		private readonly int playlistItemCount;
		private readonly int traversalFactor;
		private readonly int startingIndex;
		private int currentIndex;


		public LinearCueBackEnumerator(int startingIndex, IEnumerable<IPlaylistItem> playlistItems, int traversalFactor)
		{
			this.startingIndex = startingIndex;
			this.playlistItems = playlistItems;
			this.traversalFactor = traversalFactor;
			// The count is taken once here, so the bounds check in MoveNext uses the size the
			// sequence had at construction.
			this.playlistItemCount = this.playlistItems.Count();
			this.currentIndex = this.startingIndex;
		}


		public IPlaylistItem Current
		{
			get { return this.playlistItems.ElementAt(this.currentIndex); }
		}


		object IEnumerator.Current
		{
			get { return this.Current; }
		}


		public void Dispose()
		{
		}


		public IEnumerator<IPlaylistItem> GetEnumerator()
		{
			return this;
		}


		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}


		public bool MoveNext()
		{
			this.currentIndex += this.traversalFactor;
			// With start 2 of 5 items and step -1, MoveNext yields indexes 1 and 0, then returns
			// false at -1. With step +1 it yields 3 and 4, then returns false at 5.
			return this.currentIndex != this.startingIndex && this.currentIndex >= 0 && this.currentIndex < this.playlistItemCount;
		}


		public void Reset()
		{
			this.currentIndex = this.startingIndex;
		}
	}
}
