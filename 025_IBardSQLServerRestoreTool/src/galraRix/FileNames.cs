/*
 * Constant names of libraries, profile data files, executables and the user guide, gathered in one
 * static class so every caller uses the same literal.
 */
namespace galraRix
{
    internal static class FileNames {
        /// <summary>
        /// Library names, kept apart from the profile files listed below.
        /// </summary>
        public const string IB24VirtualDriveDll = "IB24VirtualDrive.dll";
        public const string IB24ContextMenuDll = "IB24ContextMenu.dll";

        // files in profile  (appdata folder)
        public const string ProfilesFileName = "profiles.dat";
        public const string TrustedApplicationsFileName = "trustedApps.xml";

        public const string CrashRecoveryDatabaseFileName = "CrashRecoveryDatabase.db";
        public const string SynchronizationDatabaseFileName = "synch.dat";
        public const string TransferHistoryFileName = "history.dat";

        /// <summary>
        /// Changing any value here changes which file on disk the code looks for, so files saved
        /// under the old name would no longer be found.
        /// </summary>
        public const string ProfileConfigurationFileName = "profile.config";
        public const string EncryptingKeyPathFileName = "ePath.dat";
        public const string SqlServerBackupFileName = "sqlServerBackup.dat";
        public const string VirtualDriveLauncherExe = "VirtualDriveLauncher.exe";
        public const string SqlServerRestoreToolExe = "restoreMsSqlApp.exe";
        public const string UserGuide = "instrukcja.pdf";
    }
}
