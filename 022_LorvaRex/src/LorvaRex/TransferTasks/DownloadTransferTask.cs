/*
 * Download of the current remote file or folder into a local path. The remote element is read once
 * at construction so Size can report it, and the constructor also records whether the local target
 * already existed. Files are fetched through a download action from the factory, and folders are
 * created locally. The task creates recovery info, and after a failed run it removes its partial
 * files when it leaves the queue.
 */
using System.IO;
using RalvoRix.Paths;
using JalraNia.FunctionalSubsystems.Crypt;
using JalraNia.HighLevelLogic;
using JalraNia.HighLevelLogic.GUI;
using JalraNia.HighLevelLogic.SynchronizationDatabaseWrapper;
using JalraNia.RemoteCommunication.Actions;
using JalraNia.CrashRecovery;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using LorvaRex.TransferTasksResore;
using Utils;

namespace LorvaRex.TransferTasks
{
    /// <summary>
    /// Zadanie ściągnięcia
    /// </summary>
    internal class DownloadTransferTask : BaseDownloadTransferTask
    {
        /// <summary>
        /// A copy separate from the base class's private field, read at construction; the base
        /// reads the element again on each attempt.
        /// </summary>
        private IFileSystemElement _fileToDownload;
        private IActionsAbstractFactory _actionsFactory;
        /// <summary>
        /// Captured before any download, so cleanup can tell an empty target this task made from
        /// one that was already there.
        /// </summary>
        private readonly bool _targetExisted;

        public override long Size
        {
            get
            {
                if (_fileToDownload is IFile)
                {
                    return ((IFile) _fileToDownload).Size;
                }

                // Folders report 0 bytes.
                return 0;
            }
        }

        /// <summary>
        /// Wielkość, którą ściągamy
        /// </summary>
        public override long SizeOnCreation
        {
            get
            {
                return Size;
            }
        }

        #region Konstruktory

        public DownloadTransferTask(CymeVelVisualRemotePath remotePath, CymeVelLocalPath localTargetPath,
                                    IDownloadOverwriteDecisionProvider downloadOverwriteDecisionProvider,
                                    IUserQueriesFacade fileSystem, InternetConnectionChronServant retryManager,
                                    ISynchronizationDatabaseHandlesManager dbManager,
                                    IGuiDispatcher provider, GuiProviderContext guiCtx,
                                    TransferAction action, int trialNumber, IActionsAbstractFactory actionsFactory,
                                    IUploadTasksStatistics statistics, ILoggedUserContext context)
            : base(remotePath, localTargetPath,
                   downloadOverwriteDecisionProvider, fileSystem, retryManager, dbManager, provider, guiCtx, action, trialNumber,
                   statistics,
                   context)
        {
            using (var handle = fileSystem.ObtainFileSystemHandle(remotePath))
            {
                _fileToDownload = handle.GetElement();
                _actionsFactory = actionsFactory;
            }
            _targetExisted = File.Exists(localTargetPath.FullPath);
        }

        #endregion

        #region Overriden methods

        protected override IRemoteAction CreateDownloadFileRemoteAction(long databaseId, string localPathToElement, DownloadActionFileOpenMode mode, EncryptionType encryptionType)
        {
            // mode and encryptionType come from the approach and the remote element chosen in the
            // base TrySingleTransfer.
            return _actionsFactory.CreateDownloadRemoteAction(databaseId, localPathToElement, mode, encryptionType);
        }

        /// <summary>
        /// Returns false only for Ignore, and the base class then stops the task; Overwrite keeps
        /// an existing folder (and creates a missing one) and refreshes its parameters.
        /// </summary>
        protected override bool DownloadFolder(string localPathToElement, ApproachToLocalFileOnDownload approach)
        {
            switch (approach)
            {
                case ApproachToLocalFileOnDownload.Ignore:
                    return false;
                case ApproachToLocalFileOnDownload.Resume:
                    // The base handles Resume itself only for files, so a folder with Resume ends
                    // up here.
                    throw new System.NotSupportedException();
                case ApproachToLocalFileOnDownload.Overwrite:
                case ApproachToLocalFileOnDownload.Create:
                    // CreateDirectory does nothing for a folder that already exists, so Overwrite
                    // and Create share this path.
                    Directory.CreateDirectory(localPathToElement);
                    break;
                default:
                    throw new System.InvalidOperationException(string.Format("{0}", approach));
            }

            // Uses the element read at construction for the date and attributes.
            SetDirectoryParameters(localPathToElement, _fileToDownload);
            return true;
        }

        public override ICrashRecoveryInfo CreateNewRecoveryInfo()
        {
            return new DownloadTransferTaskRecoveryInfo(this);
        }

        /// <summary>
        /// A download that leaves the queue failed takes away its partial files, and the empty target it made
        /// at its start for the recovery of a cut download (a cut one is hibernated and keeps them).
        /// </summary>
        public override void OnRemovedFromQueue(bool ommited)
        {
            base.OnRemovedFromQueue(ommited);
            // The partial file is the target path followed by PartialFileSuffix.
            string partPath = LocalPath.FullPath + FileDownloadRemoteAction.PartialFileSuffix;
            // Cleans up only a task whose queue status is ComletedOrFailed, whose status is not
            // Completed, and whose partial file still exists.
            if (QueueStatus != QueueStatus.ComletedOrFailed || Status == TransferStatus.Completed || !File.Exists(partPath))
                return;
            var target = new FileInfo(LocalPath.FullPath);
            // For example, a target that did not exist at construction and now has length 0 is
            // deleted; an empty file that existed before is kept.
            if (!_targetExisted && target.Exists && target.Length == 0)
                target.Delete();
            File.Delete(partPath);
            // A second file with the suffix doubled is removed as well; File.Delete does not throw
            // when the file is absent.
            File.Delete(partPath + FileDownloadRemoteAction.PartialFileSuffix);
        }

        #endregion
    }
}
