using System;
using System.Collections.Generic;
using System.Linq;

namespace selriFen.WPF_Model.TreeModel
{
    /// <summary>
    /// Marks of the local file tree: Black marks a root that is already synchronized (the files
    /// backup tab adds the synchronization roots so), Green a root the user picked for the next
    /// action.
    /// </summary>
    public enum NodeColor
    {
        Black,
        Green
    }

    /// <summary>
    /// The roots marked in a local file tree, with their color, in the order they were marked.
    /// </summary>
    public class TreeModel
    {
        private readonly List<KeyValuePair<string, NodeColor>> _roots = new List<KeyValuePair<string, NodeColor>>();

        private readonly List<selriFen.WPF_VIEW.Items.Tree.BackupTreeNodeVM> _nodes = new List<selriFen.WPF_VIEW.Items.Tree.BackupTreeNodeVM>();

        public event EventHandler<EventArgs> RootsChanged;

        /// <summary>
        /// A node shown for the tree: it is told when the marked roots change.
        /// </summary>
        public void Attach(selriFen.WPF_VIEW.Items.Tree.BackupTreeNodeVM node)
        {
            if (!_nodes.Contains(node))
                _nodes.Add(node);
        }

        public void Detach(selriFen.WPF_VIEW.Items.Tree.BackupTreeNodeVM node)
        {
            _nodes.Remove(node);
        }

        public void AddRoot(string path, NodeColor color)
        {
            _roots.RemoveAll(r => String.Equals(r.Key, path, StringComparison.OrdinalIgnoreCase));
            _roots.Add(new KeyValuePair<string, NodeColor>(path, color));
            OnRootsChanged();
        }

        /// <summary>
        /// The roots the user picked (green): those the backup, copy and synchronize actions take.
        /// </summary>
        public string[] GetRootFoldres()
        {
            return GetRootFoldres(NodeColor.Green);
        }

        public string[] GetRootFoldres(NodeColor color)
        {
            return _roots.Where(r => r.Value == color).Select(r => r.Key).ToArray();
        }

        public void RemoveGreenRoot(string path)
        {
            _roots.RemoveAll(r => r.Value == NodeColor.Green && String.Equals(r.Key, path, StringComparison.OrdinalIgnoreCase));
            OnRootsChanged();
        }

        public void RemoveAllRoots()
        {
            _roots.Clear();
            OnRootsChanged();
        }

        public void RemoveAllRoots(NodeColor color)
        {
            _roots.RemoveAll(r => r.Value == color);
            OnRootsChanged();
        }

        private void OnRootsChanged()
        {
            foreach (var node in _nodes.ToList())
                node.RequestChangeState();
            EventHandler<EventArgs> handler = RootsChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
