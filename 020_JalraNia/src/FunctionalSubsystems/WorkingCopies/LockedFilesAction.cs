namespace JalraNia.FunctionalSubsystems.WorkingCopies
{
    /// <summary>
    /// Policy for files locked by other processes; values start at 1, so 0 is not a valid member.
    /// </summary>
    public enum LockedFilesAction
    {
        AlwaysDoWorkingCopy = 1, DoWorkingCopyIfVSSAwareWriters = 2, NeverDoWorkingCopy = 3,
        // Names the callers use: VSS makes a working copy of a locked file, Ignore and Skip leave
        // it.
        VSS = AlwaysDoWorkingCopy, Ignore = NeverDoWorkingCopy, Skip = NeverDoWorkingCopy
    }
}
