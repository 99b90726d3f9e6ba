using System.Collections.Generic;

namespace Utils.Collections
{
    /// <summary>
    /// A map of at most <c>capacity</c> entries: adding past that drops the entry least recently
    /// added or read. Thread safe.
    /// </summary>
    public class LRUCache<TKey, TValue>
    {
        private readonly object _lock = new object();
        private readonly int _capacity;
        private readonly Dictionary<TKey, LinkedListNode<KeyValuePair<TKey, TValue>>> _map;
        // Most recently used first.
        private readonly LinkedList<KeyValuePair<TKey, TValue>> _order = new LinkedList<KeyValuePair<TKey, TValue>>();

        public LRUCache(int capacity)
        {
            _capacity = capacity;
            _map = new Dictionary<TKey, LinkedListNode<KeyValuePair<TKey, TValue>>>();
        }

        /// <summary>
        /// The value stored under the key, or default(TValue) when there is none.
        /// </summary>
        public TValue Get(TKey key)
        {
            lock (_lock)
            {
                LinkedListNode<KeyValuePair<TKey, TValue>> node;
                if (!_map.TryGetValue(key, out node))
                    return default(TValue);
                _order.Remove(node);
                _order.AddFirst(node);
                return node.Value.Value;
            }
        }

        /// <summary>
        /// Stores the value under the key, replacing what was there.
        /// </summary>
        public void Add(TKey key, TValue value)
        {
            lock (_lock)
            {
                LinkedListNode<KeyValuePair<TKey, TValue>> node;
                if (_map.TryGetValue(key, out node))
                {
                    _order.Remove(node);
                }
                node = _order.AddFirst(new KeyValuePair<TKey, TValue>(key, value));
                _map[key] = node;
                while (_map.Count > _capacity)
                {
                    LinkedListNode<KeyValuePair<TKey, TValue>> last = _order.Last;
                    _order.RemoveLast();
                    _map.Remove(last.Value.Key);
                }
            }
        }
    }
}
