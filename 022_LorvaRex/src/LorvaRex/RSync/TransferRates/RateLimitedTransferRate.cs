namespace LorvaRex.RSync.TransferRates
{
    /// <summary>
    /// Shares one rate tracker between the sessions of the process: every call goes to the wrapped
    /// tracker under one lock.
    /// </summary>
    internal sealed class RateLimitedTransferRate : ITransferRateTracker
    {
        private readonly ITransferRateTracker inner;
        private readonly object sync = new object();

        public RateLimitedTransferRate(ITransferRateTracker inner)
        {
            this.inner = inner;
        }

        public float KilobytesPerSecond
        {
            get { lock (sync) return inner.KilobytesPerSecond; }
        }

        public int GetSampleCount()
        {
            lock (sync) return inner.GetSampleCount();
        }

        public long GetTotalBytes()
        {
            lock (sync) return inner.GetTotalBytes();
        }

        public void ResetCounters()
        {
            lock (sync) inner.ResetCounters();
        }

        public void SetWindowSize(int windowSize)
        {
            lock (sync) inner.SetWindowSize(windowSize);
        }
    }
}
