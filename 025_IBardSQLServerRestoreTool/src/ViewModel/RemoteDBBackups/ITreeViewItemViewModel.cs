namespace IBardSQLServerRestoreTool.ViewModel.RemoteDBBackups
{
    /// <summary>
    /// A node of the tree of remote backups, as the tree view selects and expands it.
    /// </summary>
    public interface ITreeViewItemViewModel
    {
        bool IsSelected { get; set; }

        bool IsExpanded { get; set; }
    }
}
