namespace IBardCore.Communication.Shell
{
    /// <summary>
    /// Status of a group of local paths for the context menu; sent as its number
    /// (LocalFilesIBardOperationsHandler.CheckFilesGroupIBardStatus).
    /// </summary>
    public enum LocalFilesGroupIBardStatus
    {
        NotInIBard,
        AllSynchronized,
        AllIgnored,
        MixedSynchronizedAndNot,
        TwoWayOrDescendant,
        OutOfIBardDomain
    }
}
