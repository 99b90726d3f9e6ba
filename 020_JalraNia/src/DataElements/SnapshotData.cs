using System;

namespace JalraNia.DataElements
{
    /// <summary>
    /// A stored VSS snapshot: its database id, the snapshot's guid and when it was made.
    /// </summary>
    [Serializable]
    public class SnapshotData
    {
        public SnapshotData(long id, Guid snapshotGuid, DateTime creationTime)
        {
            Id = id;
            SnapshotGuid = snapshotGuid;
            CreationTime = creationTime;
        }

        public long Id { get; set; }

        public Guid SnapshotGuid { get; private set; }

        public DateTime CreationTime { get; private set; }
    }
}
