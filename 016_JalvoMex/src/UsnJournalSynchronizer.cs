/*
 * Adds USN journal tracking on top of a forwarded job: it holds tracking data, a separate quick
 * tree of its own and the tracker that receives updates. UpdateTrackingSectionEnd writes into the
 * tracking data and then hands it to the tracker.
 */
using System;
using JalraNia.DataElements;
using JalraNia.HighLevelLogic.BGSynchronizationManagement;
using UsnJorunalReader.Exceptions;

internal class UsnJournalSynchronizer : SynchronizationForwarder
{
    protected UsnJournalTracker pipeline;

    private USNJournalTrackingData trackingData;

    private readonly IQuickFSTree quickTree2 = new QuickFSTree();

    public UsnJournalSynchronizer(SyncJob job, UsnJournalTracker tracker)
        : base(job)
    {
        // The tracker is required because UpdateTrackingSectionEnd calls it every time.
        if (tracker == null)
        {
            throw new ArgumentNullException(EmbeddedStrings.LookupString(1673064504));
        }

        pipeline = tracker;
    }

    public IQuickFSTree QuickTree2()
    {
        return quickTree2;
    }

    public USNJournalTrackingData TrackingData()
    {
        return trackingData;
    }

    public void SetTrackingData(USNJournalTrackingData value)
    {
        trackingData = value;
    }

    public virtual void UpdateTrackingSectionEnd(long nextUsnRecord, ulong journalId)
    {
        // SetTrackingData must have been called first; otherwise TrackingData() is null and this
        // assignment throws.
        TrackingData().NextUSNRecord = nextUsnRecord;
        TrackingData().JournalID = journalId;
        pipeline.UpdateTrackingData(TrackingData());
    }
}
