/*
 * Supplies, as read-only strings, the locations tied to the logged-in user, such as local and
 * remote directories, profile and configuration files, logs, databases and backups, plus a profile
 * hash.
 */
namespace Utils
{
    public interface ILoggedUserContext
    {
        string LoggedUserDirectory { get; }
        string UserTemporaryDir { get; }
        string ProfileDirPath { get; }
        string ProfileSyncPath { get; }
        string ProfileConfigurationFilePath { get; }
        string CrashRecoveryFilePath { get; }
        string UserTransferLogsDir { get; }
        string SynchronizationDatabaseFilename { get; }
        string SQLServerBackupFilePath { get; }
        string TransferTaskListHistoryFilePath { get; }
        string CryptingStoreKeyFilePath { get; }
        string HomeRemoteDir { get; }
        string ProfileHash { get; }
    }
}
