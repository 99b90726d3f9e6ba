using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using IBardHighLevel;
using IBardHighLevel.AgentFacadeHelpers;
using IBardHighLevel.RecoveryInfo;
using JalraNia.CrashRecovery;
using JalraNia.FunctionalSubsystems;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.FunctionalSubsystems.Crypt;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.FunctionalSubsystems.Reporting;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.FunctionalSubsystems.WorkingCopies;
using JalraNia.HighLevelLogic;
using JalraNia.HighLevelLogic.BGSynchronizationManagement;
using JalraNia.HighLevelLogic.Exceptions;
using JalraNia.HighLevelLogic.GUI;
using JalraNia.HighLevelLogic.SynchronizationDatabaseWrapper;
using JalraNia.RemoteCommunication;
using JalraNia.RemoteCommunication.Actions;
using JalraNia.RemoteCommunication.CSM;
using JalraNia.RemoteCommunication.Exceptions.RSyncExceptions;
using JalraNia.RemoteCommunication.RSync;
using LorvaRex.EventServer;
using LorvaRex.Utils;
using RalvoRix.Paths;
using RalvoRix.Paths.LocalPaths;
using Utils;

namespace LorvaRex.UserActionsFactory
{
    /// <summary>
    /// What the user does with the data: uploads and downloads go to the transfer engine (022's
    /// tasks factory and manager), operations on remote elements are remote actions (022's
    /// factory) run in a session of their own, and the synchronization database follows each
    /// change under the subtree locks, guarded by a recovery info where the change has several
    /// steps. Account data comes from the server.
    /// </summary>
    public class UserActionsFacade : MarshalByRefObject, IUserActionsFacade
    {
        private readonly IGuiDispatcher _guiDispatcher;
        private readonly ICrashRecoveryManager _crashRecoveryManager;
        private readonly ISynchronizationDatabaseHandlesManager _handlesManager;
        private readonly ISynchronizationDatabase _database;
        private readonly IRSyncConnector _rsyncConnector;
        private readonly ITransferTasksManager _tasksManager;
        private readonly IUploadTasksStatistics _statistics;
        private readonly IUserQueriesFacade _queries;
        private readonly ITransferTasksFactory _tasksFactory;
        private readonly IActionsAbstractFactory _actionsFactory;
        private readonly IRemoteDataProvider _webServices;
        private readonly ISynchronizationManager _synchronizationManager;
        private readonly IBardFilesExecutionManager _executionManager;
        private readonly IStreamDecoratorProviderFactory _streamDecoratorProviderFactory;
        private readonly LogOnReturnInformation _logOnInformation;
        private readonly ISourceAccessManager _accessManager;
        private readonly ILoggedUserContext _loggedUserContext;
        private readonly SpringApiClient _springApiClient;
        private readonly Dictionary<uint, IGetFileChunkRSyncSession> _chunkSessions = new Dictionary<uint, IGetFileChunkRSyncSession>();

        public UserActionsFacade(IGuiDispatcher guiDispatcher, ICrashRecoveryManager crashRecoveryManager, ISynchronizationDatabaseHandlesManager handlesManager,
                                 ISynchronizationDatabase synchronizationDatabase, IRSyncConnector rsyncConnector, ITransferTasksManager tasksManager,
                                 IUploadTasksStatistics statistics, IUserQueriesFacade queriesFacade, ITransferTasksFactory tasksFactory,
                                 IActionsAbstractFactory actionsFactory, IRemoteDataProvider webServices, ISynchronizationManager synchronizationManager,
                                 IBardFilesExecutionManager executionManager, IStreamDecoratorProviderFactory streamDecoratorProviderFactory,
                                 LogOnReturnInformation logOnInformation, ISourceAccessManager accessManager, ILoggedUserContext loggedUserContext,
                                 SpringApiClient springApiClient)
        {
            _guiDispatcher = guiDispatcher;
            _crashRecoveryManager = crashRecoveryManager;
            _handlesManager = handlesManager;
            _database = synchronizationDatabase;
            _rsyncConnector = rsyncConnector;
            _tasksManager = tasksManager;
            _statistics = statistics;
            _queries = queriesFacade;
            _tasksFactory = tasksFactory;
            _actionsFactory = actionsFactory;
            _webServices = webServices;
            _synchronizationManager = synchronizationManager;
            _executionManager = executionManager;
            _streamDecoratorProviderFactory = streamDecoratorProviderFactory;
            _logOnInformation = logOnInformation;
            _accessManager = accessManager;
            _loggedUserContext = loggedUserContext;
            _springApiClient = springApiClient;
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }

        private IGuiProvider Gui(GuiProviderContext guiCtx)
        {
            return _guiDispatcher.GetGui(guiCtx);
        }

        private T Perform<T>(T action) where T : IRemoteAction
        {
            return RemoteActionRunner.Perform(_rsyncConnector, action);
        }

        private long IdOf(IFileSystemHandle handle)
        {
            long? id = handle.GetElement().DatabaseId;
            if (!id.HasValue)
            {
                throw new InvalidOperationException("The element has no id on the server: " + handle.GetRemotePath());
            }
            return id.Value;
        }

