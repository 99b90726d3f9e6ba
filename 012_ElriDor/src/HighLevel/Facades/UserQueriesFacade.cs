using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using CFS.Facades;
using JalraNia;
using JalraNia.FunctionalSubsystems;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.FunctionalSubsystems.CredentialsStore;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.FunctionalSubsystems.WorkingCopies;
using JalraNia.HighLevelLogic;
using JalraNia.HighLevelLogic.GUI;
using JalraNia.RemoteCommunication;
using RalvoRix.Paths;
using Utils;

namespace LorvaRex.UserQueriesFacade
{
    /// <summary>
    /// What the client and the shell ask about the user's data: the remote tree (through the
    /// handles manager of the cache), the statuses of items (from the synchronization database),
    /// and the account, sharing, versions and database backups (from the server).
    /// </summary>
    public class UserQueriesFacade : MarshalByRefObject, IUserQueriesFacade
    {
        private readonly FileSystemHandlesManager _handlesManager;
        private readonly IGuiDispatcher _guiDispatcher;
        private readonly ISynchronizationDatabase _synchronizationDatabase;
        private readonly IRemoteDataProvider _webServices;
        private readonly LogOnReturnInformation _logOnInformation;
        private readonly ISourceAccessManager _accessManager;
        private readonly ILoggedUserContext _loggedUserContext;
        private readonly Dictionary<IFileSystemHandleReference, List<IFileSystemHandle>> _namedHandles = new Dictionary<IFileSystemHandleReference, List<IFileSystemHandle>>();
        private readonly Dictionary<IFileSystemHandleReference, List<ManualResetEvent>> _listings = new Dictionary<IFileSystemHandleReference, List<ManualResetEvent>>();

        public UserQueriesFacade(FileSystemHandlesManager handlesManager, IGuiDispatcher guiDispatcher, ISynchronizationDatabase synchronizationDatabase,
                                 IRemoteDataProvider webServices, LogOnReturnInformation logOnInformation, ISourceAccessManager accessManager,
                                 ILoggedUserContext loggedUserContext)
        {
            _handlesManager = handlesManager;
            _guiDispatcher = guiDispatcher;
            _synchronizationDatabase = synchronizationDatabase;
            _webServices = webServices;
            _logOnInformation = logOnInformation;
            _accessManager = accessManager;
            _loggedUserContext = loggedUserContext;
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }

        public bool IsVersioningAvailable
        {
            get { return _logOnInformation.VersioningAvailable; }
        }

        public UserType LoggedUserType
        {
            get
            {
                if (_logOnInformation.IsPartner)
                {
                    return UserType.Partner;
                }
                return _logOnInformation.IsCorporate ? UserType.Corporate : UserType.Private;
            }
        }

        #region Remote tree

        public IFileSystemHandle GetRootHandle()
        {
            return _handlesManager.ObtainHandle(IBardVisualRemotePath.Wrap(IBardVisualRemotePath.FullPrefix));
        }

        public IFileSystemHandle GetUserRootHandle()
        {
            return _logOnInformation.homeDirPath != null ? _handlesManager.ObtainHandle(_logOnInformation.homeDirPath) : GetRootHandle();
        }

        public IFileSystemHandle ObtainFileSystemHandle(InternalPath idPath)
        {
            return _handlesManager.ObtainHandle(idPath);
        }

        public IFileSystemHandle ObtainFileSystemHandle(IBardVisualRemotePath remotePath)
        {
            return _handlesManager.ObtainHandle(remotePath);
        }

        /// <summary>
        /// The handle of the element, or null when there is none at that path.
        /// </summary>
        public IFileSystemHandle GetFileSystemHandle(IBardVisualRemotePath remotePath)
        {
            IFileSystemHandle handle = null;
            try
            {
                handle = _handlesManager.ObtainHandle(remotePath);
                if (handle.GetElement() != null)
                {
                    return handle;
                }
            }
            catch (Exception e)
            {
                Logger.WriteText(_loggedUserContext, "No element at {0}: {1}", remotePath, e.Message);
            }
            if (handle != null)
            {
                handle.Dispose();
            }
            return null;
        }

