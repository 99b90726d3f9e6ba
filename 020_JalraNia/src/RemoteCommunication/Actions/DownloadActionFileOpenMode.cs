namespace JalraNia.RemoteCommunication.Actions
{
    /// <summary>
    /// The values start at 1, so a default of zero matches no open mode.
    /// </summary>
    public enum DownloadActionFileOpenMode
    {
        CreateNew = 1,
        CreateOrOverwrite = 2,
        // Names the callers use: an existing file kept as the basis and overwritten, or a new
        // (truncated) file.
        ExistingNotTruncatedFile = CreateOrOverwrite,
        Translate = CreateOrOverwrite,
        TruncatedFile = CreateNew,
        Create = CreateNew
    }
}
