namespace LorvaRex
{
    using System;
    using RalvoRix.Paths;
    using JalraNia.FunctionalSubsystems.LocalDBManagement;
    using JalraNia.FunctionalSubsystems.TransferTasksManagement;
    using JalraNia.FunctionalSubsystems.WorkingCopies;
    using JalraNia.HighLevelLogic;
    using JalraNia.HighLevelLogic.BGSynchronizationManagement;
    using JalraNia.HighLevelLogic.GUI;
    using JalraNia.HighLevelLogic.SynchronizationDatabaseWrapper;
    using JalraNia.RemoteCommunication;
    using JalraNia.RemoteCommunication.Actions;
    using LorvaRex.TransferTasks;
    using global::Utils;
    /// <summary>
    /// The transfer tasks factory.
    /// </summary>
    public class TransferTasksFactory : ITransferTasksFactory
    {
        /// <summary>
        /// The file system.
        /// </summary> 
        private readonly IUserQueriesFacade fileSystem;
        /// <summary>
        /// The retryManager
        /// </summary> 
        private readonly InternetConnectionChronServant retryManager;
        /// <summary>
        /// The database.
        /// </summary> 
        private readonly ISynchronizationDatabase database;

        /// <summary>
        /// The gui provider.
        /// </summary> 
        private readonly IGuiDispatcher guiProvider;
        /// <summary>
        /// The handle  manager
        /// </summary> 
        private readonly ISynchronizationDatabaseHandlesManager handlesManager;

        /// <summary>
        /// The actions  factory
        /// </summary> 
        private readonly IActionsAbstractFactory actionsFactory;      
        /// <summary>
        /// The synchronization manager
        /// </summary> 
        private ISynchronizationManager m_synchronizationManager;

        /// <summary>
        /// The transfer task manager statistics.
        /// </summary>
        private readonly IUploadTasksStatistics transferTaskManagerStatistics;

        /// <summary>
        /// The logged user context.
        /// </summary>
        private ILoggedUserContext loggedUserContext;

        /// <summary>
        /// Initializes a new instance of the <see cref="TransferTasksFactory"/> class.
        /// </summary>
        /// <param name="fileSystem">
        /// The file system.
        /// </param>
        /// <param name="retryManager">
        /// The retry Manager.
        /// </param>
        /// <param name="database">
        /// The database.
        /// </param>
        /// <param name="provider">
        /// The provider.
        /// </param>
        /// <param name="handlesManager">
        /// The handles Manager.
        /// </param>
        /// <param name="actionsFactory">
        /// The actions Factory.
        /// </param>
        /// <param name="transferTaskManagerStatistics">
        /// The transfer Task Manager Statistics.
        /// </param>
        /// <param name="context">
        /// The context.
        /// </param>
        public TransferTasksFactory(IUserQueriesFacade fileSystem, InternetConnectionChronServant retryManager, ISynchronizationDatabase database, IGuiDispatcher provider, ISynchronizationDatabaseHandlesManager handlesManager, IActionsAbstractFactory actionsFactory, IUploadTasksStatistics transferTaskManagerStatistics, ILoggedUserContext context)
        {
            this.fileSystem = fileSystem;
            this.retryManager = retryManager;
            this.database = database;
            this.guiProvider = provider;
            this.handlesManager = handlesManager;
            this.actionsFactory = actionsFactory;
            this.transferTaskManagerStatistics = transferTaskManagerStatistics;
            this.loggedUserContext = context;
        }

        /// <summary>
        /// The initialize.
        /// </summary>
        /// <param name="synchronizationManager">The synchronization manager.</param>
        public void Initialize(ISynchronizationManager synchronizationManager)
        {
            this.m_synchronizationManager = synchronizationManager;
        }

