/*
 * Produces a SQL Server backup of one database as a file in a local temporary folder and describes
 * it in a BackupInformationData. DoBackup connects through SQLServerConnector, using either stored
 * credentials or the task's own settings, and checks that the database exists. It then asks
 * DecideForIncrementalOrFullBackup whether to make a full or a differential backup and runs the
 * SMO backup. When the task asks for compression, DoCompression zips the result and the raw file
 * is deleted. A single catch turns failures into the feature's exceptions, with two server
 * messages mapped to more specific types.
 */
using System;
using System.IO;
using JalraNia.Configuration;
using CymeVel.SQLServerDatabaseBackup.Exceptions;
using JalraNia.FunctionalSubsystems.CredentialsStore;
using JalraNia.FunctionalSubsystems.DatabaseBackup;
using JalraNia.HighLevelLogic.GUI;
using JalraNia.TaskScheduler;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;
using Utils;

namespace CymeVel.SQLServerDatabaseBackup.DatabaseBackup
{
    /// <summary>
    /// Class for performing of database backup on local machine.
    /// </summary>
    internal class DatabaseBackupPerformer : IDatabaseBackupPerformer
    {
        /// <summary>
        /// Set once in the constructor and only read afterwards. The GUI dispatcher is used after a
        /// successful backup, the configuration supplies the temporary root folder, and the store
        /// resolves SQL Server credentials by id.
        /// </summary>
        private readonly IGuiDispatcher _guiProvider;
        private readonly ProfileConfiguration _configuration;
        private readonly ICredentialsStore _credentialsStore;

        /// <summary>
        /// Instance of <see cref="DatabaseBackupPerformer"/>.
        /// </summary>
        /// <param name="guiProvider">
        /// GUI provider for raising exceptions in GUI.
        /// </param>
        /// <param name="configuration">
        /// Configuration.
        /// </param>
        /// <param name="credentialsStore">
        /// Credentials store.
        /// </param>
        public DatabaseBackupPerformer(IGuiDispatcher guiProvider, ProfileConfiguration configuration, ICredentialsStore credentialsStore)
        {
            _guiProvider = guiProvider;
            _configuration = configuration;
            _credentialsStore = credentialsStore;
        }

