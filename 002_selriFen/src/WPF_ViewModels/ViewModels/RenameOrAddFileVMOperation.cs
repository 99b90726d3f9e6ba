namespace selriFen.WPF_ViewModels.ViewModels
{
    /// <summary>
    /// What the name window is opened for: renaming a remote element, or adding a folder.
    /// </summary>
    public enum RenameOrAddFileVMOperation
    {
        Rename,
        AddFolder
    }
}
