/*
 * One database backup file: FileId and Id, server, database, comment, backup type,
 * MaxIncrementalBackups and its IRemoteFileData.
 */
using System;

namespace JalraNia.RemoteCommunication
{
    public interface IRemoteDatabaseFileData
    {
        Int64 FileId { get; }
        Int64 Id { get; }
        String ServerAddress { get; }
        String DatabaseName { get; }
        String Comment { get; }
        String BackupType { get; }
        Int32 MaxIncrementalBackups { get; }
        IRemoteFileData File { get; }
    }
}
