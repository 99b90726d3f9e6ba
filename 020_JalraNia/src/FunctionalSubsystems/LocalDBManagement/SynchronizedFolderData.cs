using System;
using RalvoRix.Paths;

namespace JalraNia.FunctionalSubsystems.LocalDBManagement
{
    /// <summary>
    /// A row of table Directories: when a child was last removed and the folder's id on the server
    /// (null until the folder is stored remotely).
    /// </summary>
    [Serializable]
    public class SynchronizedFolderData : SynchronizedElementData, ISynchronizedFolder
    {
        public SynchronizedFolderData(long? id, long? parentId, IBardLocalPath localPath, IBardVisualRemotePath remotePath,
            SynchronizationStatus status, DateTime modificationDate, DateTime? lastChildRemovalDate, long? databaseId,
            LastTransferStatus lastTransferStatus)
            : base(id, parentId, localPath, remotePath, status, modificationDate, lastTransferStatus)
        {
            LastChildRemovalDate = lastChildRemovalDate;
            DatabaseId = databaseId;
        }

        public DateTime? LastChildRemovalDate { get; set; }

        public long? DatabaseId { get; set; }
    }
}
