/*
 * User-initiated operations: uploads and restores that return transfer tasks, folder creation,
 * deletion, moves and renames, inside and outside sharing, version control and previous versions,
 * chunked file reads, avatars, logos, profile data and backup notification settings. Many calls
 * take a GuiProviderContext; CreateFolder by handle or InternalPath, CheckSynchronizationNow and
 * the avatar and logo calls take none. Several calls work as pairs:
 * GetSynchronizedRootsWithOtherSids yields ids that AskAndDisableSynchronizationOnRoots accepts,
 * and the chunk calls are tied by a shared transfer id.
 */
using System;
using System.Collections.Generic;
using JalraNia.HighLevelLogic.GUI;
using JalraNia.FunctionalSubsystems.Crypt;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.RemoteCommunication;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using RalvoRix.Paths;
using RalvoRix.Paths.LocalPaths;

namespace JalraNia.HighLevelLogic
{
    public interface IUserActionsFacade
    {
        // Upload.
        
        ICollection<IUploadTransferTask> CopyToIBard(IBardVisualRemotePath targetPath, IBardLocalPath sourcePath, string remoteName, AddItemEffect addItemEffect,
            RemoteFileDescription remoteFileDescription, bool forceVSS, GuiProviderContext guiCtx,
            IUploadOverwriteDecisionProvider uploadOverwriteProvider = null);

        /// <summary>
        /// Multi-source counterpart of the single-path CopyToIBard above, without its remoteName.
        /// The overwrite provider is again optional and defaults to null, and the result is a
        /// collection of IUploadTransferTask. AddItemEffect.Insert is the same value as Copy.
        /// </summary>
        ICollection<IUploadTransferTask> CopyToIBard(IBardVisualRemotePath targetPath, IEnumerable<IBardLocalPath> localPaths, AddItemEffect addItemEffect,
            RemoteFileDescription remoteFileDescription, bool forceVSS, GuiProviderContext guiCtx,
            IUploadOverwriteDecisionProvider uploadOverwriteDecisionProvider = null);

        // CreateFolder
        void CreateFolder(IFileSystemHandle parentHandle, string folderName, EncryptionType encryptionType);
        /// <summary>
        /// The overloads differ in how the parent is named: this one by InternalPath, the next by
        /// visual remote path. Only the remote-path overload also takes a GuiProviderContext.
        /// </summary>
        void CreateFolder(InternalPath parentPath, string folderName, EncryptionType encryptionType);
        void CreateFolder(IBardVisualRemotePath parentHandle, string folderName, EncryptionType encryptionType, GuiProviderContext guiCtx);
        
        // Delete 
        void DeleteFromIBard(FolderChildrenIdsGroup idsGroup, GuiProviderContext guiCtx);
        /// <summary>
        /// The params arrays let a caller pass one path or several; by language rules a call with
        /// zero paths passes an empty array. Local and visual remote paths go to separate
        /// overloads.
        /// </summary>
        void DeleteFromIBard(GuiProviderContext guiCtx, params IBardLocalPath[] paths);
        void DeleteFromIBard(GuiProviderContext guiCtx, params IBardVisualRemotePath[] paths);
        /// <summary>
        /// Takes a single remote path plus a revision number, unlike the params overloads above.
        /// </summary>
        void DeleteFromIBardWithRevisionCheck(GuiProviderContext guiCtx, IBardVisualRemotePath remotePath, long revision);

        // Move Remote
        void MoveInIBardWithGui(IEnumerable<String> pathArray, GuiProviderContext guiCtx);
        /// <summary>
        /// Moves what a FolderChildrenIdsGroup names under newParentPath; the WithGui variant above
        /// takes string paths instead.
        /// </summary>
        void MoveInIBard(FolderChildrenIdsGroup idsGroup, InternalPath newParentPath, GuiProviderContext guiCtx);

