using System;
using JalraNia;
using RalvoRix.Paths;
using JalraNia.DataElements;

/// <summary>
/// Synchronization unit that stores the journal position it has reached as the tracking data of its root.
/// </summary>
internal sealed class JournalRecordSaver : UsnJournalSynchronizer {
    public JournalRecordSaver(SyncJob job, UsnJournalTracker tracker)
        : base(job, tracker) {
    }

    /// <summary>
    /// Saves the reached journal position under this root's remote path. The save either adds a new
    /// entry or replaces the existing one.
    /// </summary>
    public override void UpdateTrackingSectionEnd(Int64 nextUSNRecord, UInt64 journalID) {
        USNJournalTrackingData trackState = new USNJournalTrackingData(this.SyncRoot().TargetRemotePath, journalID, nextUSNRecord);
        pipeline.AddTrackingData(trackState);
    }
}
