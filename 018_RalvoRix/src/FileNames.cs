/*
 * Collects bare file, folder and service names as constants; none holds a directory part, so
 * callers join them to a base path themselves.
 */
namespace RalvoRix
{
    public static class FileNames
    {
        /// <summary>
        /// Being const, these values are copied into each referencing assembly at compile time, so
        /// a change reaches that assembly only after it is rebuilt.
        /// </summary>
        public const string IB24VirtualDriveDll = "IB24VirtualDrive.dll";
        public const string IB24ContextMenuDll = "IB24ContextMenu.dll";
        public const string DefaultKeyFileName = "galraRix.key";
        public const string ProfilesFileName = "profiles.dat";
        public const string TrustedApplicationsFileName = "trustedApps.xml";
        public const string CrashRecoveryDatabaseFileName = "CrashRecoveryDatabase.db";
        public const string SynchronizationDatabaseFileName = "synch.dat";
        public const string TransferHistoryFileName = "history.dat";
        public const string ProfileConfigurationFileName = "profile.config";
        public const string EncryptingKeyPathFileName = "ePath.dat";
        public const string SqlServerBackupFileName = "sqlServerBackup.dat";
        public const string VirtualDriveLauncherExe = "VirtualDriveLauncher.exe";
        public const string SqlServerRestoreToolExe = "restoreMsSqlApp.exe";

        /// <summary>
        /// This folder name contains a space, so it must be quoted if passed on a command line.
        /// </summary>
        public const string TwoWayDefaultSyncDir = "galraRix Sync";
        public const string ThemeConfig = "theme.config";
        public const string ServiceName = "IB24Service";
        public const string UserGuide = "instrukcja.pdf";
    }
}
