/*
 * With a factor of 1 or -1, visits every other playlist item once, moving from a start index and
 * wrapping at either end, and stops on returning to the start. It is both the sequence and its
 * enumerator: GetEnumerator returns this, so a second enumeration continues from where the first
 * stopped unless Reset is called.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Renlerix.Playlist.PlaylistService
{
    public class LoopingCueBackEnumerator : ICueBackEnumerator
    {
        private readonly int startingIndex;
        private readonly IEnumerable<IPlaylistItem> playlistItems;
        private readonly int playlistItemCount;
        private readonly int traversalFactor;
        private int currentIndex;

        public LoopingCueBackEnumerator(int startingIndex, IEnumerable<IPlaylistItem> playlistItems, int traversalFactor)
        {
            this.startingIndex = startingIndex;
            this.playlistItems = playlistItems;
            this.traversalFactor = traversalFactor;
            // Counted once here, so wrapping does not see later changes to the sequence.
            playlistItemCount = playlistItems.Count();
            currentIndex = startingIndex;
        }

        public IPlaylistItem Current {
            get {
                return playlistItems.ElementAt(currentIndex);
            }
        }

        object IEnumerator.Current {
            get { return Current; }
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
            return GetEnumerator();
        }

        public bool MoveNext()
        {
            // Steps before reading, so the start item itself is never yielded. E.g. with 5 items,
            // start 2 and factor -1, it yields 1, 0, 4, 3, then returns false at 2.
            currentIndex += traversalFactor;
            if (currentIndex < 0) {
                currentIndex = playlistItemCount - 1;
                
            }
            else if (currentIndex >= playlistItemCount) {
                currentIndex = 0;
            }
            return currentIndex != startingIndex;
        }

        public void Reset()
        {
            currentIndex = startingIndex;            
        }
    }
}
