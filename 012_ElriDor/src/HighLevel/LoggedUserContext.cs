using System;
using System.IO;
using IBardCore;
using RalvoRix;
using RalvoRix.Paths;
using Utils;

namespace IBardHighLevel
{
    /// <summary>
    /// The logged user's profile: its folder under the data folder (named by the profiles mapping),
    /// the profile hash, the remote home folder, and the paths of the files the per-user stack keeps
    /// there. Handed to the client over remoting by value.
    /// </summary>
    [Serializable]
    public class LoggedUserContext : ILoggedUserContext
    {
        private const string TransferLogsDirName = "Transfer Logs";

        private readonly string _profileDirPath;
        private readonly string _profileHash;
        private readonly string _homeRemoteDir;
        private readonly string _userTemporaryDir;

        public LoggedUserContext(string profileDirName, string profileHash, IBardVisualRemotePath homeDirPath)
        {
            _profileDirPath = Path.IsPathRooted(profileDirName)
                                  ? profileDirName
                                  : Path.Combine(CoreSettings.UserDataDirectory ?? Path.GetTempPath(), profileDirName);
            _profileHash = profileHash;
            _homeRemoteDir = homeDirPath != null ? homeDirPath.FullPath : null;
            _userTemporaryDir = Path.Combine(CoreSettings.TempDir ?? Path.GetTempPath(), profileHash ?? profileDirName);
            FileUtils.CreateDirectoryIfNotExists(_profileDirPath);
            FileUtils.CreateDirectoryIfNotExists(_userTemporaryDir);
            FileUtils.CreateDirectoryIfNotExists(UserTransferLogsDir);
        }

        public string LoggedUserDirectory { get { return _profileDirPath; } }

        public string UserTemporaryDir { get { return _userTemporaryDir; } }

        public string ProfileDirPath { get { return _profileDirPath; } }

        /// <summary>
        /// The default local folder of the two-way synchronization.
        /// </summary>
        public string ProfileSyncPath { get { return Path.Combine(_profileDirPath, FileNames.TwoWayDefaultSyncDir); } }

        public string ProfileConfigurationFilePath { get { return Path.Combine(_profileDirPath, FileNames.ProfileConfigurationFileName); } }

        public string CrashRecoveryFilePath { get { return Path.Combine(_profileDirPath, FileNames.CrashRecoveryDatabaseFileName); } }

        public string UserTransferLogsDir { get { return Path.Combine(_profileDirPath, TransferLogsDirName); } }

        public string SynchronizationDatabaseFilename { get { return Path.Combine(_profileDirPath, FileNames.SynchronizationDatabaseFileName); } }

        public string SQLServerBackupFilePath { get { return Path.Combine(_profileDirPath, FileNames.SqlServerBackupFileName); } }

        public string TransferTaskListHistoryFilePath { get { return Path.Combine(_profileDirPath, FileNames.TransferHistoryFileName); } }

        public string CryptingStoreKeyFilePath { get { return Path.Combine(_profileDirPath, FileNames.EncryptingKeyPathFileName); } }

        public string HomeRemoteDir { get { return _homeRemoteDir; } }

        public string ProfileHash { get { return _profileHash; } }
    }
}