        public bool IsExists(IBardVisualRemotePath remotePath)
        {
            using (IFileSystemHandle handle = GetFileSystemHandle(remotePath))
            {
                return handle != null;
            }
        }

        public IBardVisualRemotePath GetFileRemotePath(long fileId)
        {
            return _webServices.GetFileRemotePath(fileId);
        }

        public IBardVisualRemotePath GetSpecialFolder(SpecialFileType specialFileType, string parameter)
        {
            IRemoteFileData data = _webServices.GetSpecialFolder(specialFileType, parameter);
            return data != null ? _webServices.GetFileRemotePath(data.Id) : null;
        }

        public ICollection<IBardVisualRemotePath> FindFilesIncluding(ICollection<IBardVisualRemotePath> where, string query)
        {
            var parentIds = new List<long>();
            foreach (IBardVisualRemotePath path in where)
            {
                using (IFileSystemHandle handle = ObtainFileSystemHandle(path))
                {
                    long? id = handle.GetElement().DatabaseId;
                    if (id.HasValue)
                    {
                        parentIds.Add(id.Value);
                    }
                }
            }
            return _webServices.FindFilesIncluding(parentIds.ToArray(), query).Select(f => _webServices.GetFileRemotePath(f.Id)).ToList();
        }

        public void AddChangeListener(CacheChangedCallback listener, ListenerWakeupFrequency wakeupFrequency)
        {
            _handlesManager.AddChangeListener(listener, wakeupFrequency);
        }

        public void NotifySharingStatusChange(InternalPath idPath)
        {
            _handlesManager.NotifySharingStatusChange(idPath);
        }

        public void NotifyChangeInNotSharingParent(IBardVisualRemotePath path)
        {
            _handlesManager.NotifyChangeInNotSharingParent(path);
        }

        /// <summary>
        /// A handle kept open for a shell window (the reference) until the window closes it.
        /// </summary>
        public IFileSystemHandle ObtainNamedHandle(IFileSystemHandleReference referenceBase, InternalPath idPath)
        {
            IFileSystemHandle handle = _handlesManager.ObtainHandle(idPath);
            lock (_namedHandles)
            {
                List<IFileSystemHandle> handles;
                if (!_namedHandles.TryGetValue(referenceBase, out handles))
                {
                    _namedHandles[referenceBase] = handles = new List<IFileSystemHandle>();
                }
                handles.Add(handle);
            }
            return handle;
        }

        public void CloseNamedHandle(IFileSystemHandleReference referenceBase)
        {
            List<IFileSystemHandle> handles;
            lock (_namedHandles)
            {
                if (!_namedHandles.TryGetValue(referenceBase, out handles))
                {
                    return;
                }
                _namedHandles.Remove(referenceBase);
            }
            handles.ForEach(h => h.Dispose());
        }

        /// <summary>
        /// Refreshes the folder a shell window lists, in the background; the handle is set when
        /// the listing is ready.
        /// </summary>
        public WaitHandle CreateListingProcess(IFileSystemHandleReference reference, ShellListingProcessType type)
        {
            var done = new ManualResetEvent(false);
            lock (_listings)
            {
                List<ManualResetEvent> events;
                if (!_listings.TryGetValue(reference, out events))
                {
                    _listings[reference] = events = new List<ManualResetEvent>();
                }
                events.Add(done);
            }
            List<IFileSystemHandle> handles;
            lock (_namedHandles)
            {
                _namedHandles.TryGetValue(reference, out handles);
                handles = handles != null ? handles.ToList() : new List<IFileSystemHandle>();
            }
            ThreadPool.QueueUserWorkItem(a =>
            {
                try
                {
                    foreach (IFileSystemHandle handle in handles)
                    {
                        handle.Refresh(RefreshPriority.High);
                    }
                }
                catch (Exception e)
                {
                    Logger.WriteException(_loggedUserContext, e);
                }
                finally
                {
                    done.Set();
                }
            });
            return done;
        }

