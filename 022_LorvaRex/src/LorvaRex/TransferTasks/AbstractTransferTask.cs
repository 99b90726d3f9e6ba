/*
 * Abstract base for transfer tasks that keeps the fixed description of a transfer: its paths,
 * action, creation date and an Id issued by the statistics service. The actual transfer work is
 * left to subclasses. Each task is tied to a crash recovery record in one of two ways.
 * SuggestCreatingRecoveryInfo registers a new record, and RebindRecoveryInfo adopts a record that
 * already exists. Either way, a private handler is attached to Updated, and once the queue or
 * transfer status shows the task has ended, the handler removes the record and detaches itself.
 * Queue status changes come in through OnQueueStatusChanged, which raises Updated, and equality is
 * based on action, direction and both paths.
 */
using System;
using System.IO;
using RalvoRix.Paths;
using JalraNia.CrashRecovery;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.HighLevelLogic.GUI;
using JalraNia.RemoteCommunication.RSync;
using Utils;
 
namespace LorvaRex.TransferTasks
{
  public abstract class AbstractTransferTask : MarshalByRefObject, ITransferTask
  {
    /// <summary>
    /// Holds the delegate built in InitializeTaskRemoveFromQueueEvents, so that OnRemovedFromQueue
    /// can detach that same delegate from Updated.
    /// </summary>
    private EventHandler<TransferTaskUpdatedEventArgs> selfUpdateEventHandler;

    /// <summary>
    /// Backs the Updated event: every handler is added, removed and raised through this wrapper
    /// rather than through a plain delegate field.
    /// </summary>
    private readonly ThreadSafeEventWrapper<TransferTaskUpdatedEventArgs> updatedEventWrapper =
      new ThreadSafeEventWrapper<TransferTaskUpdatedEventArgs>();

    /// <summary>
    /// Used in the constructor to issue the task Id, so a null statistics argument fails there with
    /// a NullReferenceException.
    /// </summary>
    private readonly IUploadTasksStatistics taskStatistics;

    protected readonly ILoggedUserContext _userContext;
    

    public abstract long Size { get; }

    public abstract long SizeOnCreation { get; }

    public abstract float Progress { get; }

    public abstract float Bitrate { get; }

    public abstract TransferStatus Status { get; }

    public abstract ITransferToken Token { get; }

    public abstract event EventHandler<ConnectionFailedEventArgs> ConnectionFailed;

    public abstract bool NeedsNewSession { get; }

    public abstract void Start(IRemoteActionSession transferSession);

    public abstract void Pause();

    public abstract void Resume();

    public abstract void Stop();

    public abstract void Hibernate();

    public abstract ICrashRecoveryInfo CreateNewRecoveryInfo();


    #region new diagnostics system

    public StreamWriter TestWriter { get { return StreamWriter.Null; } set { } }

    #endregion



    #region TrialNumber
    int trialNumber = 0;
    public int TrialNumber
    {
      get { return trialNumber; }
      protected set { trialNumber = value; }
    }
    #endregion
    #region TestHandle
    TransferTestHandle testHandle;
    protected TransferTestHandle TestHandle
    {
      get { return testHandle; }
      set { testHandle = value; }
    }
    #endregion

    #region Id
    Guid id;
    public Guid Id
    {
      get { return id; }
    }

    private void SetId(Guid value)
    {
      id = value; 
    }
    #endregion


    #region Obsolete
    public virtual bool BecameObsolete { get { return false; } }
    #endregion


    #region CrashRecoveryInfo
    /// <summary>
    /// The recovery info, manager and handle all start null and are set together by
    /// SuggestCreatingRecoveryInfo or RebindRecoveryInfo. ReplaceRecoveryInfo and
    /// OnRemovedFromQueue need the handle to be set first.
    /// </summary>
    ICrashRecoveryInfo crashRecoveryInfo = null;
    protected ICrashRecoveryInfo CrashRecoveryInfo
    {
      get { return crashRecoveryInfo; }
      set { crashRecoveryInfo = value; }
    }
    #endregion
    #region CrashRecoveryManager
    ICrashRecoveryManager crashRecoveryManager = null;
    protected ICrashRecoveryManager CrashRecoveryManager
    {
      get { return crashRecoveryManager; }
      set { crashRecoveryManager = value; }
    }
    #endregion
    #region CrashRecoveryInfoHandle
    ICrashRecoveryInfoHandle crashRecoveryInfoHandle;
    protected ICrashRecoveryInfoHandle CrashRecoveryInfoHandle
    {
      get { return crashRecoveryInfoHandle; }
    }

    private void SetCrashRecoveryInfoHandle(ICrashRecoveryInfoHandle value)
    {
      crashRecoveryInfoHandle = value;
    }
    #endregion

    #region ExtendedState
    private ExtendedTTState extendedState;
    public ExtendedTTState ExtendedState
    {
      get { return extendedState; }
      set { extendedState = value; }
    }
    #endregion

