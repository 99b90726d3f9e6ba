using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace WpfUtil.LongBindingCache
{
    /// <summary>
    /// Values of a view model that take long to fetch (from the service), each loaded by a
    /// registered function. A value read asynchronously is loaded on a pool thread; when it
    /// arrives the owner is told (to raise PropertyChanged), and once no load is left running
    /// <see cref="AllDataLoaded"/> is raised.
    /// </summary>
    public class LongBindingSet
    {
        private sealed class Entry
        {
            public Func<object> Loader;
            public Action Loaded;
            public bool Cache;
            public bool HasValue;
            public bool Loading;
            public object Value;
        }

        private readonly object _lock = new object();
        private readonly Dictionary<string, Entry> _entries = new Dictionary<string, Entry>();
        private readonly Action<string> _propertyLoaded;

        /// <param name="propertyLoaded">Called with a value's name when it has been loaded
        /// asynchronously (the owner raises PropertyChanged for it); may be null.</param>
        public LongBindingSet(Action<string> propertyLoaded)
        {
            _propertyLoaded = propertyLoaded;
        }

        /// <summary>Raised when an asynchronous load ends and no other load is running.</summary>
        public event EventHandler<EventArgs> AllDataLoaded;

        /// <summary>
        /// Registers the loader of a value. A cached value is loaded once and kept until
        /// <see cref="Reset"/>; one that is not cached is loaded anew on every read.
        /// </summary>
        public void RegisterPropertyToLoad(string name, Func<object> loader, bool cache)
        {
            RegisterPropertyToLoad(name, loader, null, cache);
        }

        /// <summary>
        /// As <see cref="RegisterPropertyToLoad(string,Func{object},bool)"/>; <paramref name="loaded"/>
        /// runs after each asynchronous load of the value.
        /// </summary>
        public void RegisterPropertyToLoad(string name, Func<object> loader, Action loaded, bool cache)
        {
            lock (_lock)
            {
                _entries[name] = new Entry { Loader = loader, Loaded = loaded, Cache = cache };
            }
        }

        /// <summary>Reads the value, loading it on the calling thread when it is not cached.</summary>
        public object Value(string name)
        {
            return Value(name, false);
        }

        /// <summary>
        /// Reads the value. Asynchronously, a value that is not cached is loaded on a pool thread
        /// and the value held so far (null at first) is returned at once.
        /// </summary>
        public object Value(string name, bool async)
        {
            Entry entry;
            lock (_lock)
            {
                entry = _entries[name];
                if (entry.Cache && entry.HasValue)
                    return entry.Value;
                if (async)
                {
                    if (!entry.Loading)
                    {
                        entry.Loading = true;
                        ThreadPool.QueueUserWorkItem(_ => LoadAsync(name, entry));
                    }
                    return entry.Value;
                }
            }

            object value = entry.Loader();
            lock (_lock)
            {
                entry.Value = value;
                entry.HasValue = true;
            }
            return value;
        }

        /// <summary>True when no load is running and every cached value has been loaded.</summary>
        public bool IsAllLoaded
        {
            get
            {
                lock (_lock)
                {
                    return _entries.Values.All(e => !e.Loading && (!e.Cache || e.HasValue));
                }
            }
        }

        /// <summary>Forgets the loaded values, so that the next reads load them again.</summary>
        public void Reset()
        {
            lock (_lock)
            {
                foreach (Entry entry in _entries.Values)
                {
                    entry.HasValue = false;
                    entry.Value = null;
                }
            }
        }

        private void LoadAsync(string name, Entry entry)
        {
            object value = null;
            try
            {
                value = entry.Loader();
            }
            finally
            {
                bool allDone;
                lock (_lock)
                {
                    entry.Value = value;
                    entry.HasValue = true;
                    entry.Loading = false;
                    allDone = _entries.Values.All(e => !e.Loading);
                }
                _propertyLoaded?.Invoke(name);
                entry.Loaded?.Invoke();
                if (allDone)
                    AllDataLoaded?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
