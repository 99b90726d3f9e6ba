/*
 * Wraps a remote-service Consumer, called the tunnel here, and forwards nearly every call straight
 * to it. A few reads go through cache items whose getters are the tunnel's own methods. The URL
 * list cache is made once in the constructor. The account, groups, subusers and profile caches are
 * replaced with fresh ones on every LogOn and Logout. Those four caches are null until LogOn or
 * Logout has run, so their getters need one of those calls first. The tunnel's forced-close event
 * is re-raised with this object as sender, while connection-state handlers are attached to the
 * tunnel directly.
 */
namespace OnlineBackup
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using RalvoRix.Paths;
    using IBardCore;
    using IBardCore.Communication.WebServices;
    using IBardCore.CacheStructures;
    using JalraNia.Configuration;
    using JalraNia.RemoteCommunication.CSM;
    using JalraNia.FunctionalSubsystems.CachedFileSystem;
    using JalraNia.RemoteCommunication;
    using Dalnerix.SSO.Client.Communication.Responses.SSO;

    public sealed class OnlineBackupFeed : IRemoteDataProvider, IUserSessionMaintainer, IDisposable
    {
        /// <summary>
        /// Owned by this instance: created in the constructor and disposed in Dispose.
        /// </summary>
        private readonly Consumer tunnel;
        /// <summary>
        /// This and the next three cache fields are reassigned as a group by CreateUserCaches and
        /// stay null until it first runs.
        /// </summary>
        private ICachedItem<IAccount> accountCache;
        private ICachedItem<IURLs> urlListCache;
        private ICachedItem<ICollection<string>> groupsCache;
        private ICachedItem<ICollection<string>> subusersCache;
        private ICachedItem<ICSMProfile> userProfileCache;
        /// <summary>
        /// Backing delegate for the SessionForciblyClosed event, changed only through the lock-free
        /// accessors below.
        /// </summary>
        private EventHandler<EventArgs> SessionForciblyClosedEvent;

        public OnlineBackupFeed(IServersAddressing serversAddressing, IIB24Profiles profiles)
        {
            // The tunnel must exist before its methods are bound as cache getters, so the URL
            // cache is created after it.
            this.tunnel = new Consumer(serversAddressing, profiles);
            // The handler is attached for the tunnel's whole lifetime, and nothing here detaches
            // it.
            this.tunnel.SessionForciblyClosed += new EventHandler<EventArgs>(this.TunnelSessionForciblyClosed);
            this.CreateNoAuthUserCache();
        }

        public event EventHandler<EventArgs> SessionForciblyClosed
        {
            add
            {
                // The accessor reads the field once and then tries to swap in a combined delegate,
                // retrying until no other thread has changed the field in between.
                EventHandler<EventArgs> sessionForciblyClosedEvent = this.SessionForciblyClosedEvent;
                while (true)
                {
                    EventHandler<EventArgs> comparand = sessionForciblyClosedEvent;
                    EventHandler<EventArgs> combined = (EventHandler<EventArgs>) Delegate.Combine(comparand, value);
                    // CompareExchange returns the value it found. If another add or remove ran
                    // since the read, that value differs from comparand, nothing is written, and
                    // the loop repeats from that newer delegate.
                    sessionForciblyClosedEvent = Interlocked.CompareExchange<EventHandler<EventArgs>>(ref this.SessionForciblyClosedEvent, combined, comparand);
                    if (ReferenceEquals(sessionForciblyClosedEvent, comparand))
                    {
                        break;
                    }
                }
            }
            remove
            {
                // Mirrors the add accessor. Delegate.Remove returns the source unchanged when
                // value is not in it, so removing an unknown handler still exits after one pass.
                EventHandler<EventArgs> sessionForciblyClosedEvent = this.SessionForciblyClosedEvent;
                while (true)
                {
                    EventHandler<EventArgs> source = sessionForciblyClosedEvent;
                    EventHandler<EventArgs> remaining = (EventHandler<EventArgs>) Delegate.Remove(source, value);
                    sessionForciblyClosedEvent = Interlocked.CompareExchange<EventHandler<EventArgs>>(ref this.SessionForciblyClosedEvent, remaining, source);
                    if (ReferenceEquals(sessionForciblyClosedEvent, source))
                    {
                        break;
                    }
                }
            }
        }

        private void CreateNoAuthUserCache()
        {
            // The URL cache is given 300000 as its first argument. It is built only here, so it
            // survives LogOn and Logout.
            this.urlListCache = new BaseCacheItem<IURLs>(300000L, new BaseCacheItem<IURLs>.GetItemDelegate(this.tunnel.GetUrlsByLang));
        }

        private void CreateUserCaches()
        {
            // Fresh cache objects replace the old ones, so values fetched for an earlier session
            // are not reused. Only the account cache gets long.MaxValue as a first argument; the
            // other three use the single-argument constructor.
            this.accountCache = new BaseCacheItem<IAccount>(0x7fffffffffffffffL, new BaseCacheItem<IAccount>.GetItemDelegate(this.tunnel.GetAccountDetails));
            this.groupsCache = new BaseCacheItem<ICollection<string>>(new BaseCacheItem<ICollection<string>>.GetItemDelegate(this.tunnel.GetAccountGroups));
            this.subusersCache = new BaseCacheItem<ICollection<string>>(new BaseCacheItem<ICollection<string>>.GetItemDelegate(this.tunnel.GetAccountSubusers));
            this.userProfileCache = new BaseCacheItem<ICSMProfile>(new BaseCacheItem<ICSMProfile>.GetItemDelegate(this.tunnel.GetUserProfile));
        }

        private void TunnelSessionForciblyClosed(object sender, EventArgs e)
        {
            // The event is re-raised with this object as sender and EventArgs.Empty, so
            // subscribers never see the tunnel or its original event args.
            if (this.SessionForciblyClosedEvent != null)
            {
                this.SessionForciblyClosedEvent(this, EventArgs.Empty);
            }
        }

        public IURLs GetUrlsByLang()
        {
            // Reads through the cache rather than calling tunnel.GetUrlsByLang directly.
            return this.urlListCache.Value;
        }

        public void ChangePassword(string oldPassword, string newPassword)
        {
            this.tunnel.ChangePassword(oldPassword, newPassword);
        }

        public string GetAutoLoginHash(UserProfileLinkTag? linkTag, string parameters)
        {
            return this.tunnel.GetAutoLoginHash(linkTag, parameters);
        }

        public ICollection<IUser> FindUsers(string login, string name, string surname, string city)
        {
            return this.tunnel.FindUsers(login, name, surname, city);
        }

        public ICachedItem<IAccount> AccountDetails
        {
            get
            {
                // Returns the cache object itself. A caller that keeps this reference keeps the
                // old cache after a later LogOn or Logout swaps the field.
                return this.accountCache;
            }
        }

        public ICSMProfile GetUserProfile()
        {
            // Goes through the user profile cache, which is null until LogOn or Logout has run.
            return this.userProfileCache.Value;
        }

        public void RefreshUserProfile()
        {
            // Only clears the cache; the tunnel is not called here.
            this.userProfileCache.ClearCache();
        }

        public ICollection<string> GetAccountGroups()
        {
            // Returns the cached value. RefreshAccountGroups is the only way shown here to discard
            // it before the cache is replaced.
            return this.groupsCache.Value;
        }

        public void RefreshAccountGroups()
        {
            // Like the other Refresh methods, this only clears the cache and sends no request.
            this.groupsCache.ClearCache();
        }

        public ICollection<string> GetAccountSubusers()
        {
            return this.subusersCache.Value;
        }

        public void RefreshAccountSubusers()
        {
            // Affects only the subusers cache; the groups and profile caches are left as they are.
            this.subusersCache.ClearCache();
        }

        public IWSClientCredentials GetUserCredentials()
        {
            // Not cached: each call asks the tunnel again.
            return this.tunnel.GetUserCredentials();
        }

        public ICollection<long> GetDirectoryChildIds(long dirId)
        {
            return this.tunnel.GetDirectoryChildIds(dirId);
        }

        public DirectoryData GetDirectoryChildren(long dirId)
        {
            return this.tunnel.GetDirectoryChildren(dirId);
        }

        public ICollection<IRemoteDBBackupDetail> GetAllDBBackupDetails()
        {
            return this.tunnel.GetAllDBBackupDetails();
        }

        /// <summary>
        /// Unlike the one-argument overload above, this returns a PartialDirectoryData and passes
        /// lastFileId on, which may be null, unchanged.
        /// </summary>
        public PartialDirectoryData GetDirectoryChildren(long dirId, long? lastFileId)
        {
            return this.tunnel.GetDirectoryChildren(dirId, lastFileId);
        }

        public DateTime GetDirectoryLastChildRemovalDate(long dirId)
        {
            return this.tunnel.GetDirectoryLastChildRemovalDate(dirId);
        }

        public IRemoteFileData GetFile(long fileId)
        {
            return this.tunnel.GetFile(fileId);
        }

        public IBardVisualRemotePath GetFileRemotePath(long fileId)
        {
            return this.tunnel.GetFileRemotePath(fileId);
        }

        public bool IsSynchronizationRoot(long fileId)
        {
            return this.tunnel.IsSynchronizationRoot(fileId);
        }

        public bool IsTwoWaySynchronizationRoot(long fileId)
        {
            return this.tunnel.IsTwoWaySynchronizationRoot(fileId);
        }

        public ICollection<IRemoteFileData> FindFilesIncluding(long[] parentIds, string query)
        {
            return this.tunnel.FindFilesIncluding(parentIds, query);
        }

        public IRemoteFileData GetSpecialFolder(SpecialFileType specialFile, string parameter)
        {
            return this.tunnel.GetSpecialFolder(specialFile, parameter);
        }

        public bool IsSharedWithWritePrivilege(long fileId)
        {
            return this.tunnel.IsSharedWithWritePrivilege(fileId);
        }

        public IUserMessage GetNextUserMessage()
        {
            return this.tunnel.GetNextUserMessage();
        }

        public ICollection<ISharingPrivileges> GetSharingInfo(long fileId)
        {
            return this.tunnel.GetSharingInfo(fileId);
        }

        public IFilePermissions GetFilePermissions(long fileId)
        {
            return this.tunnel.GetFilePermissions(fileId);
        }

        public string GetNewestLangVersion()
        {
            return this.tunnel.GetNewestLangVersion();
        }

        public void ChangeAddress()
        {
            this.tunnel.ChangeAddress();
        }

        public void Logout()
        {
            // The caches are replaced before the tunnel call, so the new caches are in place even
            // if tunnel.Logout throws.
            this.CreateUserCaches();
            this.tunnel.Logout();
        }

        public DirectoryData GetRecentlyModifiedDirectoryChildren(long dirId, DateTime modificationDate)
        {
            return this.tunnel.GetRecentlyModifiedDirectoryChildren(dirId, modificationDate);
        }

        public IRemoteFileData GetChild(long parentId, string fileName, bool throwOnNotExists)
        {
            // The throwOnNotExists flag is passed through, so the tunnel decides whether a missing
            // child throws.
            return this.tunnel.GetChild(parentId, fileName, throwOnNotExists);
        }

        public IRemoteUserSettings GetRemoteUserSettings()
        {
            return this.tunnel.GetRemoteUserSettings();
        }

        public IRemoteFileData GetRootSharedByUser(string userName, string rootName)
        {
            return this.tunnel.GetRootSharedByUser(userName, rootName);
        }

        public ICollection<IRemoteSynchronizedFileData> GetSynchronizedRoots()
        {
            return this.tunnel.GetSynchronizedRoots();
        }

        public IRemoteFileData GetRootDirectory()
        {
            return this.tunnel.GetRootDirectory();
        }

        public ICollection<IRemoteFileData> GetRootsSharedByUser(string userLogin)
        {
            return this.tunnel.GetRootsSharedByUser(userLogin);
        }

        public ICollection<IRemoteFileData> GetRootsSharedWithUser(string userLogin)
        {
            return this.tunnel.GetRootsSharedWithUser(userLogin);
        }

        public ICollection<string> GetUsersSharingBy()
        {
            return this.tunnel.GetUsersSharingBy();
        }

        public ICollection<string> GetUsersSharingWith()
        {
            return this.tunnel.GetUsersSharingWith();
        }

        public ICollection<IRemoteFileVersionData> GetFileVersions(long fileId)
        {
            return this.tunnel.GetFileVersions(fileId);
        }

        public IRemoteDatabaseFileData GetDatabaseBackupFile(long fileId)
        {
            return this.tunnel.GetDatabaseBackupFile(fileId);
        }

        public IRemoteDatabaseBackupDetails GetDatabaseBackupDetails(long backupId)
        {
            return this.tunnel.GetDatabaseBackupDetails(backupId);
        }

        public IRemoteDatabaseBackupDetails GetDatabaseBackupDetails(string servName, string dbName)
        {
            return this.tunnel.GetDatabaseBackupDetails(servName, dbName);
        }

        public long? GetDatabaseBackupId(string servName, string dbName)
        {
            return this.tunnel.GetDatabaseBackupId(servName, dbName);
        }

        public bool IsDatabaseFile(long fileId)
        {
            return this.tunnel.IsDatabaseFile(fileId);
        }

        public IFileRevision[] GetFilesRevisionDifferences(IFileRevision[] fileRevisions)
        {
            return this.tunnel.GetFilesRevisionDifferences(fileRevisions);
        }

        public LogOnReturnInformation LogOn(IAuthCredentials credentials, string sidToLogout)
        {
            // The user caches are rebuilt before logging on, so they are already fresh when
            // tunnel.LogOn returns or throws, and values from the previous user are never reused.
            this.CreateUserCaches();
            return this.tunnel.LogOn(credentials, sidToLogout);
        }

        public event EventHandler<RemoteConnectionStateChangedEventArgs> RemoteConnectionStateChanged
        {
            add
            {
                // Handlers are stored on the tunnel's event, not here, so they get whatever sender
                // the tunnel supplies. SessionForciblyClosed, by contrast, always uses this object
                // as sender.
                this.tunnel.RemoteConnectionStateChanged += value;
            }
            remove
            {
                this.tunnel.RemoteConnectionStateChanged -= value;
            }
        }

        // The tunnel no longer has these events: it follows IServersAddressing for the addresses and
        // holds the session itself (IUserSessionMaintainer), so nothing raises them.
        public event EventHandler<RemoteAddressesChangesEventArgs> RemoteAddressesChanged;

        public event EventHandler<SessionIdChangesEventArgs> SessionIdChanged;

        public bool HasSynchronizedDescendant(IBardVisualRemotePath remotePath)
        {
            return this.tunnel.HasSynchronizedDescendant(remotePath);
        }

        public IEnumerable<IBardVisualRemotePath> GetDescendantSynchronizationRoots(IBardVisualRemotePath overwrittenElementRemotePath)
        {
            // Copies the tunnel's sequence into a new list, so the tunnel's enumeration runs
            // during this call and the caller gets a materialised collection.
            ICollection<IBardVisualRemotePath> roots = new List<IBardVisualRemotePath>();
            foreach (IBardVisualRemotePath root in this.tunnel.GetDescendantSynchronizationRoots(overwrittenElementRemotePath))
            {
                // The tunnel already wraps each returned path.
                roots.Add(root);
            }
            return roots;
        }

        public bool IsCorporateAccount(string userLogin)
        {
            return this.tunnel.IsCorporateAccount(userLogin);
        }

        public void SendInvitation(string eMail, int type)
        {
            // The int type is forwarded as-is, with no range check here.
            this.tunnel.SendInvitation(eMail, type);
        }

        public IAutoAuthCredentials NextLoginCredentials
        {
            // Read from the tunnel on every access; nothing is stored here.
            get { return this.tunnel.NextLoginCredentials; }
        }

        public IAvatar GetUserAvatar(int avatarSize)
        {
            return this.tunnel.GetUserAvatar(avatarSize);
        }

        public IAvatar GetUserAvatar(int avatarSize, DateTime lastModified)
        {
            // The overload with lastModified passes the date through to the tunnel; the
            // two-argument GetAvatar below pairs with it the same way.
            return this.tunnel.GetUserAvatar(avatarSize, lastModified);
        }

        public IAvatar GetAvatar(string ssoUserHash, int avatarSize)
        {
            return this.tunnel.GetAvatar(ssoUserHash, avatarSize);
        }

        public IAvatar GetAvatar(string ssoUserHash, int avatarSize, DateTime lastModified)
        {
            return this.tunnel.GetAvatar(ssoUserHash, avatarSize, lastModified);
        }

        public void SetUserAvatar(byte[] avatar)
        {
            // The byte array is handed to the tunnel unchanged, with no size or null check here.
            this.tunnel.SetUserAvatar(avatar);
        }

        public void DeleteUserAvatar()
        {
            this.tunnel.DeleteUserAvatar();
        }

        public bool IsAlive()
        {
            return this.tunnel.IsAlive();
        }

        public string CheckRegulations()
        {
            return this.tunnel.CheckRegulations();
        }

        // The session the tunnel holds (022's RSync sessions sign in with it).
        public string LocalSessionId
        {
            get { return this.tunnel.LocalSessionId; }
        }

        public string RenewLocalSession()
        {
            // Returns whatever string the tunnel's renewal returns. LocalSessionId reads from the
            // tunnel on every access, so it reflects the tunnel's session after this call.
            return this.tunnel.RenewLocalSession();
        }

        public ISSOSessionParameters SSOSession
        {
            get { return this.tunnel.SSOSession; }
        }

        public ISSOSessionParameters CSMSession
        {
            get { return this.tunnel.CSMSession; }
        }

        public void RenewSSOSession()
        {
            // Unlike RenewLocalSession, this returns nothing; the renewed parameters are read
            // through the SSOSession property.
            this.tunnel.RenewSSOSession();
        }

        public void Dispose()
        {
            // Disposes only the tunnel. The cache fields and event handlers are left as they are.
            this.tunnel.Dispose();
        }
    }
}