        private long IdOf(IBardVisualRemotePath remotePath)
        {
            using (IFileSystemHandle handle = _queries.ObtainFileSystemHandle(remotePath))
            {
                return IdOf(handle);
            }
        }

        private IBardVisualRemotePath RemotePathOf(InternalPath idPath)
        {
            using (IFileSystemHandle handle = _queries.ObtainFileSystemHandle(idPath))
            {
                return handle.GetRemotePath();
            }
        }

        private void RefreshParent(IBardVisualRemotePath remotePath)
        {
            RefreshFolder(remotePath.GetParent());
        }

        private void RefreshFolder(IBardVisualRemotePath folder)
        {
            try
            {
                using (IFileSystemHandle parent = _queries.ObtainFileSystemHandle(folder))
                {
                    parent.Refresh(RefreshPriority.High);
                }
            }
            catch (Exception e)
            {
                Logger.WriteException(_loggedUserContext, e);
            }
        }

        #region Upload

        public ICollection<IUploadTransferTask> CopyToIBard(IBardVisualRemotePath targetPath, IBardLocalPath sourcePath, string remoteName, AddItemEffect addItemEffect,
                                                          RemoteFileDescription remoteFileDescription, bool forceVSS, GuiProviderContext guiCtx,
                                                          IUploadOverwriteDecisionProvider uploadOverwriteProvider = null)
        {
            ISourceConnection connection = _accessManager.CreateConnection(sourcePath);
            ITransferGroup group = _statistics.CreateTransferGroup(connection, guiCtx);
            ITransferGroupPreparingHandle preparing = group.CreatePreparingHandle();
            IUploadOverwriteDecisionProvider overwrite = uploadOverwriteProvider ?? new UploadOverwriteDecisionProvider(_guiDispatcher);
            var tasks = new List<IUploadTransferTask>();
            Action<IFSInfo, IBardVisualRemotePath, string> queue = null;
            queue = (info, parent, name) =>
            {
                IUploadTransferTask task = _tasksFactory.CreateUploadTask(info.LocalPath, info, parent, name, TransferAction.Upload, addItemEffect,
                                                                          overwrite, remoteFileDescription, forceVSS, _tasksManager.GetUploadToken(), 0,
                                                                          group, info.CreationTime);
                _tasksManager.AddToQueue(task);
                tasks.Add(task);
                var folder = info as IFSDirectoryInfo;
                if (folder != null)
                {
                    foreach (IFSInfo child in folder.GetFiles().Concat(folder.GetDirectories()))
                    {
                        queue(child, parent.Combine(name), child.Name);
                    }
                }
            };
            IFSInfo sourceInfo = connection.GetInfo(sourcePath);
            queue(sourceInfo, targetPath, remoteName ?? sourceInfo.Name);
            preparing.ReleaseHandle();
            Gui(guiCtx).NotifyCopyEnqueued();
            return tasks;
        }

        public ICollection<IUploadTransferTask> CopyToIBard(IBardVisualRemotePath targetPath, IEnumerable<IBardLocalPath> localPaths, AddItemEffect addItemEffect,
                                                          RemoteFileDescription remoteFileDescription, bool forceVSS, GuiProviderContext guiCtx,
                                                          IUploadOverwriteDecisionProvider uploadOverwriteDecisionProvider = null)
        {
            var tasks = new List<IUploadTransferTask>();
            uploadOverwriteDecisionProvider = uploadOverwriteDecisionProvider ?? new UploadOverwriteDecisionProvider(_guiDispatcher);
            foreach (IBardLocalPath path in localPaths)
            {
                tasks.AddRange(CopyToIBard(targetPath, path, null, addItemEffect, remoteFileDescription, forceVSS, guiCtx, uploadOverwriteDecisionProvider));
            }
            return tasks;
        }

        #endregion

        #region Folders, delete, move, rename

        public void CreateFolder(IFileSystemHandle parentHandle, string folderName, EncryptionType encryptionType)
        {
            if (String.IsNullOrEmpty(folderName) || !IBardVisualRemotePath.IsRemotePathPartValid(folderName))
            {
                throw new JalraNia.HighLevelLogic.Exceptions.InvalidFolderNameException(folderName ?? "(null)");
            }
            Perform(_actionsFactory.CreateAddNewFolderAction(IdOf(parentHandle), folderName, encryptionType));
            parentHandle.Refresh(RefreshPriority.High);
        }

        public void CreateFolder(InternalPath parentPath, string folderName, EncryptionType encryptionType)
        {
            using (IFileSystemHandle handle = _queries.ObtainFileSystemHandle(parentPath))
            {
                CreateFolder(handle, folderName, encryptionType);
            }
        }

        public void CreateFolder(IBardVisualRemotePath parentHandle, string folderName, EncryptionType encryptionType, GuiProviderContext guiCtx)
        {
            using (IFileSystemHandle handle = _queries.ObtainFileSystemHandle(parentHandle))
            {
                CreateFolder(handle, folderName, encryptionType);
            }
        }

