using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

namespace WpfUtil.Collections
{
    /// <summary>
    /// What a full <see cref="BoundedLinkedList{T}"/> does when one more item comes.
    /// </summary>
    public enum OnMaxExcededAction
    {
        /// <summary>
        /// The item that was added first (the oldest, at the other end from the new one) is
        /// dropped to make room.
        /// </summary>
        RemoveFirst
    }

    /// <summary>
    /// Linked list that holds at most <see cref="Max"/> items and tells observers of every change.
    /// </summary>
    public class BoundedLinkedList<T> : IEnumerable<T>, INotifyCollectionChanged
    {
        private readonly LinkedList<T> _list = new LinkedList<T>();

        public BoundedLinkedList(int max, OnMaxExcededAction maxExcededAction)
        {
            Max = max;
            MaxExcededAction = maxExcededAction;
        }

        public int Max { get; }

        public OnMaxExcededAction MaxExcededAction { get; }

        public int Count => _list.Count;

        public LinkedListNode<T> First => _list.First;

        public LinkedListNode<T> Last => _list.Last;

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        /// <summary>Adds at the front; a full list drops its last (oldest) item first.</summary>
        public LinkedListNode<T> AddFirst(T item)
        {
            if (_list.Count >= Max && _list.Count > 0)
                RemoveLast();
            LinkedListNode<T> node = _list.AddFirst(item);
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item, 0));
            return node;
        }

        /// <summary>Adds at the end; a full list drops its first (oldest) item first.</summary>
        public LinkedListNode<T> AddLast(T item)
        {
            if (_list.Count >= Max && _list.Count > 0)
                RemoveFirst();
            LinkedListNode<T> node = _list.AddLast(item);
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item, _list.Count - 1));
            return node;
        }

        public void RemoveFirst()
        {
            T item = _list.First.Value;
            _list.RemoveFirst();
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item, 0));
        }

        public void RemoveLast()
        {
            T item = _list.Last.Value;
            _list.RemoveLast();
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item, _list.Count));
        }

        public void Clear()
        {
            _list.Clear();
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public IEnumerator<T> GetEnumerator()
        {
            return _list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            CollectionChanged?.Invoke(this, e);
        }
    }

    public static class BoundedLinkedListExtensions
    {
        /// <summary>
        /// A list made by <paramref name="create"/> that holds the converted items of the source
        /// in the same order and follows its later changes (adds, removes and clears).
        /// </summary>
        public static BoundedLinkedList<TTarget> ToObservableLinkedList<TSource, TTarget>(this BoundedLinkedList<TSource> source,
            Func<TSource, TTarget> convert, Func<BoundedLinkedList<TTarget>> create)
        {
            BoundedLinkedList<TTarget> target = create();
            foreach (TSource item in source)
                target.AddLast(convert(item));

            source.CollectionChanged += (sender, e) =>
            {
                switch (e.Action)
                {
                    case NotifyCollectionChangedAction.Add:
                        TTarget added = convert((TSource)e.NewItems[0]);
                        if (e.NewStartingIndex == 0) target.AddFirst(added);
                        else target.AddLast(added);
                        break;
                    case NotifyCollectionChangedAction.Remove:
                        if (e.OldStartingIndex == 0) target.RemoveFirst();
                        else target.RemoveLast();
                        break;
                    default:
                        target.Clear();
                        foreach (TSource item in source.ToList())
                            target.AddLast(convert(item));
                        break;
                }
            };
            return target;
        }
    }
}