        // Restore
        ICollection<IDownloadTransferTask> Restore(IBardVisualRemotePath remotePath, GuiProviderContext guiCtx, IDownloadOverwriteDecisionProvider downloadOverwrite = null);
        /// <summary>
        /// The Restore overloads take one remote path, several, or one path with an explicit
        /// MountedLocalPath and targetName. Each returns IDownloadTransferTask objects and accepts
        /// an optional overwrite decision provider that defaults to null.
        /// </summary>
        ICollection<IDownloadTransferTask> Restore(IEnumerable<IBardVisualRemotePath> remotePath, GuiProviderContext guiCtx, IDownloadOverwriteDecisionProvider downloadOverwrite = null);
        /// <summary>
        /// Only this overload states the local folder and the name the restored element gets.
        /// </summary>
        ICollection<IDownloadTransferTask> Restore(IBardVisualRemotePath remotePath, MountedLocalPath localPath, string targetName, GuiProviderContext guiCtx, IDownloadOverwriteDecisionProvider downloadOverwrite = null);

        // Rename
        bool RenameWithIBardWithGui(SynchronizationDatabaseWrapper.ISynchronizationDatabaseSubtreeHandle handle, InternalPath elementPath, string newName,
            GuiProviderContext guiCtx);
        /// <summary>
        /// Rename by local path. It returns void, where the database-handle overload above returns
        /// bool.
        /// </summary>
        void RenameWithIBardWithGui(IBardLocalPath localPath, String newName, GuiProviderContext guiCtx);

        // OpenWWW 
        // choose the right page which to go to depending on the situation
        void OpenWWW(GuiProviderContext guiCtx, UserProfileLinkTag? linkTag);
        /// <summary>
        /// Adds UrlParameters to the page choice; linkTag is nullable in both overloads.
        /// </summary>
        void OpenWWW(GuiProviderContext guiCtx, UserProfileLinkTag? linkTag, Utils.UrlParameters parameters);
        /// <summary>
        /// Takes a ready link string rather than a UserProfileLinkTag.
        /// </summary>
        void RedirectToWWWW(GuiProviderContext guiCtx, string link); //for normal browser

        /// <summary>
        /// Returns the URL as a string instead of opening it. It takes the same tag and parameter
        /// inputs as the OpenWWW overload above, plus a GUI context.
        /// </summary>
        string GetAutoLoginUrl(UserProfileLinkTag? linkTag, Utils.UrlParameters parameters, GuiProviderContext guiCtx);

        // Open web browser
        //go to IBard Web page
        void OpenWWW(GuiProviderContext guiCtx);

        // URLs
        IURLs GetURLsByLang();

        /// <summary>
        /// The ShareFile overloads take an InternalPath with a known fileId, a visual remote path
        /// with a GuiProviderContext, or a path and context only with no user or flags. Read and
        /// write are independent flags.
        /// </summary>
        void ShareFile(InternalPath path, long fileId, string userLogin, bool read, bool write);
        void ShareFile(IBardVisualRemotePath iBardPath, string userLogin, bool read, bool write, GuiProviderContext guiCtx);
        void ShareFile(InternalPath path, GuiProviderContext guiCtx);
        /// <summary>
        /// ShareFileOutside returns an ISharingOutside for remotePath. EditSharingOutside takes one
        /// back with its settable fields changed and returns the result, and DeleteFileSharing
        /// works from a long id rather than the object.
        /// </summary>
        ISharingOutside ShareFileOutside(IBardVisualRemotePath remotePath);
        ISharingOutside EditSharingOutside(ISharingOutside sharingParameter);
        void DeleteFileSharing(long sharingOutsideId);

        /// <summary>
        /// Returns a List rather than an ICollection, so callers can index and sort it in place.
        /// </summary>
        List<ISharingPrivileges> GetSharingInsideUsers(IBardVisualRemotePath remotePath);
        ISharingOutside GetSharingOutside(IBardVisualRemotePath iBardPath);