        public void DeleteFromIBard(FolderChildrenIdsGroup idsGroup, GuiProviderContext guiCtx)
        {
            DeleteFromIBard(guiCtx, ChildrenPaths(idsGroup).ToArray());
        }

        public void DeleteFromIBard(GuiProviderContext guiCtx, params IBardLocalPath[] paths)
        {
            DeleteFromIBard(guiCtx, paths.Select(p => _database.GetElementData(p).RemotePath).ToArray());
        }

        /// <summary>
        /// Deletes the elements on the server; a synchronized root among them leaves the engine
        /// first, and the database forgets them after the server.
        /// </summary>
        public void DeleteFromIBard(GuiProviderContext guiCtx, params IBardVisualRemotePath[] paths)
        {
            if (paths.Length == 0)
            {
                return;
            }
            var ids = paths.Select(IdOf).ToList();
            ICrashRecoveryInfoHandle handle = _crashRecoveryManager.Register(new DeleteFromIBardRecoveryInfo(paths, ids), false);
            foreach (IBardVisualRemotePath path in paths)
            {
                ISynchronizationRoot root;
                if (_database.TryToGetRootNode(path, out root))
                {
                    _synchronizationManager.RemoveSynchronizationRoot(root.LocalPath);
                }
            }
            Perform(_actionsFactory.CreateRemoveAction(ids));
            foreach (IBardVisualRemotePath path in paths)
            {
                using (ISynchronizationDatabaseSubtreeHandle subtree = _handlesManager.AcquireSubtreeOperationLock(path))
                {
                    subtree.DeleteIfExists();
                }
                RefreshParent(path);
            }
            handle.Remove();
        }

        public void DeleteFromIBardWithRevisionCheck(GuiProviderContext guiCtx, IBardVisualRemotePath remotePath, long revision)
        {
            long id = IdOf(remotePath);
            ICrashRecoveryInfoHandle handle = _crashRecoveryManager.Register(new DeleteFromIBardWithRevisionCheckRecoveryInfo(remotePath, id, revision), false);
            try
            {
                Perform(_actionsFactory.CreateDeleteWithRevisionCheckAction(id, revision));
            }
            catch (FileRevisionMismatchException e)
            {
                // The element changed on the server since: the server keeps it, it is forgotten here (so it comes down
                // again), and the refused deletion is not asked again.
                Logger.WriteException(_loggedUserContext, e);
            }
            if (_database.IsSynchronized(remotePath))
            {
                _database.RemoveFromSynchronization(remotePath);
            }
            handle.Remove();
            RefreshParent(remotePath);
        }

        public void MoveInIBardWithGui(IEnumerable<string> pathArray, GuiProviderContext guiCtx)
        {
            SelectAddResponse response = Gui(guiCtx).ShowSelectFolderToMoveGui();
            if (response == null)
            {
                return;
            }
            MoveElements(pathArray.Select(IBardVisualRemotePath.Wrap).ToList(), IBardVisualRemotePath.Wrap(response.FilePath));
        }

        public void MoveInIBard(FolderChildrenIdsGroup idsGroup, InternalPath newParentPath, GuiProviderContext guiCtx)
        {
            MoveElements(ChildrenPaths(idsGroup), RemotePathOf(newParentPath));
        }

        private void MoveElements(IList<IBardVisualRemotePath> paths, IBardVisualRemotePath newParent)
        {
            long newParentId = IdOf(newParent);
            var ids = paths.Select(IdOf).ToList();
            ICrashRecoveryInfoHandle handle = _crashRecoveryManager.Register(new MoveInIBardRecoveryInfo(ids, newParentId), false);
            for (int i = 0; i < paths.Count; i++)
            {
                IBardVisualRemotePath target = newParent.Combine(paths[i].GetFileName());
                using (ISynchronizationDatabaseSubtreeHandle source = _handlesManager.AcquireSubtreeOperationLock(paths[i]))
                using (ISynchronizationDatabaseSubtreeHandle destination = _handlesManager.AcquireSubtreeOperationLock(target))
                {
                    Perform(_actionsFactory.CreateMoveFileAction(ids[i], newParentId, false));
                    ISynchronizationRoot root;
                    if (_database.IsSynchronized(paths[i]) && !_database.TryToGetRootNode(paths[i], out root) && _database.IsSynchronized(newParent))
                    {
                        // An element inside a synchronized folder moves locally too, under its new parent's local path.
                        IBardLocalPath newLocalPath = _database.GetLocalPath(newParent).Combine(paths[i].GetFileName());
                        MoveLocally(_database.GetLocalPath(paths[i]), newLocalPath);
                        source.RenameTo(destination, newLocalPath);
                    }
                    else
                    {
                        source.MoveTo(destination);
                    }
                }
                RefreshParent(paths[i]);
            }
            RefreshFolder(newParent);
            handle.Remove();
        }