        public void TerminateListingProcesses(IFileSystemHandleReference reference)
        {
            List<ManualResetEvent> events;
            lock (_listings)
            {
                if (!_listings.TryGetValue(reference, out events))
                {
                    return;
                }
                _listings.Remove(reference);
            }
            events.ForEach(e => e.Set());
        }

        #endregion

        #region Descriptors and statuses

        public IExtendedElementDescriptor GetElementDescriptor(InternalPath idPath)
        {
            using (IFileSystemHandle handle = ObtainFileSystemHandle(idPath))
            {
                return GetElementDescriptor(handle);
            }
        }

        public IExtendedElementDescriptor GetElementDescriptor(IFileSystemHandle handle)
        {
            return GetElementDescriptor(handle.GetRemotePath(), handle.GetElement());
        }

        public IExtendedElementDescriptor GetElementDescriptor(IBardVisualRemotePath path, IFileSystemElement element)
        {
            return new ExtendedElementDescriptor(element.GetDescriptor(), _synchronizationDatabase.IsSynchronized(path));
        }

        public bool IsSynchronized(IBardLocalPath localPath)
        {
            return _synchronizationDatabase.IsSynchronized(localPath);
        }

        public bool IsSynchronized(IBardVisualRemotePath remotePath)
        {
            return _synchronizationDatabase.IsSynchronized(remotePath);
        }

        public bool IsSynchronizationRoot(IBardVisualRemotePath remotePath)
        {
            ISynchronizationRoot root;
            return _synchronizationDatabase.TryToGetRootNode(remotePath, out root);
        }

        public bool IsTwoWaySynchronizationRoot(IBardVisualRemotePath remotePath)
        {
            ISynchronizationRoot root;
            return _synchronizationDatabase.TryToGetRootNode(remotePath, out root) && root.TwoWaySync;
        }

        public TwoWayStatus GetTwoWayStatus(IBardVisualRemotePath remotePath)
        {
            ISynchronizationRoot root = _synchronizationDatabase.FindParentRootNode(remotePath);
            return TwoWayStatusOf(root, root != null && root.TargetRemotePath.Equals(remotePath));
        }

        public TwoWayStatus GetTwoWayStatus(IBardLocalPath localPath)
        {
            ISynchronizationRoot root = _synchronizationDatabase.FindParentRootNode(localPath);
            return TwoWayStatusOf(root, root != null && root.LocalPath.Equals(localPath));
        }

        private static TwoWayStatus TwoWayStatusOf(ISynchronizationRoot root, bool isRoot)
        {
            if (root == null || !root.TwoWaySync)
            {
                return TwoWayStatus.NotTwoWay;
            }
            return isRoot ? TwoWayStatus.TwoWayRoot : TwoWayStatus.TwoWayDescendant;
        }

        public bool GetRemoteSynchronizationStatus(IBardVisualRemotePath remotePath)
        {
            using (IFileSystemHandle handle = ObtainFileSystemHandle(remotePath))
            {
                return handle.GetElement().IsSynchronized;
            }
        }

        public bool HasSynchronizedChildren(IBardVisualRemotePath remotePath)
        {
            return _synchronizationDatabase.GetSynchronizationRootChildren(remotePath).Count > 0 || _webServices.HasSynchronizedDescendant(remotePath);
        }

        public bool IsSynchronizedByMe(IBardVisualRemotePath remotePath)
        {
            return _synchronizationDatabase.FindParentRootNode(remotePath) != null;
        }

        public long? GetSynchronizationParentRootNode(long fileId)
        {
            ISynchronizationRoot root = _synchronizationDatabase.FindParentRootNode(_webServices.GetFileRemotePath(fileId));
            return root != null ? root.DatabaseID : null;
        }

