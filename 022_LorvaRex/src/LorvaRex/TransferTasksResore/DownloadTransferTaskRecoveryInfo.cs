/*
 * Crash-recovery record for a download, run only in the Immediately cycle. The constructor copies
 * the task's paths, action, trial number and GUI context into the base class. After
 * deserialization, InitializeTask must supply the task factory, task manager and overwrite
 * decision provider, since none of them is serialized. Recovery then builds a new download task
 * from the saved data, raises TaskCreated and queues it.
 */
using System;
using System.Runtime.Serialization;
using JalraNia.CrashRecovery;
using RalvoRix.Paths;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.FunctionalSubsystems.TransferTasksManagement.TransferTasksRestore;
using Utils;

namespace LorvaRex.TransferTasksResore
{
    /// <summary>
    /// Class stores information for downloading.
    /// </summary>
    [Serializable]
    [CrashRecoveryCycle(RecoveryCycleTypes = CrashRecoveryCycleType.Immediately)]
    public class DownloadTransferTaskRecoveryInfo : TransferTaskRecoveryInfo
    {
        /// <summary>
        /// Not serialized; InitializeTask must set this field and the factory again after the
        /// record is loaded.
        /// </summary>
        [NonSerialized]        
        IDownloadOverwriteDecisionProvider _downloadOverwriteDecisionProvider;

        [NonSerialized]
        ITransferTasksFactory _tasksFactory;

        public event EventHandler<TaskCreatedEventArgs> TaskCreated
        {
            add
            {
                _TaskCreatedImpl.AddHandler(value);
            }
            remove
            {
                _TaskCreatedImpl.RemoveHandler(value);
            }
        }
        
        /// <summary>
        /// Deserialization skips field initializers, so this wrapper would be null without the
        /// OnDeserializing handler below.
        /// </summary>
        [NonSerialized]
        private ThreadSafeEventWrapper<TaskCreatedEventArgs> _TaskCreatedImpl =
            new ThreadSafeEventWrapper<TaskCreatedEventArgs>();

        /// <summary>
        /// Recreates the event wrapper before field data is restored, so subscribing and raising
        /// work on a loaded record.
        /// </summary>
        [OnDeserializing]
        void SerializationHandler(StreamingContext context)
        {
            _TaskCreatedImpl =
                new ThreadSafeEventWrapper<TaskCreatedEventArgs>();
        }

        public DownloadTransferTaskRecoveryInfo(IDownloadTransferTask task)
            : base(task.LocalPath, task.RemotePath, task.Action, task.TrialNumber, task.GuiContext)
        {
        }

        protected ITransferTasksFactory TasksFactory
        {
            get { return _tasksFactory; }
        }

        /// <summary>
        /// Sets the base class's task manager first and then this class's own dependencies;
        /// RecoverInternal throws unless all three are set.
        /// </summary>
        public void InitializeTask(ITransferTasksFactory tasksFactory, ITransferTasksManager tasksManager, IDownloadOverwriteDecisionProvider downloadOverwriteDecisionProvider)
        {
            InitializeTask(tasksManager);
            _tasksFactory = tasksFactory;
            _downloadOverwriteDecisionProvider = downloadOverwriteDecisionProvider;
        }

        /// <summary>
        /// Queues a fresh download task that keeps the saved trial number and GUI context, and
        /// tells subscribers before queuing so they see the task before it can run. The task registers
        /// a record of its own, so returning true lets the base class remove this one.
        /// </summary>
        protected override bool RecoverInternal(ICrashRecoveryInfoHandle crashRecoveryHandle)
        {
            if (TasksFactory == null || TasksManager == null || _downloadOverwriteDecisionProvider == null)
                throw new NullReferenceException("Configuration was not initialized");

            IDownloadTransferTask task = TasksFactory.CreateDownloadTask(RemotePath, LocalPath, _downloadOverwriteDecisionProvider, Action, TrialNumber, GuiContext);
            OnTaskCreated(new TaskCreatedEventArgs(task));

            TasksManager.AddToQueue(task);
            return true;
        }

        /// <summary>
        /// Raises through the wrapper with this record as sender; subclasses may override it to act
        /// on the new task.
        /// </summary>
        protected virtual void OnTaskCreated(TaskCreatedEventArgs e)
        {
            _TaskCreatedImpl.Raise(this, e);
        }

        public override string ToString()
        {
            string str = string.Format("Recovery for download operation from remote path {0}", RemotePath);
            return str;
        }
    }
}
