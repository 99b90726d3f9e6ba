namespace selriFen.WPF_VIEW.Misc
{
    /// <summary>
    /// What a task's element is, as the properties window shows it.
    /// </summary>
    public enum TaskElementKinds
    {
        File,
        Folder,
        FileOrFolder,
        Database
    }
}
