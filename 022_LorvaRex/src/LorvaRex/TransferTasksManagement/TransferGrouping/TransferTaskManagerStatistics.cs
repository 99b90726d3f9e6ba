using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.FunctionalSubsystems.WorkingCopies;
using JalraNia.HighLevelLogic.GUI;
using JalraNia.RemoteCommunication;
using JalraNia.RemoteCommunication.Actions;
using JalraNia.RemoteCommunication.Actions.Synchronize;
using JalraNia.RemoteCommunication.RSync;
using LorvaRex.TransferTasksManagement.History;
using Utils;
using Utils.Chronic;

namespace LorvaRex.TransferTasksManagement.TransferGrouping
{
    /// <summary>
    /// Keeps the transfer groups of the signed-in user and the upload tasks in them: it creates the
    /// groups with their XML logs (one file per group in the transfer logs folder), gives out the
    /// task ids, and tells which groups, tasks and oldest task per drive are alive (the shadow copy
    /// cleanup asks). Its QSSN servant asks the server which backups still wait for their
    /// fulfillment report and reports those that have no group here any more, and removes the logs
    /// of ended groups after a week.
    /// </summary>
    public class TransferTaskManagerStatistics : MarshalByRefObject, IUploadTasksStatistics
    {
        private static readonly TimeSpan LogLifetime = TimeSpan.FromDays(7);

        private readonly ILoggedUserContext _userContext;
        private readonly string _transferLogsDir;
        private readonly IRSyncConnector _rsyncConnector;
        private readonly IActionsAbstractFactory _actionsFactory;
        private readonly ISidCredentials _credentials;
        private readonly object _groupsSync = new object();
        private readonly Dictionary<Guid, TransferGroup> _groups = new Dictionary<Guid, TransferGroup>();
        private readonly Dictionary<Guid, TaskRecord> _tasks = new Dictionary<Guid, TaskRecord>();
        private readonly HashSet<Guid> _taskGuids = new HashSet<Guid>();
        private readonly ThreadSafeEventWrapper<EventArgs> _uploadSessionStopped = new ThreadSafeEventWrapper<EventArgs>();
        private readonly TransferStatisticsQSSN _transferStatisticsQSSN;

        public TransferTaskManagerStatistics(ILoggedUserContext userContext, string transferLogsDir, IRSyncConnector rsyncConnector,
            IActionsAbstractFactory actionsFactory, ISidCredentials credentials)
        {
            _userContext = userContext;
            _transferLogsDir = transferLogsDir;
            _rsyncConnector = rsyncConnector;
            _actionsFactory = actionsFactory;
            _credentials = credentials;
            Id = Guid.NewGuid();
            _transferStatisticsQSSN = new TransferStatisticsQSSN(this);
        }

        public Guid Id { get; private set; }

        public bool Valid { get; private set; }

        public ChronServant TransferStatisticsQSSN
        {
            get { return _transferStatisticsQSSN; }
        }

        public void Start()
        {
            Directory.CreateDirectory(_transferLogsDir);
            Valid = true;
        }

        public void Stop()
        {
            Valid = false;
            lock (_groupsSync)
                foreach (TransferGroup group in _groups.Values)
                    group.Log.Close();
        }

        internal object GetTransferGroupsSync()
        {
            return _groupsSync;
        }

        public Guid GenerateNewTaskGuid()
        {
            lock (_groupsSync)
            {
                Guid guid = Guid.NewGuid();
                _taskGuids.Add(guid);
                return guid;
            }
        }

        internal void ReleaseTaskGuid(Guid taskGuid)
        {
            lock (_groupsSync)
                _taskGuids.Remove(taskGuid);
        }

        #region Transfer groups

        public ITransferGroup CreateTransferGroup(ISourceConnection connection, GuiProviderContext guiCtx)
        {
            return CreateTransferGroup(Guid.NewGuid(), connection, guiCtx);
        }

