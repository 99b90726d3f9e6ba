/*
 * Declares one factory that callers use to get each kind of server operation: renaming, moving,
 * removing, sharing, privileges, ownership, synchronization roots, version control, uploads,
 * downloads, reports, computer name and schedules. Most methods return IRemoteAction or an
 * interface derived from it. That contract runs through ExecuteAction with an INetworkSession the
 * caller supplies. The narrower return types decide what the caller can read: an event such as
 * IdAssigned or FileMoved, or a property such as Revision, Id or FileHash.
 */
using System;
using System.Collections.Generic;

using JalraNia.FunctionalSubsystems.Crypt;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.RemoteCommunication.Actions.Modify;
using JalraNia.RemoteCommunication.Actions.Remove;
using JalraNia.RemoteCommunication.Actions.Synchronize;
using JalraNia.RemoteCommunication.Actions.Upload;
using JalraNia.RemoteCommunication.Actions.VersionControl;
using JalraNia.RemoteCommunication.Actions.Share;

namespace JalraNia.RemoteCommunication.Actions
{
    // <+SIMPLESPEC> cała funkcjonalność w ramach UseCasów "Przeniesienie pliku (tworzy nazwę lub przenosi elemnt innego elementu)"
    // <+SIMPLESPEC> zmiana nazwy obiektu
    // <+SIMPLESPEC> "Wysyłanie raportu o problemach" "Wysyłanie sugestii"
    // <+SIMPLESPEC> "Ustawienie nazwy komputera"
    // <+SIMPLESPEC> "Wysyłanie zaplanowanego zadania; usunięcie zaplanowanego zadania"
    // <+SIMPLESPEC> "Dodawanie folderu"
    // <+SIMPLESPEC> "Uaktualnienie wersji" - Upload + (usunięcie poprzedniej wersji lub stworzenie nowej)
    // <+SIMPLESPEC> "Ustawianie priwilejów"
    // <+SIMPLESPEC> "Zmiana właściciela obiektu"
    // <+SIMPLESPEC> "Uaktualnienie synchronizowanego katalogu"
    public interface IActionsAbstractFactory
    {
        IChangeFileNameAction CreateChangeFileNameAction(long fileId, string newElementName);
        IMoveFileAction CreateMoveFileAction(long fileId, long newParentId, bool withOverwrite);
        /// <summary>
        /// One action covers a whole collection of element ids and reports through IRemoveAction's
        /// ItemRemovedSuccessfully event.
        /// </summary>
        IRemoveAction CreateRemoveAction(ICollection<long> elementIds);
        /// <summary>
        /// Targets one version of one file and returns IRemovePreviousVersionAction, unlike
        /// CreateRemoveAllPreviousVersionsAction below, which takes many file ids and returns the
        /// plain IRemoveAction.
        /// </summary>
        IRemovePreviousVersionAction CreateRemoveFileVersionAction(long fileId, long versionId);
        IRemoveAction CreateRemoveAllPreviousVersionsAction(ICollection<long> fileIds);
        /// <summary>
        /// Group and others get separate read and write flags; the return type is the base
        /// IRemoteAction, so no dedicated success event is exposed.
        /// </summary>
        IRemoteAction CreateAlterFilePrivilegesAction(long fileId, string groupName, bool groupRead, bool groupWrite, bool othersRead, bool othersWrite );
        IRemoteAction CreateChangeFileOwnerAction(long fileId, string owner );
        IShareWithUserAction CreateShareWithUserAction(long elementId, string userLogin, bool readPrivilege, bool writePrivilege);
        IUnshareWithUserAction CreateUnshareWithUserAction(long elementId, string userLogin);
        IUnshareWithAllUsersAction CreateUnshareWithAllUsersAction(long elementId);
        IAddSynchronizationRootAction CreateAddSynchronizationRootAction(long elementId, string sid, string scheduleName);
        IRemoveSynchronizationRootAction CreateRemoveSynchronizationRootAction(long elementId, string sid);
        /// <summary>
        /// Takes a remote path instead of an element id; the result exposes RootNodeIdOnServer.
        /// </summary>
        IUpdateSynchronizationRootAction CreateMigrateSynchronizationRootAction(string remotePath, string scheduleName);
        /// <summary>
        /// Files and Db variants differ only in the id they take, a file id or a backup id; the
        /// overloads below without an id take just the transfer group and log.
        /// </summary>
        ISSNActRemoteAction CreateFilesSSNActRemoteAction(Guid transferGroup, long fileId);
        ISSNActRemoteAction CreateDbSSNActRemoteAction( Guid transferGroup, long backupId);
        ISSNFulfillmentRemoteAction CreateFilesSSNFulfillmentRemoteAction(Guid transferGroup, long fileId, ITransferGroupLog transferLog);
        ISSNFulfillmentRemoteAction CreateDbSSNFulfillmentRemoteAction(Guid transferGroup, long backupId, ITransferGroupLog transferLog);
        ISSNFulfillmentRemoteAction CreateFilesSSNFulfillmentRemoteAction(Guid transferGroup, ITransferGroupLog transferLog);
        ISSNFulfillmentRemoteAction CreateDbSSNFulfillmentRemoteAction(Guid transferGroup, ITransferGroupLog transferLog);
        IQuerySSNRemoteAction CreateQuerySSNRemoteAction(string sid);
        ITurnOnVersionControlAction CreateTurnOnVersionCtrlAction(long fileId);
        ITurnOffVersionControlAction CreateTurnOffVersionCtrlAction(long fileId);
        /// <summary>
        /// Folder and damaged-file creation both return IAddRemoteAction, so IdAssigned is
        /// available for the new element.
        /// </summary>
        IAddRemoteAction CreateAddNewFolderAction(long parentId, string fileName, EncryptionType encryptionType);
        IAddRemoteAction CreateEmptyDamagedFileAction(long parentId, string fileName, EncryptionType encryptionType );
        IAddRemoteAction CreateAddRegularFileRemoteAction(long parentId, string fileName, DateTime localModificationDate, byte attributes, bool folder, string contentType, System.IO.Stream localStream, RemoteFileDescription remoteFileDescription);
        /// <summary>
        /// Overwriting returns IUploadRemoteAction rather than IAddRemoteAction: there is no
        /// IdAssigned event, only the Id and SentHashSum properties.
        /// </summary>
        IUploadRemoteAction CreateOverwriteFileRemoteAction(long overwrittenFileId, DateTime newFileLocalModificationDate, byte newFileAttributes, bool newFileIsFolder, string newFileContentType, System.IO.Stream newFileLocalStream, RemoteFileDescription remoteFileDescription);

