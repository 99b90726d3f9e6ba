/*
 * Runs a TransferQueue as a controllable session. The constructor registers itself as the
 * controller's Session and hooks the queue's task and connection failure events. Start launches a
 * background thread running the queue, ResumeWithReason stops it, and WaitForExit joins that
 * thread. AddTask filters duplicates under a lock, subscribes to each task's updates and queues
 * it. The update handler keeps the current task's transferred bytes for GetCompletedBytes.
 * GetRemoteActionSession caches one remote action session, replaces it once disconnected, and
 * derives IsConnectionAlive from its end events.
 */
using System;
using System.Net.Sockets;
using System.Threading;
using JalraNia;
using JalraNia.Configuration;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.HighLevelLogic.GUI;
using JalraNia.RemoteCommunication.Actions;
using JalraNia.RemoteCommunication.RSync;
using LorvaRex.TransferTasks;
using LorvaRex.TransferTasksManagement.TransferGrouping;
using Language;
using Utils;

internal abstract partial class TransferSessionBase : TransferSessionBase2
{
    /// <summary>
    /// Created in the constructor with this session as owner; every queue operation goes through
    /// it.
    /// </summary>
    private readonly TransferQueue _transferHandler;
    private readonly IGuiDispatcher _guiDispatcher;
    /// <summary>
    /// When true, AddTask rejects tasks already queued, currently running or obsolete.
    /// </summary>
    private readonly bool _checkDuplication;
    private readonly JalraNia.FunctionalSubsystems.TransferTasksManagement.ITransferSessionController _session;
    /// <summary>
    /// Set by Start; WaitForExit joins it, so Start must have run first.
    /// </summary>
    private Thread _transferMaintenanceThread;
    /// <summary>
    /// Bytes done of the task in progress, guarded by _totalLeftLock and added to
    /// ReadCompletedBytes in GetCompletedBytes.
    /// </summary>
    private long _bytesTransferedFromCurTask;
    /// <summary>
    /// True between Start and ResumeWithReason, guarded by _sessionLock; it stops Start from
    /// creating a second thread.
    /// </summary>
    private bool _transferMaintenanceThreadFlag;
    private bool _isConnectionAlive;
    private bool _isPaused;

    /// <summary>
    /// Guards the maintenance thread flag in Start and ResumeWithReason.
    /// </summary>
    private readonly object _sessionLock = new object();
    /// <summary>
    /// Guards sessionSync and _queueInited in GetRemoteActionSession and TransferTaskFailedHandler.
    /// </summary>
    private readonly object _transferMaintenanceLock = new object();
    /// <summary>
    /// Serializes AddTask so the duplicate check and the enqueue happen as one step.
    /// </summary>
    private readonly object _modificationLock = new object();
    private readonly object _connectionAliveLock = new object();

    /// <summary>
    /// Guards _bytesTransferedFromCurTask between progress updates and GetCompletedBytes.
    /// </summary>
    private readonly object _totalLeftLock = new object();
    private ThreadSafeEventWrapper<SessionUpdatedEventArgs> _sessionUpdated = new ThreadSafeEventWrapper<SessionUpdatedEventArgs>();
    private ThreadSafeEventWrapper<TransferTasksAddedEventArgs> _tasksAdded = new ThreadSafeEventWrapper<TransferTasksAddedEventArgs>();

    /// <summary>
    /// While false, both GetRemoteActionSession and TransferTaskFailedHandler throw
    /// InvalidOperationException.
    /// </summary>
    private volatile bool _queueInited = true;

    public TransferSessionBase(ILoggedUserContext userContext, JalraNia.FunctionalSubsystems.TransferTasksManagement.ITransferSessionController session, bool checkDuplication, IGuiDispatcher guiProvider)
    {
        if (session == null)
        {
            throw new ArgumentNullException(StringLookup.GetString(-1084486098));
        }
        _session = session;
        // Gives the controller a reference back to this session.
        _session.Session = this;
        _guiDispatcher = guiProvider;
        _transferHandler = new TransferQueue(userContext, this);
        // Handlers are attached before Start can run, so no failure raised by the queue is missed.
        _transferHandler.AddTaskFailedHandler(TransferTaskFailedHandler);
        _transferHandler.AddConnectionFailedHandler(ConnectionFailedHandler);
        _checkDuplication = checkDuplication;
    }

