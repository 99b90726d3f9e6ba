/*
 * Reports the running assembly's version, compares candidate versions against it and builds window
 * titles. It also owns one process-wide AllUsersConfig, kept as XML in the core user-data
 * directory. The first read of AllUsersConfig loads that file or creates it with defaults, and
 * later reads return the same static instance. SaveAppConfig writes that whole instance back, so
 * callers change the returned object and then call SaveAppConfig.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using Language;
using Utils;

namespace selriFen.WPF_Model.Services
{
    public class AppService : IBardClient.WPF_Model.ServiceBase
    {
        private static AllUsersConfig _allUsersConfig;
        
        public static Version Version { get { return Assembly.GetExecutingAssembly().GetName().Version; } }

        public static bool IsNewerVersion(Version version)
        {
            Version @this = AppService.Version;
            if (version.Major > @this.Major)
                return true;
            if (version.Major < @this.Major)
                return false;
            if (version.Minor > @this.Minor)
                return true;
            if (version.Minor < @this.Minor)
                return false;
            if (version.Build > @this.Build)
                return true;
            return false;
        }

        /// <summary>
        /// Works like IsNewerVersion but stops at Minor, so only a Major or Minor step counts.
        /// Against a running 2.3.5, candidate 2.4.0 gives true and 2.3.9 gives false.
        /// </summary>
        public static bool IsMinorNewerVersion(Version version)
        {
            Version @this = AppService.Version;
            if (version.Major > @this.Major)
                return true;
            if (version.Major < @this.Major)
                return false;
            if (version.Minor > @this.Minor)
                return true;
            return (version.Minor < @this.Minor) ? false : false;
        }

        public static string GetWindowTitle(string specificTitle) 
        {
            // The invariant culture keeps the pattern fixed: an application name "App" and a title
            // "Settings" give "App - Settings".
            return string.Format(CultureInfo.InvariantCulture, "{0} - {1}", ThemeAppSettings.Default.ApplicationName, specificTitle);
        }

        #region AllUsers.config

        public static AllUsersConfig AllUsersConfig
        {
            get
            {
                // The file is read only on first access. LoadAppConfig sets the field on every
                // path, so later reads skip the file.
                if (_allUsersConfig == null)
                    LoadAppConfig();
                return _allUsersConfig;
            }
        }

        /// <summary>
        /// A missing or unparsable file is replaced by default settings written back to disk, and
        /// an I/O error keeps defaults in memory only, so this getter never leaves the config null.
        /// </summary>
        private static void LoadAppConfig()
        {
            try
            {
                if (!File.Exists(AllUsersConfigPath))
                {
                    CreateAndSaveNewAppConfig();
                    return;
                }
                // FileShare.Read lets concurrent readers open the same file at once.
                using (Stream fileStream = new FileStream(AllUsersConfigPath, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(AllUsersConfig));
                    _allUsersConfig = (AllUsersConfig)serializer.Deserialize(fileStream);
                }
            }
            catch (IOException ex)
            {
                Logger.WriteException(ex);
                _allUsersConfig = new AllUsersConfig();
            }
            catch (Exception ex)
            {
                Logger.WriteException(ex);
                CreateAndSaveNewAppConfig();
            }
        }

        private static void CreateAndSaveNewAppConfig()
        {
            _allUsersConfig = new AllUsersConfig();
            SaveAppConfig();
        }

        public static void SaveAppConfig()
        {
            try
            {
                // FileMode.Create truncates an existing file, and FileShare.None blocks other
                // openers while writing. Failures are logged and swallowed, and the in-memory
                // config is left as it was.
                using (Stream fileStream = new FileStream(AllUsersConfigPath, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(AllUsersConfig));
                    serializer.Serialize(fileStream, _allUsersConfig);
                }
            }
            catch (Exception ex)
            {
                Logger.WriteException(ex);
            }
        }

        public static string AllUsersConfigPath
        {
            get 
            {
                // The path is rebuilt on each read, so it follows whatever UserDataDirectory
                // returns at that moment; the file name is fixed.
                string userDataDirectory = IBardCore.CoreSettings.UserDataDirectory;
                return Path.Combine(userDataDirectory, "allUsers.config");
            }
        }

        #endregion
    }
}
