/*
 * User control that restores a RemoteTreeVM's selected node in its tree whenever the DataContext
 * changes, and passes tree selection changes on to the nodes. The DataContext handler stores the
 * target node and its chain of ancestors in fields. A single TreeRendered handler, attached once,
 * reads those fields each time the tree renders. That handler expands the chain on a
 * BackgroundWorker and then applies the selection on the UI thread through Dispatcher.Invoke.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Hardcodet.Wpf.GenericTreeView;
using selriFen.VIEW_MODEL.Parts;
using selriFen.WPF_VIEW.Items.Tree;

namespace selriFen.WPF_View.Views
{
    public partial class RemoteContentTree : UserControl
    {
        /// <summary>
        /// Pending selection, shared with the TreeRendered handler; each DataContext change
        /// overwrites it, so a render uses the latest view model's node.
        /// </summary>
        private ITreeNode pendingSelectNode;
        private System.Collections.Generic.List<ITreeNode> pendingSelectedNodes;
        /// <summary>
        /// Keeps the TreeRendered handler from being attached more than once across DataContext
        /// changes.
        /// </summary>
        private bool treeRenderedHooked;

        public RemoteContentTree()
        {
            InitializeComponent();
            DataContextChanged += OnDataContextChanged;
        }

        void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
           var treeVM = (RemoteTreeVM) this.DataContext;
            if (treeVM == null)
            {   
                // On a null DataContext the pending fields keep their previous values.
                return;}
            var toSelectNode = treeVM.Helper.SelectedNode;
            pendingSelectNode = toSelectNode;
            // Cleared here so that a view model with no SelectedNode makes the render handler
            // return early.
            pendingSelectedNodes = null;
            if (toSelectNode != null)
            {
                var toSelectedNodes = new System.Collections.Generic.List<ITreeNode>();
                var selectedNode = toSelectNode;
                // Builds the chain from the selected node up to the root; for node C under B under
                // root A, the list is [C, B, A].
                while (selectedNode != null)
                {
                    toSelectedNodes.Add(selectedNode);
                    selectedNode = selectedNode.Parent;
                }
                pendingSelectedNodes = toSelectedNodes;
                // The handler is already attached, and updating the fields above is enough for it
                // to see the new target.
                if (treeRenderedHooked)
                    return;
                treeRenderedHooked = true;

                Tree.TreeRendered += delegate
                    {
                        var nodes = pendingSelectedNodes;
                        var node = pendingSelectNode;
                        if (node == null || nodes == null)
                            return;
                        var espandTreeWorker = new BackgroundWorker();
                        espandTreeWorker.DoWork +=
                            delegate
                                {
                                    Tree.ExpandOrCollapse(true, nodes);
                                    Dispatcher.Invoke(new Action(() =>
                                    {
                                        // A one-element chain means the target has no parent; in
                                        // that case the tree's first item is selected and expanded
                                        // through its TreeViewItem instead of through
                                        // SelectedItem.
                                        if (nodes.Count == 0 || nodes.Count == 1)
                                        {
                                            var first = Tree.Items[0];
                                            var item = (ITreeNode)first;
                                            TreeViewItem fnode = Tree.TryFindNode(item);
                                            fnode.IsSelected = true;
                                            fnode.IsExpanded = true;
                                        }
                                        else
                                        {
                                            Tree.SelectedItem = node;
                                        }
                                    }));
                                };
                        espandTreeWorker.RunWorkerAsync();
                    };

            }
        }

        private void remoteContentTree1_SelectedItemChanged(object sender, RoutedTreeItemEventArgs<ITreeNode> e)
        {
            ITreeNode newItem = e.NewItem;
            if (newItem == null)
            {
                newItem = e.OldItem ?? e.NewItem;
                // With no new item, the root of the previously selected node is selected instead.
                newItem = newItem.Root;
            }
            newItem.Select();
        }

        public void DisconnectSelectEvent()
        {
            // Detaches the handler that forwards tree selection changes to ITreeNode.Select.
            Tree.SelectedItemChanged -=remoteContentTree1_SelectedItemChanged;
        }
    }
}
