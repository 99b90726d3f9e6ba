using JalraNia.RemoteCommunication.Actions;

namespace CymeVel.SQLServerDatabaseBackup.Remote.Actions
{
    /// <summary>
    /// Registers a new database backup on the server; DatabaseBackupId holds the id the server
    /// gave it once the action has run.
    /// </summary>
    public interface ISetUpDatabaseBackupRemoteAction : IRemoteAction
    {
        long DatabaseBackupId { get; }
    }

    /// <summary>
    /// Sends a new limit of backups kept on the server for a database backup.
    /// </summary>
    public interface IUpdateDatabaseBackupRemoteAction : IRemoteAction
    {
    }

    /// <summary>
    /// Removes a database backup from the server.
    /// </summary>
    public interface IRemoveDatabaseBackupRemoteAction : IRemoteAction
    {
    }
}
