/*
 * Declares a disposable tree node: directory, expandable, expanded and prepared flags, a nullable
 * database id, name, icon, parent, root and child nodes, plus refresh, select, expand and collapse
 * hooks and GetPath.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;
using RalvoRix.Paths;

namespace selriFen.WPF_VIEW.Items.Tree
{
    public interface ITreeNode : IDisposable
    {
        bool IsDirectory { get; }
        bool IsExpandable { get; }
        bool IsExpanded { get; set; }
        bool IsPrepared { get; set; }
        long? DatabaseId { get; set; }
        string Name { get; set; }
        ImageSource Icon { get; set; }
        ITreeNode Parent { get; }
        ICollection<ITreeNode> SubNodes { get; }
        void Refresh();
        void Select();
        ITreeNode Root { get; }
        IBardVisualRemotePath GetPath();
        void OnExpanded();
        void OnCollapsed();
    }
}
