/*
 * Hands out one lock object per key, creating it on the first request for that key.
 */
using System.Collections.Generic;

namespace Renlerix.Playlist.PlaylistService.Infrastructure {
    public class LockPool<TKey> {
        private readonly Dictionary<TKey, object> locks;
        private readonly object locksLock;

        protected LockPool() {
            locks = new Dictionary<TKey, object>();
            locksLock = new object();
        }

        public object Borrow(TKey key) {
            // The dictionary itself is guarded by locksLock, so two first requests for a key get
            // the same object; entries are never removed.
            lock (locksLock) {
                if (!locks.ContainsKey(key)) {
                    locks.Add(key, new object());
                }
                return locks[key];
            }
        }
    }
}