        public bool RenameWithIBardWithGui(ISynchronizationDatabaseSubtreeHandle handle, InternalPath elementPath, string newName, GuiProviderContext guiCtx)
        {
            IBardVisualRemotePath oldPath = RemotePathOf(elementPath);
            if (handle == null)
            {
                using (ISynchronizationDatabaseSubtreeHandle subtree = _handlesManager.AcquireSubtreeOperationLock(oldPath))
                {
                    return RenameWithIBardWithGui(subtree, elementPath, newName, guiCtx);
                }
            }
            IBardVisualRemotePath newPath = oldPath.GetParent().Combine(newName);
            using (ISynchronizationDatabaseSubtreeHandle target = _handlesManager.AcquireSubtreeOperationLock(newPath))
            {
                IBardLocalPath localPath = _database.IsSynchronized(oldPath) ? _database.GetLocalPath(oldPath) : null;
                IBardLocalPath newLocalPath = localPath != null ? localPath.GetParent().Combine(newName) : null;
                if (newLocalPath != null && ExistsLocally(newLocalPath))
                    throw new LocalElementAlreadyExistException();
                ICrashRecoveryInfoHandle recovery = _crashRecoveryManager.Register(new RenameRecoveryInfo(oldPath, newPath, handle, target), false);
                try
                {
                    Perform(_actionsFactory.CreateChangeFileNameAction(IdOf(oldPath), newName));
                }
                catch (FileAlreadyExistsException)
                {
                    // The server renamed nothing, so there is nothing for the next start to finish.
                    recovery.Remove();
                    throw new RemoteElementAlreadyExistException();
                }
                if (localPath != null)
                {
                    // A root leaves the engine first and is registered under its new local path, of the type the start gives it.
                    ISynchronizationRoot root;
                    bool isRoot = _database.TryToGetRootNode(oldPath, out root);
                    if (isRoot)
                        _synchronizationManager.RemoveSynchronizationRoot(localPath);
                    MoveLocally(localPath, newLocalPath);
                    handle.RenameTo(target, newLocalPath);
                    if (isRoot)
                        _synchronizationManager.AddSynchronizationRoot(newLocalPath, false, root.TwoWaySync ? SynchronizationType.Download : SynchronizationType.Upload);
                }
                else
                {
                    handle.RenameTo(target);
                }
                recovery.Remove();
            }
            RefreshParent(oldPath);
            return true;
        }

        internal static bool ExistsLocally(IBardLocalPath localPath)
        {
            return Directory.Exists(localPath.FullPath) || File.Exists(localPath.FullPath);
        }

        internal static void MoveLocally(IBardLocalPath localPath, IBardLocalPath newLocalPath)
        {
            if (Directory.Exists(localPath.FullPath))
            {
                Directory.Move(localPath.FullPath, newLocalPath.FullPath);
            }
            else if (File.Exists(localPath.FullPath))
            {
                File.Move(localPath.FullPath, newLocalPath.FullPath);
            }
        }

        public void RenameWithIBardWithGui(IBardLocalPath localPath, string newName, GuiProviderContext guiCtx)
        {
            IBardVisualRemotePath remotePath = _database.GetElementData(localPath).RemotePath;
            using (ISynchronizationDatabaseSubtreeHandle subtree = _handlesManager.AcquireSubtreeOperationLock(remotePath))
            using (IFileSystemHandle handle = _queries.ObtainFileSystemHandle(remotePath))
            {
                RenameWithIBardWithGui(subtree, handle.GetInternalPath(), newName, guiCtx);
            }
        }

        private List<IBardVisualRemotePath> ChildrenPaths(FolderChildrenIdsGroup idsGroup)
        {
            using (IFileSystemHandle parent = _queries.ObtainFileSystemHandle(idsGroup.ParentFolderIdPath))
            {
                if (idsGroup.SingleFile)
                {
                    return new List<IBardVisualRemotePath> { parent.GetRemotePath() };
                }
                IDirectory contents = parent.GetContents();
                return idsGroup.ChildrenIds.Select(id => contents.GetChildIfExists(id)).Where(e => e != null)
                               .Select(e => parent.GetRemotePath().Combine(e.Name)).ToList();
            }
        }

        #endregion

        #region Restore and download

        public ICollection<IDownloadTransferTask> Restore(IBardVisualRemotePath remotePath, GuiProviderContext guiCtx, IDownloadOverwriteDecisionProvider downloadOverwrite = null)
        {
            IBardLocalPath localPath = _database.IsSynchronized(remotePath) ? _database.GetLocalPath(remotePath) : null;
            if (localPath == null)
            {
                string chosen = Gui(guiCtx).GetPathToRestoreTo(remotePath);
                if (string.IsNullOrEmpty(chosen))
                {
                    return new List<IDownloadTransferTask>();
                }
                localPath = IBardLocalPath.Wrap(chosen).Combine(remotePath.GetFileName());
            }
            return QueueDownload(remotePath, localPath, TransferAction.Recover, downloadOverwrite, guiCtx);
        }

        public ICollection<IDownloadTransferTask> Restore(IEnumerable<IBardVisualRemotePath> remotePath, GuiProviderContext guiCtx, IDownloadOverwriteDecisionProvider downloadOverwrite = null)
        {
            downloadOverwrite = downloadOverwrite ?? new DownloadOverwriteDecisionProvider(_guiDispatcher, false);
            return remotePath.SelectMany(p => Restore(p, guiCtx, downloadOverwrite)).ToList();
        }

