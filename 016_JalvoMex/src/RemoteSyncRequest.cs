using System.Collections.Generic;
using RalvoRix.Paths;
using JalraNia.DataElements;
using JalraNia.FunctionalSubsystems.LocalDBManagement;

/// <summary>
/// The synchronizations that the database holds deferred for a root's remote tree.
/// </summary>
internal sealed class RemoteSyncRequest
{
    private readonly IBardVisualRemotePath remotePath;
    private readonly ISynchronizationDatabase database;

    public RemoteSyncRequest(IBardVisualRemotePath remotePath, ISynchronizationDatabase database)
    {
        this.remotePath = remotePath;
        this.database = database;
    }

    public IBardVisualRemotePath GetRemotePath()
    {
        return remotePath;
    }

    /// <summary>
    /// The deferred synchronizations of the remote path itself or of paths below it.
    /// </summary>
    public ICollection<DeferredSynchronizationData> GetPending()
    {
        List<DeferredSynchronizationData> pending = new List<DeferredSynchronizationData>();
        foreach (DeferredSynchronizationData deferred in database.GetAllDeferredSynchronizations())
        {
            if (deferred.RemotePath == remotePath || remotePath.IsAncestorOf(deferred.RemotePath))
                pending.Add(deferred);
        }
        return pending;
    }
}
