namespace JalraNia.FunctionalSubsystems.WorkingCopies
{
    /// <summary>
    /// Kind of a local element, or its absence.
    /// </summary>
    public enum LocalElementStatus
    {
        LocalDirectory, LocalFile, NotExisting,
        // Names the callers use for the same states; Incompatible is an element the source cannot
        // back up (a folder where a file is needed).
        Directory = LocalDirectory, IsDirectory = LocalDirectory, Folder = LocalDirectory,
        File = LocalFile, IsFile = LocalFile, Exist = LocalFile, Normal = LocalFile,
        NotExists = NotExisting, DoesNotExist = NotExisting, FolderUnexists = NotExisting,
        Incompatible
    }
}