        public ICollection<IDownloadTransferTask> Restore(IBardVisualRemotePath remotePath, MountedLocalPath localPath, string targetName, GuiProviderContext guiCtx,
                                                        IDownloadOverwriteDecisionProvider downloadOverwrite = null)
        {
            return QueueDownload(remotePath, localPath.Combine(targetName), TransferAction.Recover, downloadOverwrite, guiCtx);
        }

        private ICollection<IDownloadTransferTask> QueueDownload(IBardVisualRemotePath remotePath, IBardLocalPath localPath, TransferAction action,
                                                                IDownloadOverwriteDecisionProvider overwrite, GuiProviderContext guiCtx)
        {
            overwrite = overwrite ?? new DownloadOverwriteDecisionProvider(_guiDispatcher, false);
            IDownloadTransferTask task = _tasksFactory.CreateDownloadTask(remotePath, localPath, overwrite, action, 0, guiCtx);
            _tasksManager.AddToQueue(task);
            var tasks = new List<IDownloadTransferTask> { task };
            using (IFileSystemHandle handle = _queries.ObtainFileSystemHandle(remotePath))
            {
                if (handle.GetElement() is IDirectory)
                {
                    IDirectory contents = handle.GetContents(RefreshPriority.High);
                    foreach (IFileSystemElement child in contents.Files.Cast<IFileSystemElement>().Concat(contents.Subdirectories))
                    {
                        tasks.AddRange(QueueDownload(remotePath.Combine(child.Name), localPath.Combine(child.Name), action, overwrite, guiCtx));
                    }
                }
            }
            return tasks;
        }

        public void ExecuteFileLocally(InternalPath path, GuiProviderContext guiCtx)
        {
            IBardVisualRemotePath remotePath = RemotePathOf(path);
            IBardLocalPath target = _executionManager.PrepareTargetPath(remotePath.GetFileName());
            IDownloadTransferTask task = _tasksFactory.CreateDownloadTask(remotePath, target, new DownloadOverwriteDecisionProvider(_guiDispatcher, false), TransferAction.ExecuteLocally, 0, guiCtx);
            _executionManager.Execute(task, target, guiCtx);
        }

        #endregion

        #region Web pages

        public void OpenWWW(GuiProviderContext guiCtx, UserProfileLinkTag? linkTag)
        {
            OpenWWW(guiCtx, linkTag, null);
        }

        public void OpenWWW(GuiProviderContext guiCtx, UserProfileLinkTag? linkTag, UrlParameters parameters)
        {
            Gui(guiCtx).OpenBrowser(GetAutoLoginUrl(linkTag, parameters, guiCtx));
        }

        public void RedirectToWWWW(GuiProviderContext guiCtx, string link)
        {
            Gui(guiCtx).OpenBrowser(link);
        }

        public string GetAutoLoginUrl(UserProfileLinkTag? linkTag, UrlParameters parameters, GuiProviderContext guiCtx)
        {
            string hash = _webServices.GetAutoLoginHash(linkTag, parameters != null ? parameters.ToString() : null);
            return GetURLsByLang().AutoLoginURL + hash;
        }

        public void OpenWWW(GuiProviderContext guiCtx)
        {
            Gui(guiCtx).OpenBrowser(GetURLsByLang().MainPageURL);
        }

        public IURLs GetURLsByLang()
        {
            return _webServices.GetUrlsByLang();
        }

        #endregion

        #region Sharing

        public void ShareFile(InternalPath path, long fileId, string userLogin, bool read, bool write)
        {
            Perform(_actionsFactory.CreateShareWithUserAction(fileId, userLogin, read, write));
            _queries.NotifySharingStatusChange(path);
        }

        public void ShareFile(IBardVisualRemotePath iBardPath, string userLogin, bool read, bool write, GuiProviderContext guiCtx)
        {
            using (IFileSystemHandle handle = _queries.ObtainFileSystemHandle(iBardPath))
            {
                ShareFile(handle.GetInternalPath(), IdOf(handle), userLogin, read, write);
            }
        }

        public void ShareFile(InternalPath path, GuiProviderContext guiCtx)
        {
            using (IShareElementActions actions = GetSharingInfo(RemotePathOf(path), guiCtx))
            {
                Gui(guiCtx).ShowItemSharingGui(actions);
            }
        }

        public IShareElementActions GetSharingInfo(IBardVisualRemotePath path, GuiProviderContext guiCtx)
        {
            return new ShareElementActions(this, _queries.ObtainFileSystemHandle(path));
        }

        public ISharingOutside ShareFileOutside(IBardVisualRemotePath remotePath)
        {
            return _springApiClient.CreateSharingOutside(IdOf(remotePath), remotePath.GetFileName());
        }

        public ISharingOutside EditSharingOutside(ISharingOutside sharingParameter)
        {
            return _springApiClient.EditSharingOutside(sharingParameter);
        }