        public ITransferGroup CreateTransferGroup(Guid transferGroup, ISourceConnection connection, GuiProviderContext guiCtx)
        {
            return Recreated(transferGroup) ?? Register(new TransferGroup(_userContext, transferGroup, this, _transferLogsDir, CreateLog(transferGroup), connection, guiCtx));
        }

        public ITransferGroup CreateDbTransferGroup(long backupId, ISourceConnection connection, GuiProviderContext guiCtx)
        {
            return CreateDbTransferGroup(Guid.NewGuid(), backupId, connection, guiCtx);
        }

        public ITransferGroup CreateDbTransferGroup(Guid transferGroup, long backupId, ISourceConnection connection, GuiProviderContext guiCtx)
        {
            return Recreated(transferGroup) ?? Register(new DbTransferGroup(_userContext, transferGroup, this, _transferLogsDir, backupId, CreateLog(transferGroup), connection,
                _rsyncConnector, _actionsFactory, guiCtx));
        }

        public ITransferGroup CreateFilesTransferGroup(long backupId, ISourceConnection connection, GuiProviderContext guiCtx)
        {
            return CreateFilesTransferGroup(Guid.NewGuid(), backupId, connection, guiCtx);
        }

        public ITransferGroup CreateFilesTransferGroup(Guid transferGroup, long fileId, ISourceConnection connection, GuiProviderContext guiCtx)
        {
            return Recreated(transferGroup) ?? Register(new FilesTransferGroup(_userContext, transferGroup, this, _transferLogsDir, fileId, CreateLog(transferGroup), connection,
                _rsyncConnector, _actionsFactory, guiCtx));
        }

        /// <summary>
        /// A live files group of the backup, held open by the returned preparing handle; null when
        /// there is none.
        /// </summary>
        public ITransferGroup FindFileTransferGroup(long fileId, out ITransferGroupPreparingHandle preparingHandle)
        {
            return FindGroup(g => g is FilesTransferGroup && ((FilesTransferGroup)g).SyncFileId == fileId, out preparingHandle);
        }

        public ITransferGroup FindDbTransferGroup(long fileId, out ITransferGroupPreparingHandle preparingHandle)
        {
            return FindGroup(g => g is DbTransferGroup && ((DbTransferGroup)g).DbId == fileId, out preparingHandle);
        }

        public bool ExistsTransferGroup(Guid guid)
        {
            lock (_groupsSync)
                return _groups.ContainsKey(guid);
        }

        public ITransferGroupLog FindTransferLog(Guid transferGroup)
        {
            lock (_groupsSync)
            {
                TransferGroup group;
                return _groups.TryGetValue(transferGroup, out group) ? group.Log : null;
            }
        }

        private ITransferGroupLog CreateLog(Guid transferGroup)
        {
            return new TransferGroupLog(_userContext, this, _transferLogsDir, transferGroup);
        }

        /// <summary>
        /// The live group of that id: the recovery records of one interrupted group each recreate it
        /// under its saved id, and they share one group (and its log file).
        /// </summary>
        private ITransferGroup Recreated(Guid transferGroup)
        {
            lock (_groupsSync)
            {
                TransferGroup group;
                return _groups.TryGetValue(transferGroup, out group) ? group : null;
            }
        }

        private ITransferGroup Register(TransferGroup group)
        {
            lock (_groupsSync)
                _groups[group.TransferGroupId] = group;
            return group;
        }

        private ITransferGroup FindGroup(Func<TransferGroup, bool> predicate, out ITransferGroupPreparingHandle preparingHandle)
        {
            lock (_groupsSync)
            {
                foreach (TransferGroup group in _groups.Values)
                {
                    if (!group.Obsoleted && predicate(group))
                    {
                        preparingHandle = group.CreatePreparingHandle();
                        return group;
                    }
                }
            }
            preparingHandle = null;
            return null;
        }

        internal void OnTransferGroupObsoletion(TransferGroup group)
        {
            lock (_groupsSync)
                _groups.Remove(group.TransferGroupId);
        }

        #endregion

        #region Transfer tasks

