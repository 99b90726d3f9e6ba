/// <summary>
/// Base for transfer sessions that keeps running totals of tasks and bytes and reports them as
/// statistics. Subclasses call OnTaskAdded, OnTaskCompleted and OnTaskRemoved as tasks change, and
/// each updates the counters under one lock. When a task is added while the session is idle,
/// meaning no tasks or all of them finished, the counters restart so the statistics cover only the
/// current batch. Completed bytes in the statistics come from the subclass's GetCompletedBytes
/// rather than from the internal completed-size counter.
/// </summary>
internal abstract class TransferSessionBase2 : System.MarshalByRefObject, JalraNia.FunctionalSubsystems.TransferTasksManagement.ITransferSession {
    private long _completedSize;
    private int _completedTasks;
    private int _totalTasks;
    private long _totalSize;
    public abstract int TaskLeft {
        get;
    }
    public abstract bool IsConnectionAlive {
        get; protected set;
    }
    public abstract bool IsPaused {
        get; protected set;
    }
    public abstract JalraNia.FunctionalSubsystems.TransferTasksManagement.IAvailableOperationsInfo GetAvailableOperations();
    public abstract void Pause();
    public abstract void Resume();
    public abstract void Stop();
    public abstract void AddSessionUpdatedHandler(System.EventHandler<JalraNia.FunctionalSubsystems.TransferTasksManagement.SessionUpdatedEventArgs> handler);
    public abstract void RemoveSessionUpdatedHandler(System.EventHandler<JalraNia.FunctionalSubsystems.TransferTasksManagement.SessionUpdatedEventArgs> handler);
    public abstract JalraNia.FunctionalSubsystems.TransferTasksManagement.ITransferTask CurrentTaskInfo {
        get;
    }
    protected abstract long GetCompletedBytes();
    public abstract event System.EventHandler<JalraNia.FunctionalSubsystems.TransferTasksManagement.TransferTasksAddedEventArgs> TasksAdded;
    private readonly object _syncRoot = new object();
    public TransferSessionBase2() {
        ResetCounters();
    }
    public JalraNia.FunctionalSubsystems.TransferTasksManagement.TransferSessionStatistics CurrentStatistics {
        get {
            lock (_syncRoot) {
                // GetCompletedBytes runs while the lock is held, so subclass code executes inside
                // it.
                return new JalraNia.FunctionalSubsystems.TransferTasksManagement.TransferSessionStatistics(_completedTasks, _totalTasks, GetCompletedBytes(), _totalSize);
            }
        }
    }
    public bool Idle {
        get {
            JalraNia.FunctionalSubsystems.TransferTasksManagement.TransferSessionStatistics statistics = CurrentStatistics;
            // Example: 5 of 5 done is idle, 0 of 0 is idle, 3 of 5 is not.
            bool allTransferred = statistics.TotalFilesCount > 0 && statistics.TransferredFilesCount == statistics.TotalFilesCount;
            bool empty = statistics.TotalFilesCount == 0;
            if (!allTransferred) {
                return empty;
            }
            return true;
        }
    }
    protected long ReadCompletedBytes() {
        // Returns the counter advanced by OnTaskCompleted, not the value CurrentStatistics gets
        // from GetCompletedBytes.
        return _completedSize;
    }
    protected void OnTaskAdded(JalraNia.FunctionalSubsystems.TransferTasksManagement.ITransferTask task) {
        lock (_syncRoot) {
            // Idle takes the same lock again, which Monitor allows on the owning thread; resetting
            // here drops the finished batch from the totals before counting the new task.
            if (Idle) {
                ResetCounters();
            }
            _totalTasks++;
            // Uses the size recorded at task creation, the same value subtracted on removal, so
            // add and remove cancel out.
            _totalSize += NormalizeSize(task.SizeOnCreation);
        }
    }
    protected void OnTaskCompleted(JalraNia.FunctionalSubsystems.TransferTasksManagement.ITransferTask task) {
        lock (_syncRoot) {
            _completedTasks++;
            _completedSize += NormalizeSize(task.SizeOnCreation);
        }
    }
    protected void OnTaskRemoved(JalraNia.FunctionalSubsystems.TransferTasksManagement.ITransferTask task) {
        lock (_syncRoot) {
            _totalTasks--;
            _totalSize -= NormalizeSize(task.SizeOnCreation);
        }
    }
    /// <summary>
    /// Zero or negative sizes count as 1 byte, so empty files still add weight to the byte totals.
    /// </summary>
    protected long NormalizeSize(long size) {
        if (size > 0L) {
            return size;
        }
        return 1L;
    }
    protected void ResetCounters() {
        _totalSize = 0L;
        _totalTasks = 0;
        _completedSize = 0L;
        _completedTasks = 0;
    }
}