        /// <summary>
        /// mode takes one of two values, CreateNew or CreateOrOverwrite; aliases like TruncatedFile
        /// and ExistingNotTruncatedFile resolve to those same two.
        /// </summary>
        IRemoteAction CreateDownloadPreviousVersionRemoteAction(long databaseId, long fileVersionId, string targetLocalPath, DownloadActionFileOpenMode mode, EncryptionType encryptionType);
        IRemoteAction CreateDownloadRemoteAction(long databaseId, string targetLocalPath, DownloadActionFileOpenMode mode, EncryptionType encryptionType);
        IRemoteAction CreateAddSuggestionAction(string message);
        IRemoteAction CreateAddReportAction(string message, JalraNia.FunctionalSubsystems.Reporting.LogCollection logCollection, string version, string lang);
        IRemoteAction CreateSetComputerName(string sid, string computerName);
        IRemoteAction CreateSetAllowRemoteLogout(bool allowRemoteLogout);
        IRemoteAction CreateUpdateOrCreateScheuldeAction(string scheudleName, string serializedSchedule, string type);
        IRemoteAction CreateRemoveScheduleAction(string scheduleName);
        /// <summary>
        /// Despite lacking the Create prefix it follows the other members and returns an action
        /// object.
        /// </summary>
        IRemoteAction AttachTwoWaySynchronizationRootAction(long elementId);
        IRemoteAction CreateAddTwoWaySynchronizationRootAction(long elementId);
        IRemoteAction CreateDeleteWithRevisionCheckAction(long elementId, long revision);
        ITwoWaySynchronizationAction CreateUpdateAction(long elementId, string targetLocalPath, string tmpLocalPath, DateTime lastTransferModificationDate);
        /// <summary>
        /// The result combines the two-way and upload contracts, exposing Revision, Id,
        /// SentHashSum, parent revisions and conflict events; md5 is passed as raw bytes.
        /// </summary>
        ICommitAction CreateCommitAction(long elementId, RalvoRix.Paths.IBardLocalPath sourceLocalPath, long revision, DateTime lastLocalModificationDate, byte[] md5);

        IGetFileChecksumAction CreateGetFileChecksumAction(long elementId);

        /// <summary>
        /// Both take a file task id and a schedule name and return the base IRemoteAction.
        /// </summary>
        IRemoteAction CreateUpdateSynchronizationRootAction(long fileTaskId, string scheduleName);
        IRemoteAction CreateUpdateDatabaseRootAction(long fileTaskId, string scheduleName);
    }



}
