using System.Collections.Generic;
using System.Collections.ObjectModel;
using WpfUtil.Collections.Items;

namespace WpfUtil.Collections
{
    /// <summary>
    /// Observable list of view models. Items that implement <see cref="IHasItemIndex"/> always
    /// carry their current position.
    /// </summary>
    public class ModelObservableCollection<T> : ObservableCollection<T>
    {
        public ModelObservableCollection()
        {
        }

        public ModelObservableCollection(List<T> list) : base(list)
        {
            RenumberFrom(0);
        }

        public ModelObservableCollection(IEnumerable<T> collection) : base(collection)
        {
            RenumberFrom(0);
        }

        /// <summary>Adds an item at the end (for use while the list is being built).</summary>
        public void AddInternal(T item)
        {
            Add(item);
        }

        /// <summary>Removes an item (the counterpart of AddInternal).</summary>
        public bool RemoveInternal(T item)
        {
            return Remove(item);
        }

        /// <summary>Fills the list anew with one item made from each source element.</summary>
        public void Populate<TSource>(IEnumerable<TSource> source, System.Func<TSource, T> create)
        {
            Clear();
            foreach (TSource element in source)
            {
                Add(create(element));
            }
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            RenumberFrom(index);
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            RenumberFrom(index);
        }

        protected override void SetItem(int index, T item)
        {
            base.SetItem(index, item);
            RenumberFrom(index);
        }

        protected override void MoveItem(int oldIndex, int newIndex)
        {
            base.MoveItem(oldIndex, newIndex);
            RenumberFrom(System.Math.Min(oldIndex, newIndex));
        }

        private void RenumberFrom(int index)
        {
            for (int i = index; i < Count; i++)
            {
                if (this[i] is IHasItemIndex indexed)
                    indexed.ItemIndex = i;
            }
        }
    }
}
