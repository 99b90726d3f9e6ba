/*
 * Builds the concrete remote action objects behind IActionsAbstractFactory, with one factory
 * method per operation: move, rename, remove, share, synchronization, version control, upload,
 * download, reporting and scheduling. Every method passes the logged user context received in the
 * constructor to the new action as its first argument. It then returns the action without running
 * it, so callers decide when to execute it. Methods that move file content get a stream decorator
 * provider for the requested encryption type from the shared provider factory. The two upload
 * paths first pass the requested package compression flag through the compression feature. The
 * factory holds no state beyond these three references.
 */
using System;
using System.Collections.Generic;
using System.IO;
using JalraNia.FunctionalSubsystems;
using JalraNia.FunctionalSubsystems.Crypt;
using JalraNia.FunctionalSubsystems.Reporting;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.RemoteCommunication;
using JalraNia.RemoteCommunication.Actions;
using JalraNia.RemoteCommunication.Actions.Modify;
using JalraNia.RemoteCommunication.Actions.Remove;
using JalraNia.RemoteCommunication.Actions.Share;
using JalraNia.RemoteCommunication.Actions.Synchronize;
using JalraNia.RemoteCommunication.Actions.Upload;
using JalraNia.RemoteCommunication.Actions.VersionControl;
using LorvaRex.RSync.RemoteActions.Reporting;
using LorvaRex.RSync.RemoteActions.Synchronization;
using LorvaRex.RSync.RemoteActions.Upload;
using Utils;
using RalvoRix.Paths;

namespace LorvaRex.ServerActions
{
	public class RemoteActionsFactory : IActionsAbstractFactory
	{
		/// <summary>
		/// Only stores the three collaborators and validates none of them. A null argument goes
		/// unnoticed until a method dereferences it: a null compressionFeature fails only in the
		/// two upload methods, and a null factory only in the methods that ask it for a provider.
		/// </summary>
		public RemoteActionsFactory(ILoggedUserContext userContext, IStreamDecoratorProviderFactory factory, AbstractPackageCompressionFeature compressionFeature)
		{
			m_StreamDecoratorProviderFactory = factory;
		    m_CompressionFeature = compressionFeature;
		    m_UserContext = userContext;
		}

		public IMoveFileAction CreateMoveFileAction(long fileId, long newParentId, bool withOverwrite)
		{
			// The withOverwrite flag is forwarded unchanged, and this method does no name or
			// parent check of its own.
			return new MoveFileRemoteAction(m_UserContext, fileId, newParentId, withOverwrite);
		}

        public IChangeFileNameAction CreateChangeFileNameAction(long fileId, string newElementName)
        {
            return new ChangeFileNameAction(m_UserContext, fileId, newElementName);
        }

		public IRemoveAction CreateRemoveAction(ICollection<long> fileIds)
		{
			// The fileIds collection reference is handed over as given, and this method makes no
			// copy of it.
			return new RemoveFilesAction(m_UserContext, fileIds);
		}

		public IRemoveAction CreateRemoveAllPreviousVersionsAction(ICollection<long> fileIds)
		{
			// Returns the same IRemoveAction contract as CreateRemoveAction, so callers cannot
			// tell the two apart by type; only the concrete class built here differs.
			return new DeleteAllPreviousVersionsRemoteAction(m_UserContext, fileIds);
		}

		public IRemovePreviousVersionAction CreateRemoveFileVersionAction(long fileId, long versionId)
		{
			return new RemoveFileVersionAction(m_UserContext, fileId, versionId);
		}

		public IRemoteAction CreateAlterFilePrivilegesAction(long fileId, string groupName, bool groupRead, bool groupWrite, bool othersRead,
		                                                     bool othersWrite)
		{
			return new AlterFilePrivilegesRemoteAction(m_UserContext, fileId, groupName, groupRead, groupWrite, othersRead, othersWrite);
		}

		public IRemoteAction CreateChangeFileOwnerAction(long fileId, string owner)
		{
			return new ChangeFileOwnerAction(m_UserContext, fileId, owner);
		}