    public override int TaskLeft
    {
        get { return _transferHandler.GetTaskLeft(); }
    }

    public void Start()
    {
        lock (_sessionLock)
        {
            if (_transferMaintenanceThreadFlag)
            {
                throw new InvalidOperationException("Transfer maintenance thread has been already running");
            }

            // The thread runs the queue's processing loop until the queue is stopped.
            _transferMaintenanceThread = new Thread(_transferHandler.StartProcessingSync);

            _transferMaintenanceThread.Name = "TransferMaintenance Thread";
            // A background thread does not keep the process alive on exit.
            _transferMaintenanceThread.IsBackground = true;
            _transferMaintenanceThread.Start();
            _transferMaintenanceThreadFlag = true;
        }
    }

    public virtual void ResumeWithReason(SessionResult reason)
    {
        lock (_sessionLock)
        {
            if (!_transferMaintenanceThreadFlag)
            {
                throw new InvalidOperationException("Internal stop: Transfer maintenance thread is not running");
            }
            // Clearing the flag lets Start create a new thread later.
            _transferMaintenanceThreadFlag = false;
            _session.IsPaused = false;
            // Besides stopping the queue with the given reason, it marks the controller as not
            // paused.
            _transferHandler.StopProcessing(reason);
        }
    }

    public void WaitForExit()
    {
        _transferMaintenanceThread.Join();
    }

    public bool ContainsTask(Predicate<ITransferTask> predicate)
    {
        // First check current task
        if (predicate(this.CurrentTaskInfo))
        {
            return true;
        }

        // Then look up into queue
        return (_transferHandler.FindListenerTask(predicate, null) != null);
    }

    public bool AddTask(ITransferTask transferTask)
    {
        object obj = null;
        try
        {
            // obj is assigned in the same expression as Enter, and the finally exits the monitor
            // only when obj is set.
            Monitor.Enter(obj = _modificationLock);
            if (_checkDuplication)
            {
                // A task is a duplicate if an equal one is queued under its remote path, it equals
                // the running task, or it has become obsolete.
                ITransferTask task = _transferHandler.FindListenerTask(t => t.Equals(transferTask), transferTask.RemotePath);
                if ((task != null) || transferTask.Equals(_transferHandler.GetCurrentTask()) || transferTask.BecameObsolete)
                {
                    ((RsyncTransferTask)transferTask).OnQueueStatusChanged(QueueStatus.QS_DUPLICATE);
                    return false;
                }
            }

            // A task not in TS_QUEUE status is only logged; it is still added.
            if (transferTask.Status != TransferStatus.TS_QUEUE)
            {
                string err = string.Format(Resource.TQTS_InvalidStatus, this.GetType().FullName, transferTask.Status.ToString(), transferTask.LocalPath.FullPath);
                Logger.WriteText(err);
            }

            var uploadTask = transferTask as BaseUploadTransferTask;
            if (uploadTask != null)
            {
                // Only upload tasks can raise quota events, which FileQuotaExceededHandler answers
                // through a GUI dialog.
                uploadTask.QuotaExceeded.AddHandler(FileQuotaExceededHandler);
            }
            // Unsubscribed in TaskStatusChanged once the task stops, turns duplicate or completes.
            transferTask.Updated += TaskStatusChanged;

            OnTaskAdded(transferTask);
            _transferHandler.Add(transferTask);
        }
        finally
        {
            if (obj != null)
            {
                Monitor.Exit(obj);
            }
        }

        // Events fire after the lock is released, so handlers never run while _modificationLock is
        // held.
        OnTasksAdded(new TransferTasksAddedEventArgs(new[] { transferTask }));
        ((RsyncTransferTask)transferTask).OnQueueStatusChanged(QueueStatus.QS_NEW);

        return true;
    }