        internal void OnTransferTaskCreation(Guid taskId, ITransferTask task, string driveRoot)
        {
            lock (_groupsSync)
                _tasks[taskId] = new TaskRecord(task, driveRoot);
        }

        internal void OnTransferTaskObsoletion(ITransferTask task)
        {
            lock (_groupsSync)
                _tasks.Remove(task.Id);
        }

        public bool ExistsTransferId(Guid guid)
        {
            lock (_groupsSync)
                return _tasks.ContainsKey(guid) || _taskGuids.Contains(guid);
        }

        /// <summary>
        /// Creation time of the oldest live task on the drive; DateTime.MaxValue when there is none.
        /// </summary>
        public DateTime GetOldestTransferTask(string driveRootString)
        {
            lock (_groupsSync)
            {
                DateTime oldest = DateTime.MaxValue;
                foreach (TaskRecord record in _tasks.Values)
                {
                    if (string.Equals(record.DriveRoot, driveRootString, StringComparison.OrdinalIgnoreCase) && record.Task.CreationDate < oldest)
                        oldest = record.Task.CreationDate;
                }
                return oldest;
            }
        }

        #endregion

        public event EventHandler<EventArgs> UploadSessionStopped
        {
            add { _uploadSessionStopped.AddHandler(value); }
            remove { _uploadSessionStopped.RemoveHandler(value); }
        }

        public void OnUploadSessionStopped()
        {
            _uploadSessionStopped.Raise(this, EventArgs.Empty);
        }

        #region Maintenance

        /// <summary>
        /// Asks the server which backups of this machine wait for a fulfillment report and reports
        /// each that has no live group here, with an empty summary. True while groups are alive,
        /// so the servant asks again soon; false when idle or when the server could not be asked.
        /// </summary>
        internal bool CheckTransferGroupsConsistency()
        {
            try
            {
                IQuerySSNRemoteAction query = _actionsFactory.CreateQuerySSNRemoteAction(_credentials.Sid);
                using (IRemoteActionSession session = _rsyncConnector.CreateSingleActionSession())
                {
                    session.PerformAction(query);
                    foreach (Guid group in query.PendingFileBackups.Where(g => !ExistsTransferGroup(g)))
                        session.PerformAction(_actionsFactory.CreateFilesSSNFulfillmentRemoteAction(group, null));
                    foreach (Guid group in query.PendingDbBackups.Where(g => !ExistsTransferGroup(g)))
                        session.PerformAction(_actionsFactory.CreateDbSSNFulfillmentRemoteAction(group, null));
                }
                lock (_groupsSync)
                    return _groups.Count > 0;
            }
            catch (Exception ex)
            {
                Logger.WriteException(_userContext, ex);
                return false;
            }
        }

        /// <summary>
        /// Deletes the logs of groups that are not alive and were last written more than a week
        /// ago.
        /// </summary>
        internal void CheckTransferLogObsoletion()
        {
            if (!Directory.Exists(_transferLogsDir))
                return;
            foreach (string file in Directory.GetFiles(_transferLogsDir, string.Format(TransferGroupLog.LogNameFormat, "*")))
            {
                string name = Path.GetFileName(file);
                Guid group;
                if (!Guid.TryParse(name.Substring(0, name.IndexOf('.')), out group) || ExistsTransferGroup(group))
                    continue;
                try
                {
                    if (DateTime.Now - File.GetLastWriteTime(file) > LogLifetime)
                        File.Delete(file);
                }
                catch (IOException ex)
                {
                    Logger.WriteException(_userContext, ex);
                }
            }
        }

        internal bool TrySendStatistics()
        {
            return CheckTransferGroupsConsistency();
        }

        internal void CleanUpStatistics()
        {
            CheckTransferLogObsoletion();
        }

        #endregion

        private sealed class TaskRecord
        {
            public TaskRecord(ITransferTask task, string driveRoot)
            {
                Task = task;
                DriveRoot = driveRoot;
            }

            public ITransferTask Task { get; private set; }

            public string DriveRoot { get; private set; }
        }
    }
}
