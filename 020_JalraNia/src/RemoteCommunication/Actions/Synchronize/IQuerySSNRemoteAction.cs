/*
 * Remote action that also implements IQSSNResponse and exposes pending file and database backups
 * as Guid arrays.
 */
using System;

namespace JalraNia.RemoteCommunication.Actions.Synchronize
{
    public interface IQuerySSNRemoteAction : IDisposable, IRemoteAction, IQSSNResponse
    {
        Guid[] PendingFileBackups { get; }
        Guid[] PendingDbBackups { get; }
    }
}