        /// <inheritdoc/>
        public BackupInformationData DoBackup(IDatabaseBackupTask taskConfiguration, 
            BackupFileNameFilter backupFilter, DateTime backupTime, DBBackupOptions dbBackupOptions)
        {
            // The argument checks sit outside the try, so they reach the caller as
            // ArgumentNullException rather than being wrapped in DatabaseBackupFailedException.
            if (taskConfiguration == null)
                throw new ArgumentNullException("taskConfiguration");

            if (backupFilter == null)
                throw new ArgumentNullException("backupFilter");

            try
            {
                // get temporary directory path from config and create appropriate directory
                string tempPath = Path.Combine(_configuration.TemporaryPath, taskConfiguration.TemporaryLocalPath);
                // The temporary folder is the configured root combined with the task's own
                // subfolder. It is created on demand so the backup device path below points into
                // an existing directory.
                if (!Directory.Exists(tempPath))
                    Directory.CreateDirectory(tempPath);

                Server srv = null;

                // connect to SQL Server:
                //   - using stored credentials
                if (taskConfiguration.AuthenticationType ==
                    JalraNia.FunctionalSubsystems.DatabaseBackup.Interfaces.AuthenticationType.SQLServer)
                {
                    // CredentialsId.Value throws when the id is unset, and the cast throws when
                    // the stored entry is not OrdinaryCredentials. A null result would make
                    // cred.User throw. All of these end up wrapped by the catch below.
                    var cred = (OrdinaryCredentials)_credentialsStore.TryFindCredentials(
                        (int)taskConfiguration.CredentialsId.Value);

                    srv = SQLServerConnector.ConnectToServer(taskConfiguration.Server, cred.User, cred.Password);
                }
                //      - or using the task's own settings
                else
                    srv = SQLServerConnector.ConnectToServer(taskConfiguration);

                if (srv == null)
                    throw new ServerConectionFailedException(taskConfiguration.Server);

                // Both timeouts are in seconds, so 14400 gives four hours. This allows large
                // databases to finish connecting and backing up.
                srv.ConnectionContext.ConnectTimeout = 14400;
                srv.ConnectionContext.StatementTimeout = 14400;

                // fill backup data
                var retVal = new BackupInformationData();

                // The empty comment is reused as the backup set description, and it is the comment
                // later sent with the upload.
                retVal.BackupComment = string.Empty;
                // The file name comes from the filter and the backup time. The same name is reused
                // as the backup set name.
                retVal.PathToFile = Path.Combine(tempPath, backupFilter.CreateTemporaryFileName(backupTime));

                Database db = null;
                // Get resource database from server
                try
                {
                    // Check if the database exists
                    if (!srv.Databases.Contains(taskConfiguration.DatabaseName))
                        throw new DatabaseNotFoundException(taskConfiguration.Server, taskConfiguration.DatabaseName);

                    // A missing database raises DatabaseNotFoundException. Only connection
                    // failures are converted here. Everything else, including that exception,
                    // passes to the outer catch and is wrapped there.
                    db = srv.Databases[taskConfiguration.DatabaseName];
                }
                catch (ConnectionFailureException ex)
                {
                    throw new ServerConectionFailedException(taskConfiguration.Server, ex);
                }

                // setup  backup parameters
                var source = new Backup();
                source.Action = BackupActionType.Database;
                source.Database = db.Name;
                source.BackupSetDescription = retVal.BackupComment;
                source.BackupSetName = backupFilter.CreateTemporaryFileName(backupTime);
                var bdi = new BackupDeviceItem(retVal.PathToFile, DeviceType.File);
                source.Devices.Add(bdi);

                // The type must be set before DoCompression runs, because DoCompression names the
                // zip entry from retVal.Type. The SMO Incremental flag produces a differential
                // backup based on the last full one.
                retVal.Type = DecideForIncrementalOrFullBackup(taskConfiguration, dbBackupOptions);
                source.Incremental = (retVal.Type == DBBackupType.Incremental)
                    ? true : false;

                source.LogTruncation = BackupTruncateLogType.Truncate;

                // A backup that is not copy-only joins the normal backup sequence. A full backup
                // made here therefore becomes the base for later differential backups.
                source.CopyOnly = false;

                // The start time is taken just before the synchronous SqlBackup call, so it
                // excludes connection and setup time.
                retVal.BackupStartDate = DateTime.Now;
                source.SqlBackup(srv);

                // A backup that reports success but leaves no file is treated as a failure.
                if (!File.Exists(retVal.PathToFile))
                    throw new SQLServerBackupException("Backup file does not exists but backup is done (possibly with errors).");

                // Compression
                if (taskConfiguration.Compression)
                {
                    // The zip is written beside the raw file. The raw file is deleted only after
                    // compression returns, and PathToFile is then switched to the zip.
                    String compressedFile = DoCompression(retVal.PathToFile, backupFilter, retVal, backupTime);
                    File.Delete(retVal.PathToFile);

                    retVal.PathToFile = compressedFile;
                }

                // Reached only on success. It tells the interactive GUI that no
                // DatabaseBackupFailedException was raised for this run.
                _guiProvider.GetGui(GuiProviderContext.InteractiveGui)
                    .PostExceptionNotRaised(typeof(DatabaseBackupFailedException));

                return retVal;
            }
            catch (Exception ex)
            {
                // Server errors arrive two levels deep in the exception chain. A differential
                // backup with no full base becomes MissingFullBackupException. The new exception
                // wraps ex.InnerException, not ex.
                if (ex.InnerException != null
                    && ex.InnerException.InnerException != null
                    && ex.InnerException.InnerException.Message.Contains(
                        "Perform a full database backup by reissuing BACKUP DATABASE, omitting the WITH DIFFERENTIAL option"))
                {
                    throw new MissingFullBackupException(ex.InnerException);
                }

                // A nonrecoverable I/O error whose message also contains the quoted number becomes
                // OutOfTempSpaceException.
                if (ex.InnerException != null
                    && ex.InnerException.InnerException != null
                    && ex.InnerException.InnerException.Message.Contains("A nonrecoverable I/O error occurred on file")
                    && ex.InnerException.InnerException.Message.Contains("112"))
                {
                    throw new OutOfTempSpaceException(ex.InnerException);
                }

                // Every other failure is wrapped here, including missing databases, bad
                // credentials and an unknown options type.
                throw new DatabaseBackupFailedException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Decides for incremental or full backup type.
        /// </summary>
        /// <param name="task">
        /// Task.
        /// </param>
        /// <param name="dbBackupOptions">
        /// Backup options.
        /// </param>
        /// <returns>
        /// <see cref="DBBackupType"/>.
        /// </returns>
        private DBBackupType DecideForIncrementalOrFullBackup(IDatabaseBackupTask task, DBBackupOptions dbBackupOptions)
        {
            // ForceFullBackup on the task takes precedence over any options passed in.
            if (task.ForceFullBackup)
            {
                return DBBackupType.Full;
            }

            switch (dbBackupOptions.Type)
            {
                case DBBackupOptions.DBBackupType.Default:
                    // With MaxIncrementalBackupsAmount 5, a count of 4 since the last full backup
                    // yields Incremental and a count of 5 yields Full. A maximum of 0 always
                    // yields Full.
                    return task.IncrementalBackupsAmountSinceLastFull
                        >= task.MaxIncrementalBackupsAmount ? DBBackupType.Full : DBBackupType.Incremental;

                case DBBackupOptions.DBBackupType.ForceIncremental:
                    return DBBackupType.Incremental;

                case DBBackupOptions.DBBackupType.Force:
                    return DBBackupType.Full;

                default:
                    // An unknown option value throws here, and DoBackup's catch wraps it in
                    // DatabaseBackupFailedException.
                    throw new ArgumentException("dbBackupOptions.Type");
            }
        }

        /// <summary>
        /// Does compression.
        /// </summary>
        /// <param name="originalFile">
        /// Original file (full file path).
        /// </param>
        /// <param name="filter">
        /// Backup file filter.
        /// </param>
        /// <param name="data">
        /// Backup information.
        /// </param>
        /// <param name="time">
        /// Backup time.
        /// </param>
        /// <returns>
        /// Compressed file path.
        /// </returns>
        private string DoCompression(string originalFile, BackupFileNameFilter filter, BackupInformationData data,
            DateTime time)
        {
            /*
             * Compression itself
             */
            String compressedFile = Path.Combine(Path.GetDirectoryName(originalFile),
                filter.CreateTemporaryCompressedFile(time));

            // The archive holds one entry named by CreateServerFileName for the backup time and
            // type. This is why data.Type has to be known before this call.
            FileUtils.CompressSingleZip(compressedFile, originalFile,
                filter.CreateServerFileName(time, data.Type, false));

            return compressedFile;
        }
    }
}
