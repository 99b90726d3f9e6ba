/*
 * Adds sample counts, byte totals, counter reset and window sizing to a transfer rate reading.
 */
using LorvaRex.RSync.TransferRates;

internal interface ITransferRateTracker : ITransferRate
    {
    int GetSampleCount();

    long GetTotalBytes();

    void ResetCounters();

    void SetWindowSize(int windowSize);
    }
