/*
 * Two Guid arrays of pending backups: one for files and one for databases.
 */
using System;

namespace JalraNia.RemoteCommunication
{
    public interface IQSSNResponse
    {
        Guid[] PendingFileBackups { get; }
        Guid[] PendingDbBackups { get; }
    }
}