        /// <summary>
        /// The returned IShareElementActions is IDisposable; the caller owns it and disposes it
        /// when finished.
        /// </summary>
        IShareElementActions GetSharingInfo(IBardVisualRemotePath path, GuiProviderContext guiCtx);

        /// <summary>
        /// Its ids have the element type that AskAndDisableSynchronizationOnRoots takes, and an
        /// ICollection&lt;long&gt; satisfies IEnumerable&lt;long&gt;, so the result can be passed
        /// straight on.
        /// </summary>
        ICollection<long> GetSynchronizedRootsWithOtherSids(IBardVisualRemotePath path);

        /// <summary>
        /// SynchronizeNow takes a GUI context and CheckSynchronizationNow does not, though both
        /// address one local element.
        /// </summary>
        void SynchronizeNow(IBardLocalPath pathToElement, GuiProviderContext guiCtx);
        void CheckSynchronizationNow(IBardLocalPath pathToElement);

        void ExecuteFileLocally(InternalPath path, GuiProviderContext guiCtx);
        bool AskAndDisableSynchronizationOnRoots(IEnumerable<long> synchronizedRootNodes, GuiProviderContext guiCtx);

        // Properties
        void ShowFileProperties(InternalPath idPath, GuiProviderContext guiCtx);

        // Permissions
        void ShowPermissions(InternalPath idPath, GuiProviderContext guiCtx);
        /// <summary>
        /// Permission and owner changes act on an IFileSystemHandle rather than a path;
        /// IUserQueriesFacade.GetFilePermissions reads the same IFilePermissions type.
        /// </summary>
        void SetFilePrivileges(IFileSystemHandle handle, IFilePermissions permissions);
        void ChangeFileOwner(IFileSystemHandle handle, string owner);

        // File chunks download and Edit File on a user's own risk - EditFileMenuItem.
        void InitChunkTransfer(uint transferId, InternalPath elementId, GuiProviderContext guiCtx);
        /// <summary>
        /// Chunk reads are matched to InitChunkTransfer and ChunkTransferEnded by the same uint
        /// transferId. Offset is a long, so positions beyond the uint range can be addressed, while
        /// chunkSize is a uint. Reading sequentially, a caller advances offset by each returned
        /// array's length: for example 0, then 65536 after a 65536-byte chunk.
        /// </summary>
        byte[] GetFileChunk(uint transferId, InternalPath elementId, long offset, uint chunkSize, GuiProviderContext guiCtx);
        /// <summary>
        /// Reports a success flag for the chunk transfer with this transferId.
        /// </summary>
        void ChunkTransferEnded(uint transferId, bool success, GuiProviderContext guiCtx);

        // BackUp
        void EnableBackup(IBardLocalPath localPath);

        // Versions
        void TurnOnVersionControl(InternalPath remotePath, GuiProviderContext guiCtx);
        void TurnOffVersionControl(InternalPath remotePath, GuiProviderContext guiCtx);

        void ShowPreviousVersions(InternalPath idPath, GuiProviderContext guiCtx);
        /// <summary>
        /// Of the four DownloadPreviousVersion overloads, this one has no target path and returns
        /// nothing. The next three take an IBardLocalPath target and return an ITransferTask,
        /// optionally with an overwrite provider, and the last picks the version by a long id
        /// instead of an IRemoteFileVersionData.
        /// </summary>
        void DownloadPreviousVersion(IBardVisualRemotePath remotePath, IRemoteFileVersionData versionData, GuiProviderContext guiCtx);
        ITransferTask DownloadPreviousVersion(IBardVisualRemotePath remoteFile, IRemoteFileVersionData version, IBardLocalPath targetPath, GuiProviderContext guiCtx);
        ITransferTask DownloadPreviousVersion(IBardVisualRemotePath remoteFile, IRemoteFileVersionData version, IBardLocalPath targetPath, IDownloadOverwriteDecisionProvider overwriteProvider, GuiProviderContext guiCtx);
        ITransferTask DownloadPreviousVersion(IBardVisualRemotePath remotePath, long versionId, IBardLocalPath targetPath, IDownloadOverwriteDecisionProvider overwriteDecisionProvider, GuiProviderContext guiCtx);
        /// <summary>
        /// Removes one version given its data; DeleteAllPreviousVersions works on an InternalPath
        /// and returns a bool.
        /// </summary>
        void DeletePreviousVerion(IBardVisualRemotePath remotePath, IRemoteFileVersionData versionData, GuiProviderContext guiCtx);
        bool DeleteAllPreviousVersions(InternalPath idPath, GuiProviderContext guiCtx);

