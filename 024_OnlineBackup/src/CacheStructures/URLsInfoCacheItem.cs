/*
 * Specializes BaseCacheItem for IURLs values, passing on the caller's retrieval delegate with one
 * fixed update delay shared by all instances.
 */
using IBardCore.CacheStructures;
using JalraNia.RemoteCommunication;

namespace OnlineBackup.CacheStructures
{
    /// <summary>
    /// Helper class for caching URLs info
    /// </summary>
    internal class URLsInfoCacheItem : BaseCacheItem<IURLs>
    {

        /// <summary>
        /// Every instance passes this same value to the base as its update delay.
        /// </summary>
        private static readonly long UPDATE_DELAY_TIME = 300000;

        public URLsInfoCacheItem(GetItemDelegate retrieveDelegate)
            : base(UPDATE_DELAY_TIME, retrieveDelegate)
        {
        }
    }
}