    #region QueueStatus
    /// <summary>
    /// Starts as NotQueued in the constructor and changes only through OnQueueStatusChanged.
    /// </summary>
    QueueStatus queueStatus;
    public QueueStatus QueueStatus
    {
      get { return queueStatus; }
    }

    private void SetQueueStatus(QueueStatus value)
    {
      queueStatus = value;
    }
    #endregion

    #region GuiContext
    private GuiProviderContext guiContext;
    public GuiProviderContext GuiContext
    {
      get { return guiContext; }
    }

    private void SetGuiContext(GuiProviderContext value)
    {
      guiContext = value;
    }
    #endregion

    #region RemotePath
    IBardVisualRemotePath remotePath;
    public IBardVisualRemotePath RemotePath
    {
      get { return remotePath; }
    }

    private void SetRemotePath(IBardVisualRemotePath value)
    {
      remotePath = value;
    }
    #endregion

    #region LocalPath
    IBardLocalPath localPath;
    public IBardLocalPath LocalPath
    {
      get { return localPath; }
    }

    private void SetLocalPath(IBardLocalPath value)
    {
      localPath = value;
    }
    #endregion

    #region CreationDate
    private DateTime creationDate;
    public DateTime CreationDate
    {
      get { return creationDate; }
    }

    private void SetCreationDate(DateTime value)
    {
      creationDate = value;
    }
    #endregion

    #region Action
    TransferAction action;
    public TransferAction Action
    {
      get { return action; }
    }

    private void SetAction(TransferAction value)
    {
      action = value;
    }
    #endregion

    #region Direction
    /// <summary>
    /// Computed from Action on every read rather than stored.
    /// </summary>
    public TransferDirection Direction
    {
      get{
        switch (Action)
        {
          case TransferAction.Download:
          case TransferAction.DownloadSingleFile:
          case TransferAction.Restore:
            return TransferDirection.Download;
          case TransferAction.Upload:
          case TransferAction.UploadSingleFile:
          // The background synchronization's uploads and updates (016) and the database backup's
          // upload (011) are uploads too.
          case TransferAction.Resynchronize:
          case TransferAction.Update:
            return this is UploadTransferTask ? TransferDirection.Download : TransferDirection.Upload;
        }
        // Any Action value not covered by the cases makes this getter throw. Equals, GetHashCode
        // and the removal handler all read Direction, so they throw too for such a task.
        throw new NotSupportedException(StringLookup.GetString(-1084487410));
      }
    }
    #endregion

    #region CompletionDate
    DateTime completionDate;
    public virtual DateTime CompletionDate
    {
      get { return completionDate; }
      protected set { completionDate = value; }
    }
    #endregion

    #region LastException
    private Exception lastException;
    public Exception LastException
    {
      get { return lastException; }
      protected set { lastException = value; }
    }
    #endregion

    protected AbstractTransferTask(
      IBardVisualRemotePath remotePath,
      IBardLocalPath localPath,
      TransferAction action,
      int trialNumber, 
      DateTime creationDate,
      IUploadTasksStatistics statistics,
      ILoggedUserContext userContext,
      GuiProviderContext guiContext)
    {
      SetRemotePath(remotePath);
      SetLocalPath(localPath);
      SetCreationDate(creationDate);

      SetAction(action);
      CrashRecoveryInfo = null;
      SetCrashRecoveryInfoHandle(null);
      CrashRecoveryManager = null;
      taskStatistics = statistics;
      // The Id is fixed here and never changes, because SetId is private and called nowhere else.
      SetId(taskStatistics.GenerateNewTaskGuid());

      SetQueueStatus(QueueStatus.NotQueued);

      TrialNumber = trialNumber;

      _userContext = userContext;
      SetGuiContext(guiContext);
    }


    /// <summary>
    /// Built on the first Equals call and then shared by every instance through this static field.
    /// </summary>
    private static EqualityHelper<AbstractTransferTask>.EqualityHelperComparer<AbstractTransferTask>
      equalityComparer;

    /// <summary>
    /// CrashRecoveryManager must already be set, or Register throws a NullReferenceException;
    /// SuggestCreatingRecoveryInfo sets it just before calling this. The subclass builds the info,
    /// the manager registers it, and only then is the cleanup handler attached.
    /// </summary>
    protected void InitializeNewRecoveryInfo()
    {
      ICrashRecoveryInfo cri = CreateNewRecoveryInfo();
      ICrashRecoveryInfoHandle handle = CrashRecoveryManager.Register(cri);
      CrashRecoveryInfo = cri;
      SetCrashRecoveryInfoHandle(handle);
      InitializeTaskRemoveFromQueueEvents();
    }