        public IShareWithUserAction CreateShareWithUserAction(long fileId, string userLogin, bool readPrivilege, bool writePrivilege)
		{
			return new ShareWithUserAction(m_UserContext, fileId, userLogin, readPrivilege, writePrivilege);
		}

		public IUnshareWithUserAction CreateUnshareWithUserAction(long fileId, string userLogin)
		{
			return new UnshareWithUserAction(m_UserContext, fileId, userLogin);
		}

		public IUnshareWithAllUsersAction CreateUnshareWithAllUsersAction(long fileId)
		{
			return new UnshareWithAllUsersAction(m_UserContext, fileId);
		}

		public IAddSynchronizationRootAction CreateAddSynchronizationRootAction(long fileId, string sid, string scheduleName)
		{
			return new AddSynchronizationRootRemoteAction(m_UserContext, fileId, sid, scheduleName);
		}

		public IRemoveSynchronizationRootAction CreateRemoveSynchronizationRootAction(long fileId, string sid)
		{
			return new RemoveSyncRootAction(m_UserContext, fileId, sid);
		}

        public IUpdateSynchronizationRootAction CreateMigrateSynchronizationRootAction(string remotePath, string scheduleName)
		{
            return new MigrateSynchronizationRootAction(m_UserContext, remotePath, scheduleName);
		}

		public ISSNActRemoteAction CreateFilesSSNActRemoteAction(Guid transferGroup, long fileId)
		{
			// The file and database variants share the ISSNActRemoteAction return type. They
			// differ only in the concrete action and in whether the long argument is a file id or
			// a backup id.
			return new FilesSynchronizationRemoteAction(m_UserContext, transferGroup, fileId);
		}
        public ISSNActRemoteAction CreateDbSSNActRemoteAction(Guid transferGroup, long backupId)
		{
			return new SynchronizationSatisfactionAction(m_UserContext, transferGroup, backupId);
		}

		public ISSNFulfillmentRemoteAction CreateFilesSSNFulfillmentRemoteAction(Guid transferGroup, long fileId,
		                                                             ITransferGroupLog transferLog)
		{
			// Each fulfillment kind comes in two overloads, one taking an element id (fileId or
			// backupId) and one without it further down. Both overloads forward the same transfer
			// group and transfer log.
			return new SsnFulfillmentRemoteAction(m_UserContext, transferGroup, fileId, transferLog);
		}

		public ISSNFulfillmentRemoteAction CreateDbSSNFulfillmentRemoteAction(Guid transferGroup, long backupId,
		                                                                      ITransferGroupLog transferLog)
		{
			return new DbSsnFulfillmentAction(m_UserContext, transferGroup, backupId, transferLog);
		}

        public ISSNFulfillmentRemoteAction CreateFilesSSNFulfillmentRemoteAction(Guid transferGroup, ITransferGroupLog transferLog)
		{
			// This overload has no file id and builds the same SsnFulfillmentRemoteAction class
			// through its shorter constructor.
			return new SsnFulfillmentRemoteAction(m_UserContext, transferGroup, transferLog);
		}

		public ISSNFulfillmentRemoteAction CreateDbSSNFulfillmentRemoteAction(Guid transferGroup, ITransferGroupLog transferLog)
		{
			return new DbSsnFulfillmentAction(m_UserContext, transferGroup, transferLog);
		}

		public IQuerySSNRemoteAction CreateQuerySSNRemoteAction(string sid)
		{
			return new QuerySsnRemoteAction(m_UserContext, sid);
		}

		public IRemoteAction CreateUpdateSynchronizationRootAction(long fileTaskId, string scheduleName)
		{
			return new UpdateSynchronizationRootAction(m_UserContext, fileTaskId, scheduleName);
		}

		public IRemoteAction CreateUpdateDatabaseRootAction(long dbTaskId, string scheduleName)
		{
			return new UpdateDbBackupScheduleAction(m_UserContext, dbTaskId, scheduleName);
		}

