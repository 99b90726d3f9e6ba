/*
 * Exposes a remotable API object (a MarshalByRefObject) that drives one account session through a
 * service facade. A caller authenticates through the authentication handle with
 * StartAuthentication, ProcessAuthentication and FinalizeAuthentication; the last of these also
 * builds the GUI provider context. The caller then logs on, which stores the facade, registers a
 * GUI provider and subscribes to new transfer tasks. Most data operations first call
 * ThrowOnBadState, convert string or info paths through ConversionHelper, and run facade calls
 * inside TranslateExceptions, which maps internal exceptions to standard .NET ones. Blocking
 * transfers wait on a task listener and a server-availability listener. Transfer progress events
 * are sent to the registered upload or download listeners under one shared lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Diagnostics;
using System.Security.Permissions;
using System.IO;
using System.Threading;
using Utils;

using IBardHighLevel;

using System.ServiceModel;

namespace ElriDor.API
{
    /// <summary>
    /// Class MainApiService.
    /// </summary>
    public class MainApiService : MarshalByRefObject, galraRix.Api.IGalraRixSecured, galraRix.Api.IGalraRixV2, galraRix.Api.IGalraRix
    {
        /// <summary>
        /// The _service administrator
        /// </summary>
        readonly ElriDorAdministrator _serviceAdministrator;

        /// <summary>
        /// The _authentication handle
        /// </summary>
        readonly ApiAuthenticationHandle _authenticationHandle;

        /// <summary>
        /// The _trusted applications
        /// </summary>
        readonly TrustedApplicationsManager _trustedApplications;

        /// <summary>
        /// The GUI provider context
        /// </summary>
        JalraNia.HighLevelLogic.GUI.GuiProviderContext _guiProviderContext;

        /// <summary>
        /// My GUI provider
        /// </summary>
        ElriDor.GuiCommunication.ApiGuiProvider _myGuiProvider;

        /// <summary>
        /// My callback
        /// </summary>
        readonly galraRix.Api.IApiCallback _callback;

        /// <summary>
        /// The _trace source
        /// </summary>
        static readonly TraceSource _traceSource = new TraceSource("galraRix.Api");

        /// <summary>
        /// Gets a value indicating whether this instance is logged.
        /// </summary>
        /// <value><c>true</c> if this instance is logged; otherwise, <c>false</c>.</value>
        public bool IsLogged { get { return _serviceFacade != null; } }

        /// <summary>
        /// The _service facade
        /// </summary>
        ServiceClientCommon.IServiceFacade _serviceFacade;

        /// <summary>
        /// Gets a value indicating whether this instance is authenticated.
        /// </summary>
        /// <value><c>true</c> if this instance is authenticated; otherwise, <c>false</c>.</value>
        public bool IsAuthenticated { get { return _authenticationHandle.IsAuthenticated; } }
        /// <summary>
        /// Initializes a new instance of the <see cref="MainApiService" /> class.
        /// </summary>
        /// <param name="serviceAdministrator">The service administrator.</param>
        /// <param name="trustedApplications">The trusted applications.</param>
        /// <param name="callback">The callback.</param>
        internal MainApiService(ElriDorAdministrator serviceAdministrator, TrustedApplicationsManager trustedApplications, galraRix.Api.IApiCallback callback)
        {
            // The trace source is static, so every instance writes to the same named source.
            _traceSource.TraceEvent(TraceEventType.Verbose, 0, "Creating api");
            // The three collaborators are stored as given, with no null checks; logon, transfers
            // and the authentication handle all depend on them later.
            _serviceAdministrator = serviceAdministrator;
            _trustedApplications = trustedApplications;
            _callback = callback;

            // The handle is built from the trusted applications list. It supplies IsAuthenticated
            // for ThrowOnBadState and the UserSid used in logon credentials and in the GUI
            // provider context.
            _authenticationHandle = new ApiAuthenticationHandle(_trustedApplications);
        }

        /// <summary>
        /// Logs the on.
        /// </summary>
        /// <param name="user">The user.</param>
        /// <returns>System.Boolean.</returns>
        public bool LogOn(string user)
        {
            // Only null is rejected; an empty name is passed on to the administrator unchanged.
            if (user == null)
                throw new ArgumentNullException("user");

            // This overload takes no password, so the log line records only the account name.
            Utils.Logger.WriteText("API logon attempt for account {0} without password", user);

            // If ConnectToLoggedAccount throws, the assignment never happens and _serviceFacade
            // keeps its earlier value. If a later step in the delegate throws, the facade stays
            // assigned and IsLogged reports true.
            TranslateExceptions(delegate
            {
                // A null facade leaves the instance logged off, and the method then returns false.
                _serviceFacade = _serviceAdministrator.ConnectToLoggedAccount(user, _authenticationHandle.UserSid);

                if (_serviceFacade != null)
                {
                    // The provider gets the current _guiProviderContext, which stays null until
                    // FinalizeAuthentication has run, and the callback supplied at construction.
                    _myGuiProvider = new ElriDor.GuiCommunication.ApiGuiProvider(_guiProviderContext, _callback);
                    // LogOff later unregisters this same instance, which is why it is kept in
                    // _myGuiProvider.
                    _serviceFacade.RegisterProvider(_myGuiProvider);

                    // Both sessions feed one handler, which hooks each new task's Updated event.
                    // TransferTaskUpdated then picks the upload or download listeners by the
                    // task's Direction, not by which session raised the event.
                    _serviceFacade.DownloadSession.TasksAdded += DownloadSessionTasksAdded;
                    _serviceFacade.UploadSession.TasksAdded += DownloadSessionTasksAdded;
                }
            });

            // Returns true exactly when a non-null facade was obtained; a null facade gives false
            // rather than an exception.
            return IsLogged;
        }

        /// <summary>
        /// Logs the on ex.
        /// </summary>
        /// <param name="user">The user.</param>
        /// <param name="password">The password.</param>
        /// <returns>System.Boolean.</returns>
        public bool LogOnEx(string user, char[] password, bool forceGUI = false)
        {
            if (user == null)
                throw new ArgumentNullException("user");

            // An empty array is accepted and becomes an empty password string.
            if (password == null)
                throw new ArgumentNullException("password");

            // Only the user and the forceGUI flag are logged, never the password; forceGUI has no
            // other effect in this method.
            Utils.Logger.WriteText("API logon attempt for account {0} with forceGui {1}", user, forceGUI);

            // The credentials type takes a string, so the characters are copied into a new string;
            // the caller's array is left as it was.
            var tmpStringPasswd = new String(password);

            TranslateExceptions(delegate
            {
                // The credentials combine the user, the password and the SID held by the
                // authentication handle, plus a new placeholder object as the fourth argument.
                var credentials = new IBardCore.IB24Credentials(user, tmpStringPasswd, _authenticationHandle.UserSid, new object());
                // The begin/end pair is used synchronously: no callback or state is given, and the
                // thread blocks on the wait handle until the connect completes before EndConnect
                // is called.
                var asyncConnect = _serviceAdministrator.BeginConnect(credentials, null, null, null);
                asyncConnect.AsyncWaitHandle.WaitOne();
                _serviceFacade = _serviceAdministrator.EndConnect(asyncConnect);

                // Sets up the same provider registration and TasksAdded wiring as LogOn, but
                // without the null check on the facade.
                _myGuiProvider = new ElriDor.GuiCommunication.ApiGuiProvider(_guiProviderContext, _callback);
                _serviceFacade.RegisterProvider(_myGuiProvider);
                _serviceFacade.DownloadSession.TasksAdded += new EventHandler<JalraNia.FunctionalSubsystems.TransferTasksManagement.TransferTasksAddedEventArgs>(DownloadSessionTasksAdded);
                _serviceFacade.UploadSession.TasksAdded += DownloadSessionTasksAdded;
            });

            // Returns true whenever no exception escapes; failures arrive as the exceptions
            // produced by TranslateExceptions, such as SecurityException for rejected credentials.
            return true;
        }

        /// <summary>
        /// Logs the off.
        /// </summary>
        public void LogOff()
        {
            // Calling LogOff while logged off does nothing, so repeated calls are harmless.
            if (!IsLogged)
                return;

            try
            {
                // Only the GUI provider registered at logon is removed here.
                _serviceFacade.UnRegisterProvider(_myGuiProvider);
            }
            catch (Exception ex)
            {
                // The finally block runs before this rethrow leaves the method, so the instance
                // ends up logged off even when unregistering fails.
                ConversionHelper.ThrowOtherException(ex);
            }
            finally
            {
                // Clearing the facade makes IsLogged false, so ThrowOnBadState rejects later
                // operations until the next logon.
                _serviceFacade = null;
            }
        }

        /// <summary>
        /// The _download listeners
        /// </summary>
        readonly List<galraRix.Api.ITransferListener> _downloadListeners = new List<galraRix.Api.ITransferListener>();

        /// <summary>
        /// The _upload listeners
        /// </summary>
        readonly List<galraRix.Api.ITransferListener> _uploadListeners = new List<galraRix.Api.ITransferListener>();

        /// <summary>
        /// The _collection lock
        /// </summary>
        readonly object _collectionLock = new object();

        /// <summary>
        /// Adds the upload listener.
        /// </summary>
        /// <param name="listener">The listener.</param>
        /// <exception cref="ArgumentNullException">listener</exception>
        public void AddUploadListener(galraRix.Api.ITransferListener listener)
        {
            if (listener == null)
                throw new ArgumentNullException("listener");

            // Adding needs a logged-on, authenticated instance; removing a listener has no such
            // check.
            ThrowOnBadState();

            // AddListener ignores a listener already in the list, so registering it twice still
            // yields one callback per update.
            AddListener(listener, _uploadListeners);
        }

        /// <summary>
        /// Adds the download listener.
        /// </summary>
        /// <param name="listener">The listener.</param>
        /// <exception cref="ArgumentNullException">listener</exception>
        public void AddDownloadListener(galraRix.Api.ITransferListener listener)
        {
            if (listener == null)
                throw new ArgumentNullException("listener");

            // Same state rule as for upload listeners.
            ThrowOnBadState();

            // Download listeners receive updates for every task whose Direction is not Upload.
            AddListener(listener, _downloadListeners);
        }

        /// <summary>
        /// Gets the account information.
        /// </summary>
        /// <value>The account information.</value>
        public galraRix.Api.AccountInfo AccountInformation
        {
            get
            {
                // Checked before touching _serviceFacade, which is null while logged off.
                ThrowOnBadState();
                // The default instance is replaced inside the delegate; the captured local carries
                // the new value out of the lambda.
                galraRix.Api.AccountInfo returnValue = new galraRix.Api.AccountInfo();
                TranslateExceptions(delegate
                {
                    var a = _serviceFacade.GetAccountInformation();
                    // Free space is total minus used, e.g. TotalSpace 100 and UsedSpace 30 give
                    // FreeDiskSpace 70.
                    returnValue = new galraRix.Api.AccountInfo() { FreeDiskSpace = a.TotalSpace - a.UsedSpace, TotalDiskSpace = a.TotalSpace, UsedDiskSpace = a.UsedSpace };
                });
                return returnValue;
            }
        }


        /// <summary>
        /// Gets the account information.
        /// </summary>
        /// <value>The account information.</value>
        public galraRix.Api.AccountInfoV2 AccountInformationV2
        {
            get
            {
                ThrowOnBadState();
                // Same pattern as AccountInformation, with the V2 result type.
                var returnValue = new galraRix.Api.AccountInfoV2();
                TranslateExceptions(delegate
                {
                    var a = _serviceFacade.GetAccountInformation();
                    // MaxIndexedFileSize is a fixed 10 * 1024 * 1024 = 10,485,760 bytes and is not
                    // read from the account.
                    returnValue = new galraRix.Api.AccountInfoV2() { FreeDiskSpace = a.TotalSpace - a.UsedSpace, TotalDiskSpace = a.TotalSpace, UsedDiskSpace = a.UsedSpace, MaxIndexedFileSize = 10 * 1024 * 1024 };
                });
                return returnValue;
            }
        }

        /// <summary>
        /// Downloads the specified i bard path.
        /// </summary>
        /// <param name="cymeVelPath">The i bard path.</param>
        /// <param name="localPath">The local path.</param>
        /// <exception cref="System.ArgumentNullException">
        /// cymeVelPath
        /// or
        /// localPath
        /// </exception>
        public void Download(string cymeVelPath, string localPath)
        {
            if (cymeVelPath == null)
                throw new ArgumentNullException("cymeVelPath");

            if (localPath == null)
                throw new ArgumentNullException("localPath");

            // An existing local file is refused before the state check or any remote call, so a
            // download never replaces a file already at localPath.
            if (File.Exists(localPath))
                throw new InvalidOperationException("Podjęto próbę nadpisania istniejącego pliku. Usuń go i spróbuj ponownie.");

            ThrowOnBadState();

            // The mounted form is required because Restore takes a MountedLocalPath parent; the
            // second argument names the parameter in conversion errors.
            var mountdPath = ConversionHelper.ToMountedLocalPath(localPath, "localPath");

            var rPath = ConversionHelper.ToRemotePath(cymeVelPath, "cymeVelPath");

            TranslateExceptions(delegate
            {
                // The availability listener is created before the restore starts, so a server
                // outage during the transfer can end the wait below.
                var serLis = new ServersAvailabilityStateListener(_serviceFacade);


                // The target is split into parent folder and file name, so the file lands exactly
                // at localPath. The constant decision provider answers OverwriteRemote for both of
                // its cases, so no question is asked during the transfer.
                var tasks = _serviceFacade.UserActionsFacade.Restore(rPath, (RalvoRix.Paths.LocalPaths.MountedLocalPath)mountdPath.GetParent(), mountdPath.GetFileName(), _guiProviderContext,
                        new JalraNia.FunctionalSubsystems.TransferTasksManagement.ConstDownloadOverwriteDecisionProvider(JalraNia.FunctionalSubsystems.TransferTasksManagement.ApproachToLocalFileOnDownload.OverwriteRemote, JalraNia.FunctionalSubsystems.TransferTasksManagement.ApproachToLocalFileOnDownload.OverwriteRemote));


                // Single demands exactly one task; none or several throw
                // InvalidOperationException, which TranslateExceptions passes to
                // ConversionHelper.ThrowOtherException.
                var task = tasks.Single();

                // Once its Handle is signalled, the listener's LastException and Status decide how
                // the download ended.
                var downloadListener = new TransferTaskListener(tasks.Single());

                try
                {
                    // WaitAny returns the index of the first signalled handle: 0 for the server
                    // listener and 1 for the task listener. No timeout is given, so the thread
                    // blocks until one of them fires.
                    var result = WaitHandle.WaitAny(new[] { serLis.Handle, downloadListener.Handle });

                    switch (result)
                    {
                        // On a server outage the task is stopped and a ConnectionLostException is
                        // raised; TranslateExceptions turns it into an IOException.
                        case 0:
                            task.Stop();
                            throw new JalraNia.RemoteCommunication.Exceptions.ConnectionLostException(new System.Net.Sockets.SocketException());

                        case 1:
                            // With no recorded exception, only the logout and stopped-with-error
                            // statuses count as failures. Any other final status reaches the break
                            // and the download counts as done.
                            if (downloadListener.LastException == null)
                            {
                                if (downloadListener.Status == JalraNia.FunctionalSubsystems.TransferTasksManagement.TransferStatus.Queue_MustLogout)
                                {
                                    throw new Exception("Application is logging out");
                                }
                                else if (downloadListener.Status == JalraNia.FunctionalSubsystems.TransferTasksManagement.TransferStatus.Stopped_Error)
                                {
                                    throw new Exception("Task was stopped.");
                                }
                            }
                            else if (downloadListener.LastException is JalraNia.RemoteCommunication.Exceptions.ConnectionLostException)
                            {
                                // A recorded connection loss is replaced by a fresh
                                // ConnectionLostException, so it maps to the same IOException as a
                                // server outage.
                                task.Stop();
                                throw new JalraNia.RemoteCommunication.Exceptions.ConnectionLostException(new System.Net.Sockets.SocketException());
                            }
                            else
                            {
                                task.Stop();
                                // Any other recorded exception is thrown as stored and then mapped
                                // by TranslateExceptions; throwing an existing exception object
                                // resets its stack trace.
                                throw downloadListener.LastException;
                            }
                            break;
                    }
                }
                finally
                {
                    // Both listeners are disposed on every way out of the wait, including the
                    // throws above.
                    serLis.Dispose();
                    downloadListener.Dispose();
                }
            });
        }


        /// <summary>
        /// Adds the files backup task.
        /// </summary>
        /// <param name="task">The task.</param>
        /// <exception cref="System.ArgumentNullException">
        /// task.LocalPath
        /// or
        /// task.TargetRemotePath
        /// </exception>
        /// <exception cref="System.NotSupportedException">Not yet</exception>
        public void AddFilesBackupTask(galraRix.Api.FilesBackupTask task)
        {
            // Both paths are validated before the logon state, so a missing path is reported even
            // when logged off.
            if (task.LocalPath == null)
                throw new ArgumentNullException("task.LocalPath");

            if (task.TargetRemotePath == null)
                throw new ArgumentNullException("task.TargetRemotePath");

            ThrowOnBadState();

            // ActiveDirectory and Restorator are rejected up front. Any other type that is not
            // Normal, TrueImage or Continuous reaches the final else and is rejected there.
            if (task.BackupType == galraRix.Api.FileBackupType.ActiveDirectory)
                throw new NotSupportedException("Not yet");

            if (task.BackupType == galraRix.Api.FileBackupType.Restorator)
                throw new NotSupportedException("Not yet");

            // Both conversions run before the branch, so bad paths fail the same way for every
            // backup type.
            var cymeVelPath = ConversionHelper.ToRemotePath(task.TargetRemotePath, "task.TargetRemotePath");

            var localPath = ConversionHelper.ToLocalPath(task.LocalPath, "task.LocalPath");

            // The Encrypted flag picks between the two encryption types used in the remote file
            // description or the backup parameters.
            var enc = (task.Encrypted ? JalraNia.FunctionalSubsystems.Crypt.EncryptionType.Encrypted : JalraNia.FunctionalSubsystems.Crypt.EncryptionType.NotEncrypted);

            if (task.BackupType == galraRix.Api.FileBackupType.Normal || task.BackupType == galraRix.Api.FileBackupType.TrueImage)
            {
                // Normal maps to Copy and TrueImage maps to Move, so only TrueImage uses the Move
                // effect.
                JalraNia.HighLevelLogic.AddItemEffect mode = task.BackupType == galraRix.Api.FileBackupType.Normal ? JalraNia.HighLevelLogic.AddItemEffect.Copy : JalraNia.HighLevelLogic.AddItemEffect.Move;

                // This call runs outside TranslateExceptions, so its failures reach the caller in
                // their internal types. The remote item takes the local file name under the target
                // folder.
                _serviceFacade.UserActionsFacade.CopyToIBard(cymeVelPath, localPath, localPath.GetFileName(), mode, new JalraNia.RemoteCommunication.RemoteFileDescription(enc, task.Compression, false), task.ForceVss, _guiProviderContext, null);
            }
            else if (task.BackupType == galraRix.Api.FileBackupType.Continuous)
            {
                // Continuous backup needs the target to exist as a remote directory. A null handle
                // or a non-directory element both give DirectoryNotFoundException with the
                // caller's path.
                using (var handle = _serviceFacade.UserQueriesFacade.GetFileSystemHandle(cymeVelPath))
                {
                    if (handle == null)
                        throw new System.IO.DirectoryNotFoundException(task.TargetRemotePath.FullPath);

                    if (!(handle.GetElement() is JalraNia.FunctionalSubsystems.CachedFileSystem.IDirectory))
                        throw new System.IO.DirectoryNotFoundException(task.TargetRemotePath.FullPath);

                    // Only the registration below runs through TranslateExceptions; the handle
                    // lookup and checks above do not.
                    Action action = delegate
                    {
                        // Only the ProfileId of the default local-changes schedule is used in the
                        // new task parameters.
                        JalraNia.DataElements.IScheduleDescriptor sd = _serviceFacade.ScheduleFacade.GetDefaultSchedule(JalraNia.TaskScheduler.ScheduleType.LocalChanges);
                        var npar = new JalraNia.FunctionalSubsystems.LocalDBManagement.NewFilesBackupParams(enc, task.Compression, task.ForceVss, sd.ProfileId, false);

                        // The task is registered for this single local path.
                        var filesToAdd = new[] { localPath };

                        _serviceFacade.TaskManagementFacade.AddFilesBackupTasks(handle, npar, _guiProviderContext, filesToAdd);
                    };

                    TranslateExceptions(action);
                }
            }
            else
                throw new NotSupportedException("Not yet");
        }

        /// <summary>
        /// Adds the database backup task.
        /// </summary>
        /// <param name="task">The task.</param>
        /// <exception cref="System.ArgumentNullException">
        /// task.TargetRemotePath
        /// or
        /// task.InstanceName
        /// </exception>
        public void AddDatabaseBackupTask(galraRix.Api.DatabaseBackupTask task)
        {
            if (task.TargetRemotePath == null)
                throw new ArgumentNullException("task.TargetRemotePath");

            if (task.InstanceName == null)
                throw new ArgumentNullException("task.InstanceName");

            // ThrowOnNoDatabaseFeature reads _serviceFacade, so it must come after
            // ThrowOnBadState, which guarantees the facade is set.
            ThrowOnBadState();
            ThrowOnNoDatabaseFeature();

            // Any AuthenticationType other than Windows maps to SQL Server authentication.
            var authType = task.AuthenticationType == galraRix.Api.AuthenticationType.Windows ?
                JalraNia.FunctionalSubsystems.DatabaseBackup.Interfaces.AuthenticationType.WindowsAuthentication :
                JalraNia.FunctionalSubsystems.DatabaseBackup.Interfaces.AuthenticationType.SQLServerAuthentication;

            var cymeVelPath = ConversionHelper.ToRemotePath(task.TargetRemotePath, "task.TargetRemotePath");

            TranslateExceptions(delegate
            {
                // Only the ProfileId of the default database-changes schedule goes into the
                // parameters.
                var schedule = _serviceFacade.ScheduleFacade.GetDefaultSchedule(JalraNia.TaskScheduler.ScheduleType.DatabaseChanges);

                // The numeric limits are cast to uint, and the password is copied into a new
                // string for the parameter object.
                var npar = new JalraNia.FunctionalSubsystems.DatabaseBackup.NewDBBackupParams(task.InstanceName, (uint)task.MaxFiles,
                    authType, task.User, new String(task.Password), cymeVelPath, schedule.ProfileId, (uint)task.MaxIncrementalBackupsAmount,
                    task.Compression, task.Encrypted);

                // One task is requested, for task.DatabaseName in a one-item list; that name is
                // not null-checked here.
                _serviceFacade.TaskManagementFacade.AddDatabasesBackupTasks(new List<String> { task.DatabaseName }, npar, _guiProviderContext);
            });
        }

        /// <summary>
        /// Lists the files backup tasks.
        /// </summary>
        /// <returns>galraRix.Api.FilesBackupTask[].</returns>
        public galraRix.Api.FilesBackupTask[] ListFilesBackupTasks()
        {
            ThrowOnBadState();

            // Each root element of the synchronization database becomes one files backup task, in
            // the order returned. This runs outside TranslateExceptions, so facade errors are not
            // mapped.
            var iTasks = _serviceFacade.SynchronizationDatabase.GetRootElements().ToArray();

            var rTasks = new galraRix.Api.FilesBackupTask[iTasks.Length];

            for (int i = 0; i < iTasks.Length; i++)
            {
                // Conversion gets the facade as well as the element.
                rTasks[i] = ConversionHelper.ToFilesBackupTask(iTasks[i], _serviceFacade);
            }

            return rTasks;
        }

        /// <summary>
        /// Lists the database backup task.
        /// </summary>
        /// <returns>galraRix.Api.DatabaseBackupTask[].</returns>
        public galraRix.Api.DatabaseBackupTask[] ListDatabaseBackupTask()
        {
            ThrowOnBadState();
            // The database feature must be enabled for the current user before any task is read.
            ThrowOnNoDatabaseFeature();

            // The result array matches the configured tasks one to one, in the order returned,
            // with no exception mapping.
            var iTasks = _serviceFacade.SQLServerBackup.BackupConfiguration.GetAllTasks().ToArray();
            var rTasks = new galraRix.Api.DatabaseBackupTask[iTasks.Length];

            for (int i = 0; i < iTasks.Length; i++)
            {
                rTasks[i] = ConversionHelper.ToDatabaseBackupTask(iTasks[i], _serviceFacade);
            }

            return rTasks;
        }

        /// <summary>
        /// Creates the folder.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <param name="name">The name.</param>
        /// <returns>galraRix.Api.NetFolderInfo.</returns>
        /// <exception cref="System.ArgumentNullException">name</exception>
        public galraRix.Api.NetFolderInfo CreateFolder(galraRix.Api.NetFolderInfo parent, string name)
        {
            // Same as CreateFolderEx with default encryption turned off.
            return CreateFolderEx(parent, name, false);
        }

        /// <summary>
        /// Creates the folder ex.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <param name="name">The name.</param>
        /// <param name="defaultEncrypt">if set to <c>true</c> [default encrypt].</param>
        /// <returns>galraRix.Api.NetFolderInfo.</returns>
        /// <exception cref="System.ArgumentNullException">name</exception>
        public galraRix.Api.NetFolderInfo CreateFolderEx(galraRix.Api.NetFolderInfo parent, string name, bool defaultEncrypt)
        {
            if (name == null)
                throw new ArgumentNullException("name");

            ThrowOnBadState();

            // The parent NetFolderInfo is turned into a remote path; "parent" names the argument
            // in conversion errors.
            var parentR = ConversionHelper.ToRemotePath(parent, "parent");

            // defaultEncrypt selects the encryption type the new folder is created with.
            var enc = defaultEncrypt ? JalraNia.FunctionalSubsystems.Crypt.EncryptionType.Encrypted : JalraNia.FunctionalSubsystems.Crypt.EncryptionType.NotEncrypted;

            // Only the create call is mapped by TranslateExceptions; the read-back below runs
            // outside it.
            TranslateExceptions(() => _serviceFacade.UserActionsFacade.CreateFolder(parentR, name, enc, _guiProviderContext));

            galraRix.Api.NetFolderInfo returnValue = null;

            // The created folder is looked up again by the parent path with name appended, and the
            // returned info comes from that lookup.
            var fullPath = parentR.Combine(name);

            using (var handle = _serviceFacade.UserQueriesFacade.GetFileSystemHandle(fullPath))
            {
                // A missing item, or one that is not a directory, raises
                // DirectoryNotFoundException with the combined path, even though the create call
                // succeeded.
                if (handle == null)
                    throw new System.IO.DirectoryNotFoundException(fullPath.FullPath);

                var data = handle.GetElement();

                if (!(data is JalraNia.FunctionalSubsystems.CachedFileSystem.IDirectory))
                    throw new System.IO.DirectoryNotFoundException(fullPath.FullPath);

                // The facade is passed so the converter can fill in the folder info.
                returnValue = ConversionHelper.ToNetFolderInfo(data, _serviceFacade);
            }

            return returnValue;
        }

        /// <summary>
        /// Deletes the specified path.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <exception cref="System.ArgumentNullException">path</exception>
        public void Delete(string path)
        {
            if (path == null)
                throw new ArgumentNullException("path");

            ThrowOnBadState();

            // The string path is converted with "path" as the argument name for errors.
            var parentR = ConversionHelper.ToRemotePath(path, "path");

            TranslateExceptions(delegate
            {
                // No null check follows this lookup, unlike the GetFileSystemHandle calls
                // elsewhere; failures in obtaining the handle are mapped by TranslateExceptions.
                using (var handle = _serviceFacade.UserQueriesFacade.ObtainFileSystemHandle(parentR))
                {
                    // Deletion targets the item's internal path wrapped as a children-ids group,
                    // and uses the API's GUI context.
                    _serviceFacade.UserActionsFacade.DeleteFromIBard(new JalraNia.HighLevelLogic.FolderChildrenIdsGroup(handle.GetInternalPath()), _guiProviderContext);
                }
            });
        }

        /// <summary>
        /// Synchronizes the now.
        /// </summary>
        /// <param name="localPath">The local path.</param>
        /// <exception cref="System.ArgumentNullException">localPath</exception>
        public void SynchronizeNow(string localPath)
        {
            if (localPath == null)
                throw new ArgumentNullException("localPath");

            ThrowOnBadState();

            // The local path is converted before the call, so an invalid path fails before
            // reaching the facade.
            var lPath = ConversionHelper.ToLocalPath(localPath, "localPath");

            TranslateExceptions(delegate
            {
                // The call gets the API's GUI provider context, like the other user actions.
                _serviceFacade.UserActionsFacade.SynchronizeNow(lPath, _guiProviderContext);
            });
        }


        /// <summary>
        /// Synchronizes the now.
        /// </summary>
        /// <param name="instanceName">Name of the instance.</param>
        /// <param name="databaseName">Name of the database.</param>
        /// <exception cref="System.ArgumentNullException">
        /// instanceName
        /// or
        /// databaseName
        /// </exception>
        public void SynchronizeDatabaseNow(string instanceName, string databaseName)
        {
            if (instanceName == null)
                throw new ArgumentNullException("instanceName");

            if (databaseName == null)
                throw new ArgumentNullException("databaseName");

            ThrowOnBadState();
            // The feature check follows the state check because it reads the facade.
            ThrowOnNoDatabaseFeature();

            TranslateExceptions(delegate
            {
                // The third argument is passed as null.
                _serviceFacade.SQLServerBackup.SynchronizeNow(instanceName, databaseName, null, _guiProviderContext);
            });
        }

        /// <summary>
        /// Throws the on bad state.
        /// </summary>
        /// <exception cref="System.InvalidOperationException">
        /// Unable to perform operation. Log on first
        /// or
        /// Unable to perform operation. Authenticate first.
        /// </exception>
        void ThrowOnBadState()
        {
            // Logon is checked first, so an instance that is neither logged on nor authenticated
            // reports the logon message.
            if (!IsLogged)
                throw new InvalidOperationException("Unable to perform operation. Log on first");

            // Authentication state comes from the handle and is independent of the facade.
            if (!IsAuthenticated)
                throw new InvalidOperationException("Unable to perform operation. Authenticate first.");
        }

        /// <summary>
        /// Throws the on bad database state.
        /// </summary>
        /// <exception cref="System.InvalidOperationException">No SQL backup feature for current user</exception>
        void ThrowOnNoDatabaseFeature()
        {
            // Reads SQLServerBackup through _serviceFacade, so it needs a set facade; every caller
            // in this class runs ThrowOnBadState first.
            if (!_serviceFacade.SQLServerBackup.Enabled)
                throw new InvalidOperationException("No SQL backup feature for current user");

        }


        /// <summary>
        /// Gets the root net folder.
        /// </summary>
        /// <value>The root net folder.</value>
        public galraRix.Api.NetFolderInfo RootNetFolder
        {
            get
            {
                ThrowOnBadState();
                // The default instance is replaced inside the delegate by the converted root
                // folder.
                galraRix.Api.NetFolderInfo returnValue = new galraRix.Api.NetFolderInfo();
                TranslateExceptions(delegate
                {
                    // The root handle is disposed before the delegate returns, after conversion
                    // has read its element.
                    using (var handle = _serviceFacade.UserQueriesFacade.GetUserRootHandle())
                    {
                        returnValue = ConversionHelper.ToNetFolderInfo(handle.GetElement(), _serviceFacade);
                    }
                });
                return returnValue;

            }
        }

        /// <summary>
        /// Gets the net folder.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns>galraRix.Api.NetFolderInfo.</returns>
        public galraRix.Api.NetFolderInfo GetNetFolder(string path)
        {
            ThrowOnBadState();

            // A null path is not rejected here and goes to the conversion, which names the
            // argument "folderPath".
            var rPath = ConversionHelper.ToRemotePath(path, "folderPath");

            // The lookup runs outside TranslateExceptions; only GetElement is mapped.
            using (var handle = _serviceFacade.UserQueriesFacade.GetFileSystemHandle(rPath))
            {
                if (handle == null)
                    throw new System.IO.DirectoryNotFoundException(rPath.FullPath);

                JalraNia.FunctionalSubsystems.CachedFileSystem.IFileSystemElement element = null;

                TranslateExceptions(delegate
                {
                    element = handle.GetElement();
                });

                // A path that names a file rather than a folder gives DirectoryNotFoundException.
                if (!(element is JalraNia.FunctionalSubsystems.CachedFileSystem.IDirectory))
                    throw new System.IO.DirectoryNotFoundException(rPath.FullPath);

                // This conversion gets the parent path and the element, not the facade as in
                // RootNetFolder.
                return ConversionHelper.ToNetFolderInfo(rPath.GetParent(), element);
            }
        }

        /// <summary>
        /// Lists the sub net files.
        /// </summary>
        /// <param name="folderParent">The folder parent.</param>
        /// <returns>galraRix.Api.NetFileInfo[].</returns>
        public galraRix.Api.NetFileInfo[] ListSubNetFiles(galraRix.Api.NetFolderInfo folderParent)
        {
            ThrowOnBadState();
            // folderParent is converted to a remote path; its FullPath is reused in the error
            // messages below.
            var rPath = ConversionHelper.ToRemotePath(folderParent, "folderParent");

            using (var handle = _serviceFacade.UserQueriesFacade.GetFileSystemHandle(rPath))
            {
                if (handle == null)
                    throw new System.IO.DirectoryNotFoundException(folderParent.FullPath);

                // The element is checked to be a directory before its contents are fetched.
                var data = handle.GetElement();

                if (!(data is JalraNia.FunctionalSubsystems.CachedFileSystem.IDirectory))
                    throw new System.IO.DirectoryNotFoundException(folderParent.FullPath);

                JalraNia.FunctionalSubsystems.CachedFileSystem.IDirectory dir = null;

                TranslateExceptions(delegate
                {
                    // Only the contents fetch is mapped by TranslateExceptions.
                    dir = handle.GetContents();
                });

                var files = dir.Files;

                // Each file is converted against the parent path; the lazy Select is forced by
                // ToArray before the handle is disposed.
                return files.Select(f => ConversionHelper.ToNetFileInfo(rPath, f)).ToArray();
            }
        }

        /// <summary>
        /// Lists the sub net folders.
        /// </summary>
        /// <param name="folderParent">The folder parent.</param>
        /// <returns>galraRix.Api.NetFolderInfo[].</returns>
        public galraRix.Api.NetFolderInfo[] ListSubNetFolders(galraRix.Api.NetFolderInfo folderParent)
        {
            ThrowOnBadState();

            var rPath = ConversionHelper.ToRemotePath(folderParent, "folderParent");

            using (var handle = _serviceFacade.UserQueriesFacade.GetFileSystemHandle(rPath))
            {
                if (handle == null)
                    throw new System.IO.DirectoryNotFoundException(folderParent.FullPath);

                // Same directory check as in ListSubNetFiles.
                var data = handle.GetElement();

                if (!(data is JalraNia.FunctionalSubsystems.CachedFileSystem.IDirectory))
                    throw new System.IO.DirectoryNotFoundException(folderParent.FullPath);

                JalraNia.FunctionalSubsystems.CachedFileSystem.IDirectory dir = null;

                TranslateExceptions(delegate
                {
                    dir = handle.GetContents();
                });

                var folders = dir.Subdirectories;

                // Each subfolder is converted against the parent path, and ToArray runs while the
                // handle is still open.
                return folders.Select(f => ConversionHelper.ToNetFolderInfo(rPath, f)).ToArray();
            }
        }

        /// <summary>
        /// Lists the sub net folder items.
        /// </summary>
        /// <param name="folderParent">The folder parent.</param>
        /// <returns>galraRix.Api.INetItemInfo[].</returns>
        public galraRix.Api.INetItemInfo[] ListSubNetFolderItems(galraRix.Api.NetFolderInfo folderParent)
        {
            ThrowOnBadState();

            var rPath = ConversionHelper.ToRemotePath(folderParent, "folderParent");

            galraRix.Api.INetItemInfo[] result = null;
            // captureAll is false here. Exceptions of the specifically caught types are still
            // converted, but any other exception is logged and rethrown unchanged instead of going
            // through ThrowOtherException.
            TranslateExceptions(delegate
                {
                    // ObtainFileSystemHandle is used with no null check, and there is no separate
                    // directory check before GetContents.
                    using (var fHandle = _serviceFacade.UserQueriesFacade.ObtainFileSystemHandle(rPath))
                    {
                        var dir = fHandle.GetContents();

                        // Both sequences are cast to the common INetItemInfo interface so they can
                        // be concatenated.
                        var folders = dir.Subdirectories.Select(f => (galraRix.Api.INetItemInfo)ConversionHelper.ToNetFolderInfo(rPath, f));
                        var files = dir.Files.Select(f => (galraRix.Api.INetItemInfo)ConversionHelper.ToNetFileInfo(rPath, f));

                        // Folders come before files; ToArray runs inside the using, so the lazy
                        // queries finish before the handle is disposed.
                        result = folders.Concat(files).ToArray();
                    }
                }, false);
            return result;
        }

        /// <summary>
        /// Sets the version control.
        /// </summary>
        /// <param name="remotePath">The remote path.</param>
        /// <param name="enabled">if set to <c>true</c> [enabled].</param>
        public void SetVersionControl(string remotePath, bool enabled)
        {
            ThrowOnBadState();

            var remotePathCasted = ConversionHelper.ToRemotePath(remotePath, "remotePath");

            TranslateExceptions(delegate
            {
                // The handle only proves the item exists; the change is applied through its
                // internal path.
                using (var fHandle = _serviceFacade.UserQueriesFacade.GetFileSystemHandle(remotePathCasted))
                {
                    // The FileNotFoundException is not one of the listed types, so
                    // TranslateExceptions hands it to ConversionHelper.ThrowOtherException.
                    if (fHandle == null)
                        throw new System.IO.FileNotFoundException(remotePathCasted.ToString());

                    // The flag selects between turning version control on or off; both use the
                    // API's GUI context.
                    if (enabled)
                        _serviceFacade.UserActionsFacade.TurnOnVersionControl(fHandle.GetInternalPath(), _guiProviderContext);
                    else
                        _serviceFacade.UserActionsFacade.TurnOffVersionControl(fHandle.GetInternalPath(), _guiProviderContext);
                }
            });
        }

        /// <summary>
        /// Lists the file versions.
        /// </summary>
        /// <param name="remotePath">The remote path.</param>
        /// <returns>galraRix.Api.IFileVersion[].</returns>
        public galraRix.Api.IFileVersion[] ListFileVersions(string remotePath)
        {
            ThrowOnBadState();

            var remotePathCasted = ConversionHelper.ToRemotePath(remotePath, "remotePath");
            galraRix.Api.IFileVersion[] tmp = null;
            TranslateExceptions(delegate
            {
                // The handle serves only as an existence check; versions are queried by path
                // below.
                using (var fHandle = _serviceFacade.UserQueriesFacade.GetFileSystemHandle(remotePathCasted))
                {
                    if (fHandle == null)
                        throw new System.IO.FileNotFoundException(remotePath);

                    // The facade query gets the API's GUI provider context.
                    var res = _serviceFacade.UserQueriesFacade.GetFileVersions(remotePathCasted, _guiProviderContext);

                    var versions = new List<galraRix.Api.IFileVersion>();

                    foreach (var data in res)
                    {
                        // Each stored version becomes a FileVersion carrying its id, main-version
                        // flag, size and both dates, in the order returned.
                        versions.Add(new galraRix.Api.FileVersion(data.Id, data.IsMainVersion, data.Size, data.ServerCreationDate, data.LocalModificationDate));
                    }

                    tmp = versions.ToArray();
                }
            });

            return tmp;
        }


        /// <summary>
        /// Downloads the file version.
        /// </summary>
        /// <param name="remotePath">The remote path.</param>
        /// <param name="localLocation">The local location.</param>
        /// <param name="version">The version.</param>
        public void DownloadFileVersion(string remotePath, long version, string localLocation)
        {
            ThrowOnBadState();

            // Both paths are converted before the existence check, unlike Download, which checks
            // the file first.
            var castedRemotePath = ConversionHelper.ToRemotePath(remotePath, "remotePath");
            var castedLocalPath = ConversionHelper.ToLocalPath(localLocation, "localLocation");

            // An existing local file is refused before any remote work.
            if (File.Exists(localLocation))
                throw new InvalidOperationException("Podjęto próbę nadpisania istniejącego pliku. Usuń go i spróbuj ponownie.");

            TranslateExceptions(delegate
            {
                using (var rHandle = _serviceFacade.UserQueriesFacade.ObtainFileSystemHandle(castedRemotePath))
                {
                    // A cached element is read; its modification date decides whether a
                    // timestamp-style value refers to the current file.
                    var remoteItem = rHandle.GetElement(JalraNia.FunctionalSubsystems.RefreshPriority.Cached);

                    // The ticks are re-tagged as UTC without conversion; a missing date becomes
                    // DateTime.MinValue, which then never matches.
                    var remoteModTime = remoteItem.LocalModificationDate.HasValue ? new DateTime(remoteItem.LocalModificationDate.Value.Ticks, DateTimeKind.Utc) : DateTime.MinValue;

                    JalraNia.FunctionalSubsystems.TransferTasksManagement.ITransferTask task;

                    // A value above 1,000,000,000 is taken as seconds since the Unix epoch rather
                    // than a version id; smaller values are version ids.
                    if (version > 1000000000)
                    {

                        // When the current file's modification time, in whole seconds since the
                        // epoch, equals the value, the current file is restored rather than a
                        // stored version.
                        if (remoteModTime != DateTime.MinValue && (long)(remoteModTime - new DateTime(1970, 1, 1)).TotalSeconds == version)
                        {
                            // Same Restore call as in Download: the target is split into parent
                            // and name, and overwrite is chosen for both cases.
                            var tasks = _serviceFacade.UserActionsFacade.Restore(castedRemotePath, (RalvoRix.Paths.LocalPaths.MountedLocalPath)castedLocalPath.GetParent(), castedLocalPath.GetFileName(), _guiProviderContext,
                                                                                      new JalraNia.FunctionalSubsystems.TransferTasksManagement.ConstDownloadOverwriteDecisionProvider(JalraNia.FunctionalSubsystems.TransferTasksManagement.ApproachToLocalFileOnDownload.OverwriteRemote, JalraNia.FunctionalSubsystems.TransferTasksManagement.ApproachToLocalFileOnDownload.OverwriteRemote));

                            task = tasks.Single();
                        }
                        else
                        {
                            // Otherwise the first non-main version whose modification time matches
                            // the value is used, either as is or shifted back by one or two hours.
                            // For example, a stored time of V + 3600 seconds matches value V
                            // through the one-hour clause. First throws InvalidOperationException
                            // when nothing matches.
                            var version2 = _serviceFacade.UserQueriesFacade.GetFileVersions(castedRemotePath, _guiProviderContext).Where(v => !v.IsMainVersion).First(v =>
                                ((long)(v.LocalModificationDate - new DateTime(1970, 1, 1)).TotalSeconds == version) ||
                                ((long)(v.LocalModificationDate - new DateTime(1970, 1, 1) - TimeSpan.FromHours(1)).TotalSeconds == version) ||
                                ((long)(v.LocalModificationDate - new DateTime(1970, 1, 1) - TimeSpan.FromHours(2)).TotalSeconds == version));

                            // A previous version is downloaded to the full local path and uses the
                            // same overwrite provider.
                            task = _serviceFacade.UserActionsFacade.DownloadPreviousVersion(castedRemotePath, version2, castedLocalPath,
                                new JalraNia.FunctionalSubsystems.TransferTasksManagement.ConstDownloadOverwriteDecisionProvider(JalraNia.FunctionalSubsystems.TransferTasksManagement.ApproachToLocalFileOnDownload.OverwriteRemote, JalraNia.FunctionalSubsystems.TransferTasksManagement.ApproachToLocalFileOnDownload.OverwriteRemote),
                                _guiProviderContext);
                        }
                    }
                    else
                    {
                        // A value up to 1,000,000,000 must equal exactly one version id; none or
                        // several make Single throw.
                        var version2 = _serviceFacade.UserQueriesFacade.GetFileVersions(castedRemotePath, _guiProviderContext).Single(v => v.Id == version);

                        // The main version is the current file, so it goes through Restore instead
                        // of DownloadPreviousVersion.
                        if (version2.IsMainVersion)
                        {
                            var tasks = _serviceFacade.UserActionsFacade.Restore(castedRemotePath, (RalvoRix.Paths.LocalPaths.MountedLocalPath)castedLocalPath.GetParent(), castedLocalPath.GetFileName(), _guiProviderContext,
                                                                                      new JalraNia.FunctionalSubsystems.TransferTasksManagement.ConstDownloadOverwriteDecisionProvider(JalraNia.FunctionalSubsystems.TransferTasksManagement.ApproachToLocalFileOnDownload.OverwriteRemote, JalraNia.FunctionalSubsystems.TransferTasksManagement.ApproachToLocalFileOnDownload.OverwriteRemote));

                            task = tasks.Single();
                        }
                        else
                        {
                            task = _serviceFacade.UserActionsFacade.DownloadPreviousVersion(castedRemotePath, version2, castedLocalPath,
                                new JalraNia.FunctionalSubsystems.TransferTasksManagement.ConstDownloadOverwriteDecisionProvider(JalraNia.FunctionalSubsystems.TransferTasksManagement.ApproachToLocalFileOnDownload.OverwriteRemote, JalraNia.FunctionalSubsystems.TransferTasksManagement.ApproachToLocalFileOnDownload.OverwriteRemote),
                                _guiProviderContext);
                        }
                    }
                    // The listeners are created after the task has been started, which differs
                    // from Download, where the server listener comes first.
                    var serLis = new ServersAvailabilityStateListener(_serviceFacade);
                    var downloadListener = new TransferTaskListener(task);

                    try
                    {
                        // Index 0 is the server listener and index 1 the task listener, as in
                        // Download; there is no timeout.
                        var result = WaitHandle.WaitAny(new[] { serLis.Handle, downloadListener.Handle });

                        switch (result)
                        {
                            case 0:
                                task.Stop();
                                throw new JalraNia.RemoteCommunication.Exceptions.ConnectionLostException(new System.Net.Sockets.SocketException());

                            case 1:
                                // With no recorded exception, any final status other than logout
                                // or stopped-with-error counts as success.
                                if (downloadListener.LastException == null)
                                {
                                    if (downloadListener.Status == JalraNia.FunctionalSubsystems.TransferTasksManagement.TransferStatus.Queue_MustLogout)
                                    {
                                        throw new Exception("Application is logging out");
                                    }
                                    else if (downloadListener.Status == JalraNia.FunctionalSubsystems.TransferTasksManagement.TransferStatus.Stopped_Error)
                                    {
                                        throw new Exception("Task was stopped.");
                                    }
                                }
                                else if (downloadListener.LastException is JalraNia.RemoteCommunication.Exceptions.ConnectionLostException)
                                {
                                    // A recorded connection loss is replaced by a fresh
                                    // ConnectionLostException so it maps to the same IOException.
                                    task.Stop();
                                    throw new JalraNia.RemoteCommunication.Exceptions.ConnectionLostException(new System.Net.Sockets.SocketException());
                                }
                                else
                                {
                                    task.Stop();
                                    // Any other stored exception is rethrown and then mapped by
                                    // TranslateExceptions.
                                    throw downloadListener.LastException;
                                }
                                break;
                        }
                    }
                    finally
                    {
                        // Both listeners are disposed whether the wait ends in success or in a
                        // throw.
                        serLis.Dispose();
                        downloadListener.Dispose();
                    }

                }
            });
        }

        /// <summary>
        /// Gets the current file version.
        /// </summary>
        /// <param name="remotePath">The remote path.</param>
        /// <returns>System.Int64.</returns>
        public long GetCurrentFileVersion(string remotePath)
        {
            ThrowOnBadState();

            var rPath = ConversionHelper.ToRemotePath(remotePath, "remotePath");
            // Stays 0 only if the delegate does not complete.
            long returnValue = 0L;

            TranslateExceptions(delegate
            {
                // The handle only proves the item exists; versions are read by path.
                using (var fHandle = _serviceFacade.UserQueriesFacade.GetFileSystemHandle(rPath))
                {
                    if (fHandle == null)
                        throw new System.IO.FileNotFoundException(remotePath);

                    var res = _serviceFacade.UserQueriesFacade.GetFileVersions(rPath, _guiProviderContext);

                    // Single requires exactly one main version; none or several throw
                    // InvalidOperationException inside TranslateExceptions.
                    var version = res.Single(v => v.IsMainVersion);

                    returnValue = version.Id;
                }
            });

            return returnValue;
        }

        /// <summary>
        /// Downloads the session tasks added.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="JalraNia.FunctionalSubsystems.TransferTasksManagement.TransferTasksAddedEventArgs" /> instance containing the event data.</param>
        void DownloadSessionTasksAdded(object sender, JalraNia.FunctionalSubsystems.TransferTasksManagement.TransferTasksAddedEventArgs e)
        {
            // Every task added to either session gets the update handler, which detaches itself
            // once the task reaches an end state.
            foreach (var t in e.Tasks)
            {
                t.Updated += TransferTaskUpdated;
            }
        }


        /// <summary>
        /// Transfers the task updated.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="JalraNia.FunctionalSubsystems.TransferTasksManagement.TransferTaskUpdatedEventArgs" /> instance containing the event data.</param>
        void TransferTaskUpdated(object sender, JalraNia.FunctionalSubsystems.TransferTasksManagement.TransferTaskUpdatedEventArgs e)
        {
            // Uses non-short-circuit | on bools, so all three comparisons are evaluated; the
            // result equals that of ||.
            var endStates = e.Task.Status == JalraNia.FunctionalSubsystems.TransferTasksManagement.TransferStatus.Stopped_Error |
            e.Task.Status == JalraNia.FunctionalSubsystems.TransferTasksManagement.TransferStatus.Queue_MustLogout |
            e.Task.Status == JalraNia.FunctionalSubsystems.TransferTasksManagement.TransferStatus.Finished_OK;

            if (endStates)
            {
                // Unsubscribing at an end state stops later updates for this task; the current
                // update is still reported below.
                e.Task.Updated -= TransferTaskUpdated;
            }

            // The event args carry the task's local and remote full paths.
            var info = new galraRix.Api.TransferModifiedEventArgs() { LocalPath = e.Task.LocalPath.FullPath, RemotePath = e.Task.RemotePath.FullPath };
            // Progress is cast to int for the event's Percentage.
            info.Percentage = (int)e.Task.Progress;

            // Only the exception message is forwarded, not the exception itself.
            if (e.Task.LastException != null)
                info.Error = e.Task.LastException.Message;

            // Both failure statuses map to Failed; any status not listed leaves State at its
            // default value.
            switch (e.Task.Status)
            {
                case JalraNia.FunctionalSubsystems.TransferTasksManagement.TransferStatus.Stopped_Error:
                    info.State = galraRix.Api.TransferState.Failed;
                    break;
                case JalraNia.FunctionalSubsystems.TransferTasksManagement.TransferStatus.Queue_MustLogout:
                    info.State = galraRix.Api.TransferState.Failed;
                    break;
                case JalraNia.FunctionalSubsystems.TransferTasksManagement.TransferStatus.Finished_OK:
                    info.State = galraRix.Api.TransferState.Completed;
                    break;
                case JalraNia.FunctionalSubsystems.TransferTasksManagement.TransferStatus.MustStart:
                    info.State = galraRix.Api.TransferState.Starting;
                    break;
                case JalraNia.FunctionalSubsystems.TransferTasksManagement.TransferStatus.Queue_Waiting:
                    info.State = galraRix.Api.TransferState.Queued;
                    break;
                case JalraNia.FunctionalSubsystems.TransferTasksManagement.TransferStatus.Running:
                    info.State = galraRix.Api.TransferState.Running;
                    break;
            }


            // Only Upload tasks go to upload listeners; every other direction goes to download
            // listeners.
            var listeners = (e.Task.Direction == JalraNia.FunctionalSubsystems.TransferTasksManagement.TransferDirection.Upload) ? _uploadListeners : _downloadListeners;

            // Callbacks run while the lock is held, so AddListener and RemoveListener wait until
            // every callback returns. A callback that changes the list on the same thread would
            // modify it during the foreach, which List<T> rejects.
            lock (_collectionLock)
            {
                foreach (var l in listeners)
                {
                    l.TransferModified(info);
                }
            }
        }

        /// <summary>
        /// Adds the listener.
        /// </summary>
        /// <param name="listener">The listener.</param>
        /// <param name="usedList">The used list.</param>
        void AddListener(galraRix.Api.ITransferListener listener, List<galraRix.Api.ITransferListener> usedList)
        {
            lock (_collectionLock)
            {
                // The Contains check stops duplicates, so each listener appears once per list.
                if (!usedList.Contains(listener))
                {
                    usedList.Add(listener);
                }
            }
        }

        /// <summary>
        /// Removes the listener.
        /// </summary>
        /// <param name="listener">The listener.</param>
        /// <param name="usedList">The used list.</param>
        void RemoveListener(galraRix.Api.ITransferListener listener, List<galraRix.Api.ITransferListener> usedList)
        {
            lock (_collectionLock)
            {
                // Removing a listener that is not in the list does nothing.
                if (usedList.Contains(listener))
                {
                    usedList.Remove(listener);
                }
            }
        }

        /// <summary>
        /// Removes the upload listener.
        /// </summary>
        /// <param name="listener">The listener.</param>
        public void RemoveUploadListener(galraRix.Api.ITransferListener listener)
        {
            // There is no state check, so listeners can be removed after LogOff.
            RemoveListener(listener, _uploadListeners);
        }

        /// <summary>
        /// Removes the download listener.
        /// </summary>
        /// <param name="listener">The listener.</param>
        public void RemoveDownloadListener(galraRix.Api.ITransferListener listener)
        {
            RemoveListener(listener, _downloadListeners);
        }

        /// <summary>
        /// Runs the action and turns internal exceptions into standard .NET types with fixed or
        /// copied messages, tracing most of them at Error level first. The catches are tried in
        /// order, with the general Exception catch last. When captureAll is false, any exception
        /// not listed is traced only at Verbose level and rethrown with its original stack.
        /// </summary>
        static void TranslateExceptions(Action a, bool captureAll = true)
        {
            try
            {
                a.Invoke();
            }
            catch (IBardCore.Communication.WebServices.WebServiceLogOnFailedException ex)
            {
                _traceSource.TraceEvent(TraceEventType.Error, 0, ex.ToString());
                // Both logon failures become a SecurityException with one fixed message; the
                // original is kept only in the trace.
                throw new System.Security.SecurityException("Nie powiodła się autoryzacja w usłudze galraRix. Sprawdź nazwę użytkownika i hasło.");
            }
            catch (ServiceClientCommon.Exceptions.InvalidLogonArgumentsException ex)
            {
                _traceSource.TraceEvent(TraceEventType.Error, 0, ex.ToString());
                throw new System.Security.SecurityException("Nie powiodła się autoryzacja w usłudze galraRix. Sprawdź nazwę użytkownika i hasło.");
            }
            catch (JalraNia.FunctionalSubsystems.CachedFileSystem.Exceptions.CannotRetrieveFolderDataException ex)
            {
                // An access-denied inner exception becomes UnauthorizedAccessException; any other
                // cause of failing to retrieve folder data is reported as a lost connection
                // (IOException).
                if (ex.InnerException is IBardCore.Communication.WebServices.WebServiceFileAccessDeniedException)
                {
                    _traceSource.TraceEvent(TraceEventType.Error, 0, ex.ToString());
                    throw new System.UnauthorizedAccessException("Brak dostępu do zasobu galraRix.");
                }
                else
                {
                    _traceSource.TraceEvent(TraceEventType.Error, 0, ex.ToString());
                    throw new System.IO.IOException("Utracono połączenie z serwerami galraRix, spróbuj ponownie.");
                }
            }
            catch (JalraNia.RemoteCommunication.Exceptions.ConnectionLostException ex)
            {
                _traceSource.TraceEvent(TraceEventType.Error, 0, ex.ToString());
                // Connection loss, including the ones built in the transfer methods, becomes an
                // IOException with a fixed message.
                throw new System.IO.IOException("Utracono połączenie z serwerami galraRix, spróbuj ponownie.");
            }

            catch (IBardCore.Communication.WebServices.WebServiceFileNotFoundException ex)
            {
                _traceSource.TraceEvent(TraceEventType.Error, 0, ex.ToString());
                // A missing remote file reported by the web service becomes FileNotFoundException
                // with a fixed message.
                throw new System.IO.FileNotFoundException("Element nie istnieje na dysku galraRix.");
            }
            catch (JalraNia.FunctionalSubsystems.Exceptions.FileSystemElementNotFoundException ex)
            {
                // Access-denied causes become UnauthorizedAccessException; otherwise the original
                // message is kept in a FileNotFoundException.
                if (ex.InnerException is IBardCore.Communication.WebServices.WebServiceFileAccessDeniedException)
                {
                    _traceSource.TraceEvent(TraceEventType.Error, 0, ex.ToString());
                    throw new System.UnauthorizedAccessException("Brak dostępu do zasobu galraRix.");
                }
                else
                {
                    _traceSource.TraceEvent(TraceEventType.Error, 0, ex.ToString());
                    throw new System.IO.FileNotFoundException(ex.Message);
                }
            }
            catch (IBardHighLevel.Exceptions.OperationFailedException ex)
            {
                _traceSource.TraceEvent(TraceEventType.Error, 0, ex.ToString());
                // The inner exception's message is preferred; with no inner exception the text
                // "Other error" is used.
                if (ex.InnerException != null)
                    throw new System.IO.IOException(ex.InnerException.Message);
                else
                {
                    throw new System.IO.IOException("Other error");
                }
            }
            catch (System.Security.SecurityException ex)
            {
                _traceSource.TraceEvent(TraceEventType.Error, 0, ex.ToString());
                // A SecurityException is rewrapped with the same message, which drops its original
                // stack trace.
                throw new System.Security.SecurityException(ex.Message);
            }
            catch (JalraNia.HighLevelLogic.Exceptions.SynchronizationSubtreeIsLockedException exx)
            {
                // The locked-subtree case is not traced, and its full ToString text becomes the
                // new message.
                throw new InvalidOperationException(exx.ToString());
            }
            catch (JalraNia.RemoteCommunication.Exceptions.RSyncExceptions.FileAccessDeniedException)
            {
                // File access denied during transfer becomes UnauthorizedAccessException without
                // tracing.
                throw new System.UnauthorizedAccessException("Brak dostępu do zasobu galraRix.");
            }
            catch (Exception exc)
            {
                // Every exception not listed is traced at Verbose level; with captureAll it is
                // also traced at Error level and passed to ConversionHelper.ThrowOtherException.
                _traceSource.TraceEvent(TraceEventType.Verbose, 0, exc.ToString());
                if (captureAll)
                {
                    _traceSource.TraceEvent(TraceEventType.Error, 0, exc.ToString());
                    ConversionHelper.ThrowOtherException(exc);
                }
                // throw; rethrows the original exception with its stack intact.
                throw;
            }
        }

        /// <summary>
        /// Uploads the file.
        /// </summary>
        /// <param name="localPath">The local path.</param>
        /// <param name="remotePath">The remote path.</param>
        /// <param name="encrypt">if set to <c>true</c> [encrypt].</param>
        /// <param name="compressPackages">if set to <c>true</c> [compress packages].</param>
        /// <param name="forceVSS">if set to <c>true</c> [force VSS].</param>
        public void UploadFile(string localPath, string remotePath, bool encrypt, bool compressPackages, bool forceVSS)
        {
            // Indexing is off in this overload; everything else passes straight through.
            UploadFileEx(localPath, remotePath, encrypt, compressPackages, forceVSS, false);
        }


        /// <summary>
        /// Uploads the file ex.
        /// </summary>
        /// <param name="localPath">The local path.</param>
        /// <param name="remotePath">The remote path.</param>
        /// <param name="encrypt">if set to <c>true</c> [encrypt].</param>
        /// <param name="compressPackages">if set to <c>true</c> [compress packages].</param>
        /// <param name="forceVss">if set to <c>true</c> [force VSS].</param>
        /// <param name="indexFile">if set to <c>true</c> [index file].</param>
        /// <exception cref="System.IO.FileNotFoundException"></exception>
        public void UploadFileEx(string localPath, string remotePath, bool encrypt, bool compressPackages, bool forceVss, bool indexFile)
        {
            ThrowOnBadState();

            // File.Exists is false for directories and missing files alike, so only an existing
            // file passes.
            if (!File.Exists(localPath))
                throw new FileNotFoundException(String.Format("Plik {0} nie istnieje.", localPath));

            // "info" is the argument name the conversion uses in its errors.
            RalvoRix.Paths.IBardVisualRemotePath castedRemotePath = ConversionHelper.ToRemotePath(remotePath, "info");

            RalvoRix.Paths.IBardLocalPath castedLocalPath = ConversionHelper.ToLocalPath(localPath, "localPath");

            TranslateExceptions(delegate
            {
                TransferTaskListener downloadListener = null;

                // The availability listener is created before the copy starts, so an outage during
                // upload can end the wait.
                var serLis = new ServersAvailabilityStateListener(_serviceFacade);
                try
                {
                    // The remote path is split into parent folder and file name, so the upload is
                    // stored under that name. encrypt, compressPackages and indexFile go into the
                    // remote file description.
                    var tasks = _serviceFacade.UserActionsFacade.CopyToIBard(castedRemotePath.GetParent(), castedLocalPath, castedRemotePath.GetFileName()
                        , JalraNia.HighLevelLogic.AddItemEffect.Copy, new JalraNia.RemoteCommunication.RemoteFileDescription(encrypt, compressPackages, indexFile)
                        , forceVss, _guiProviderContext, null);

                    // An empty task list is turned into an exception, because there would be
                    // nothing to wait on.
                    if (tasks.Count == 0)
                        throw new Exception("Nie udało się przetransferować pliku z nieznanego powodu.");

                    // Only the first task is awaited; any further tasks returned by CopyToCymeVel
                    // are not watched by this call.
                    var task = tasks.ElementAt(0);

                    downloadListener = new TransferTaskListener(task);

                    // The handle order is reversed from the download methods: index 0 is the task
                    // listener and index 1 the server listener.
                    var result = WaitHandle.WaitAny(new[] { downloadListener.Handle, serLis.Handle });

                    if (result == 0)
                    {
                        // With no recorded exception, only the logout and stopped-with-error
                        // statuses fail; any other final status means the upload is treated as
                        // done.
                        if (downloadListener.LastException == null)
                        {
                            if (downloadListener.Status == JalraNia.FunctionalSubsystems.TransferTasksManagement.TransferStatus.Queue_MustLogout)
                            {
                                throw new Exception("Plik nie zostnie przesłany, ponieważ rozpoczął się proces wylogowywania z galraRix.");
                            }
                            else if (downloadListener.Status == JalraNia.FunctionalSubsystems.TransferTasksManagement.TransferStatus.Stopped_Error)
                            {
                                throw new Exception("Nie udało się przetransferować pliku z nieznanego powodu.");
                            }
                        }
                        else if (downloadListener.LastException is JalraNia.RemoteCommunication.Exceptions.ConnectionLostException)
                        {
                            // A recorded connection loss stops the task and is replaced by a fresh
                            // ConnectionLostException, which TranslateExceptions maps to
                            // IOException.
                            task.Stop();
                            throw new JalraNia.RemoteCommunication.Exceptions.ConnectionLostException(new System.Net.Sockets.SocketException());
                        }
                        else
                        {
                            task.Stop();
                            // Any other recorded exception is rethrown as stored and then mapped.
                            throw downloadListener.LastException;
                        }
                    }
                    else if (result == 1)
                    {
                        // Server loss raises ConnectionLostException, which is mapped to
                        // IOException.
                        throw new JalraNia.RemoteCommunication.Exceptions.ConnectionLostException(new System.Net.Sockets.SocketException());
                    }

                }
                finally
                {
                    // The listener is null when CopyToCymeVel or the empty-list check throws, so
                    // it is disposed only when it was created.
                    if (downloadListener != null)
                        downloadListener.Dispose();
                    // The server listener always exists by this point, so it is disposed
                    // unconditionally.
                    serLis.Dispose();
                }
            });
        }

        /// <summary>
        /// Gets the special folder.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="parameter">The parameter.</param>
        /// <returns>System.String.</returns>
        public string GetSpecialFolder(galraRix.Api.SpecialFileType type, string parameter)
        {
            ThrowOnBadState();

            RalvoRix.Paths.IBardVisualRemotePath returnValue = null;

            TranslateExceptions(delegate
            {
                // The public type is converted to the internal special type; parameter is passed
                // through unchanged.
                var res = _serviceFacade.UserQueriesFacade.GetSpecialFolder(ConversionHelper.ToInternalSpecialType(type), parameter);
                returnValue = res;
            });

            // The result is returned as the remote path's string form.
            return returnValue.ToString();
        }

        /// <summary>
        /// Starts the authentication.
        /// </summary>
        /// <param name="processId">The process id.</param>
        public void StartAuthentication(int processId)
        {
            // The authentication steps need no logon or prior authentication, so they can run
            // before LogOn.
            TranslateExceptions(delegate
            {
                _authenticationHandle.StartAuthentication(processId);
            });
        }

        /// <summary>
        /// Processes the authentication.
        /// </summary>
        /// <param name="handleId">The handle id.</param>
        public void ProcessAuthentication(Int32 handleId)
        {
            TranslateExceptions(delegate
            {
                // The handle id is passed straight to the authentication handle; failures are
                // mapped like other calls.
                _authenticationHandle.ProcessAuthentication(handleId);
            });
        }

        /// <summary>
        /// Completes authentication, then replaces the GUI provider context with a fresh ApiGuid
        /// and the handle's UserSid. If EndAuthentication throws, the context is left unchanged.
        /// </summary>
        public void FinalizeAuthentication()
        {
            TranslateExceptions(delegate
            {
                _authenticationHandle.EndAuthentication();
            });
            // Facade calls made after this use the new context; a GUI provider created earlier was
            // given the earlier value.
            _guiProviderContext = new JalraNia.HighLevelLogic.GUI.GuiProviderContext() { ApiGuid = Guid.NewGuid(), Id = _authenticationHandle.UserSid };
        }

        /// <summary>
        /// Downloads to temporary file asynchronous.
        /// </summary>
        /// <param name="remotePath">The remote path.</param>
        /// <param name="localPath">The local path.</param>
        public void DownloadAsync(string remotePath, string localPath)
        {
            ThrowOnBadState();
            var rPath = ConversionHelper.ToRemotePath(remotePath, "remotePath");
            // The local path is converted to mounted form; its conversion errors name the argument
            // "tempPath".
            var mPath = ConversionHelper.ToMountedLocalPath(localPath, "tempPath");

            // Existence is checked after both conversions, so invalid paths fail first.
            if (File.Exists(localPath))
                throw new InvalidOperationException("Podjęto próbę nadpisania istniejącego pliku.");

            // Restore is started and the returned tasks are discarded, so the method returns
            // without waiting. It uses the interactive GUI context and AskUser for both overwrite
            // cases, whereas Download uses this API's context and always overwrites.
            TranslateExceptions(() => _serviceFacade.UserActionsFacade.Restore(rPath, (RalvoRix.Paths.LocalPaths.MountedLocalPath)mPath.GetParent(), mPath.GetFileName(), JalraNia.HighLevelLogic.GUI.GuiProviderContext.InteractiveGui,
                new JalraNia.FunctionalSubsystems.TransferTasksManagement.ConstDownloadOverwriteDecisionProvider(JalraNia.FunctionalSubsystems.TransferTasksManagement.ApproachToLocalFileOnDownload.AskUser, JalraNia.FunctionalSubsystems.TransferTasksManagement.ApproachToLocalFileOnDownload.AskUser))
                );
        }

        /// <summary>
        /// Converts every parent path first, then runs one query; each match is returned as its
        /// remote path string.
        /// </summary>
        public string[] FindFilesIncluding(string[] parentFiles, string query)
        {
            ThrowOnBadState();

            var remotePaths = new List<RalvoRix.Paths.IBardVisualRemotePath>();

            foreach (var s in parentFiles)
            {
                // A bad entry fails conversion before any query is sent.
                remotePaths.Add(ConversionHelper.ToRemotePath(s, "parentFiles"));
            }

            string[] finalResponse = null;

            TranslateExceptions(delegate
            {
                var response = _serviceFacade.UserQueriesFacade.FindFilesIncluding(remotePaths, query);
                // Each result path becomes a string; ToArray inside the delegate forces the lazy
                // Select.
                var finalValues = response.Select(r => r.ToString());
                finalResponse = finalValues.ToArray();
            });
            return finalResponse;
        }


        /// <summary>
        /// Gets the database backup details.
        /// </summary>
        /// <returns>galraRix.Api.Structures.DBBackupDetail[].</returns>
        public galraRix.Api.Structures.DBBackupDetail[] ListExistingDatabaseBackupDetails()
        {
            ThrowOnBadState();
            galraRix.Api.Structures.DBBackupDetail[] tmp = null;
            TranslateExceptions(delegate
                {
                    // The details are materialised so they can be indexed; each one becomes a
                    // DBBackupDetail holding its files in the order returned.
                    var response = _serviceFacade.UserQueriesFacade.GetAllDBBackupDetails().ToList();
                    {
                        tmp = new galraRix.Api.Structures.DBBackupDetail[response.Count];
                        for (int i = 0; i < response.Count; i++)
                        {
                            // The array is sized from BackupFiles.Count and filled from the list
                            // made on the next line, one entry per backup file.
                            var files = new galraRix.Api.Structures.DBBackupFile[response[i].BackupFiles.Count];

                            var bakfiles = response[i].BackupFiles.ToList();

                            for (var j = 0; j < bakfiles.Count; j++)
                            {
                                // Each file's remote path comes from a separate lookup by its Id,
                                // so this loop makes one facade call per backup file.
                                files[j] = new galraRix.Api.Structures.DBBackupFile()
                                {
                                    Type = bakfiles[j].Type,
                                    CreationDate = bakfiles[j].CreationDate,
                                    RemotePath = _serviceFacade.UserQueriesFacade.GetFileRemotePath(bakfiles[j].Id).FullPath
                                };
                            }

                            // The computer, server and database fields are copied unchanged, with
                            // the file array attached.
                            tmp[i] = new galraRix.Api.Structures.DBBackupDetail()
                            {
                                ComputerSid = response[i].ComputerSid,
                                ComputerName = response[i].ComputerName,
                                Server = response[i].Server,
                                Database = response[i].Database,
                                BackupFiles = files
                            };
                        }
                    }
                });
            // Holds the filled array when the delegate completes.
            return tmp;
        }
    }
}
