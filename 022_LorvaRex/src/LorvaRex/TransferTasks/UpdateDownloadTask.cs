using System;
using System.IO;
using JalraNia.CrashRecovery;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.FunctionalSubsystems.Crypt;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.FunctionalSubsystems.WorkingCopies;
using JalraNia.HighLevelLogic;
using JalraNia.HighLevelLogic.BGSynchronizationManagement;
using JalraNia.HighLevelLogic.GUI;
using JalraNia.HighLevelLogic.SynchronizationDatabaseWrapper;
using JalraNia.RemoteCommunication.Actions;
using JalraNia.RemoteCommunication.Actions.Synchronize;
using LorvaRex.TransferTasksResore;
using RalvoRix.Paths;
using Utils;

namespace LorvaRex.TransferTasks
{
    /// <summary>
    /// The update task of two-way synchronization (TransferTasksFactory.CreateUpdateTask): brings
    /// the server's newer content of a synchronized file down to its local path. The content lands
    /// in a temporary file beside the target first (a crash leaves a recovery record that removes
    /// it), the background synchronization ignores the path meanwhile, and the file's revision in
    /// the synchronization database becomes the server's.
    /// </summary>
    internal class UploadTransferTask : BaseDownloadTransferTask
    {
        private const string TemporaryFileSuffix = ".update.tmp";

        private readonly ISynchronizationRoot _synchronizationRoot;
        private readonly ISynchronizationDatabase _database;
        private readonly IActionsAbstractFactory _actionsFactory;
        private readonly ISynchronizationManager _synchronizationManager;
        private readonly IBardLocalPath _tmpPath;
        private readonly IBardLocalPath _partPath;
        private readonly bool _isFirstUpdate;
        private readonly IFileSystemElement _fileToDownload;
        private ITwoWaySynchronizationAction _updateAction;
        private long _revision;

        public UploadTransferTask(IBardVisualRemotePath remotePath, IBardLocalPath localTargetPath, ISynchronizationRoot synchronizationRoot,
            IDownloadOverwriteDecisionProvider downloadOverwriteDecisionProvider, IUserQueriesFacade fileSystem, InternetConnectionChronServant retryManager,
            ISynchronizationDatabaseHandlesManager handlesManager, ITransferGroup transferGroup, IGuiDispatcher guiProvider, GuiProviderContext guiCtx,
            TransferAction action, int trialNumber, IUploadTasksStatistics statistics, ILoggedUserContext context, ISynchronizationDatabase database,
            IActionsAbstractFactory actionsFactory, ISynchronizationManager synchronizationManager)
            : base(remotePath, localTargetPath, downloadOverwriteDecisionProvider, fileSystem, retryManager, handlesManager, guiProvider, guiCtx, action,
                trialNumber, statistics, context)
        {
            _synchronizationRoot = synchronizationRoot;
            _database = database;
            _actionsFactory = actionsFactory;
            _synchronizationManager = synchronizationManager;
            _tmpPath = localTargetPath.GetParent().Combine(localTargetPath.GetFileName() + TemporaryFileSuffix);
            // The download action receives the raw content beside the temporary file first.
            _partPath = _tmpPath.GetParent().Combine(_tmpPath.GetFileName() + FileDownloadRemoteAction.PartialFileSuffix);
            _isFirstUpdate = !File.Exists(localTargetPath.FullPath);
            // The size is the server's, as a plain download's: a new file's first update has no local file yet.
            using (var handle = fileSystem.ObtainFileSystemHandle(remotePath))
                _fileToDownload = handle.GetElement();
        }

        public override long Size
        {
            get { return _fileToDownload is IFile ? ((IFile)_fileToDownload).Size : 0; }
        }

        public override long SizeOnCreation
        {
            get { return Size; }
        }

        protected override IRemoteAction CreateDownloadFileRemoteAction(long databaseId, string localPathToElement, DownloadActionFileOpenMode mode, EncryptionType encryptionType)
        {
            DateTime lastTransferModificationDate = File.Exists(localPathToElement) ? File.GetLastWriteTime(localPathToElement) : DateTime.Now;
            // The revision of the element the base task has just read (a download brings none).
            using (var handle = FileSystem.ObtainFileSystemHandle(RemotePath))
                _revision = handle.GetElement().Revision;
            _updateAction = _actionsFactory.CreateUpdateAction(databaseId, localPathToElement, _tmpPath.FullPath, lastTransferModificationDate);
            return _updateAction;
        }

        protected override bool DownloadFolder(string localPathToElement, ApproachToLocalFileOnDownload approach)
        {
            if (approach == ApproachToLocalFileOnDownload.Ignore)
                return false;
            Directory.CreateDirectory(localPathToElement);
            return true;
        }

        protected override void TrySingleTransfer()
        {
            _synchronizationManager.StartIgnoringFile(LocalPath);
            _synchronizationManager.StartIgnoringFile(_tmpPath);
            _synchronizationManager.StartIgnoringFile(_partPath);
            try
            {
                base.TrySingleTransfer();
            }
            finally
            {
                _synchronizationManager.StopIgnoringFile(_partPath);
                _synchronizationManager.StopIgnoringFile(_tmpPath);
                _synchronizationManager.StopIgnoringFile(LocalPath);
            }
        }

        protected override void OnCompletedSuccessfully()
        {
            // A new file is recorded as it came, so that a deletion on the server before the next pass reaches it too.
            if (_updateAction != null && !_database.FileExistsInDatabase(LocalPath))
                _database.AddToSynchronizationAsNonRoot(LocalPath, RemotePath, LocalElementStatus.LocalFile, LastTransferStatus.Synchronized,
                    File.GetLastWriteTime(LocalPath.FullPath), null);
            if (_updateAction != null)
                _database.UpdateRevision(LocalPath, _revision);
            base.OnCompletedSuccessfully();
        }

        public override ICrashRecoveryInfo CreateNewRecoveryInfo()
        {
            return new UpdateTransferTaskRecoveryInfo(_tmpPath, LocalPath, _isFirstUpdate);
        }

        /// <summary>
        /// An update that leaves the queue failed takes away its temporary and partial files, which the synchronization
        /// no longer ignores (a cut one is hibernated and keeps its recovery record, which removes them).
        /// </summary>
        public override void OnRemovedFromQueue(bool ommited)
        {
            base.OnRemovedFromQueue(ommited);
            if (QueueStatus != QueueStatus.ComletedOrFailed || Status == TransferStatus.Completed || !File.Exists(_tmpPath.FullPath))
                return;
            File.Delete(_tmpPath.FullPath);
            File.Delete(_partPath.FullPath);
        }
    }
}
