/*
 * Central list of file names used across the program, so every component refers to the same data
 * files, databases, helper executables and user guide by one shared constant.
 */
namespace galraRix
{
    public static class FileNames
    {
        /// <summary>
        /// These are bare names with no directory; callers combine them with whatever folder they
        /// use.
        /// </summary>
        public const string IB24VirtualDriveDll = "IB24VirtualDrive.dll";
        public const string IB24ContextMenuDll = "IB24ContextMenu.dll";
        public const string ProfilesFileName = "profiles.dat";
        public const string TrustedApplicationsFileName = "trustedApps.xml";
        
        public const string CrashRecoveryDatabaseFileName = "CrashRecoveryDatabase.db";
        public const string SynchronizationDatabaseFileName = "synch.dat";
        public const string TransferHistoryFileName = "history.dat";

        public const string ProfileConfigurationFileName = "profile.config";
        public const string EncryptingKeyPathFileName = "ePath.dat";
        public const string SqlServerBackupFileName = "sqlServerBackup.dat";

        /// <summary>
        /// Helper executables are also given by bare file name.
        /// </summary>
        public const string VirtualDriveLauncherExe =  "VirtualDriveLauncher.exe";
        public const string SqlServerRestoreToolExe = "restoreMsSqlApp.exe";
        public const string UserGuide = "instrukcja.pdf";
    }
}
