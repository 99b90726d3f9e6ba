using System;
using System.IO;
using System.Xml.Serialization;
using JalraNia.FunctionalSubsystems.WorkingCopies;

namespace JalraNia.Configuration
{
    /// <summary>
    /// Settings of one user's profile, kept as XML in the profile's configuration file. Open reads
    /// the file (or starts from the defaults when there is none yet); each change is written back
    /// at once. The service hands the same object to the client over remoting, so a change made in
    /// the client lands here.
    /// </summary>
    public class ProfileConfiguration : MarshalByRefObject
    {
        private readonly object _sync = new object();
        private string _filePath;

        private int _uploadLimit;
        private int _downloadLimit;
        private int _smbCredentialsIdx = -1;
        private int _synchronizationVersion;
        private int _synchronizationDatabaseVersion;
        private int _crashRecoveryDatabaseVersion;
        private int _databaseBackupLocalDatabaseVersion;
        private string _temporaryPath;
        private string _defaultBackupFolder;
        private bool _showWelcomeWindow = true;
        private bool _forceVSSByDefault;
        private bool _autoRestartBackups = true;
        private bool _useRichVisualStyles = true;
        private LockedFilesAction _actionWhenFileLocked = LockedFilesAction.VSS;
        private long _workingCopyAreaInPercentOfFreeSpace = 10;

        /// <summary>
        /// Raised when the upload or download limit changes.
        /// </summary>
        public event EventHandler TransferLimitsChanged;

        /// <summary>
        /// Reads the configuration of the profile from the file, or makes a new one with the
        /// defaults (and writes it) when the file does not exist.
        /// </summary>
        public static ProfileConfiguration Open(string filePath, string login)
        {
            if (filePath == null)
            {
                throw new ArgumentNullException("filePath");
            }

            ProfileConfiguration configuration = null;
            if (File.Exists(filePath))
            {
                using (var stream = File.OpenRead(filePath))
                {
                    configuration = (ProfileConfiguration)new XmlSerializer(typeof(ProfileConfiguration)).Deserialize(stream);
                }
            }

            bool created = configuration == null;
            if (created)
            {
                configuration = new ProfileConfiguration();
            }

            configuration._filePath = filePath;
            if (created)
            {
                configuration.Save();
            }

            return configuration;
        }

        /// <summary>
        /// Upload limit in kilobytes per second; 0 is no limit.
        /// </summary>
        public int UploadLimit
        {
            get { return _uploadLimit; }
            set { Set(ref _uploadLimit, value); OnTransferLimitsChanged(); }
        }

        /// <summary>
        /// Download limit in kilobytes per second; 0 is no limit.
        /// </summary>
        public int DownloadLimit
        {
            get { return _downloadLimit; }
            set { Set(ref _downloadLimit, value); OnTransferLimitsChanged(); }
        }

        /// <summary>
        /// Index of the network share credentials in the credentials store; -1 when there are none.
        /// </summary>
        public int SmbCredentialsIdx
        {
            get { return _smbCredentialsIdx; }
            set { Set(ref _smbCredentialsIdx, value); }
        }

        public int SynchronizationVersion
        {
            get { return _synchronizationVersion; }
            set { Set(ref _synchronizationVersion, value); }
        }

        public int SynchronizationDatabaseVersion
        {
            get { return _synchronizationDatabaseVersion; }
            set { Set(ref _synchronizationDatabaseVersion, value); }
        }

        public int CrashRecoveryDatabaseVersion
        {
            get { return _crashRecoveryDatabaseVersion; }
            set { Set(ref _crashRecoveryDatabaseVersion, value); }
        }

        public int DatabaseBackupLocalDatabaseVersion
        {
            get { return _databaseBackupLocalDatabaseVersion; }
            set { Set(ref _databaseBackupLocalDatabaseVersion, value); }
        }

        /// <summary>
        /// Folder for working copies and database dumps; the system's temporary folder when unset.
        /// </summary>
        public string TemporaryPath
        {
            get { return string.IsNullOrEmpty(_temporaryPath) ? Path.GetTempPath() : _temporaryPath; }
            set { Set(ref _temporaryPath, value); }
        }

        public string DefaultBackupFolder
        {
            get { return _defaultBackupFolder; }
            set { Set(ref _defaultBackupFolder, value); }
        }

        public bool ShowWelcomeWindow
        {
            get { return _showWelcomeWindow; }
            set { Set(ref _showWelcomeWindow, value); }
        }

        public bool ForceVSSByDefault
        {
            get { return _forceVSSByDefault; }
            set { Set(ref _forceVSSByDefault, value); }
        }

        public bool AutoRestartBackups
        {
            get { return _autoRestartBackups; }
            set { Set(ref _autoRestartBackups, value); }
        }

        public bool UseRichVisualStyles
        {
            get { return _useRichVisualStyles; }
            set { Set(ref _useRichVisualStyles, value); }
        }

        public LockedFilesAction ActionWhenFileLocked
        {
            get { return _actionWhenFileLocked; }
            set { Set(ref _actionWhenFileLocked, value); }
        }

        /// <summary>
        /// How much of the free space of the temporary folder working copies may take, in percent.
        /// </summary>
        public long WorkingCopyAreaInPercentOfFreeSpace
        {
            get { return _workingCopyAreaInPercentOfFreeSpace; }
            set { Set(ref _workingCopyAreaInPercentOfFreeSpace, value); }
        }

        /// <summary>
        /// Lives as long as the service keeps it, not as long as a remoting lease.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        private void Set<T>(ref T field, T value)
        {
            lock (_sync)
            {
                field = value;
                Save();
            }
        }

        private void Save()
        {
            // Not opened from a file (while the serializer fills it in): nothing to write.
            if (_filePath == null)
            {
                return;
            }

            string directory = Path.GetDirectoryName(_filePath);
            if (!string.IsNullOrEmpty(directory))
            {
                Directory.CreateDirectory(directory);
            }

            string temporaryFile = _filePath + ".tmp";
            using (var stream = File.Create(temporaryFile))
            {
                new XmlSerializer(typeof(ProfileConfiguration)).Serialize(stream, this);
            }
            if (File.Exists(_filePath))
            {
                File.Delete(_filePath);
            }
            File.Move(temporaryFile, _filePath);
        }

        private void OnTransferLimitsChanged()
        {
            EventHandler handler = TransferLimitsChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
