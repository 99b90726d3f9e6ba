/*
 * Coordinates one long-lived download session and one upload session, both built over the same
 * rsync connector, and records every accepted task in a shared task list. StartTransferSessions
 * and Shutdown share a lock and a started flag, so they must alternate: start first, then shut
 * down. Upload tasks are accepted only with a valid token from GetUploadToken. Issued tokens are
 * tracked so that all of them can be invalidated together whenever the upload session reports a
 * state change. ExecuteTaskImmediately runs a single task in its own separate download session
 * outside this bookkeeping.
 */
using System;
using System.Collections.Generic;
using System.IO;
using JalraNia.CrashRecovery;
using JalraNia.Configuration;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.HighLevelLogic.GUI;
using JalraNia.RemoteCommunication.RSync;
using LorvaRex.TransferTasks;
using LorvaRex.TransferTasksManagement;
using Utils;

namespace LorvaRex
{
    public partial class TransferTasksManager : MarshalByRefObject, ITransferTasksManager
    {
        /// <summary>
        /// Guards only the started flag and the starting and stopping of the two sessions.
        /// </summary>
        private readonly object _synchLock = new object();
        private readonly IGuiDispatcher _guiProvider;
        private readonly ICrashRecoveryManager _crashRecoveryManager;
        /// <summary>
        /// Tokens handed out and not yet released. The collection also serves as the lock that
        /// keeps the token validity check and upload-task addition atomic with respect to mass
        /// invalidation.
        /// </summary>
        private readonly ICollection<TransferToken> _activeTokens;
        private readonly TransferTaskList _transferTasksList;
        private readonly TransferSessionBase _downloadTransferSession;
        private readonly TransferSession _uploadTransferSession;
        private readonly IRSyncConnector _rsyncConnector;
        private readonly IUploadTasksStatistics _uploadTasksStatistics;
        private bool _started;
        private readonly ILoggedUserContext _loggedUserContext;
        private readonly StreamWriter _testWriter;

        public TransferTasksManager(ILoggedUserContext userContext, IGuiDispatcher guiProvider, ProfileConfiguration settings,
                                    ICrashRecoveryManager crashRecovery, IRSyncConnector rsyncConnector, 
                                    IUploadTasksStatistics statistics, StreamWriter testWriter = null)
        {
            _rsyncConnector = rsyncConnector;
            _activeTokens = new List<TransferToken>();
            _downloadTransferSession = new DownloadTransferSession(userContext, new TransferTasksManagement.DownloadTransferSessionController(_rsyncConnector), true, guiProvider);
            _uploadTransferSession = new TransferSession(userContext, new TransferTasksManagement.UploadTransferSessionController(_rsyncConnector), true, guiProvider);
            // Every state change reported by the upload session invalidates all outstanding upload
            // tokens.
            _uploadTransferSession.AddStateChangedHandler(UploadSessionHasStopped);
            _uploadTasksStatistics = statistics;

            // Each added task of type UploadTransferTask2 is also registered with its own transfer
            // group. Tasks of other types pass through untouched.
            _uploadTransferSession.TasksAdded += delegate(object sender, TransferTasksAddedEventArgs args)
                                                    {
                                                        ITransferTask task = null;

                                                        foreach (var transferTask in args.Tasks)
                                                        {
                                                            task = transferTask;
                                                            if (task is UploadTransferTask2)
                                                            {
                                                                UploadTransferTask2 uploadTask = (UploadTransferTask2)task;
                                                                uploadTask.TransferGroup.AddTransferTask(uploadTask);
                                                            }
                                                        }
                                                    };

            _transferTasksList = new TransferTaskList(guiProvider, settings);
            _guiProvider = guiProvider;
            _crashRecoveryManager = crashRecovery;
            _loggedUserContext = userContext;
            // Falls back to StreamWriter.Null, so the field is never null.
            _testWriter = testWriter ?? StreamWriter.Null;
        }

        public ITransferTasksList TasksList
        {
            get { return _transferTasksList; }
        }

        public ITransferSession DownloadSession
        {
            get { return _downloadTransferSession; }
        }

