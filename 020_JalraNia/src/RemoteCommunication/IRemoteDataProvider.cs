/*
 * The client's gateway to the remote service. It covers files and directories addressed by Int64
 * id, account and user data, sharing, versions, database backups, and logon and logout. It extends
 * IProfileDataProvider for avatars and the profile, and IDisposable. Directory listings come in
 * three forms: a whole DirectoryData, a PartialDirectoryData continued from a last file id, and
 * the children modified after a date. Two events report a forcibly closed session and changes in
 * the remote connection state.
 */
using System;
using System.Collections.Generic;
using RalvoRix.Paths;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.FunctionalSubsystems.Crypt;
using UTILS = global::Utils;

namespace JalraNia.RemoteCommunication
{
    public interface IRemoteDataProvider : IDisposable, IProfileDataProvider
    {
        IAutoAuthCredentials NextLoginCredentials { get; }
        event EventHandler<EventArgs> SessionForciblyClosed;
        IURLs GetUrlsByLang();
        /// <summary>
        /// linkTag is nullable, so a hash can be requested without a UserProfileLinkTag.
        /// </summary>
        String GetAutoLoginHash(UserProfileLinkTag? linkTag, string parameters);
        void ChangePassword( string oldPassword, string newPassword );
        ICollection<IUser> FindUsers(string login, string name, string surname, string city);
        
        /// <summary>
        /// Account figures come wrapped in ICachedItem&lt;IAccount&gt; rather than as a bare
        /// IAccount.
        /// </summary>
        ICachedItem<IAccount> AccountDetails { get; }
        ICollection<Int64> GetDirectoryChildIds(Int64 dirId);
        DateTime GetDirectoryLastChildRemovalDate( Int64 dirId );
        IRemoteFileData GetFile(Int64 fileId);
        IBardVisualRemotePath GetFileRemotePath(Int64 fileId);
        Boolean IsSynchronizationRoot(Int64 fileId);
        IRemoteDatabaseFileData GetDatabaseBackupFile(Int64 fileId);
        IRemoteDatabaseBackupDetails GetDatabaseBackupDetails(Int64 backupId);
        /// <summary>
        /// Backup details can be looked up either by backup id or by server and database name;
        /// GetDatabaseBackupId returns null-capable Int64 for the same name pair.
        /// </summary>
        IRemoteDatabaseBackupDetails GetDatabaseBackupDetails(String servName, String dbName);
        ICollection<IRemoteDBBackupDetail> GetAllDBBackupDetails();
        Int64? GetDatabaseBackupId(String servName, String dbName);
        IUserMessage GetNextUserMessage();
        ICollection<ISharingPrivileges> GetSharingInfo(Int64 fileId);
        IFilePermissions GetFilePermissions(Int64 fileId);
        Boolean IsSharedWithWritePrivilege( Int64 fileId );
        String GetNewestLangVersion();
        DirectoryData GetDirectoryChildren(Int64 dirId);
        /// <summary>
        /// lastFileId is nullable, and the returned PartialDirectoryData adds a LastPart flag to
        /// the files and DirectorySynchronized flag.
        /// </summary>
        PartialDirectoryData GetDirectoryChildren(Int64 dirId, Int64? lastFileId);
        DirectoryData GetRecentlyModifiedDirectoryChildren(Int64 dirId, DateTime modificationDate);
        IRemoteFileData GetRootDirectory();
        /// <summary>
        /// throwOnNotExists is the caller's choice of whether a missing child by that name should
        /// throw.
        /// </summary>
        IRemoteFileData GetChild(Int64 fileId, String fileName, bool throwOnNotExists);
        IRemoteUserSettings GetRemoteUserSettings();
        IRemoteFileData GetRootSharedByUser(String userName, String rootName);
        ICollection<IRemoteFileData> GetRootsSharedByUser(String userLogin);
        ICollection<IRemoteFileData> GetRootsSharedWithUser(String userLogin);
        ICollection<IRemoteSynchronizedFileData> GetSynchronizedRoots();
        ICollection<string> GetUsersSharingBy();
        ICollection<string> GetUsersSharingWith();
        ICollection<string> GetAccountGroups();
        /// <summary>
        /// The Refresh methods sit beside the getters GetAccountGroups, GetAccountSubusers and the
        /// inherited GetUserProfile.
        /// </summary>
        void RefreshAccountGroups();
        ICollection<string> GetAccountSubusers();
        void RefreshAccountSubusers();
        void RefreshUserProfile();
        ICollection<IRemoteFileVersionData> GetFileVersions(Int64 fileId);
        Boolean IsCorporateAccount( String userLogin );
        Boolean IsDatabaseFile(Int64 fileId);
        /// <summary>
        /// Accepts any IAuthCredentials kind plus a sid to log out, and returns
        /// LogOnReturnInformation.
        /// </summary>
        LogOnReturnInformation LogOn(IAuthCredentials credentials, String sidToLogout );
        void SendInvitation(string eMail, int type);
        /// <summary>
        /// Takes an array of file revisions and returns an array of the same type.
        /// </summary>
        FunctionalSubsystems.CachedFileSystem.IFileRevision[] GetFilesRevisionDifferences(FunctionalSubsystems.CachedFileSystem.IFileRevision[] fileRevisions);
        event EventHandler<RemoteConnectionStateChangedEventArgs> RemoteConnectionStateChanged;
        Boolean HasSynchronizedDescendant( IBardVisualRemotePath remotePath );
        /// <summary>
        /// Returns the synchronization roots found below the given remote path as a lazy
        /// IEnumerable.
        /// </summary>
        IEnumerable<IBardVisualRemotePath> GetDescendantSynchronizationRoots(IBardVisualRemotePath overwrittenElementRemotePath);
        void Logout();
        Boolean IsTwoWaySynchronizationRoot(long fileId);
        /// <summary>
        /// Searches by query string within several parent directory ids in one call.
        /// </summary>
        ICollection<IRemoteFileData> FindFilesIncluding( long[] parentIds, string query );
        /// <summary>
        /// Looks up a folder by SpecialFileType together with a string parameter.
        /// </summary>
        IRemoteFileData GetSpecialFolder(SpecialFileType specialFile, string parameter);
    }
}