        public bool HasIgnoredParent(IBardLocalPath localPath)
        {
            for (IBardLocalPath path = localPath.GetParent(); path != null; path = path.GetParent())
            {
                if (_synchronizationDatabase.IsIgnored(path))
                {
                    return true;
                }
                if (path.Equals(path.GetParent()))
                {
                    break;
                }
            }
            return false;
        }

        public ISynchronizationRoot FindRootOfIgnored(IBardLocalPath localPath)
        {
            return _synchronizationDatabase.IsIgnored(localPath) ? _synchronizationDatabase.FindParentRootNode(localPath) : null;
        }

        public IBardLocalPath GetLocalPath(IBardVisualRemotePath remotePath)
        {
            return _synchronizationDatabase.GetLocalPath(remotePath);
        }

        public string GetSynchronizedElementLocalPath(IBardVisualRemotePath remotePath)
        {
            IBardLocalPath localPath = _synchronizationDatabase.IsSynchronized(remotePath) ? _synchronizationDatabase.GetLocalPath(remotePath) : null;
            return localPath != null ? localPath.FullPath : null;
        }

        public ISynchronizedElement GetSynchronizedElement(IBardVisualRemotePath path)
        {
            ISynchronizedElement element;
            return _synchronizationDatabase.TryGetElementData(path, out element) ? element : null;
        }

        public IExtendedFileStatus GetItemLocalStatus(IBardLocalPath path)
        {
            return new ExtendedFileStatus(_synchronizationDatabase.IsSynchronized(path));
        }

        public IExtendedFileStatus GetItemRemoteStatus(InternalPath idPath)
        {
            using (IFileSystemHandle handle = ObtainFileSystemHandle(idPath))
            {
                return new ExtendedFileStatus(_synchronizationDatabase.IsSynchronized(handle.GetRemotePath()));
            }
        }

        /// <summary>
        /// Where a remote element is restored to: its synchronized local path, or the path the user
        /// picks.
        /// </summary>
        public IBardVisualRemotePath GetDefaultRecoveryPath(InternalPath rootToRestore)
        {
            using (IFileSystemHandle handle = ObtainFileSystemHandle(rootToRestore))
            {
                IBardVisualRemotePath remotePath = handle.GetRemotePath();
                ISynchronizationRoot root = _synchronizationDatabase.FindParentRootNode(remotePath);
                return root != null ? root.TargetRemotePath : remotePath;
            }
        }

        #endregion

        #region Server data

        public ICollection<IRemoteFileVersionData> GetFileVersions(InternalPath idPath)
        {
            using (IFileSystemHandle handle = ObtainFileSystemHandle(idPath))
            {
                return _webServices.GetFileVersions(handle.GetElement().DatabaseId.GetValueOrDefault());
            }
        }

        public ICollection<IRemoteFileVersionData> GetFileVersions(IBardVisualRemotePath remotePath, GuiProviderContext guiCtx)
        {
            using (IFileSystemHandle handle = ObtainFileSystemHandle(remotePath))
            {
                return _webServices.GetFileVersions(handle.GetElement().DatabaseId.GetValueOrDefault());
            }
        }

        public IUserMessage GetNextUserMessage()
        {
            return _webServices.GetNextUserMessage();
        }

        public ICollection<IRemoteDBBackupDetail> GetAllDBBackupDetails()
        {
            return _webServices.GetAllDBBackupDetails();
        }

        public bool IsDatabaseFile(long fileId)
        {
            return _webServices.IsDatabaseFile(fileId);
        }

        public IRemoteDatabaseFileData GetDatabaseBackupFile(long fileId)
        {
            return _webServices.GetDatabaseBackupFile(fileId);
        }

        public IRemoteDatabaseBackupDetails GetDatabaseBackupDetails(long backupId)
        {
            return _webServices.GetDatabaseBackupDetails(backupId);
        }

        public IRemoteDatabaseBackupDetails GetDatabaseBackupDetails(string servName, string dbName)
        {
            return _webServices.GetDatabaseBackupDetails(servName, dbName);
        }