        public void DeleteFileSharing(long sharingOutsideId)
        {
            _springApiClient.DeleteSharingOutside(sharingOutsideId);
        }

        public List<ISharingPrivileges> GetSharingInsideUsers(IBardVisualRemotePath remotePath)
        {
            return _webServices.GetSharingInfo(IdOf(remotePath)).ToList();
        }

        public ISharingOutside GetSharingOutside(IBardVisualRemotePath iBardPath)
        {
            return _springApiClient.GetSharingOutside(IdOf(iBardPath));
        }

        /// <summary>
        /// The roots below the path that other computers of the account synchronize.
        /// </summary>
        public ICollection<long> GetSynchronizedRootsWithOtherSids(IBardVisualRemotePath path)
        {
            string prefix = path.FullPath;
            return _webServices.GetSynchronizedRoots()
                               .Where(r => r.Sid != _rsyncConnector.Sid && r.IBardPath != null &&
                                           r.IBardPath.StartsWith(prefix, StringComparison.InvariantCultureIgnoreCase))
                               .Select(r => r.Id).ToList();
        }

        public bool AskAndDisableSynchronizationOnRoots(IEnumerable<long> synchronizedRootNodes, GuiProviderContext guiCtx)
        {
            if (Gui(guiCtx).ShowRemoveFromIBardConfirmation() != YesNoDialogResult.Yes)
            {
                return false;
            }
            var roots = _webServices.GetSynchronizedRoots().ToDictionary(r => r.Id);
            foreach (long id in synchronizedRootNodes)
            {
                IRemoteSynchronizedFileData root;
                if (roots.TryGetValue(id, out root))
                {
                    Perform(_actionsFactory.CreateRemoveSynchronizationRootAction(id, root.Sid));
                }
            }
            return true;
        }

        #endregion

        #region Synchronization

        public void SynchronizeNow(IBardLocalPath pathToElement, GuiProviderContext guiCtx)
        {
            _synchronizationManager.SynchronizeNow(guiCtx, pathToElement);
        }

        public void CheckSynchronizationNow(IBardLocalPath pathToElement)
        {
            _synchronizationManager.SynchronizeNowActively(pathToElement);
        }

        /// <summary>
        /// Turns the backup of an ignored element back on and synchronizes it.
        /// </summary>
        public void EnableBackup(IBardLocalPath localPath)
        {
            IBardVisualRemotePath remotePath = _database.GetElementData(localPath).RemotePath;
            ICrashRecoveryInfoHandle handle = _crashRecoveryManager.Register(new SynchronizationToIBardRecoveryInfo(localPath, remotePath), false);
            _database.TurnOnSynchronizationOnIgnoredElement(localPath, remotePath, LastTransferStatus.NotTransferredYet, DateTime.MinValue);
            _synchronizationManager.StopIgnoringFile(localPath);
            _synchronizationManager.SynchronizeNow(GuiProviderContext.Empty, localPath);
            handle.Remove();
        }

        #endregion

        #region Properties and permissions

        public void ShowFileProperties(InternalPath idPath, GuiProviderContext guiCtx)
        {
            using (IFileSystemHandle handle = _queries.ObtainFileSystemHandle(idPath))
            {
                Gui(guiCtx).ShowFilePropertiesForm(handle.GetRemotePath(), handle.GetElement());
            }
        }

        public void ShowPermissions(InternalPath idPath, GuiProviderContext guiCtx)
        {
            using (IFileSystemHandle handle = _queries.ObtainFileSystemHandle(idPath))
            {
                Gui(guiCtx).ShowPermissionsForm(handle);
            }
        }

        public void SetFilePrivileges(IFileSystemHandle handle, IFilePermissions permissions)
        {
            Perform(_actionsFactory.CreateAlterFilePrivilegesAction(IdOf(handle), permissions.GroupName, permissions.GroupRead, permissions.GroupWrite,
                                                                    permissions.OthersRead, permissions.OthersWrite));
        }

        public void ChangeFileOwner(IFileSystemHandle handle, string owner)
        {
            Perform(_actionsFactory.CreateChangeFileOwnerAction(IdOf(handle), owner));
        }

        #endregion

        #region Chunk transfer

        public void InitChunkTransfer(uint transferId, InternalPath elementId, GuiProviderContext guiCtx)
        {
            IFileSystemHandle handle = _queries.ObtainFileSystemHandle(elementId);
            IGetFileChunkRSyncSession session = _rsyncConnector.CreateDefaultGetFileChunkRSyncSession(handle, transferId, _streamDecoratorProviderFactory);
            session.StartTransfer();
            lock (_chunkSessions)
            {
                _chunkSessions[transferId] = session;
            }
        }

        public byte[] GetFileChunk(uint transferId, InternalPath elementId, long offset, uint chunkSize, GuiProviderContext guiCtx)
        {
            IGetFileChunkRSyncSession session;
            lock (_chunkSessions)
            {
                if (!_chunkSessions.TryGetValue(transferId, out session))
                {
                    throw new InvalidOperationException("No chunk transfer " + transferId);
                }
            }
            return session.GetFileChunk(offset, chunkSize);
        }

