namespace selriFen.UserControls
{
    using System.Collections.Generic;
    using System.Text;
    using System.Windows;
    using System.Windows.Controls;
    using Hardcodet.Wpf.GenericTreeView;
    using WPF_VIEW.Items.Tree;

    /// <summary>
    /// Tree of ITreeNode items that records expanded nodes in ExpandedNodes when a collection is
    /// bound.
    /// </summary>
    public class iBardTree : TreeViewBase<ITreeNode>
    {
        public iBardTree()
        {
            IsVisibleChanged += iBardTree_IsVisibleChanged;
        }

        protected override void OnNodeExpanded(TreeViewItem treeNode)
        {
            base.OnNodeExpanded(treeNode);
            treeNode.IsExpanded = true;

            // Headers that are not ITreeNode get only the base handling.
            if (treeNode.Header is ITreeNode)
            {
                var bardNode = (ITreeNode)treeNode.Header;
                bardNode.OnExpanded();
                // ExpandedNodes is null by default, so nothing is recorded until a collection is
                // assigned. Whether duplicates are kept depends on that collection.
                ExpandedNodes?.Add(bardNode);
            }
        }

        protected override void OnNodeCollapsed(TreeViewItem treeNode)
        {
            base.OnNodeCollapsed(treeNode);
            treeNode.IsExpanded = false;

            if (treeNode.Header is ITreeNode)
            {
                var bardNode = (ITreeNode)treeNode.Header;
                bardNode.OnCollapsed();
                ExpandedNodes?.Remove(bardNode);
            }
        }

        #region Events

        /// <summary>
        /// Acts only when the tree becomes hidden; becoming visible leaves the nodes as they are.
        /// </summary>
        private void iBardTree_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            //if the tree is hidden, collapse all
            if (e.NewValue is false)
            {
                CollapseAll();
            }
        }

        private void rmb_clicked(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue is false)
            {
                CollapseAll();
            }
        }

        #endregion

        #region Base Class Overrides

        /// <summary>
        /// Determines whether the given item has any child items.
        /// </summary>
        /// <param name="parent">The parent item.</param>
        protected override bool HasChildItems(ITreeNode parent)
        {
            // The expander follows IsExpandable, and the children are not enumerated to decide.
            return parent.IsExpandable;
        }

        /// <summary>
        /// Gets the child items of the specified parent item.
        /// </summary>
        /// <param name="parent">The parent item.</param>
        public override ICollection<ITreeNode> GetChildItems(ITreeNode parent)
        {
            // Returns the node's own collection without copying it.
            var items = parent.SubNodes;

            return items;
        }

        /// <summary>
        /// Does nothing.
        /// </summary>
        public override void Refresh()
        {
        }

        /// <summary>
        /// Gets an ascii representation of the item's path
        /// (like "/Parent/Child/Child").
        /// </summary>
        /// <param name="item">The item of interest (must be a TreeNodeItem).</param>
        public override string GetItemKey(ITreeNode item)
        {
            // Example: root "A" with child "B" gives "A/B/", with a trailing slash. Siblings with
            // the same Name get the same key.
            return BuildPath(item);
        }

        private string BuildPath(ITreeNode item)
        {
            var path = new StringBuilder();

            // prepend all parent names to path, separated by /
            for (ITreeNode i = item; i != null; i = i.Parent)
            {
                path.Insert(0, i.Name + "/");
            }

            return path.ToString();
        }

        /// <summary>
        /// Gets the parent of a given item. 
        /// </summary>
        public override ITreeNode GetParentItem(ITreeNode item)
        {
            // Null for a root node, which also ends the loop in BuildPath.
            return item.Parent;
        }

        #endregion

        private static void OnExpandedNodesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {

        }
        /// <summary>
        /// Dependency property for <see cref="ExpandedNodes"/>. 
        /// </summary>
        public static DependencyProperty ExpandedNodesProperty =
            DependencyProperty.Register(
                "ExpandedNodes", typeof(ICollection<ITreeNode>), typeof(iBardTree),
                new FrameworkPropertyMetadata(null, OnExpandedNodesChanged));

        /// <summary>
        /// Gets/sets the expanded nodes.
        /// </summary>
        public ICollection<ITreeNode> ExpandedNodes
        {
            // The collection is shared with the binding source, and expand and collapse change it
            // in place.
            get => (ICollection<ITreeNode>)GetValue(ExpandedNodesProperty);
            set => SetValue(ExpandedNodesProperty, value);
        }
    }
}