    /// <summary>
    /// удаляет существующую информацию восстановления и заменяет её на полученную
    /// </summary>
    protected void ReplaceRecoveryInfo(ICrashRecoveryInfo cri)
    {
      // The old registration is removed before the new one is stored, and this throws if no handle
      // exists yet. The Updated handler stays attached because OnRemovedFromQueue reads
      // CrashRecoveryInfoHandle when it runs, so it later removes the new registration.
      CrashRecoveryInfoHandle.Remove();
      CrashRecoveryInfo = cri;
      SetCrashRecoveryInfoHandle(CrashRecoveryManager.Register(CrashRecoveryInfo));
    }

    #region ITransferTask Members

    /// <summary>
    /// Used for a task that has no recovery record yet: the manager is stored first, because
    /// InitializeNewRecoveryInfo registers through it.
    /// </summary>
    public virtual void SuggestCreatingRecoveryInfo(ICrashRecoveryManager manager)
    {
      CrashRecoveryManager = manager;
      InitializeNewRecoveryInfo();
    }

    /// <summary>
    /// Used for a task restored from an existing record: it keeps the given handle instead of
    /// registering again, then attaches the same cleanup handler as a new task.
    /// </summary>
    public virtual void RebindRecoveryInfo(
      ICrashRecoveryInfo info, ICrashRecoveryInfoHandle handle, ICrashRecoveryManager manager)
    {
      CrashRecoveryInfo = info;
      SetCrashRecoveryInfoHandle(handle);
      CrashRecoveryManager = manager;
      InitializeTaskRemoveFromQueueEvents();
    }

    /// <summary>
    /// Подписывается на обновления задачи, чтобы удалить информацию восстановления,
    /// когда задача завершена, остановлена или завершилась с ошибкой.
    /// </summary>
    private void InitializeTaskRemoveFromQueueEvents()
    {
      selfUpdateEventHandler += (o, e) =>
        {
          // The handler reads state through the event argument's task, not through this instance;
          // a completed or failed queue status, or a download refused as a duplicate (it never runs),
          // wins over the transfer status, and returns so recovery data is removed only once per update.
          ITransferTask task = e.Task;
          if (task.QueueStatus == QueueStatus.ComletedOrFailed ||
              (task.QueueStatus == QueueStatus.QS_DUPLICATE && task.Direction == TransferDirection.Download))
          {
            OnRemovedFromQueue(true);
            return;
          }
          // Reached only when the queue status did not match above: a task that failed or was
          // stopped still has its record removed, with false passed in.
          if (task.Status == TransferStatus.Exception || task.Status == TransferStatus.Stopped)
          {
            OnRemovedFromQueue(false);
          }
        };
      Updated += selfUpdateEventHandler; //добавление обработчика в событие об обновлениях
    }

    /// <summary>
    /// Throws if no recovery handle was ever set. After Remove, the handler is detached, so later
    /// Updated events do not try to remove the record again.
    /// </summary>
    public virtual void OnRemovedFromQueue(bool ommited)
    {
      if (CrashRecoveryInfoHandle == null) throw new ArgumentNullException(StringLookup.GetString(-1084487404));
      CrashRecoveryInfoHandle.Remove();
      //отказываемся от обработки события.
      Updated -= selfUpdateEventHandler;
    }
    /// <summary>
    /// The status is stored before the event is raised, because the handler reads it back through
    /// e.Task. For example, ComletedOrFailed is stored, Updated is raised, the handler calls
    /// OnRemovedFromQueue(true), and the handle is removed and the handler detached.
    /// </summary>
    public void OnQueueStatusChanged(QueueStatus currentStatus)
    {
      SetQueueStatus(currentStatus);
      OnUpdated();
    }
    #endregion

    #region event Update
    /// <summary>
    /// Происходит в случаях обновления состояния трансфера
    /// </summary>
    public event EventHandler<TransferTaskUpdatedEventArgs> Updated
    {
      add
      {
        updatedEventWrapper.AddHandler(value);
      }
      remove
      {
        updatedEventWrapper.RemoveHandler(value);
      }
    }
    /// <summary>
    /// Происходит в случаях обновления состояния трансфера
    /// </summary>
    protected virtual void OnUpdated()
    {
      // The arguments carry this task, which is where the removal handler reads QueueStatus,
      // Status and Direction.
      updatedEventWrapper.Raise(this, new TransferTaskUpdatedEventArgs(this));
    }
    #endregion

    #region object members
    public override bool Equals(object obj)
    {
      // The comparer is created lazily the first time it is needed. Two tasks are equal when
      // Action, Direction, LocalPath and RemotePath all match, and Id, status and dates are
      // ignored.
      return EqualityHelper<AbstractTransferTask>.Equals(this, obj,
        equalityComparer ??
        (equalityComparer = 
        (e1, e2) => e1.Action == e2.Action && e1.Direction == e2.Direction && e1.LocalPath == e2.LocalPath && e1.RemotePath == e2.RemotePath));
    }

    public override int GetHashCode()
    {
      // Combines the same four values that Equals compares.
      return EqualityHelper<BaseUploadTransferTask>.GetHashCode(Action, Direction, LocalPath, RemotePath);
    }

    #endregion

  }
}
