/*
 * Tracks a set of transfer tasks keyed by Guid, plus preparing handles that keep the group alive
 * while tasks are still being added. Adding and deleting tasks registers or unregisters them with
 * the shared statistics object. Where both locks are taken, the statistics groups lock is taken
 * before the group's own lock. When the last handle is released or a task is deleted,
 * CheckGroupObsoletion marks an empty group obsoleted once, raises GroupObsoleted, stops listening
 * for upload-session stops, closes the log and may delete it. Until then, each upload-session stop
 * writes a cancellation warning to the group's log.
 */
using System;
using System.Collections.Generic;
using RalvoRix;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.FunctionalSubsystems.WorkingCopies;
using JalraNia.HighLevelLogic.GUI;
using Utils;
using NotSupportedException = System.NotSupportedException;

namespace LorvaRex.TransferTasksManagement.TransferGrouping
{
    /// <summary>
    /// Deriving from MarshalByRefObject lets callers in another application domain use the group
    /// through a proxy rather than a copy.
    /// </summary>
    public class TransferGroup : MarshalByRefObject, ITransferGroup
    {
        private readonly Dictionary<Guid, ITransferTask> _transferTasks = new Dictionary<Guid, ITransferTask>();
        /// <summary>
        /// While this set holds any handle, CheckGroupObsoletion returns early, so an empty group
        /// is not treated as finished.
        /// </summary>
        private readonly HashSet<ITransferGroupPreparingHandle> _preparingHandles = new HashSet<ITransferGroupPreparingHandle>();
        private readonly object _sync = new object();
        private readonly ThreadSafeEventWrapper<EventArgs> _internalGroupObsoleted = new ThreadSafeEventWrapper<EventArgs>();
        private readonly ITransferGroupLog _log;
        /// <summary>
        /// Set on every AddTransferTask call, including duplicates, and never cleared; it blocks
        /// removal of the log file when the group ends.
        /// </summary>
        private bool _addedFiles;
        /// <summary>
        /// The delegate is kept so the exact same instance can be unsubscribed from
        /// Statistics.UploadSessionStopped when the group is released.
        /// </summary>
        private readonly EventHandler<EventArgs> _handlerUploadSessionStopper;
        protected readonly ILoggedUserContext _userContext;
        protected SmartTraceSource _traceSource;

        /// <summary>
        /// Flips to true at most once, so the release work in CheckGroupObsoletion runs a single
        /// time.
        /// </summary>
        private bool _groupObsoleted;

        protected  TransferTaskManagerStatistics Statistics;

        protected Guid _transferGroupId = Guid.Empty;
        private GuiProviderContext _guiContext;
        private ISourceConnection _source;

        /// <summary>
        /// Throws ArgumentNullException when statistics is null; the trace source is created before
        /// that check, and the upload-session subscription only after it.
        /// </summary>
        internal TransferGroup(ILoggedUserContext anUserContext, Guid id, TransferTaskManagerStatistics statistics, string title, ITransferGroupLog log, ISourceConnection source, GuiProviderContext guiContext)
        {
            _traceSource = Logger.GetTraceSource(nameof(TransferGroup), anUserContext);
            _groupObsoleted = false;
            if (statistics == null)
            {
                throw new ArgumentNullException(nameof(statistics));
            }
            _transferGroupId = id;
            Statistics = statistics;
            _log = log;
            SourceConnection = source;
            GuiContext = guiContext;
            _userContext = anUserContext;
            _handlerUploadSessionStopper = _handler_UploadSessionStopper;
            Statistics.UploadSessionStopped += _handlerUploadSessionStopper;

            using (var h = _traceSource.CreateTraceContext(this, _transferGroupId, "ctor"))
            {
                h.StartContext();
            }
        }

        public ITransferGroupPreparingHandle CreatePreparingHandle()
        {
            ITransferGroupPreparingHandle handle;
            lock (_sync)
            {
                handle = new TransferGroupPreparingHandle(this, _userContext);
                _preparingHandles.Add(handle);
            }
            return handle;
        }

        /// <summary>
        /// CheckGroupObsoletion runs after _sync is released because it takes the statistics lock
        /// first; calling it while holding _sync would take the two locks in the reverse order.
        /// </summary>
        public void ReleasePreparingHandle(ITransferGroupPreparingHandle handle)
        {
            lock (_sync)
            {
                _preparingHandles.Remove(handle);
            }
            CheckGroupObsoletion();
        }

        public bool WaitingForTasks
        {
            // True while at least one handle from CreatePreparingHandle has not been released.
            get { return  _preparingHandles.Count != 0; }
        }

        public bool WasAnyFileAdded
        {
            get { return _addedFiles; }
        }
        public bool Obsoleted
        {
            get { return _groupObsoleted; }
        }
        public Guid TransferGroupId
        {
            get { return _transferGroupId; }
        }

        public ITransferGroupLog Log
        {
            get { return _log; }
        }

        public GuiProviderContext GuiContext{
            get { return _guiContext; }
            set { _guiContext = value; }
        }

        public ISourceConnection SourceConnection
        {
            get { return _source; }
            set {_source = value; }
        }

        public event EventHandler<EventArgs> GroupObsoleted {
            add { _internalGroupObsoleted.AddHandler(value); }
            remove { _internalGroupObsoleted.RemoveHandler(value); }
        } 

        internal void RaiseGroupObsoleted(object sender, EventArgs e)
        {
            _internalGroupObsoleted.Raise(sender, e);
        }

