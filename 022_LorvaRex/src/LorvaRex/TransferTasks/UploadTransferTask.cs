/*
 * Upload task that builds either an add action or an overwrite action through the factory. Each
 * action receives the MIME type and the content stream from the source connection, and the
 * attributes packed into a byte. A folder gets a null stream. Opening the stream also sets
 * LastModificationTime from the source. Recovery info stores the group id, the original creation
 * time, the VSS flag and the GUI context. When removed from the queue, the task logs an omission
 * unless it finished or failed, then removes itself from its transfer group.
 */
using System;
using System.IO;
using RalvoRix;
using RalvoRix.Paths;
using JalraNia.FunctionalSubsystems.Crypt;
using JalraNia.HighLevelLogic;
using JalraNia.HighLevelLogic.GUI;
using JalraNia.HighLevelLogic.SynchronizationDatabaseWrapper;
using JalraNia.RemoteCommunication;
using JalraNia.RemoteCommunication.Actions;
using JalraNia.RemoteCommunication.Actions.Upload;
using JalraNia.CrashRecovery;
using JalraNia.FunctionalSubsystems.WorkingCopies;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using LorvaRex.TransferTasksResore;
using Utils;

namespace LorvaRex.TransferTasks
{
    /// <summary>
    /// Zadanie uploadu
    /// </summary>
    internal class UploadTransferTask2 : BaseUploadTransferTask
    {
        #region Składowe

        private readonly IActionsAbstractFactory _actionsFactory;
        #endregion

        /// <summary>
        /// Given at construction and passed on only into the recovery info.
        /// </summary>
        private DateTime _originalCreationTime;
        public DateTime OriginalCreationTime
        {
            get { return _originalCreationTime; }
        }

        private ISourceConnection _sourceConnection;

        public UploadTransferTask2(IFSInfo localElement, CymeVelVisualRemotePath remoteFolder, String remoteName,
                                  TransferAction transferAction,
                                  IUploadOverwriteDecisionProvider uploadOverwriteDecisionProvider,
                                  InternetConnectionChronServant retryManager, IUserQueriesFacade queriesManager,
                                  ISynchronizationDatabase synchronizationDatabase, IGuiDispatcher guiProvider,
                                  ISynchronizationDatabaseHandlesManager synchDbHandlesManager,
                                  ITransferToken token, int trialNumber, RemoteFileDescription remoteFileDescription, bool forceVSS, IActionsAbstractFactory actionsFactory,
                                  ITransferGroup transferGroup, DateTime originalCreationTime, ISourceConnection sourceConnection, IUploadTasksStatistics statistics, ILoggedUserContext context)
            : base(localElement, remoteFolder, remoteName, transferAction, uploadOverwriteDecisionProvider, retryManager,
                   queriesManager, synchronizationDatabase, guiProvider, synchDbHandlesManager, token, trialNumber, remoteFileDescription, forceVSS,
                   transferGroup, statistics, context)
        {
            _actionsFactory = actionsFactory;
            _originalCreationTime = originalCreationTime;
            _sourceConnection = sourceConnection;
        }

        #region abstract methods' implementation

        protected override IUploadRemoteAction CreateAddNewElementUploadAction(long parentId, IFSInfo info, bool isFolder)
        {
            // The add path passes the local last write time as it is; the overwrite path below
            // converts it to UTC first.
            return _actionsFactory.CreateAddRegularFileRemoteAction(parentId, 
                RemotePath.GetFileName(), 
                info.LastWriteTime, 
                (byte)RalvoRix.Extensions.FileAttributesToSbyte(info.Attributes), 
                isFolder,
                _sourceConnection.GetMimeType(LocalPath), 
                ObtainWorkingCopy(isFolder, LocalPath, Token),
                RemoteFileDescription);
        }

        protected override IUploadRemoteAction CreateOverwriteUploadAction(IFileSystemElement existingElement,
                                                                           IFSInfo info, bool isFolder)
        {
            // The existing element's database id selects which server file is overwritten.
            return _actionsFactory.CreateOverwriteFileRemoteAction(existingElement.DatabaseId.Value, 
                info.LastWriteTime.ToUniversalTime(), 
                (byte)RalvoRix.Extensions.FileAttributesToSbyte(info.Attributes), 
                isFolder,
                _sourceConnection.GetMimeType(LocalPath), 
                ObtainWorkingCopy(isFolder, LocalPath, Token),
                RemoteFileDescription);
        }

        private Stream ObtainWorkingCopy(bool isFolder, CymeVelLocalPath filePath, ITransferToken token)
        {
            if (!isFolder)
            {
                // ForceVSS true gives UseOnly; otherwise the source falls back to the original
                // file when the VSS copy is invalid.
                var result = _sourceConnection.GetFileStream(filePath, ForceVSS ? VssUsageMode.UseOnly : VssUsageMode.FallbackOnOriginalOnInvalidVss, Id, TransferGroup, token);
                // The time comes from the opened source rather than from info, so it matches the
                // content that is actually sent.
                LastModificationTime = result.LastModificationTime;
                return result.FileStream;
            }
            else
            {
                // Folders carry no content stream.
                return null;
            }
        }

        #endregion

        #region Przywracanie po błędzie

        public override ICrashRecoveryInfo CreateNewRecoveryInfo()
        {
            // ForceVSS and the original creation time are stored so a restored task opens its
            // source the same way.
            return new UploadTransferTaskRecoveryInfo(this, TransferGroup.TransferGroupId, _originalCreationTime, ForceVSS, GuiContext);
        }

        #endregion

        #region Interfejs klienta

        public override void OnRemovedFromQueue(bool ommited)
        {
            base.OnRemovedFromQueue(ommited);
            // Any other status, such as a task removed before it ran, is logged as TransferOmitted
            // with 0.
            if (Status != TransferStatus.Finished &&
                Status != TransferStatus.Error)
            {
                TransferGroup.Log.Log(LogEventType.Information, LocalPath, TransferEventIds.TransferOmitted, 0);
            }
            // Runs for every status, so the group never keeps a removed task.
            TransferGroup.DeleteTransferTask(Id);
        }

        #endregion

    }
}
