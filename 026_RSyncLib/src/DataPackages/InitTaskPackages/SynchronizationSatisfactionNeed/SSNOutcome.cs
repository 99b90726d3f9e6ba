namespace RSyncLib.DataPackages.InitTaskPackages.SynchronizationSatisfactionNeed
{
    /// <summary>
    /// Outcome of a synchronization reported to the server; sent as one byte. Successfull is the
    /// older spelling of Success and has its value.
    /// </summary>
    public enum SSNOutcome : byte
    {
        Default = 0,
        Success = 1,
        Successfull = Success,
        Warning = 2,
        Error = 3,
    }
}
