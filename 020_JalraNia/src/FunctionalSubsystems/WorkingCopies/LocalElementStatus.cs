namespace JalraNia.FunctionalSubsystems.WorkingCopies
{
    /// <summary>
    /// Kind of a local element, or its absence.
    /// </summary>
    public enum LocalElementStatus
    {
        LocalDirectory, LocalFile, NotExisting
    }
}
