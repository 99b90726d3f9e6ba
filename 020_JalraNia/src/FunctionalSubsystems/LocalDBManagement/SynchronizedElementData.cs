using System;
using RalvoRix.Paths;

namespace JalraNia.FunctionalSubsystems.LocalDBManagement
{
    /// <summary>
    /// A row of the synchronization database (tables Directories and Files): the element's ids,
    /// its local and remote paths, status, modification date, last transfer status and revision.
    /// A record not yet stored has no id.
    /// </summary>
    [Serializable]
    public abstract class SynchronizedElementData : ISynchronizedElement
    {
        protected SynchronizedElementData(long? id, long? parentId, IBardLocalPath localPath, IBardVisualRemotePath remotePath,
            SynchronizationStatus status, DateTime modificationDate, LastTransferStatus lastTransferStatus)
        {
            Id = id;
            ParentId = parentId;
            LocalPath = localPath;
            RemotePath = remotePath;
            Status = status;
            ModificationDate = modificationDate;
            LastTransferStatus = lastTransferStatus;
        }

        public long? Id { get; set; }

        public long? ParentId { get; set; }

        public IBardLocalPath LocalPath { get; set; }

        public IBardVisualRemotePath RemotePath { get; set; }

        public SynchronizationStatus Status { get; set; }

        public DateTime ModificationDate { get; set; }

        public LastTransferStatus LastTransferStatus { get; set; }

        public long Revision { get; set; }

        /// <summary>
        /// The file name of the remote path.
        /// </summary>
        public string Name
        {
            get { return RemotePath == null ? null : RemotePath.GetFileName(); }
        }

        /// <summary>
        /// The value stored in the Status column: "I" for Ignored, "S" for Synchronized.
        /// </summary>
        public static string GetStatusString(SynchronizationStatus status)
        {
            return status == SynchronizationStatus.Ignored ? "I" : "S";
        }
    }
}
