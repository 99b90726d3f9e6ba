/*
 * Caches one value from a retrieval delegate, fetching again through Value when nothing is cached
 * or, for timed items, when the last fetch is older than the delay. Value checks and updates under
 * the lock; ClearCache and ForceRefresh act on the same fields without it.
 */
using System;
using System.Web.Services.Protocols;
using JalraNia.RemoteCommunication;

namespace IBardCore.CacheStructures {
    public class BaseCacheItem<T> : ICachedItem<T>
        where T : class {
        public delegate T GetItemDelegate();

        private readonly TimeSpan cacheUpdateDelaySpan;
        private readonly long cacheUpdateDelays = 60 * 1000;
        private readonly bool isTimed;
        private readonly GetItemDelegate retrieve;
        private readonly object stLock = new object();
        private T cachedItem;
        private DateTime lastUpdated = DateTime.MinValue;

        public BaseCacheItem(GetItemDelegate retrieveDelegate) {
            retrieve = retrieveDelegate;
            cacheUpdateDelaySpan = TimeSpan.FromMilliseconds(cacheUpdateDelays);
            // A delay of long.MaxValue turns expiry off, so a new fetch happens only when the
            // cache is empty or on ForceRefresh.
            isTimed = cacheUpdateDelays != long.MaxValue;
        }

        public BaseCacheItem(long cacheUpdateDelayMs, GetItemDelegate retrieveDelegate)
            : this(retrieveDelegate) {
            cacheUpdateDelays = cacheUpdateDelayMs;
            isTimed = cacheUpdateDelays != long.MaxValue;
            // The bounds keep the millisecond-to-tick conversion from overflowing; delays outside
            // them keep the 60-second span set by the chained constructor.
            if (isTimed && cacheUpdateDelays < long.MaxValue / TimeSpan.TicksPerMillisecond
                && cacheUpdateDelays > long.MinValue / TimeSpan.TicksPerMillisecond)
                cacheUpdateDelaySpan = TimeSpan.FromMilliseconds(cacheUpdateDelays);
        }

        public T Value {
            get {
                T value;
                lock(stLock) {
                    if (cachedItem == null || (isTimed && DateTime.Now - lastUpdated > cacheUpdateDelaySpan))
                        Update();
                    value = cachedItem;
                }
                return value;
            }
        }

        public void ClearCache() {
            cachedItem = null;
        }

        private void Update() {
            // Stamped before the call, so a failed fetch still restarts the delay instead of
            // retrying on every read.
            lastUpdated = DateTime.Now;
            try {
                cachedItem = retrieve();
            } catch (InvalidOperationException) {
                // When an earlier value exists, the error is swallowed and that older value keeps
                // being served.
                if (cachedItem == null)
                    throw;
            } catch (SoapException) {
                if (cachedItem == null)
                    throw;
            }
        }

        public void ForceRefresh() {
            Update();
        }
    }
}
