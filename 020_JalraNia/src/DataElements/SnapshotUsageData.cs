using System;

namespace JalraNia.DataElements
{
    /// <summary>
    /// Records that a transfer group uses a stored snapshot.
    /// </summary>
    [Serializable]
    public class SnapshotUsageData
    {
        public SnapshotUsageData(long id, long snapshotId, Guid transferGroupGuid)
        {
            Id = id;
            SnapshotId = snapshotId;
            TransferGroupGuid = transferGroupGuid;
        }

        public long Id { get; set; }

        public long SnapshotId { get; private set; }

        public Guid TransferGroupGuid { get; private set; }
    }
}