    #region IConnectionSupervisor members
    private void ConnectionFailedHandler(object sender, ConnectionFailedEventArgs e)
    {
        IsConnectionAlive = false;
        OnSessionUpdated(new SessionUpdatedEventArgs());
    }
    #endregion

    #region Event handlers
    private void TransferTaskFailedHandler(object sender, TransferTaskFailureEventArgs e)
    {
        lock (_transferMaintenanceLock)
        {
            if (!_queueInited)
            {
                throw new InvalidOperationException(StringLookup.GetString(-1084485975), e.GetException());
            }

            // Drops the handler attached in GetRemoteActionSession (if a session was got) so the
            // failed session stops updating connection state.
            if (sessionSync != null)
            {
                sessionSync.RemoteActionEnded -= ConnectionClosedHandler;
            }
            _queueInited = true;
        }

        // The GUI is told only when there is an exception and the event says it should be
        // reported.
        if (e.HasException() && e.ShouldReportFailure())
        {
            _guiDispatcher.GetGui(e.GetTransferTask().GuiContext).PostBackgroundMessage(e.GetException(), CollectedError.Subsystem.Transfer);
        }
    }

    private void FileQuotaExceededHandler(object sender, QuotaExceededEventArgs args)
    {
        var result = _guiDispatcher.GetGui(args.GuiContext).ShowFileExceedsQuotaDialog((sender as ITransferTask).LocalPath.FullPath);
        switch (result)
        {
            // Ignore stops the whole queue with SessionResult.None, Retry and Cancel set Restart,
            // and any other result leaves Restart unchanged.
            case IgnoreRetryCancelResult.Ignore:
                _transferHandler.Stop(SessionResult.None);
                break;

            case IgnoreRetryCancelResult.Retry:
                args.Restart = true;
                break;

            case IgnoreRetryCancelResult.Cancel:
                args.Restart = false;
                break;
        }
    }

    private void TaskStatusChanged(object sender, TransferTaskUpdatedEventArgs e)
    {
        QueueStatus queueStatus = e.Task.QueueStatus;
        TransferStatus status = e.Task.Status;

        // Any status other than stopped or duplicate counts as a progress update and only
        // refreshes the byte count.
        if ((queueStatus != QueueStatus.QS_STOPPED) && (queueStatus != QueueStatus.QS_DUPLICATE))
        {
            lock (_totalLeftLock)
            {
                // Multiplying before dividing keeps precision: Progress 40 with a normalized size
                // of 2500 gives 100000 / 100 = 1000 bytes.
                _bytesTransferedFromCurTask = (long)(e.Task.Progress * NormalizeSize(e.Task.Size)) / 100;
            }
            OnSessionUpdated(new SessionUpdatedEventArgs());
            return;
        }

        // A stopped task is reported as completed if its status is TS_COMPLETED, otherwise as
        // removed.
        if (status == TransferStatus.TS_COMPLETED)
        {
            OnTaskCompleted(e.Task);
        }
        else
        {
            OnTaskRemoved(e.Task);
        }
        lock (_totalLeftLock)
        {
            e.Task.Updated -= TaskStatusChanged;
            // Resetting to zero means GetCompletedBytes stops adding this task's partial bytes.
            _bytesTransferedFromCurTask = 0;
        }
        OnSessionUpdated(new SessionUpdatedEventArgs());
    }
    #endregion


    private void ConnectionClosedHandler(object sender, RemoteActionEndedEventArgs e)
    {
        // Liveness follows whatever the ended action reports about the remote host.
        IsConnectionAlive = e.IsRemoteHostAlive;
        OnSessionUpdated(new SessionUpdatedEventArgs());
    }

    #region IConnectionSynchroniser members
    /// <summary>
    /// A cached remote action session, guarded by _transferMaintenanceLock and shared by all
    /// callers of GetRemoteActionSession.
    /// </summary>
    private IRemoteActionSession sessionSync = null;

