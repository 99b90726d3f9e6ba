/*
 * Wraps a caller-supplied IList and lets a subclass persist each change. Add, Remove and Set
 * update the list first, then call the matching abstract hook. SaveChanges re-stores an item that
 * was changed in place, so the subclass sees it through PersistenceOnSet. Reads and enumeration go
 * straight to the wrapped list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Utils;

namespace selriFen.WPF_Model.Objects
{
    public abstract class CollectionWithPersistence<T> : ICollection<T>
    {
        protected abstract void PersistenceOnAdd(T item);
        protected abstract void PersistenceOnRemove(T item);
        protected abstract void PersistenceOnSet(int index, T item);

        /// <summary>
        /// The list passed to the constructor is kept as it is, so changes made here also show in
        /// the caller's list.
        /// </summary>
        private readonly IList<T> collection;

        public CollectionWithPersistence(IList<T> collection)
        {
            this.collection = collection;
        }

        public void Add(T item)
        {
            Add_(item);
        }

        public T Add_(T item)
        {
            collection.Add(item);
            PersistenceOnAdd(item);
            return item;
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// PersistenceOnRemove runs even when the item was not in the list and success is false.
        /// </summary>
        public bool Remove(T item)
        {
            bool success = collection.Remove(item);
            PersistenceOnRemove(item);
            return success;
        }

        public void Clear()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Finds the item with Equals and writes it back at that index; an item not in the list
        /// makes FindIndex throw InvalidOperationException.
        /// </summary>
        public void SaveChanges(T item)
        {
            int index = FindIndex(item);
            Set(index, item);
        }

        public void Set(int index, T item)
        {
            collection[index] = item;
            PersistenceOnSet(index, item);
        }

        public bool Contains(T item)
        {
            return collection.Contains(item);
        }

        protected int FindIndex(T item)
        {
            for (int i = 0; i < collection.Count; i++)
            {
                T scheduleW = collection[i];
                if (Equals(scheduleW, item))
                {
                    return i;
                }
            }
            throw new InvalidOperationException("Schedule not found.");
        }

        public int Count
        {
            get { return collection.Count; }
        }
        public bool IsReadOnly
        {
            get { return collection.IsReadOnly; }
        }

        public T this[int index]
        {
            get { return collection[index]; }
            // Setting through the indexer skips PersistenceOnSet; Set calls it.
            set { collection[index] = value; }
        }

        public IEnumerator<T> GetEnumerator()
        {
            return collection.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