		public ITurnOnVersionControlAction CreateTurnOnVersionCtrlAction(long fileId)
		{
			return new TurnOnVersionControlAction(m_UserContext, fileId);
		}

		public ITurnOffVersionControlAction CreateTurnOffVersionCtrlAction(long fileId)
		{
			return new TurnOffVersionControlAction(m_UserContext, fileId);
		}

		public IAddRemoteAction CreateEmptyDamagedFileAction(long parentId, string fileName, EncryptionType encryptionType)
		{
			// The description is created fresh with the requested encryption and two false flags.
			// The decorator provider is fetched for that same encryption type, so the description
			// and the provider cannot disagree.
			return new AddEmptyDamagedFileAction(m_UserContext,parentId, fileName, new RemoteFileDescription(encryptionType, false, false),m_StreamDecoratorProviderFactory.GetProvider(encryptionType));
		}

		public IAddRemoteAction CreateAddNewFolderAction(long parentId, string folderName, EncryptionType encryptionType)
		{
			// Folder creation stamps the current UTC time and a literal zero. Only the encryption
			// type is forwarded; no stream decorator provider is requested here.
			return new AddDirectoryRemoteAction(m_UserContext,parentId, folderName, DateTime.UtcNow, 0, encryptionType);
		}

		public IAddRemoteAction CreateAddRegularFileRemoteAction(long parentId, string fileName, DateTime localModificationDate,
                                                                 byte attributes, bool folder, string contentType,
                                                                 Stream localFileStream, RemoteFileDescription remoteFileDescription)
        {
		    // Runs before the action is built so that the action receives the flag as adjusted by
		    // the compression feature. The result is also written back into the caller's
		    // remoteFileDescription, so the caller sees the adjusted value afterwards.
		    remoteFileDescription.CompressPackages = m_CompressionFeature.EnsureAvaliability(remoteFileDescription.CompressPackages);
            
			// Unlike the overwrite path, this passes the encryption type and the compression flag
			// as separate arguments instead of the description object. Any other fields of
			// remoteFileDescription are therefore not forwarded.
			return new AddRegularFileRemoteAction(m_UserContext,
                                              parentId, 
                                              fileName,
                                              localModificationDate,
                                              attributes,
                                              folder,
                                              contentType,
                                              localFileStream, 
                                              remoteFileDescription.Encryption,
                                              m_StreamDecoratorProviderFactory.GetProvider(
                                                  remoteFileDescription.Encryption), remoteFileDescription.CompressPackages);
		}

		public IUploadRemoteAction CreateOverwriteFileRemoteAction(long overwrittenFileId, DateTime newFileLocalModificationDate,
                                                                   byte newFileAttributes, bool newFileIsFolder,
                                                                   string newFileContentType, Stream newFileLocalStream,
                                                                   RemoteFileDescription remoteFileDescription)
        {
            // Applies the same adjustment as CreateAddRegularFileRemoteAction. It must happen
            // before construction because the whole description object, including the updated
            // flag, is handed to the action.
            remoteFileDescription.CompressPackages = m_CompressionFeature.EnsureAvaliability(remoteFileDescription.CompressPackages);

			return new OverwriteUploadAction(m_UserContext,
                                              overwrittenFileId,
                                              newFileLocalModificationDate,
                                              newFileAttributes,
                                              newFileIsFolder,
                                              newFileContentType,
                                              newFileLocalStream,
                                              remoteFileDescription,
                                              m_StreamDecoratorProviderFactory.GetProvider(
                                                  remoteFileDescription.Encryption));
		}

        public IRemoteAction CreateDownloadRemoteAction(long databaseId, string targetLocalPath, DownloadActionFileOpenMode mode, EncryptionType encryptionType)
		{
			// A single encryptionType value goes to the action and also selects its decorator
			// provider, so the two always match.
			return new DownloadFileAction(m_UserContext,databaseId, targetLocalPath,mode, encryptionType, m_StreamDecoratorProviderFactory.GetProvider(encryptionType));
		}