        public ITransferSession UploadSession
        {
            get { return _uploadTransferSession; }
        }

        /// <summary>
        /// The flag is set before the sessions are started. If a Start call throws, the manager
        /// still counts as started, and a second call throws instead of retrying.
        /// </summary>
        public void StartTransferSessions()
        {
            lock(_synchLock)
            {
                if (_started) throw new InvalidOperationException(StringResources.TransferTasksManagerAlreadyStarted);
            
                _started = true;

                _downloadTransferSession.Start();
                _uploadTransferSession.Start();
            }
        }

        /// <summary>
        /// Searches the download session first and stops at the first match. Tasks run through
        /// ExecuteTaskImmediately are not found, because they live in their own session.
        /// </summary>
        public bool Exists(Predicate<ITransferTask> taskPredicate)
        {
            if (_downloadTransferSession.ContainsTask(taskPredicate)) return true;
            else return _uploadTransferSession.ContainsTask(taskPredicate);
        }

        /// <summary>
        /// Runs one task in a private download session and returns it to the caller. The handler
        /// resumes that session with a normal result once an update of the task carries a final
        /// status.
        /// </summary>
        public ITransferSession ExecuteTaskImmediately(ITransferTask transferTask)
        {
            // This private session is not one of the manager's two sessions, so Shutdown does not
            // stop it and Exists does not see it.
            TransferSessionBase result = new DownloadTransferSession(_loggedUserContext, new TransferTasksManagement.DownloadTransferSessionController(_rsyncConnector), _guiProvider);
            
            // Captured by the handler so that only the first final status resumes the session.
            bool sessionStopped = false;

            EventHandler<TransferTaskUpdatedEventArgs> sessionStopper = (sender, args) => {
                                                 var status = args.Task.Status;
                                                 // Only the first update that is Completed, Skipped or
                                                 // Failed resumes the session; later updates are ignored.
                                                 if (sessionStopped)
                                                     return;

                                                 if (status == TransferStatus.Completed ||
                                                     status == TransferStatus.Skipped ||
                                                     status == TransferStatus.Failed)
                                                 {
                                                     sessionStopped = true;
                                                     result.ResumeWithReason(SessionResult.Normal);
                                                 }
                                             };

            // The handler is attached before the task is added and the session started, so a final
            // status reported right away is not missed.
            transferTask.Updated += sessionStopper;
            result.AddTask(transferTask);
            result.Start();
            return result;
        }

        /// <summary>
        /// Routes a task by its direction. A task whose direction is neither download nor upload is
        /// not added, and the method returns false.
        /// </summary>
        private bool PerformTaskAdditionInternal(ITransferTask task)
        {
            bool isAdded = false;

            if (task.Direction == TransferDirection.Download)
            {
                isAdded = _downloadTransferSession.AddTask(task);
            }
            else
                if (task.Direction == TransferDirection.Upload)
                {
                    var taskToken = task.Token as TransferToken;
                    // Only tokens created by this manager are accepted. Any other token type marks
                    // the task's queue status as Error and then throws.
                    if (taskToken == null)
                    {
                        ((AbstractTransferTask) task).OnQueueStatusChanged(QueueStatus.Error);
                        throw new Exception(StringResources_IBardCoreLocalActions.InappropriateTransferTaskToken);
                    }
                    
                    // Holding the token lock while checking validity and adding the task means a
                    // concurrent DisposeAllUploadTokens cannot invalidate the token between the
                    // check and the addition. A task whose token is already invalid is refused
                    // with false.
                    lock (_activeTokens)
                    {
                        if (task.Token.IsValid)
                        {
                            isAdded = _uploadTransferSession.AddTask(task);
                        }
                    }
                }

            // Only tasks accepted by a session reach the shared task list.
            if (isAdded)
                _transferTasksList.AddTasks(new[] { task });

            return isAdded;
        }

        /// <summary>
        /// Used for a new task: recovery info may be created for it before it is queued.
        /// </summary>
        public bool AddToQueue(ITransferTask transferTask)
        {
            transferTask.SuggestCreatingRecoveryInfo(_crashRecoveryManager);

            return PerformTaskAdditionInternal(transferTask);
        }

