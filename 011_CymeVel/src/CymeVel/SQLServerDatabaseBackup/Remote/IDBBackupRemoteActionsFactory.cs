using System;
using System.IO;
using CymeVel.SQLServerDatabaseBackup.Remote.Actions;
using JalraNia.FunctionalSubsystems.DatabaseBackup;
using JalraNia.RemoteCommunication;
using JalraNia.RemoteCommunication.Actions;
using JalraNia.RemoteCommunication.Actions.Upload;

namespace CymeVel.SQLServerDatabaseBackup.Remote
{
    /// <summary>
    /// Builds the server actions of the database backup feature.
    /// </summary>
    public interface IDBBackupRemoteActionsFactory
    {
        IAddRemoteAction CreateAddDatabaseBackupAction(long parentId, string name, long fileSize, DateTime lastModificationTime, byte attributes, string mimeType, FileStream fileStream, RemoteFileDescription remoteFileDescription, long databaseBackupId, string comment, DBBackupType dBBackupType);

        ISetUpDatabaseBackupRemoteAction CreateSetUpDatabaseBackup(string userSid, string serverName, string databaseName, uint maxBackupAmountOnServer, string scheduleName);

        IRemoveDatabaseBackupRemoteAction CreateRemoveDatabaseBackup(ulong backupId);

        IUpdateDatabaseBackupRemoteAction CreateUpdateDatabaseBackup(ulong databaseBackupId, uint maxBackupLimit);

        IRemoteAction CreateUpdateDbBackupScheduleAction(ulong databaseId, string scheduleName);
    }
}
