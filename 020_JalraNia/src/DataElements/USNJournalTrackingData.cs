using System;
using RalvoRix.Paths;

namespace JalraNia.DataElements
{
    /// <summary>
    /// The USN journal position read so far for one synchronization root. A record not yet stored
    /// has no id.
    /// </summary>
    [Serializable]
    public class USNJournalTrackingData
    {
        public USNJournalTrackingData(IBardVisualRemotePath synchronizationRoot, ulong journalID, long nextUSNRecord)
        {
            SynchronizationRoot = synchronizationRoot;
            JournalID = journalID;
            NextUSNRecord = nextUSNRecord;
        }

        public USNJournalTrackingData(long id, IBardVisualRemotePath synchronizationRoot, ulong journalID, long nextUSNRecord)
            : this(synchronizationRoot, journalID, nextUSNRecord)
        {
            Id = id;
        }

        public long Id { get; set; }

        public IBardVisualRemotePath SynchronizationRoot { get; set; }

        public ulong JournalID { get; set; }

        public long NextUSNRecord { get; set; }
    }
}
