using System.Collections.Generic;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using RalvoRix.Paths;

namespace selriFen.WPF_VIEW.Items.Tree
{
    /// <summary>
    /// What a remote tree view and its nodes ask of the helper that fills it: the selection, the
    /// children of a path, the handles of expanded paths and the user's rights.
    /// </summary>
    public interface ITreeIBardTreePathHelper
    {
        ITreeNode SelectedNode { get; set; }
        IBardVisualRemotePath SelectedPath { get; set; }
        ITreeNode UserRoot { get; set; }
        IBardVisualRemotePath GetUserRootPath();
        void GetViewChildren(IBardVisualRemotePath path, out List<IDirectory> directories, out List<IFile> files);
        IBardVisualRemotePath CombinePaths(IBardVisualRemotePath pPath, string name);
        void OnPathExpanded(IBardVisualRemotePath path);
        void OnPathCollapsed(IBardVisualRemotePath path);
        bool HasWritePrivilage(IBardVisualRemotePath path);
        void OnClosed();
    }
}