        public long? GetDatabaseBackupId(string servName, string dbName)
        {
            return _webServices.GetDatabaseBackupId(servName, dbName);
        }

        public ICollection<string> GetAccountGroups()
        {
            return _webServices.GetAccountGroups();
        }

        public void RefreshAccountGroups()
        {
            _webServices.RefreshAccountGroups();
        }

        public ICollection<string> GetAccountSubusers()
        {
            return _webServices.GetAccountSubusers();
        }

        public void RefreshAccountSubusers()
        {
            _webServices.RefreshAccountSubusers();
        }

        public IFilePermissions GetFilePermissions(IFileSystemHandle handle)
        {
            return _webServices.GetFilePermissions(handle.GetElement().DatabaseId.GetValueOrDefault());
        }

        public IAccount GetAccountInfo()
        {
            return _webServices.AccountDetails.Value;
        }

        public void RefreshAccountInfo()
        {
            _webServices.AccountDetails.ForceRefresh();
        }

        #endregion

        #region Local sources

        public ISourceConnection CreateConnection(IBardLocalPath localPath)
        {
            return _accessManager.CreateConnection(localPath);
        }

        public ISourceConnection CreateConnection(IBardLocalPath localPath, Credentials credentials)
        {
            return _accessManager.CreateConnection(localPath, credentials);
        }

        #endregion

        public void Terminate()
        {
            _handlesManager.Terminate();
        }

        /// <summary>
        /// Closes the handles kept for shell windows and ends their listings.
        /// </summary>
        public void Shutdown()
        {
            List<IFileSystemHandleReference> references;
            lock (_namedHandles)
            {
                references = _namedHandles.Keys.ToList();
            }
            references.ForEach(CloseNamedHandle);
            lock (_listings)
            {
                references = _listings.Keys.ToList();
            }
            references.ForEach(TerminateListingProcesses);
        }

        [Serializable]
        private sealed class ExtendedFileStatus : IExtendedFileStatus
        {
            private readonly bool _synchronized;

            public ExtendedFileStatus(bool synchronized)
            {
                _synchronized = synchronized;
            }

            public FileSynchronizationStatus SynchronizationStatus
            {
                get { return _synchronized ? FileSynchronizationStatus.Synchronized : FileSynchronizationStatus.NotIncluded; }
            }

            public bool IsBeingProcessed
            {
                get { return false; }
            }
        }

        /// <summary>
        /// The cache's descriptor of an element; it can be restored when it is a synchronized one.
        /// </summary>
        [Serializable]
        private sealed class ExtendedElementDescriptor : IExtendedElementDescriptor
        {
            private readonly IElementDescriptor _descriptor;
            private readonly bool _restorable;

            public ExtendedElementDescriptor(IElementDescriptor descriptor, bool restorable)
            {
                _descriptor = descriptor;
                _restorable = restorable;
            }

            public bool IsRestorable { get { return _restorable; } }
            public long? FileSize { get { return _descriptor.FileSize; } }
            public DateTime? CreationTime { get { return _descriptor.CreationTime; } }
            public DateTime? LastWriteTime { get { return _descriptor.LastWriteTime; } }
            public DateTime? LastAccessTime { get { return _descriptor.LastAccessTime; } }
            public FileAttributes Attributes { get { return _descriptor.Attributes; } }
            public bool IsDownloadable { get { return _descriptor.IsDownloadable; } }
            public bool IsWritable { get { return _descriptor.IsWritable; } }
            public bool IsShared { get { return _descriptor.IsShared; } }
            public bool IsDamaged { get { return _descriptor.IsDamaged; } }
            public bool IsSpecialFolder { get { return _descriptor.IsSpecialFolder; } }
            public bool IsVersioned { get { return _descriptor.IsVersioned; } }
            public JalraNia.FunctionalSubsystems.Crypt.EncryptionType EncryptionAlgorithm { get { return _descriptor.EncryptionAlgorithm; } }
        }
    }
}
