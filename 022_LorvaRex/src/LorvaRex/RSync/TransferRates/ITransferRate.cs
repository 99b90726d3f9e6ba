namespace LorvaRex.RSync.TransferRates
    {
    /// <summary>
    /// Use an object of this interface to get information about the transfer rate. Note that this information is specific to this thread.
    /// </summary>
    public interface ITransferRate
        {
        /// <summary>
        /// Gets current transfer rate expressed in kilobytes per second.
        /// </summary>
        float KilobytesPerSecond { get; }
        }
    }
