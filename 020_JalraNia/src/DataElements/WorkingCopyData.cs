using System;

namespace JalraNia.DataElements
{
    /// <summary>
    /// A stored working copy of a file: the copy's guid and hashsum, the path it was copied from,
    /// the snapshot it was read from, when it was made and the transfer group that uses it.
    /// </summary>
    [Serializable]
    public class WorkingCopyData
    {
        public WorkingCopyData(long id, Guid workingCopyGuid, byte[] copyHashSum, string originalPath, Guid underlyingSnapshot,
            DateTime creationTime, Guid transferGroup)
        {
            Id = id;
            WorkingCopyGuid = workingCopyGuid;
            CopyHashSum = copyHashSum;
            OriginalPath = originalPath;
            UnderlyingSnapshot = underlyingSnapshot;
            CreationTime = creationTime;
            TransferGroup = transferGroup;
        }

        public long Id { get; set; }

        public Guid WorkingCopyGuid { get; private set; }

        public byte[] CopyHashSum { get; set; }

        public string OriginalPath { get; private set; }

        public Guid UnderlyingSnapshot { get; private set; }

        public DateTime CreationTime { get; private set; }

        public Guid TransferGroup { get; private set; }
    }
}
