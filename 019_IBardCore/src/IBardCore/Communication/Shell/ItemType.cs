namespace IBardCore.Communication.Shell
{
    /// <summary>
    /// Kind of a shell item as sent in a pidl (one byte): PidlData is built for a folder or a file.
    /// </summary>
    public enum ItemType : byte
    {
        File = 0,
        Folder = 1
    }
}
