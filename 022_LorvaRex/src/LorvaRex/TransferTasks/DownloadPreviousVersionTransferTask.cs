/*
 * Download task for one stored earlier version of a remote file. Its size comes from the version
 * data, not from the current file. The file action is built by the factory from both the file's
 * database id and the version id. Folder downloads and creating new recovery info throw
 * NotSupportedException. The two other recovery members do nothing, so these tasks add no recovery
 * info.
 */
using System;
using JalraNia.HighLevelLogic;
using JalraNia.HighLevelLogic.GUI;
using JalraNia.HighLevelLogic.SynchronizationDatabaseWrapper;
using JalraNia.RemoteCommunication;
using JalraNia.RemoteCommunication.Actions;
using JalraNia.CrashRecovery;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using RalvoRix.Paths;
using JalraNia.FunctionalSubsystems.Crypt;
using Utils;
using JalraNia.FunctionalSubsystems.LocalDBManagement;

namespace LorvaRex.TransferTasks
{
    /// <summary>
    /// Zadanie ściągnięcia wersji pliku (rodzic wersji dziedziczy z klasy bazowej dla działań związanych w ogólnymi ściąganiami ze zdalnego repozytorium)
    /// </summary>
    internal class DownloadPreviousVersionTransferTask : BaseDownloadTransferTask
    {
        /// <summary>
        /// Wersja do ściągnięcia
        /// </summary>
        private readonly IRemoteFileVersionData _fileVersion;

        /// <summary>
        /// Fabryka akcji kolejki akcji
        /// </summary>
        private readonly IActionsAbstractFactory _actionsFactory;
        public override long Size
        {
            // Reports the size of the chosen version, which can differ from the current file's
            // size.
            get { return _fileVersion.Size; }
        }

        public override long SizeOnCreation
        {
            get
            {
                // Same as Size, because the version data stays fixed for the life of the task.
                return Size;
            }
        }
        #region Konstruktory

        public DownloadPreviousVersionTransferTask(IRemoteFileVersionData fileVersionData,
                                                   CymeVelVisualRemotePath remotePath,
                                                   CymeVelLocalPath localTargetPath,
                                                   IUserQueriesFacade fileSystem,
                                                   IDownloadOverwriteDecisionProvider downloadOverwriteDecisionProvider,
                                                   InternetConnectionChronServant internetConnRetryManager,
                                                   ISynchronizationDatabaseHandlesManager synchronizationDatabaseHandlesManager,
                                                   IGuiDispatcher provider, GuiProviderContext guiCtx,
                                                   int trialNumber, TransferAction action, IActionsAbstractFactory actionsFactory,
                                                   IUploadTasksStatistics statistics,
                                                   ILoggedUserContext context)
            : base(remotePath, localTargetPath, downloadOverwriteDecisionProvider, fileSystem, internetConnRetryManager,
                   synchronizationDatabaseHandlesManager, provider, guiCtx, action, trialNumber, statistics, context)
        {
            _fileVersion = fileVersionData;
            _actionsFactory = actionsFactory;
        }
        #endregion

        #region Implementacja metod wirtualnych z klasy bazowej

        protected override IRemoteAction CreateDownloadFileRemoteAction(long databaseId, string localPathToElement, DownloadActionFileOpenMode mode, EncryptionType encryptionType)
        {
            // databaseId identifies the file, and _fileVersion.Id selects which of its versions is
            // fetched into localPathToElement.
            return _actionsFactory.CreateDownloadPreviousVersionRemoteAction(databaseId, _fileVersion.Id, localPathToElement, mode, encryptionType);
        }

        protected override bool DownloadFolder(string localPathToElement, ApproachToLocalFileOnDownload approach)
        {
            // Reached when the remote element is not a file; the base catch stores the exception
            // in LastException and rethrows it.
            throw new NotSupportedException();
        }

        #endregion

        #region Przywracanie po błędzie

        /// <summary>
        /// Left empty, so no recovery info is suggested for a version download.
        /// </summary>
        public override void SuggestCreatingRecoveryInfo(ICrashRecoveryManager manager)
        {
        }

        /// <summary>
        /// Left empty; there is nothing to rebind.
        /// </summary>
        public override void RebindRecoveryInfo(ICrashRecoveryInfo info, ICrashRecoveryInfoHandle handle, ICrashRecoveryManager manager)
        {
        }

        public override ICrashRecoveryInfo CreateNewRecoveryInfo()
        {
            // Throws because this task type cannot be restored after a crash.
            throw new NotSupportedException();
        }

        #endregion
    }
}