    /// <summary>
    /// Gets synchronized sesion
    /// </summary>        
    internal IRemoteActionSession GetRemoteActionSession()
    {
        lock (_transferMaintenanceLock)
        {
            if (!_queueInited)
            {
                throw new InvalidOperationException("Session is not inited yet. Try to repeat your operations in a moneut");
            }

            // A new session is fetched from the controller only when none is cached or the cached
            // one is DISCONNECTED; otherwise the same instance is returned.
            if ((sessionSync == null) || ((sessionSync != null) && (sessionSync.ConnectionState == ConnectionState.DISCONNECTED)))
            {
                sessionSync = _session.GetTransferSession();
            }
            // The handler is subscribed on each call, also when the cached session is reused.
            sessionSync.RemoteActionEnded += ConnectionClosedHandler;
            return sessionSync;
        }
    }
    #endregion

    #region ISessionController members
    /// <summary>
    /// Gets a value indicating whether the connection is alive
    /// </summary>
    public override bool IsConnectionAlive
    {
        get
        {
            bool result;
            // Read and written under _connectionAliveLock so the failure and end-of-action
            // handlers, and readers on other threads, see one value.
            lock (_connectionAliveLock)
            {
                result = _isConnectionAlive;
            }
            return result;
        }
        protected set
        {
            lock (_connectionAliveLock)
            {
                _isConnectionAlive = value;
            }
        }
    }

    /// <summary>
    /// Gets a value indicating whether the session is paused
    /// </summary>
    public override bool IsPaused
    {
        get
        {
            return _isPaused;
        }
        protected set
        {
            _isPaused = value;
        }
    }

    /// <summary>
    /// Pause current session
    /// </summary>
    public override void Pause()
    {
        // The controller flag, the queue and the local flag are all set to paused.
        _session.IsPaused = true;
        _transferHandler.Pause();
        IsPaused = true;
    }


    /// <summary>
    /// Resume paused session
    /// </summary>
    public override void Resume()
    {
        _session.IsPaused = false;
        _transferHandler.Resume();
        IsPaused = false;
    }

    /// <summary>
    /// Stop current session
    /// </summary>
    public override void Stop()
    {
        // Pause flags are cleared before stopping; unlike ResumeWithReason, the maintenance thread
        // flag is neither checked nor cleared.
        _session.IsPaused = false;
        IsPaused = false;
        _transferHandler.Stop(SessionResult.None);
    }


    public override JalraNia.FunctionalSubsystems.TransferTasksManagement.IAvailableOperationsInfo GetAvailableOperations()
    {
        return _session.GetAvailableOperations();
    }


    public override ITransferTask CurrentTaskInfo
    {
        get { return _transferHandler.GetCurrentTask(); }
    }
    #endregion


    protected override long GetCompletedBytes()
    {
        lock (_totalLeftLock)
        {
            // Finished bytes plus the running task's partial bytes, read under the lock its
            // updates use; 5000 finished and 1000 partial give 6000.
            return ReadCompletedBytes() + _bytesTransferedFromCurTask;
        }
    }

    #region events
    public override void AddSessionUpdatedHandler(EventHandler<SessionUpdatedEventArgs> value)
    {
        // Session updates are raised by the connection handlers and on every task progress or
        // removal.
        _sessionUpdated.AddHandler(value);
    }

    public override void RemoveSessionUpdatedHandler(EventHandler<SessionUpdatedEventArgs> value)
    {
        _sessionUpdated.RemoveHandler(value);
    }

    protected virtual void OnSessionUpdated(SessionUpdatedEventArgs e)
    {
        _sessionUpdated.Raise(this, e);
    }

    public override event EventHandler<TransferTasksAddedEventArgs> TasksAdded
    {
        // Both accessors forward to the thread-safe wrapper that OnTasksAdded raises through.
        add { _tasksAdded.AddHandler(value); }
        remove { _tasksAdded.RemoveHandler(value); }
    }

    protected virtual void OnTasksAdded(TransferTasksAddedEventArgs e)
    {
        _tasksAdded.Raise(this, e);
    }
    #endregion
}
