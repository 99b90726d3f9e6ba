/*
 * Mutable record pairing a cache-change callback with its wakeup frequency, an int lastRelease
 * value and a list of queued change descriptions.
 */
namespace CFS.Facades.Descriptions
{
    using System.Collections.Generic;
    using JalraNia.HighLevelLogic;

    internal class ListenerDescription
    {
        public List<ICacheChangeDescription> queuedChanges = new List<ICacheChangeDescription>();
        public int lastRelease;
        public ListenerWakeupFrequency wakeupFrequency;
        public CacheChangedCallback listener;
    }
}