        public void ChunkTransferEnded(uint transferId, bool success, GuiProviderContext guiCtx)
        {
            IGetFileChunkRSyncSession session;
            lock (_chunkSessions)
            {
                if (!_chunkSessions.TryGetValue(transferId, out session))
                {
                    return;
                }
                _chunkSessions.Remove(transferId);
            }
            try
            {
                session.EndTransfer();
            }
            finally
            {
                session.Dispose();
            }
        }

        #endregion

        #region Versions

        public void TurnOnVersionControl(InternalPath remotePath, GuiProviderContext guiCtx)
        {
            using (IFileSystemHandle handle = _queries.ObtainFileSystemHandle(remotePath))
            {
                Perform(_actionsFactory.CreateTurnOnVersionCtrlAction(IdOf(handle)));
                handle.Refresh(RefreshPriority.High);
            }
        }

        public void TurnOffVersionControl(InternalPath remotePath, GuiProviderContext guiCtx)
        {
            using (IFileSystemHandle handle = _queries.ObtainFileSystemHandle(remotePath))
            {
                Perform(_actionsFactory.CreateTurnOffVersionCtrlAction(IdOf(handle)));
                handle.Refresh(RefreshPriority.High);
            }
        }

        public void ShowPreviousVersions(InternalPath idPath, GuiProviderContext guiCtx)
        {
            using (IFileSystemHandle handle = _queries.ObtainFileSystemHandle(idPath))
            {
                var file = handle.GetElement() as IFile;
                Gui(guiCtx).ShowFilePropertiesForm(handle.GetRemotePath(), file, _queries.GetFileVersions(idPath));
            }
        }

        public void DownloadPreviousVersion(IBardVisualRemotePath remotePath, IRemoteFileVersionData versionData, GuiProviderContext guiCtx)
        {
            string chosen = Gui(guiCtx).GetPathToRestoreTo(remotePath);
            if (string.IsNullOrEmpty(chosen))
            {
                return;
            }
            DownloadPreviousVersion(remotePath, versionData, IBardLocalPath.Wrap(chosen).Combine(remotePath.GetFileName()), guiCtx);
        }

        public ITransferTask DownloadPreviousVersion(IBardVisualRemotePath remoteFile, IRemoteFileVersionData version, IBardLocalPath targetPath, GuiProviderContext guiCtx)
        {
            return DownloadPreviousVersion(remoteFile, version, targetPath, null, guiCtx);
        }

        public ITransferTask DownloadPreviousVersion(IBardVisualRemotePath remoteFile, IRemoteFileVersionData version, IBardLocalPath targetPath,
                                                     IDownloadOverwriteDecisionProvider overwriteProvider, GuiProviderContext guiCtx)
        {
            IDownloadTransferTask task = _tasksFactory.CreateDownloadPreviousVersionTask(version, remoteFile, targetPath, overwriteProvider ?? new DownloadOverwriteDecisionProvider(_guiDispatcher, false), 0, guiCtx);
            _tasksManager.AddToQueue(task);
            return task;
        }

        public ITransferTask DownloadPreviousVersion(IBardVisualRemotePath remotePath, long versionId, IBardLocalPath targetPath,
                                                     IDownloadOverwriteDecisionProvider overwriteDecisionProvider, GuiProviderContext guiCtx)
        {
            IRemoteFileVersionData version = _queries.GetFileVersions(remotePath, guiCtx).FirstOrDefault(v => v.Id == versionId);
            if (version == null)
            {
                throw new ArgumentException("No version " + versionId + " of " + remotePath, "versionId");
            }
            return DownloadPreviousVersion(remotePath, version, targetPath, overwriteDecisionProvider, guiCtx);
        }

        public void DeletePreviousVerion(IBardVisualRemotePath remotePath, IRemoteFileVersionData versionData, GuiProviderContext guiCtx)
        {
            Perform(_actionsFactory.CreateRemoveFileVersionAction(IdOf(remotePath), versionData.Id));
        }

        public bool DeleteAllPreviousVersions(InternalPath idPath, GuiProviderContext guiCtx)
        {
            using (IFileSystemHandle handle = _queries.ObtainFileSystemHandle(idPath))
            {
                Perform(_actionsFactory.CreateRemoveAllPreviousVersionsAction(new List<long> { IdOf(handle) }));
            }
            return true;
        }

        #endregion

        #region Support, account and profile

        public void AddSuggestions(string suggestion)
        {
            Perform(_actionsFactory.CreateAddSuggestionAction(suggestion));
        }

        public void AddReport(string message, LogCollection collection, string version, string lang)
        {
            Perform(_actionsFactory.CreateAddReportAction(message, collection, version, lang));
        }

        public IAvatar GetUserAvatar(int avatarSize)
        {
            return _webServices.GetUserAvatar(avatarSize);
        }

        public IAvatar GetUserAvatar(int avatarSize, DateTime lastModified)
        {
            return _webServices.GetUserAvatar(avatarSize, lastModified);
        }