        /// <summary>
        /// Used for a task restored after a crash: it is bound to its existing recovery record
        /// instead of getting a new one.
        /// </summary>
        public bool AddToQueue(ITransferTask transferTask, ICrashRecoveryInfo transferTaskRecoveryInfo, ICrashRecoveryInfoHandle crashRecoveryHandle)
        {
            transferTask.RebindRecoveryInfo(transferTaskRecoveryInfo, crashRecoveryHandle, _crashRecoveryManager);

            return PerformTaskAdditionInternal(transferTask);
        }

        #region Upload Token Management

        /// <summary>
        /// A new token starts valid. Disposing it raises its release event, which removes it from
        /// the active set.
        /// </summary>
        public ITransferToken GetUploadToken()
        {
            var token = new TransferToken();
            token.AddReleaseHandler((sender, args)
                              =>
                              {
                                  lock (_activeTokens)
                                       _activeTokens.Remove(sender as TransferToken);
                              });
            lock (_activeTokens)
                _activeTokens.Add(token);
            return token;
        }

        /// <summary>
        /// Tokens are marked invalid before the set is cleared. Holders that still keep a token
        /// then see IsValid as false, and further uploads with it are refused. A later Dispose of
        /// such a token simply finds nothing to remove.
        /// </summary>
        private void DisposeAllUploadTokens()
        {
            lock (_activeTokens)
            {
                foreach (var token in _activeTokens)
                    token.SetValid(false);
                _activeTokens.Clear();
            }
        }

        #endregion

        /// <summary>
        /// Throws unless the manager was started. The download session is resumed with a shutdown
        /// reason and the upload session is completed with one. The method then waits for both to
        /// exit while still holding the lock, so a concurrent start blocks until both are down. The
        /// task list is disposed after the lock is released.
        /// </summary>
        public void Shutdown()
        {
            Logger.WriteText(_loggedUserContext, "TransferTasksManager shutdown initiated");
            lock (_synchLock)
            {
                if (!_started)
                    throw new InvalidOperationException(StringResources.TransferTasksManagerAlreadyStopped);

                _started = false;

                _downloadTransferSession.ResumeWithReason(SessionResult.Shutdown);
                _uploadTransferSession.HandleCompletion(SessionResult.Shutdown);

                _downloadTransferSession.WaitForExit();
                _uploadTransferSession.WaitForExit();
            }
            
            _transferTasksList.Dispose();
        }

        /// <summary>
        /// Tokens are invalidated on every report. Upload statistics are notified only when the
        /// report's flag is set.
        /// </summary>
        private void UploadSessionHasStopped(object sender, ReportFlagEventArgs args)
        {
            DisposeAllUploadTokens();

            if (args.GetFlag())
            {
                _uploadTasksStatistics.OnUploadSessionStopped();
            }
        }

        /// <summary>
        /// Upload permission handed to callers, with validity guarded by its own lock. Disposal
        /// only raises the release event; validity is cleared only through SetValid(false).
        /// </summary>
        private sealed class TransferToken : MarshalByRefObject, ITransferToken, IDisposable
        {
            private bool _isValid;
            private readonly object _validityLock = new object();
            private ThreadSafeEventWrapper<TokenReleasedEventArgs> _released = new ThreadSafeEventWrapper<TokenReleasedEventArgs>();

            public TransferToken()
            {
                SetValid(true);
            }

            public bool IsValid
            {
                get
                {
                    lock (_validityLock)
                        return _isValid;
                }
            }

            public void SetValid(bool isValid)
            {
                lock (_validityLock)
                    _isValid = isValid;
            }

            public void AddReleaseHandler(EventHandler<TokenReleasedEventArgs> handler)
            {
                _released.AddHandler(handler);
            }

            public void RemoveReleaseHandler(EventHandler<TokenReleasedEventArgs> handler)
            {
                _released.RemoveHandler(handler);
            }

            protected void OnReleased(TokenReleasedEventArgs args)
            {
                _released.Raise(this, args);
            }

            public void Dispose()
            {
                // Raised with null arguments. The manager's release handler uses only the sender.
                OnReleased(null);
            }
        }
    }
}
