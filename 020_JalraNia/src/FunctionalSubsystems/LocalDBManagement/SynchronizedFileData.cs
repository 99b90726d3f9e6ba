using System;
using RalvoRix.Paths;

namespace JalraNia.FunctionalSubsystems.LocalDBManagement
{
    /// <summary>
    /// A row of table Files, with the stored hash sum.
    /// </summary>
    [Serializable]
    public class SynchronizedFileData : SynchronizedElementData, ISynchronizedFile
    {
        public SynchronizedFileData(long? id, long? parentId, IBardLocalPath localPath, IBardVisualRemotePath remotePath,
            SynchronizationStatus status, DateTime modificationDate, LastTransferStatus lastTransferStatus)
            : base(id, parentId, localPath, remotePath, status, modificationDate, lastTransferStatus)
        {
        }

        public string HashSum { get; set; }
    }
}
