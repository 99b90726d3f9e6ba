using System;
using System.Collections.Generic;
using System.Threading;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.RemoteCommunication.RSync;
using LorvaRex.TransferTasks;
using RalvoRix.Paths;
using Utils;

/// <summary>
/// The tasks of one transfer session, run one at a time in the order they were added on the
/// session's maintenance thread (StartProcessingSync). A task that needs its own session gets a
/// fresh one from the session controller, the others share the session's connection. A task that
/// throws is reported through TaskFailed; when a task ends, its queue status becomes final.
/// </summary>
internal sealed class TransferQueue
{
    private readonly ILoggedUserContext _userContext;
    private readonly TransferSessionBase _owner;
    private readonly LinkedList<ITransferTask> _tasks = new LinkedList<ITransferTask>();
    private readonly object _sync = new object();
    private readonly ThreadSafeEventWrapper<TransferTaskFailureEventArgs> _taskFailed = new ThreadSafeEventWrapper<TransferTaskFailureEventArgs>();
    private readonly ThreadSafeEventWrapper<ConnectionFailedEventArgs> _connectionFailed = new ThreadSafeEventWrapper<ConnectionFailedEventArgs>();
    private ITransferTask _currentTask;
    private bool _paused;
    private bool _stopProcessing;

    public TransferQueue(ILoggedUserContext userContext, TransferSessionBase owner)
    {
        _userContext = userContext;
        _owner = owner;
    }

    public void AddTaskFailedHandler(EventHandler<TransferTaskFailureEventArgs> handler)
    {
        _taskFailed.AddHandler(handler);
    }

    public void AddConnectionFailedHandler(EventHandler<ConnectionFailedEventArgs> handler)
    {
        _connectionFailed.AddHandler(handler);
    }

    public void Add(ITransferTask task)
    {
        lock (_sync)
        {
            _tasks.AddLast(task);
            task.ConnectionFailed += OnTaskConnectionFailed;
            Monitor.PulseAll(_sync);
        }
    }

    public int GetTaskLeft()
    {
        lock (_sync)
            return _tasks.Count + (_currentTask != null ? 1 : 0);
    }

    public ITransferTask GetCurrentTask()
    {
        lock (_sync)
            return _currentTask;
    }

    /// <summary>
    /// The first queued task that the predicate accepts, among those with the given remote path
    /// when one is given; null when there is none.
    /// </summary>
    public ITransferTask FindListenerTask(Predicate<ITransferTask> predicate, IBardVisualRemotePath remotePath)
    {
        lock (_sync)
        {
            foreach (ITransferTask task in _tasks)
            {
                if (remotePath != null && !Equals(task.RemotePath, remotePath))
                    continue;
                if (predicate(task))
                    return task;
            }
        }
        return null;
    }

    /// <summary>
    /// The maintenance thread's loop: runs the queued tasks until StopProcessing.
    /// </summary>
    public void StartProcessingSync()
    {
        while (true)
        {
            ITransferTask task;
            lock (_sync)
            {
                while (!_stopProcessing && (_paused || _tasks.Count == 0))
                    Monitor.Wait(_sync);
                if (_stopProcessing)
                {
                    _stopProcessing = false;
                    return;
                }
                task = _tasks.First.Value;
                _tasks.RemoveFirst();
                _currentTask = task;
            }
            RunTask(task);
            lock (_sync)
            {
                _currentTask = null;
            }
            task.ConnectionFailed -= OnTaskConnectionFailed;
            // A task hibernated at a shutdown has not ended: it keeps its recovery record and its
            // place in its transfer group, so it is resumed at the next start.
            if (task.Status != TransferStatus.Hibernated)
                SetQueueStatus(task, QueueStatus.ComletedOrFailed);
        }
    }

    private void RunTask(ITransferTask task)
    {
        IRemoteActionSession session = null;
        try
        {
            session = task.NeedsNewSession ? null : _owner.GetRemoteActionSession();
            if (session == null)
            {
                using (IRemoteActionSession ownSession = _owner.CreateTaskSession())
                {
                    task.Start(ownSession);
                }
            }
            else
            {
                task.Start(session);
            }
        }
        catch (Exception ex)
        {
            Logger.WriteException(_userContext, ex);
            _taskFailed.Raise(this, new TransferTaskFailureEventArgs(task, ex));
        }
    }

    /// <summary>
    /// Ends the loop after the running task; a shutdown first hibernates the running task so that
    /// it is resumed from its recovery record on the next start.
    /// </summary>
    public void StopProcessing(SessionResult reason)
    {
        ITransferTask current;
        lock (_sync)
        {
            _stopProcessing = true;
            current = _currentTask;
            Monitor.PulseAll(_sync);
        }
        if (reason == SessionResult.Shutdown && current != null)
            current.Hibernate();
    }

    /// <summary>
    /// The user stopped the queue: the running task and every queued one are stopped and leave
    /// the queue.
    /// </summary>
    public void Stop(SessionResult reason)
    {
        List<ITransferTask> removed;
        ITransferTask current;
        lock (_sync)
        {
            removed = new List<ITransferTask>(_tasks);
            _tasks.Clear();
            current = _currentTask;
            _paused = false;
            Monitor.PulseAll(_sync);
        }
        if (current != null)
            current.Stop();
        foreach (ITransferTask task in removed)
        {
            task.ConnectionFailed -= OnTaskConnectionFailed;
            task.Stop();
            SetQueueStatus(task, QueueStatus.QS_STOPPED);
        }
    }

    public void Pause()
    {
        ITransferTask current;
        lock (_sync)
        {
            _paused = true;
            current = _currentTask;
        }
        if (current != null)
            current.Pause();
    }

    public void Resume()
    {
        ITransferTask current;
        lock (_sync)
        {
            _paused = false;
            current = _currentTask;
            Monitor.PulseAll(_sync);
        }
        if (current != null)
            current.Resume();
    }

    private static void SetQueueStatus(ITransferTask task, QueueStatus status)
    {
        var transferTask = task as AbstractTransferTask;
        if (transferTask != null)
            transferTask.OnQueueStatusChanged(status);
    }

    private void OnTaskConnectionFailed(object sender, ConnectionFailedEventArgs e)
    {
        _connectionFailed.Raise(sender, e);
    }
}
