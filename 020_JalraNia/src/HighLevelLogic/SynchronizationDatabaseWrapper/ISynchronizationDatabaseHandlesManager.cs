/*
 * Maps remote paths to local paths and hands out locks keyed by remote path. These are a subtree
 * handle for database operations, plus walker-element, download and upload locks. Each lock is
 * IDisposable, so callers can scope it with a using block.
 */
using System;
using RalvoRix.Paths;

namespace JalraNia.HighLevelLogic.SynchronizationDatabaseWrapper
{
    public interface ISynchronizationDatabaseHandlesManager
    {
        IBardLocalPath GetLocalPath( IBardVisualRemotePath remotePath );
        ISynchronizationDatabaseSubtreeHandle AcquireSubtreeOperationLock( IBardVisualRemotePath remotePath );
        IDisposable AcquireSynchronizationWalkerElementLock( IBardVisualRemotePath remotePath );
        IDisposable AcquireDownloadTransferLock(IBardVisualRemotePath remotePath);
        IDisposable AcquireUploadTransferLock(IBardVisualRemotePath remotePath);
    }
}