		public IRemoteAction CreateDownloadPreviousVersionRemoteAction(long databaseId, long fileVersionId, string targetLocalPath, DownloadActionFileOpenMode mode, EncryptionType encryptionType)
		{
            // versionId selects which stored version is fetched; everything else mirrors
            // CreateDownloadRemoteAction, including the provider lookup.
            return new DownloadPreviousVersionAction(m_UserContext,databaseId, fileVersionId, targetLocalPath, mode, encryptionType, m_StreamDecoratorProviderFactory.GetProvider(encryptionType));
		}

		public IRemoteAction CreateAddSuggestionAction(string message)
		{
			return new AddSuggestionRemoteAction(m_UserContext, message);
		}

		public IRemoteAction CreateAddReportAction(string message,
                                                    LogCollection logCollection, string version, string lang)
		{
			// The message, log collection, version and language strings are all forwarded exactly
			// as received.
			return new AddReportRemoteAction(m_UserContext
                                             , message, logCollection, version, lang);
		}

		public IRemoteAction CreateSetComputerName(string sid, string computerName)
		{
			return new SetComputerNameAction(m_UserContext, sid, computerName);
		}

		public IRemoteAction CreateSetAllowRemoteLogout(bool allowRemoteLogout)
		{
			return new SetAllowRemoteLogoutAction(m_UserContext, allowRemoteLogout);
		}

		public IRemoteAction CreateUpdateOrCreateScheuldeAction(string scheudleName, string serializedSchedule, string type)
		{
			// Schedules are identified by name. The create-or-update variant takes the schedule
			// already serialized to a string along with a type string, while removal below needs
			// only the name.
			return new UpdateOrCreateScheduleAction(m_UserContext, scheudleName, serializedSchedule, type);
		}

		public IRemoteAction CreateRemoveScheduleAction(string scheduleName)
		{
		    return new RemoveScheduleAction(m_UserContext, scheduleName);
		}

		public IRemoteAction AttachTwoWaySynchronizationRootAction(long elementId)
		{
			// This method and CreateAddTwoWaySynchronizationRootAction both take only an element
			// id and differ solely in the concrete action class they build.
			return new AttachTwoWaySynchronizationRootAction(m_UserContext, elementId);
		}

		public IRemoteAction CreateAddTwoWaySynchronizationRootAction(long elementId)
		{
            return new AddTwoWaySynchronizationRootAction(m_UserContext, elementId);
		}

		public IRemoteAction CreateDeleteWithRevisionCheckAction(long elementId, long revision)
		{
            return new DeleteWithRevisionCheckAction(m_UserContext, elementId, revision);
		}

		public ITwoWaySynchronizationAction CreateUpdateAction(long elementId, string targetLocalPath, string tmpLocalPath, DateTime lastTransferModificationDate)
		{
			// Two-way update downloads take a target path and a separate temporary path, plus the
			// last transfer modification date. This method uses none of them itself.
			return new FileDownloadAction(m_UserContext, elementId, targetLocalPath, tmpLocalPath, lastTransferModificationDate);
		}

        public ICommitAction CreateCommitAction(long elementId, IBardLocalPath sourceLocalPath, long revision, DateTime lastLocalModificationDate, byte[] md5)
		{
			// The commit action receives the source path as an IBardLocalPath, the revision it is
			// based on, the local modification date and a caller-supplied md5 byte array. This
			// method neither computes nor checks that hash.
			return new CommitUploadAction(m_UserContext, elementId, sourceLocalPath, revision, lastLocalModificationDate, md5);
		}

		public IGetFileChecksumAction CreateGetFileChecksumAction(long elementId)
		{
			return new ChecksumRemoteAction(m_UserContext, elementId);
		}

		/// <summary>
		/// These fields are set once in the constructor and only read afterwards. The user context
		/// goes to every action, while the decorator provider factory and the compression feature
		/// are used only by the content-transfer methods.
		/// </summary>
		private IStreamDecoratorProviderFactory m_StreamDecoratorProviderFactory;
        private AbstractPackageCompressionFeature m_CompressionFeature;
        private ILoggedUserContext m_UserContext;
	}
}