        /// <summary>
        /// Creates the commit task.
        /// </summary>
        /// <param name="localPath">The local path.</param>
        /// <param name="localElement">The local element.</param>
        /// <param name="targetRemotePathBase">The target remote path.</param>
        /// <param name="remoteName">Name of the remote.</param>
        /// <param name="transferAction">The transfer action.</param>
        /// <param name="addItemEffect">The add item effect.</param>
        /// <param name="uploadOverwriteDecisionProvider">The upload overwrite decision provider.</param>
        /// <param name="remoteFileDescription">The remote file description.</param>
        /// <param name="forceVSS">if set to <c>true</c> [force VSS].</param>
        /// <param name="token">The transfer token.</param>
        /// <param name="trialNumber">The trial Number.</param>
        /// <param name="transferGroup">The transfer Group.</param>
        /// <returns>
        /// The <see cref="IUploadTransferTask" />.
        /// </returns>
        public IUploadTransferTask CreateCommitTask(IBardLocalPath localPath, IFSInfo localElement, IBardVisualRemotePath targetRemotePathBase, string remoteName, TransferAction transferAction, AddItemEffect addItemEffect, IUploadOverwriteDecisionProvider uploadOverwriteDecisionProvider, RemoteFileDescription remoteFileDescription, bool forceVSS, ITransferToken token, int trialNumber, ITransferGroup transferGroup)
        {
            // Commit tasks are built as overwrite-aware uploads and, unlike plain uploads, take
            // the synchronization manager, so Initialize must have run before this is called or
            // the task receives a null manager.
            var result = new OverwriteAwareUploadTask(localElement, targetRemotePathBase, remoteName, transferAction, uploadOverwriteDecisionProvider, this.retryManager, this.fileSystem, this.database, this.guiProvider, this.handlesManager, token, trialNumber, remoteFileDescription, forceVSS, transferGroup, this.transferTaskManagerStatistics, this.loggedUserContext, this.actionsFactory, this.m_synchronizationManager);
            // Attaching right after construction means the group already holds the task before the
            // caller can start it, so no status change is missed by the group.
            this.AttachTaskToGroup(transferGroup, result);
            return result;
        }

        /// <summary>
        /// Creates the upload task.
        /// </summary>
        /// <param name="localPath">The local path.</param>
        /// <param name="localElement">The local element.</param>
        /// <param name="targetRemotePathBase">The target remote path.</param>
        /// <param name="remoteName">Name of the remote.</param>
        /// <param name="transferAction">The transfer action.</param>
        /// <param name="addItemEffect">The add item effect.</param>
        /// <param name="uploadOverwriteDecisionProvider">The upload overwrite decision provider.</param>
        /// <param name="remoteFileDescription">The remote file description.</param>
        /// <param name="forceVSS">if set to <c>true</c> [force VSS].</param>
        /// <param name="token">The transfer token.</param>
        /// <param name="trialNumber">The trial Number.</param>
        /// <param name="transferGroup">The transfer Group.</param>
        /// <param name="originalCreationTime">The original Creation Time.</param>
        /// <returns>
        /// The <see cref="IUploadTransferTask" />.
        /// </returns>
        public IUploadTransferTask CreateUploadTask(IBardLocalPath localPath, IFSInfo localElement, IBardVisualRemotePath targetRemotePathBase, string remoteName, TransferAction transferAction, AddItemEffect addItemEffect, IUploadOverwriteDecisionProvider uploadOverwriteDecisionProvider, RemoteFileDescription remoteFileDescription, bool forceVSS, ITransferToken token, int trialNumber, ITransferGroup transferGroup, DateTime originalCreationTime)
        {
            // The source connection is read from the group here, so transferGroup must not be
            // null; unlike commit tasks this one is not given the synchronization manager.
            var result = new UploadTransferTask2(localElement, targetRemotePathBase, remoteName, transferAction, uploadOverwriteDecisionProvider, this.retryManager, this.fileSystem, this.database, this.guiProvider, this.handlesManager, token, trialNumber, remoteFileDescription, forceVSS, this.actionsFactory, transferGroup, originalCreationTime, transferGroup.SourceConnection, this.transferTaskManagerStatistics, this.loggedUserContext);
            // Every upload task joins its group and leaves it again on success, failure or
            // disposal.
            this.AttachTaskToGroup(transferGroup, result);
            return result;
        }

        /// <summary>
        /// The attach task to group.
        /// </summary>
        /// <param name="transferGroup">The transfer group.</param>
        /// <param name="task">The task.</param>
        private void AttachTaskToGroup(ITransferGroup transferGroup, RsyncTransferTask task)
        {
            // The task is added before the handlers are wired, so a removal can never precede the
            // add for this task.
            transferGroup.AddTransferTask(task);
            // Disposal removes the task by id whatever its status, so a task dropped while still
            // queued or running also leaves the group.
            task.Disposed += (e, sender) =>
            {
                // Removal can run more than once for one task (on success or failure, then again
                // on disposal), so DeleteTransferTask is relied on to accept an id already
                // removed.
                transferGroup.DeleteTransferTask(task.Id); 
            };
            // Every update is checked, but only the two final statuses and a refusal as a duplicate
            // (the task never runs) remove the task; paused, queued or running tasks stay in the group.
            task.Updated += (e, sender) =>
            {
                // The status is read from the event argument's task rather than the captured task,
                // which matters only if the two differ.
                if (sender.Task.QueueStatus == QueueStatus.Failed || sender.Task.QueueStatus == QueueStatus.QS_DUPLICATE)
                {
                    transferGroup.DeleteTransferTask(task.Id); 
                }
                // Both final statuses lead to the same removal; they are separate checks, so at
                // most one can match for a given status.
                if (sender.Task.QueueStatus == QueueStatus.Successful)
                {
                    transferGroup.DeleteTransferTask(task.Id);
                }
            };
        }

