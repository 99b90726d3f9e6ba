/*
 * A backup detail per computer, server and database, returned by GetAllDBBackupDetails, and each
 * backup file's name, type, creation date and id.
 */
using System;

namespace JalraNia.RemoteCommunication
{
    public interface IRemoteDBBackupDetail
    {
        String ComputerName { get; }
        String ComputerSid { get; }
        String Server { get; }
        String Database { get; }
        System.Collections.Generic.ICollection<IRemoteDBBackupFile> BackupFiles { get; }
    }
    public interface IRemoteDBBackupFile
    {
        String Name { get; }
        String Type { get; }
        DateTime CreationDate { get; }
        Int64 Id { get; }
    }
}