        /// <summary>
        /// A task whose Id is already present is ignored apart from setting _addedFiles; a new one
        /// is registered with the statistics under the full path of its local path's root and
        /// logged as enqueued.
        /// </summary>
        public void AddTransferTask(ITransferTask task)
        {

            lock (Statistics.GetTransferGroupsSync())
            {
                lock (_sync)
                {
                    using (var h =
                        _traceSource.CreateTraceContext(this, _transferGroupId, "AddTransferTask", "localPath: {0}, transferId: {1}", task.LocalPath, task.Id))
                    {
                        Logger.WriteText(_userContext, string.Format("{0} - Adding surrogate task '{1}' (id: '{2}') to the transfer group.", _transferGroupId, task.LocalPath, task.Id));
                        _addedFiles = true;
                        if (!_transferTasks.ContainsKey(task.Id))
                        {
                            _transferTasks.Add(task.Id, task);
                            Statistics.OnTransferTaskCreation(task.Id, task, task.LocalPath.GetRoot().FullPath);
                            Log.Log(LogEventType.Info, task.LocalPath, TransferEventIds.TransferEnqueued, 0);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// An unknown id changes nothing but still triggers the obsolescence check; a known task is
        /// reported to the statistics before removal, and its Guid is released afterwards.
        /// </summary>
        public void DeleteTransferTask(Guid transferId)
        {
            lock (Statistics.GetTransferGroupsSync())
            {
                lock (_sync)
                {
                    using (var h = _traceSource.CreateTraceContext(this, _transferGroupId, "DeleteTransferTask", "transferId: [{0}]", transferId))
                    {
                        if (_transferTasks.ContainsKey(transferId))
                        {
                            Logger.WriteText(_userContext, string.Format("{0} - Deleting task '{1}.", _transferGroupId, transferId));
                            Statistics.OnTransferTaskObsoletion(_transferTasks[transferId]);
                            _transferTasks.Remove(transferId);
                            Statistics.ReleaseTaskGuid(transferId);
                        }
                    }
                }
            }
            // Called after both locks are released, so the check takes them again in the same
            // order.
            CheckGroupObsoletion();
        }

        public bool ContainsTransferTask(Guid transferId)
        {
            lock (_sync)
            {
                return _transferTasks.ContainsKey(transferId);
            }
        }

        // The function checks if all the internal tasks jobs related to the transfergroup has been completed.
        // If so, generates a event. Is called when a task is removed and at the end of the
        // act preparing process.
        public  void CheckGroupObsoletion()
        {
            // Lets the event, hook and log work run after the locks are released, so
            // GroupObsoleted handlers never run while the group holds them.
            bool release = false;
            using (var h = _traceSource.CreateTraceContext(this, _transferGroupId, "CheckGroupCompletion"))
            {
                lock (Statistics.GetTransferGroupsSync())
                {
                    lock (_sync)
                    {
                        Logger.WriteText(_userContext, string.Format("{0} -  Checking if the group is finished.", _transferGroupId));
                        if (WaitingForTasks)
                        {
                            // When the process of adding tasks is taking place the group can not dissapear.
                            h.TraceVerbose("Act preparing is still taking place.");
                            // Returning here leaves both lock blocks and disposes the trace
                            // context.
                            return;
                        }
                        if (_transferTasks.Count == 0) // if not there are tasks in the group, it was obsoleted. 
                        {
                            // Only the first check that finds the group empty sets release; the
                            // statistics notification below runs on every check that finds it
                            // empty.
                            if (!_groupObsoleted)
                            {
                                _groupObsoleted = true;
                                release = true;
                            }
                            // The group has no pending tasks neither tasks blocked due to the group actStatus.
                            Statistics.OnTransferGroupObsoletion(this);
                        }
                        else
                        {
                            h.TraceVerbose("There are alive tasks.");
                        }
                    }
                }
                if (release)
                {
                    try
                    {
                        Logger.WriteText(_userContext, string.Format("{0} -  All the transfers of the transergroup have ended.", _transferGroupId));
                        h.TraceVerbose("All the transfers of this are finished.");
                        // Raised with null event arguments.
                        RaiseGroupObsoleted(this, null);

                        // The virtual hook's result decides whether the log file may be deleted;
                        // the base returns true.
                        bool removeLogFile = OnReportSSNFulfillmentConfirmed();

                        Statistics.UploadSessionStopped -= _handlerUploadSessionStopper;

                        Log.Close();

                        // Example: a handle is created and released with no AddTransferTask call,
                        // so _addedFiles is false and the base hook returns true, and the log is
                        // removed after closing.
                        if (!_addedFiles)
                        {
                            if (removeLogFile)
                            {
                                Log.Remove();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception from a handler, the hook or the log is only written out,
                        // and the steps after the failing one are skipped; for example, a throwing
                        // GroupObsoleted handler leaves the subscription and the log open.
                        Logger.WriteException(_userContext, ex);
                    }
                }
            }
        }

        /// <summary>
        /// The base version returns true; derived groups can override it.
        /// </summary>
        public virtual bool OnReportSSNActConfirmed()
        {
            return true;
        }

        /// <summary>
        /// Called once per group, when it is released in CheckGroupObsoletion.
        /// </summary>
        public virtual bool OnReportSSNFulfillmentConfirmed()
        {
            return true;
        }

        public override string ToString()
        {
            return _transferGroupId.ToString();
        }

        /// <summary>
        /// Exceptions are written out and not passed back to whatever raised UploadSessionStopped.
        /// </summary>
        private void _handler_UploadSessionStopper(object sender, EventArgs e)
        {
            try
            {
                Log.Log(LogEventType.Warning, TransferEventIds.UserCancelledTransfer, 0);
           }
            catch (Exception ex)
            {
                Logger.WriteException(_userContext, ex); 
            }
        }

    }
}