        /// <summary>
        /// Creates the download previous version task.
        /// </summary>
        /// <param name="versionData">The version data.</param>
        /// <param name="remotePath">The remote path.</param>
        /// <param name="localTargetPath">The local target path.</param>
        /// <param name="downloadOverwriteDecisionProvider">The download overwrite decision provider.</param>
        /// <param name="trialNumber">The trial Number.</param>
        /// <param name="guiCtx">The gui context.</param>
        /// <returns>
        /// The <see cref="IDownloadTransferTask"/>.
        /// </returns>
        public IDownloadTransferTask CreateDownloadPreviousVersionTask(IRemoteFileVersionData versionData, IBardVisualRemotePath remotePath, IBardLocalPath localTargetPath, IDownloadOverwriteDecisionProvider downloadOverwriteDecisionProvider, int trialNumber, GuiProviderContext guiCtx)
        {
            // Restore tasks always use TransferAction.Restore whatever the caller wants, and they
            // are never attached to a group, so no group tracks their completion.
            var result = new DownloadPreviousVersionTransferTask(versionData, remotePath, localTargetPath, this.fileSystem, downloadOverwriteDecisionProvider, this.retryManager, this.handlesManager, this.guiProvider, guiCtx, trialNumber, TransferAction.Restore, this.actionsFactory, this.transferTaskManagerStatistics, this.loggedUserContext);
            return result;
        }

        /// <summary>
        /// The create download task.
        /// </summary>
        /// <param name="remotePath">The remote path.</param>
        /// <param name="localTargetPath">The local target path.</param>
        /// <param name="downloadOverwriteDecisionProvider">The download overwrite decision provider.</param>
        /// <param name="action">The action.</param>
        /// <param name="trialNumber">The trial number.</param>
        /// <param name="guiCtx">The gui context.</param>
        /// <returns>
        /// The <see cref="IDownloadTransferTask" />.
        /// </returns>
        public IDownloadTransferTask CreateDownloadTask(IBardVisualRemotePath remotePath, IBardLocalPath localTargetPath, IDownloadOverwriteDecisionProvider downloadOverwriteDecisionProvider, TransferAction action, int trialNumber, GuiProviderContext guiCtx)
        {
            // Plain downloads belong to no group and get no database, so nothing removes them from
            // a group when they finish.
            var result = new DownloadTransferTask(remotePath, localTargetPath, downloadOverwriteDecisionProvider, this.fileSystem, this.retryManager, this.handlesManager, this.guiProvider, guiCtx, action, trialNumber, this.actionsFactory, this.transferTaskManagerStatistics, this.loggedUserContext);
            return result;
        }

        /// <summary>
        /// The create update task.
        /// </summary>
        /// <param name="remotePath">The remote path.</param>
        /// <param name="localTargetPath">The local target path.</param>
        /// <param name="synchronizationRoot">The synchronization Root.</param>
        /// <param name="transferGroup">The transfer Group.</param>
        /// <param name="downloadOverwriteDecisionProvider">The download Overwrite Decision Provider.</param>
        /// <param name="action">The action.</param>
        /// <param name="trialNumber">The trial Number.</param>
        /// <param name="guiCtx">The gui Ctx.</param>
        /// <returns>
        /// The <see cref="IDownloadTransferTask"/>.
        /// </returns>
        public IDownloadTransferTask CreateUpdateTask(IBardVisualRemotePath remotePath, IBardLocalPath localTargetPath, ISynchronizationRoot synchronizationRoot, ITransferGroup transferGroup, IDownloadOverwriteDecisionProvider downloadOverwriteDecisionProvider, TransferAction action, int trialNumber, GuiProviderContext guiCtx)
                {
                    // The update task is typed as a download result but built from
                    // UploadTransferTask; it is the only download-side task given the database and
                    // synchronization manager, so Initialize must precede it.
                    var result = new UploadTransferTask(remotePath, localTargetPath, synchronizationRoot, downloadOverwriteDecisionProvider, this.fileSystem, this.retryManager, this.handlesManager, transferGroup, this.guiProvider, guiCtx, action, trialNumber, this.transferTaskManagerStatistics, this.loggedUserContext, this.database, this.actionsFactory, this.m_synchronizationManager);
                    // Attaching here means update tasks leave their group on success, failure or
                    // disposal, as upload and commit tasks do.
                    this.AttachTaskToGroup(transferGroup, result);
                    return result;
                }
            }
        }