        // Support - Report a problem.
        void AddSuggestions(String suggestion);
        /// <summary>
        /// Sends a report with a LogCollection and the version and language strings the caller
        /// passes.
        /// </summary>
        void AddReport(String message, FunctionalSubsystems.Reporting.LogCollection collection, String version, String lang);

        // Avatar
        RemoteCommunication.CSM.IAvatar GetUserAvatar(int avatarSize);
        /// <summary>
        /// The avatar calls come in pairs, with and without a lastModified DateTime. The user's own
        /// avatar needs only a size, while another user's avatar is found by ssoUserHash.
        /// </summary>
        RemoteCommunication.CSM.IAvatar GetUserAvatar(int avatarSize, DateTime lastModified);
        RemoteCommunication.CSM.IAvatar GetAvatar(string ssoUserHash, int avatarSize);
        RemoteCommunication.CSM.IAvatar GetAvatar(string ssoUserHash, int avatarSize, DateTime lastModified);
        void SetUserAvatar(byte[] avatar);
        void DeleteUserAvatar();

        // CSM
        RemoteCommunication.CSM.ICSMProfile GetCSMUserProfile();

        /// <summary>
        /// SetLogo takes a file name with the bytes, GetLogo returns bytes only, and DeletLogo
        /// takes nothing.
        /// </summary>
        void SetLogo(string fileName, byte[] bytes);

        byte[] GetLogo();

        void DeletLogo();

        // Invitation - Invite to contacts.
        void SendInvitation(string eMail, int type);

        // Data presentation for LogOn dialog.
        LogOnReturnInformation GetLogOnReturnInformation();

        // Data presentation for Settings dialog.
        IUserProfile GetUserProfile();
        IPartnerProfile GetPartnerProfile();
        void RefreshUserProfile();
        IRemoteUserSettings GetRemoteUserSettings();
        void SetAllowRemoteLogout (bool allowRemoteLogout);
        /// <summary>
        /// The computer name is set for a given sid string.
        /// </summary>
        void SetComputerName(string sid, string computerName);
        
        //DatabaseBackupGui.
        IList<IBackupNotificationsSetting> GetDatabaseBackupNotifications(long taskId);
        /// <summary>
        /// Notification settings are read as an IList and written back as any IEnumerable, keyed by
        /// the same long taskId. The update returns a bool, and file backup tasks use the matching
        /// pair below.
        /// </summary>
        bool UpdateDatabaseBackupNotifications(long taskId, IEnumerable<IBackupNotificationsSetting> taskSettings);

        //FileBackupConfiguration.
        IList<IBackupNotificationsSetting> GetFileBackupNotifications(long taskId);
        bool UpdateFileBackupNotifications(long taskId, IEnumerable<IBackupNotificationsSetting> taskSettings);
        
        //DailyNotificationsSettingDialog.
        IDailyNotificationsSetting GetDailyNotifications();
        /// <summary>
        /// Daily settings have no task id: one setting object is read and written back.
        /// </summary>
        bool UpdateDailyNotifications(IDailyNotificationsSetting notificationsSetting);
        
        //Backups history.
        IList<IBackupLog> GetDatabaseBackupLogs(long taskId);
        /// <summary>
        /// Backup history by task id, with one list for database backups and one for file backups.
        /// </summary>
        IList<IBackupLog> GetFileBackupsLogs(long taskId);
    }
}
