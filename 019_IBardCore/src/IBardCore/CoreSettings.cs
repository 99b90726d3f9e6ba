using System;
using System.Text;
using System.IO;
using IBardCore.FileSystem;

namespace IBardCore
{
    /// <summary>
    /// Class used to globally manage the location of persistent files for iBard
    /// </summary>
    public static class CoreSettings
    {
        /// <summary>
        /// Name of the folder for preserving unfinished transfers.
        /// 
        /// This shouldn't be confused with the ones ending with .transfer
        /// There are two types of storage of unfinished data locally:
        /// 
        /// 1) during the transfer, data is split and sent in packets.
        ///     The packets are stores within .transfer files.
        ///     
        /// 2) when a file is completed, IBard saves the backup version it created
        ///     in this folder. This is essential to have a versioning system in
        ///     which a previous state can be restored : client-side data
        ///     is always different from server-side.
        /// </summary>
        public const string TransfersPreserverDirectoryName = "Pending Transfers";


        private static string _userDataDirectory;
        /// <summary>
        /// The setter creates the folder before storing the path, so a path set here names a folder
        /// that existed at that moment.
        /// </summary>
        public static string UserDataDirectory
        {
            get { return _userDataDirectory; }
            set
            {
                global::Utils.FileUtils.CreateDirectoryIfNotExists(value);
                _userDataDirectory = value;
            }
        }

        private static string _sharedDir;
        public static string SharedDataDirectory
        {
            get { return _sharedDir; }
            set {
                global::Utils.FileUtils.CreateDirectoryIfNotExists(value);
                _sharedDir = value; 
            }
        }


        private static string _tempDir;
        public static string TempDir
        {
            get { return _tempDir; }
            // The setter appends a fixed subfolder name to the given path. Reading TempDir and
            // assigning it back therefore nests that name twice. No folder is created here.
            set { _tempDir = Path.Combine(value, StringResolver.GetString(627457481)); }
        }

        /// <summary>
        /// Get the name of the settings file for the service.
        /// </summary>
        public static string ServiceConfigFileName
        {
            get { return StringResolver.GetString(627447425); }
        }

        public static string LogAgentFileName
        {
            get { return StringResolver.GetString(627447465); }
        }

        public static string LogServiceFileName
        {
            get { return StringResolver.GetString(627447389); }
        }

        public static string LogSQLRecoveryToolFileName
        {
            get { return StringResolver.GetString(627447367); }
        }

        public static string LogAutoUpdateFileName
        {
            get { return StringResolver.GetString(627447405); }
        }



        /// <summary>
        /// Name of config file. File will be place in temp dir.
        /// </summary>
        public static string ProfileConfigFileName
        {
            get { return StringResolver.GetString(627447306); }
        }

        public static string SynchDatFileName
        {
            get { return StringResolver.GetString(627447359); }
        }

        /// <summary>
        /// EnumWindows callback. Returning true for every window keeps the enumeration going over
        /// all top-level windows.
        /// </summary>
        private static bool ask(IntPtr hwnd, IntPtr lParam)
        {
            if (hwnd != IntPtr.Zero)
            {
                // Class names longer than the buffer are cut short; both names compared below fit.
                StringBuilder sb = new StringBuilder(30);
                NativeMethods.GetClassName(hwnd, sb, sb.Capacity);
                string v = sb.ToString();
                if (v == "HPAgentWindowClass" || v == "HPAgentHosterWindowClass")
                {
                    // Only windows with a "SysShadow" child are closed; other windows of the same
                    // classes stay open.
                    IntPtr shWnd = NativeMethods.FindWindowEx(hwnd, IntPtr.Zero, "SysShadow", IntPtr.Zero);
                    if (shWnd != IntPtr.Zero)
                    {
                        // PostMessage returns without waiting, so windows may still be open when
                        // KillIBardWindows returns. WM_CLOSE lets each window run its own close
                        // handling.
                        NativeMethods.PostMessage(hwnd, NativeMethods.WM_CLOSE, 0, 0);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Kills iBard windows HPAgent and HPAgentHoster
        /// </summary>
        public static void KillIBardWindows()
        {
            NativeMethods.EnumWindows(ask, IntPtr.Zero);
        }

        public static bool ShowKeyNotFoundException { get; set; }

        public static string ProfilesFilePath {
            // Path.Combine throws if SharedDataDirectory has not been set yet;
            // TrustedApplicationsFilePath depends on it the same way.
            get { return Path.Combine(SharedDataDirectory, StringResolver.GetString(627447343)); }
        }

        public static string TrustedApplicationsFilePath
        {
            get { return Path.Combine(SharedDataDirectory, StringResolver.GetString(627446226)); }
        }

        public static string MigrationLogFilePath {
            // Kept in the user's Documents folder, not in the shared data directory.
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), StringResolver.GetString(627446212)); }
        }
    }
}
