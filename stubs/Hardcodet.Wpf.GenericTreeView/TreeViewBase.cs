// Stand-in for Hardcodet.Wpf.GenericTreeView (the real library is not served here): a small
// working replacement with only the members the client calls. A WPF TreeView whose items are
// built lazily from a typed item tree: subclasses say which items have children, what they are,
// and how an item is keyed and found. Windows only: under Mono, WPF does not run.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Hardcodet.Wpf.GenericTreeView
{
    /// <summary>Arguments of a selection change: the item selected before and now.</summary>
    public class RoutedTreeItemEventArgs<T> : RoutedEventArgs where T : class
    {
        public RoutedTreeItemEventArgs(RoutedEvent routedEvent, T newItem, T oldItem) : base(routedEvent)
        {
            NewItem = newItem;
            OldItem = oldItem;
        }

        public T NewItem { get; }

        public T OldItem { get; }
    }

    public delegate void RoutedTreeItemEventHandler<T>(object sender, RoutedTreeItemEventArgs<T> e) where T : class;

    /// <summary>
    /// Tree of <typeparamref name="T"/> items. Each node is a <see cref="TreeViewItem"/> whose
    /// Header is the item; children are asked for when a node is first expanded.
    /// </summary>
    public abstract class TreeViewBase<T> : ContentControl, IDisposable where T : class
    {
        /// <summary>Child of a not yet expanded node, so that it shows an expander.</summary>
        private static readonly object Placeholder = new object();

        private readonly TreeView _tree;
        private INotifyCollectionChanged _observedItems;
        private bool _updatingSelection;

        protected TreeViewBase()
        {
            _tree = new TreeView();
            _tree.SelectedItemChanged += Tree_SelectedItemChanged;
            Content = _tree;
        }

        #region Items

        public static readonly DependencyProperty ItemsProperty =
            DependencyProperty.Register("Items", typeof(IList<T>), typeof(TreeViewBase<T>),
                new FrameworkPropertyMetadata(null, (d, e) => ((TreeViewBase<T>)d).OnItemsChanged((IList<T>)e.OldValue, (IList<T>)e.NewValue)));

        /// <summary>The root items.</summary>
        public IList<T> Items
        {
            get { return (IList<T>)GetValue(ItemsProperty); }
            set { SetValue(ItemsProperty, value); }
        }

        private void OnItemsChanged(IList<T> oldItems, IList<T> newItems)
        {
            if (_observedItems != null) _observedItems.CollectionChanged -= Items_CollectionChanged;
            _observedItems = newItems as INotifyCollectionChanged;
            if (_observedItems != null) _observedItems.CollectionChanged += Items_CollectionChanged;
            RenderRoots();
        }

        private void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            RenderRoots();
        }

        /// <summary>Raised once the root nodes are built, after each change of the items.</summary>
        public event EventHandler TreeRendered;

        private void RenderRoots()
        {
            _tree.Items.Clear();
            if (Items != null)
            {
                foreach (T item in Items)
                    _tree.Items.Add(CreateNode(item));
            }
            Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action(() => TreeRendered?.Invoke(this, EventArgs.Empty)));
        }

        private TreeViewItem CreateNode(T item)
        {
            var node = new TreeViewItem { Header = item };
            if (HasChildItems(item))
                node.Items.Add(Placeholder);
            node.Expanded += Node_Expanded;
            node.Collapsed += Node_Collapsed;
            return node;
        }

        private void EnsureChildren(TreeViewItem node)
        {
            if (node.Items.Count != 1 || node.Items[0] != Placeholder) return;
            node.Items.Clear();
            ICollection<T> children = GetChildItems((T)node.Header);
            if (children == null) return;
            foreach (T child in children.ToList())
                node.Items.Add(CreateNode(child));
        }

        #endregion

        #region Expanding

        private void Node_Expanded(object sender, RoutedEventArgs e)
        {
            if (e.OriginalSource != sender) return;
            OnNodeExpanded((TreeViewItem)sender);
        }

        private void Node_Collapsed(object sender, RoutedEventArgs e)
        {
            if (e.OriginalSource != sender) return;
            OnNodeCollapsed((TreeViewItem)sender);
        }

        /// <summary>Called when a node opens: its child nodes are built the first time.</summary>
        protected virtual void OnNodeExpanded(TreeViewItem treeNode)
        {
            EnsureChildren(treeNode);
        }

        protected virtual void OnNodeCollapsed(TreeViewItem treeNode)
        {
        }

        /// <summary>Collapses every node of the tree.</summary>
        public void CollapseAll()
        {
            foreach (TreeViewItem node in AllNodes(_tree.Items))
                node.IsExpanded = false;
        }

        /// <summary>
        /// Expands (or collapses) the nodes of the given items, parents before children. May be
        /// called from any thread.
        /// </summary>
        public void ExpandOrCollapse(bool expand, IEnumerable<T> items)
        {
            var list = items.ToList();
            Action work = () =>
            {
                foreach (T item in list.OrderBy(Depth))
                {
                    TreeViewItem node = TryFindNode(item);
                    if (node != null) node.IsExpanded = expand;
                }
            };
            if (Dispatcher.CheckAccess()) work();
            else Dispatcher.Invoke(work);
        }

        private int Depth(T item)
        {
            int depth = 0;
            for (T parent = GetParentItem(item); parent != null; parent = GetParentItem(parent)) depth++;
            return depth;
        }

        /// <summary>
        /// Finds the node of an item, building the nodes of its ancestors on the way; null if the
        /// item is not in the tree.
        /// </summary>
        public TreeViewItem TryFindNode(T item)
        {
            if (item == null) return null;
            var path = new List<T>();
            for (T i = item; i != null; i = GetParentItem(i)) path.Insert(0, i);

            ItemCollection level = _tree.Items;
            TreeViewItem node = null;
            foreach (T step in path)
            {
                string key = GetItemKey(step);
                node = level.OfType<TreeViewItem>().FirstOrDefault(n => GetItemKey((T)n.Header) == key);
                if (node == null) return null;
                if (!ReferenceEquals(step, item)) EnsureChildren(node);
                level = node.Items;
            }
            return node;
        }

        private static IEnumerable<TreeViewItem> AllNodes(ItemCollection items)
        {
            foreach (TreeViewItem node in items.OfType<TreeViewItem>())
            {
                yield return node;
                foreach (TreeViewItem child in AllNodes(node.Items))
                    yield return child;
            }
        }

        #endregion

        #region Selection

        public static readonly DependencyProperty SelectedItemProperty =
            DependencyProperty.Register("SelectedItem", typeof(T), typeof(TreeViewBase<T>),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                    (d, e) => ((TreeViewBase<T>)d).OnSelectedItemChanged((T)e.NewValue)));

        /// <summary>The selected item; setting it selects its node (opening its ancestors).</summary>
        public T SelectedItem
        {
            get { return (T)GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        private void OnSelectedItemChanged(T item)
        {
            if (_updatingSelection) return;
            TreeViewItem node = TryFindNode(item);
            if (node == null) return;
            for (var parent = node.Parent as TreeViewItem; parent != null; parent = parent.Parent as TreeViewItem)
                parent.IsExpanded = true;
            node.IsSelected = true;
        }

        public static readonly RoutedEvent SelectedItemChangedEvent = EventManager.RegisterRoutedEvent(
            "SelectedItemChanged", RoutingStrategy.Bubble, typeof(RoutedTreeItemEventHandler<T>), typeof(TreeViewBase<T>));

        /// <summary>Raised when another item is selected.</summary>
        public event RoutedTreeItemEventHandler<T> SelectedItemChanged
        {
            add { AddHandler(SelectedItemChangedEvent, value); }
            remove { RemoveHandler(SelectedItemChangedEvent, value); }
        }

        private void Tree_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            e.Handled = true;
            T newItem = (e.NewValue as TreeViewItem)?.Header as T;
            T oldItem = (e.OldValue as TreeViewItem)?.Header as T;
            _updatingSelection = true;
            try
            {
                SelectedItem = newItem;
            }
            finally
            {
                _updatingSelection = false;
            }
            RaiseEvent(new RoutedTreeItemEventArgs<T>(SelectedItemChangedEvent, newItem, oldItem));
        }

        #endregion

        #region Item tree (given by subclasses)

        protected abstract bool HasChildItems(T parent);

        public abstract ICollection<T> GetChildItems(T parent);

        /// <summary>A key that tells one item from another.</summary>
        public abstract string GetItemKey(T item);

        /// <summary>The parent item, or null for a root item.</summary>
        public abstract T GetParentItem(T item);

        /// <summary>Builds the nodes anew from the items.</summary>
        public virtual void Refresh()
        {
            RenderRoots();
        }

        #endregion

        public virtual void Dispose()
        {
            if (_observedItems != null) _observedItems.CollectionChanged -= Items_CollectionChanged;
            _observedItems = null;
            _tree.SelectedItemChanged -= Tree_SelectedItemChanged;
        }
    }
}
