namespace IBardCore.FileSystem
{
    /// <summary>
    /// Server status of a database backup file ("N", "A", "S" in the file record).
    /// </summary>
    public enum DatabaseFileStatus
    {
        Normal,
        Archived,
        Synchronized,
        // The context menu's name for a file that is backed up but not synchronized.
        NotSynchronized = Normal
    }
}
