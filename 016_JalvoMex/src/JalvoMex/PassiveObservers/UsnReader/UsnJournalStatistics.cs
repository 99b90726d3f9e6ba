namespace JalvoMex.PassiveObservers.UsnReader
{
    internal class UsnJournalStatistics
    {
        public long BytesReceived { get; internal set; }
        public long EntriesReceived { get; internal set; }
    }
}