        public IAvatar GetAvatar(string ssoUserHash, int avatarSize)
        {
            return _webServices.GetAvatar(ssoUserHash, avatarSize);
        }

        public IAvatar GetAvatar(string ssoUserHash, int avatarSize, DateTime lastModified)
        {
            return _webServices.GetAvatar(ssoUserHash, avatarSize, lastModified);
        }

        public void SetUserAvatar(byte[] avatar)
        {
            _webServices.SetUserAvatar(avatar);
        }

        public void DeleteUserAvatar()
        {
            _webServices.DeleteUserAvatar();
        }

        public ICSMProfile GetCSMUserProfile()
        {
            return _webServices.GetUserProfile();
        }

        public void SetLogo(string fileName, byte[] bytes)
        {
            _springApiClient.SetLogo(fileName, bytes);
        }

        public byte[] GetLogo()
        {
            return _springApiClient.GetLogo();
        }

        public void DeletLogo()
        {
            _springApiClient.DeleteLogo();
        }

        public void SendInvitation(string eMail, int type)
        {
            _webServices.SendInvitation(eMail, type);
        }

        public LogOnReturnInformation GetLogOnReturnInformation()
        {
            return _logOnInformation;
        }

        public IUserProfile GetUserProfile()
        {
            return _springApiClient.GetUserProfile();
        }

        public IPartnerProfile GetPartnerProfile()
        {
            return _springApiClient.GetPartnerProfile();
        }

        public void RefreshUserProfile()
        {
            _webServices.RefreshUserProfile();
            _springApiClient.RefreshUserProfile();
        }

        public IRemoteUserSettings GetRemoteUserSettings()
        {
            return _webServices.GetRemoteUserSettings();
        }

        public void SetAllowRemoteLogout(bool allowRemoteLogout)
        {
            Perform(_actionsFactory.CreateSetAllowRemoteLogout(allowRemoteLogout));
        }

        public void SetComputerName(string sid, string computerName)
        {
            Perform(_actionsFactory.CreateSetComputerName(sid, computerName));
        }

        public IList<IBackupNotificationsSetting> GetDatabaseBackupNotifications(long taskId)
        {
            return _springApiClient.GetDatabaseBackupNotifications(taskId);
        }

        public bool UpdateDatabaseBackupNotifications(long taskId, IEnumerable<IBackupNotificationsSetting> taskSettings)
        {
            return _springApiClient.UpdateDatabaseBackupNotifications(taskId, taskSettings);
        }

        public IList<IBackupNotificationsSetting> GetFileBackupNotifications(long taskId)
        {
            return _springApiClient.GetFileBackupNotifications(taskId);
        }

        public bool UpdateFileBackupNotifications(long taskId, IEnumerable<IBackupNotificationsSetting> taskSettings)
        {
            return _springApiClient.UpdateFileBackupNotifications(taskId, taskSettings);
        }

        public IDailyNotificationsSetting GetDailyNotifications()
        {
            return _springApiClient.GetDailyNotifications();
        }

        public bool UpdateDailyNotifications(IDailyNotificationsSetting notificationsSetting)
        {
            return _springApiClient.UpdateDailyNotifications(notificationsSetting);
        }

        public IList<IBackupLog> GetDatabaseBackupLogs(long taskId)
        {
            return _springApiClient.GetDatabaseBackupLogs(taskId);
        }

        public IList<IBackupLog> GetFileBackupsLogs(long taskId)
        {
            return _springApiClient.GetFileBackupsLogs(taskId);
        }

        #endregion

        /// <summary>
        /// The sharing of one element with users of the service.
        /// </summary>
        private sealed class ShareElementActions : MarshalByRefObject, IShareElementActions
        {
            private readonly UserActionsFacade _owner;
            private readonly IFileSystemHandle _handle;

            public ShareElementActions(UserActionsFacade owner, IFileSystemHandle handle)
            {
                _owner = owner;
                _handle = handle;
            }

            public IFileSystemElement SharingElement
            {
                get { return _handle.GetElement(); }
            }

            public IBardVisualRemotePath RemotePath
            {
                get { return _handle.GetRemotePath(); }
            }

            public void ShareWithUser(string userLogin, bool read, bool write)
            {
                _owner.ShareFile(_handle.GetInternalPath(), _owner.IdOf(_handle), userLogin, read, write);
            }

            public void UnshareFileWithAllUsers()
            {
                _owner.Perform(_owner._actionsFactory.CreateUnshareWithAllUsersAction(_owner.IdOf(_handle)));
                _owner._queries.NotifySharingStatusChange(_handle.GetInternalPath());
            }

            public void UnshareFileWithUser(string userLogin)
            {
                _owner.Perform(_owner._actionsFactory.CreateUnshareWithUserAction(_owner.IdOf(_handle), userLogin));
                _owner._queries.NotifySharingStatusChange(_handle.GetInternalPath());
            }

            public ICollection<ISharingPrivileges> GetSharingInfo()
            {
                return _owner._webServices.GetSharingInfo(_owner.IdOf(_handle));
            }

            public void Dispose()
            {
                _handle.Dispose();
            }
        }
    }
}
