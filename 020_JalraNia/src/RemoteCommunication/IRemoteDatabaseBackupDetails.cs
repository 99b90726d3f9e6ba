/*
 * Read-only description of one backed-up database: id, name, server, MaxBackupsNumber and its
 * backup files.
 */
using System;
using System.Collections.Generic;

namespace JalraNia.RemoteCommunication
{
    public interface IRemoteDatabaseBackupDetails
    {
        Int64 DatabaseId { get; }
        String DatabaseName { get; }
        String ServerName { get; }
        Int32 MaxBackupsNumber { get; }
        ICollection<IRemoteDatabaseFileData> DatabaseBackupFiles { get; }
    }
}
