/*
 * Carries out the shell's actions on local paths: rename, add to backup or sync, remove, switch
 * sync status, sync now and move. It also answers a grouped status query. Each action method
 * checks its path array on the calling thread, then queues the real work, including any dialog, to
 * the thread pool and returns at once, so callers never wait on the user. Most work items wrap the
 * strings as IBardLocalPath and pass them to the user-action or task facades. Failures are logged
 * with the logged-user context and shown through the GUI obtained for the caller's
 * GuiProviderContext. The status query, HandleError and OpenWebFrontend run on the calling thread
 * instead.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using IBardCore.FileSystem;
using JalraNia.FunctionalSubsystems;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.HighLevelLogic;
using JalraNia.HighLevelLogic.Exceptions;
using JalraNia.HighLevelLogic.GUI;
using JalraNia.RemoteCommunication;
using RalvoRix.Paths;
using RalvoRix.Paths.LocalPaths;
using Utils;
using System;
using System.IO;
using Utils;

namespace IBardCore.Communication.Shell
{
    /// <summary>
    /// Provides actions for server-oriented operation for a given IBard paths
    /// </summary>
    public class LocalFilesIBardOperationsHandler
    {
        /// <summary>
        /// These dependencies are shared by all actions and never reassigned, so concurrent work
        /// items share only these references and no per-call state.
        /// </summary>
        private readonly IGuiDispatcher m_guiProvider;
        private readonly IUserQueriesFacade m_userQueriesPerformer;
        private readonly IUserActionsFacade m_userActionsFacade;
        private readonly ITaskManagementFacade m_tasksFacade;
        private readonly ISynchronizationDatabase m_synchronizationDatabase;
		private readonly ILoggedUserContext m_loggedUserContext;

        /// <summary>
        /// Stores the dependencies as given; none is checked for null here, so a missing one shows
        /// up only when a method first uses it.
        /// </summary>
        public LocalFilesIBardOperationsHandler(IGuiDispatcher guiProvider, ITaskManagementFacade tasksFacade,
                                                IUserQueriesFacade userQueriesPerformer,
                                                IUserActionsFacade userActionsFacade,
                                                ISynchronizationDatabase synchronizationDatabase,
												ILoggedUserContext loggedUserContext)
        {
            m_guiProvider = guiProvider;
            m_userQueriesPerformer = userQueriesPerformer;
            m_userActionsFacade = userActionsFacade;
            m_tasksFacade = tasksFacade;
            m_synchronizationDatabase = synchronizationDatabase;
			m_loggedUserContext = loggedUserContext;
        }

        /// <summary>
        /// Asks for a new name for the first path and renames it. The whole body runs on a
        /// thread-pool thread, and every exception is logged and shown rather than rethrown,
        /// because an unhandled exception on a pool thread would end the process.
        /// </summary>
        public void RenameSafely(GuiProviderContext guiCtx, string[] pathArray)
        {
            if (pathArray == null) throw new ArgumentNullException("pathArray");
            ThreadPool.QueueUserWorkItem(o =>
            {
                try
                {
                    // An empty array fails here with IndexOutOfRangeException, which the outer
                    // catch logs and shows.
                    IBardLocalPath ilp = IBardLocalPath.Wrap(pathArray[0]);
                    // The dialog is pre-filled with the current file name; a null or empty reply
                    // means the user cancelled, so the method returns with no message.
                    string newName = m_guiProvider.GetGui(guiCtx).ShowRenameElementDialog(ilp.GetFileName());
                    if (string.IsNullOrEmpty(newName))
                        return;
                    // The count is checked only after the dialog, so with two or more paths the
                    // user first sees the dialog for the first one and is then shown this error.
                    if (pathArray.Length != 1)
                        throw new Exception("pathArray");
                    try
                    {
                        // A name that IsRemotePathPartValid rejects throws
                        // InvalidFolderNameException, which skips the rename and is reported by
                        // the outer catch.
                        if (string.IsNullOrEmpty(newName) || !IBardVisualRemotePath.IsRemotePathPartValid(newName))
                            throw new InvalidFolderNameException((newName)??(""));
                        m_userActionsFacade.RenameWithIBardWithGui(ilp, newName, guiCtx);
                    }
                    catch (LocalElementAlreadyExistException ex)
                    {
                        // A name clash on either the local or the remote side ends here, logged
                        // and shown like any other error, with no retry.
                        Logger.WriteException(m_loggedUserContext, ex);
                        m_guiProvider.GetGui(guiCtx).ShowErrorMessage(ex);
                    }
                    catch (RemoteElementAlreadyExistException ex)
                    {
                        Logger.WriteException(m_loggedUserContext, ex);
                        m_guiProvider.GetGui(guiCtx).ShowErrorMessage(ex);
                    }
                }
                catch (Exception ex)
                {
                    Logger.WriteException(m_loggedUserContext, ex);
                    m_guiProvider.GetGui(guiCtx).ShowErrorMessage(ex);
                }
            });
        }

        /// <summary>
        /// Lets the user pick a target folder, then either creates backup tasks for the paths or
        /// copies them once. makeSynchronized both tells the dialog whether a synchronization may
        /// be created and chooses the branch below.
        /// </summary>
        public void AddToIBardWithGui(GuiProviderContext guiCtx, string[] pathArray, bool makeSynchronized)
        {
            if (pathArray == null) throw new ArgumentNullException("pathArray");
            ThreadPool.QueueUserWorkItem(o=>
                {
                    try
                    {
                        // All paths are wrapped before the dialog opens, so a path that fails to
                        // wrap is reported without the dialog ever being shown.
                        IBardLocalPath[] ibardLocalPath = new IBardLocalPath[pathArray.Length];
                        for (int i = 0; i < pathArray.Length; i++)
                        {
                            ibardLocalPath[i] = IBardLocalPath.Wrap(pathArray[i]);
                        }

                        bool shellCanCreateSynchronization = makeSynchronized;
                        SelectAddResponse ret = m_guiProvider.GetGui(guiCtx).ShowSelectFolderToAddGui(shellCanCreateSynchronization);
                        // A null response means the dialog was dismissed, and nothing is added.
                        if (ret != null)
                        {
                            IBardVisualRemotePath path = IBardVisualRemotePath.Wrap(ret.FilePath);
                            // The handle for the chosen remote path is disposed when the using
                            // block ends, after the tasks are added or the copy call returns.
                            using(IFileSystemHandle handle = m_userQueriesPerformer.ObtainFileSystemHandle(path))
                            {
                                if(makeSynchronized)
                                {
                                    //add synchronization opposed to add files to backup
                                    m_tasksFacade.AddFilesBackupTasks(
                                                                handle,
                                                                new NewFilesBackupParams(ret.EncryptionType,ret.CompressPackages,ret.ForceVSS,ret.SheduleID,ret.FilterID,true),
                                                                guiCtx,
                                                                ibardLocalPath
                                                            );
                                }
                                else
                                {
                                    // In this one-off copy branch, the dialog's encryption,
                                    // compression and VSS choices are passed on, but its schedule
                                    // and filter choices are not used.
                                    m_userActionsFacade.CopyToIBard(path, ibardLocalPath,
                                        AddItemEffect.Insert,
                                        new RemoteFileDescription(ret.EncryptionType,ret.CompressPackages,false),
                                        ret.ForceVSS,guiCtx,null);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.WriteException(m_loggedUserContext, ex);
                        m_guiProvider.GetGui(guiCtx).ShowErrorMessage(ex);
                    }
                });
            return;
        }

        /// <summary>
        /// Confirms with the user, then removes all paths from IBard in a single facade call.
        /// </summary>
        public void RemoveFromIBard(GuiProviderContext guiCtx, string[] pathArray)
        {
            if (pathArray == null) throw new ArgumentNullException("pathArray");
            ThreadPool.QueueUserWorkItem(o =>
            {
                // The confirmation runs before the try; only an answer of Yes goes on, and any
                // other answer ends the work item with no message.
                if (m_guiProvider.GetGui(guiCtx).ShowRemoveFromIBardConfirmation() == YesNoDialogResult.Yes)
                {
                    try
                    {
                        IBardLocalPath[] localPaths = new IBardLocalPath[pathArray.Length];
                        for (int i = 0; i < pathArray.Length; i++)
                        {
                            localPaths[i] = IBardLocalPath.Wrap(pathArray[i]);
                        }
                        m_userActionsFacade.DeleteFromIBard(guiCtx, localPaths);
                    }
                    catch (Exception ex)
                    {
                        Logger.WriteException(m_loggedUserContext, ex);
                        // Unlike the other actions, a failure here is posted as a background
                        // message instead of an error dialog.
                        m_guiProvider.GetGui(guiCtx).PostBackgroundMessage(ex);
                    }
                }
            });
            return;
        }

        /// <summary>
        /// Turns backup off or on for each path. Only Synchronized and NotSynchronized are
        /// accepted; any other status becomes a NotSupportedException that is reported through the
        /// catch, not thrown to the caller.
        /// </summary>
        public void ChangeIBardStatus(GuiProviderContext guiCtx, string[] pathArray, DatabaseFileStatus newStatus)
        {
            if (pathArray == null)
            {
                throw new ArgumentNullException("pathArray");
            }

            ThreadPool.QueueUserWorkItem(
                o =>
                {
                    try
                    {
                        if (newStatus == DatabaseFileStatus.NotSynchronized)
                        {
                            // Paths are handled in order, and the first exception stops the rest;
                            // paths already handled stay changed.
                            foreach (string path in pathArray)
                            {
                                IBardLocalPath localPath = IBardLocalPath.Wrap(path);
                                // Roots are matched by exact local path, so a path that lies
                                // inside a root but is not the root itself finds nothing and is
                                // skipped.
                                IEnumerable<ISynchronizationRoot> roots = m_synchronizationDatabase.GetRootElements().Where(c => c.LocalPath.Equals(localPath));
                                if (roots.Any())
                                {
                                    // Only the first matching root is removed. The cast requires
                                    // that root to also be an IBackupTask; otherwise an
                                    // InvalidCastException is reported.
                                    m_tasksFacade.RemoveBackupTasks(new List<IBackupTask> { (IBackupTask)roots.First() }, guiCtx);
                                }
                            }
                        }
                        else if(newStatus == DatabaseFileStatus.Synchronized)
                        {
                            foreach (string path in pathArray)
                            {
                                m_userActionsFacade.EnableBackup(IBardLocalPath.Wrap(path));
                            }
                        }
                        else
                        {
                            throw new NotSupportedException("Only Synchronized and NotSynchronized status is supported. Provided: " + newStatus);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.WriteException(m_loggedUserContext, ex);
                        m_guiProvider.GetGui(guiCtx).ShowErrorMessage(ex);
                    }
                });

            return;
        }

        /// <summary>
        /// Asks the facade to check synchronization for each path in turn; an exception stops the
        /// remaining paths and is shown.
        /// </summary>
        public void SynchronizeNowWithIBard(GuiProviderContext guiCtx, string[] pathArray)
        {
            if (pathArray == null) throw new ArgumentNullException("pathArray");
            ThreadPool.QueueUserWorkItem(o =>
                                             {
                                                 try
                                                 {
                                                     foreach (
                                                         string path in pathArray)
                                                     {
                                                         m_userActionsFacade.
                                                             CheckSynchronizationNow(
                                                                 IBardLocalPath.Wrap
                                                                     (path));
                                                     }
                                                 }
                                                 catch (Exception ex)
                                                 {
                                                     Logger.WriteException(m_loggedUserContext, ex);
                                                     m_guiProvider.GetGui(guiCtx).
                                                         ShowErrorMessage(ex);
                                                 }
                                             });
            return;
        }

        /// <summary>
        /// Passes the raw path strings, not wrapped paths, to the facade, which runs its own move
        /// dialog; only the exceptions it raises are handled here.
        /// </summary>
        public void MoveOnIBardWithGui(GuiProviderContext guiCtx, string[] pathArray)
        {
            if (pathArray == null) throw new ArgumentNullException("pathArray");
            ThreadPool.QueueUserWorkItem(o =>
                {
                    try
                    {
                        m_userActionsFacade.MoveInIBardWithGui(pathArray, guiCtx);
                    }
                    catch (Exception ex)
                    {
                        Logger.WriteException(m_loggedUserContext, ex);
                        m_guiProvider.GetGui(guiCtx).ShowErrorMessage(ex);
                    }
                });
            return;
        }

        /// <summary>
        /// Sorts a group of paths into one status, on the calling thread. The first pass counts
        /// paths whose two-way status is RootOrDescendant or Error: if all of them match, the group
        /// is TwoWayOrDescendant, and if only some do, it is Mixed. The second pass runs only when
        /// none match. Any exception, including a null collection failing in the foreach, is logged
        /// and yields NotInIBard.
        /// </summary>
        public LocalFilesGroupIBardStatus CheckFilesGroupIBardStatus(ICollection<string> pathArray)
        {
            int i = 0;
            try
            {

                foreach (string path in pathArray)
                {
                    TwoWayStatus tw = m_userQueriesPerformer.GetTwoWayStatus(IBardLocalPath.Wrap(path));
                    if (tw == TwoWayStatus.RootOrDescendant ||
                        tw == TwoWayStatus.Error)
                    {
                        i++;
                    }
                    else if (i > 0)
                    {
                        return LocalFilesGroupIBardStatus.MixedSynchronizedAndNot;
                    }
                }
                // Example: statuses {RootOrDescendant, Error} give TwoWayOrDescendant.
                // {RootOrDescendant, Other} gives Mixed. {Other, RootOrDescendant} also gives
                // Mixed, through the count check below.
                if (i > 0 && i < pathArray.Count)
                {
                    return LocalFilesGroupIBardStatus.MixedSynchronizedAndNot;
                }
                if (i > 0)
                {
                    return LocalFilesGroupIBardStatus.TwoWayOrDescendant;
                }

                // In the second pass, an SMB path with no file name, or a mounted path whose root
                // drive is a network drive or has no root directory, makes the whole group
                // OutOfIBardDomain at once, even if earlier paths were synchronized.
                string[] arr = pathArray.ToArray();
                int j = 0;
                foreach (string path in arr)
                {
                    IBardLocalPath lp = IBardLocalPath.Wrap(path);
                    if (lp is SmbLocalPath &&
                        ((IBardPath)lp).GetFileName() == null)
                        return LocalFilesGroupIBardStatus.OutOfIBardDomain;
                    if (lp is MountedLocalPath)
                    {
                        DriveType type = new DriveInfo(((IBardPath)(lp.GetRoot())).FullPath).DriveType;
                        if (type == DriveType.Network ||
                            type == DriveType.NoRootDirectory)
                        {
                            return LocalFilesGroupIBardStatus.OutOfIBardDomain;
                        }
                    }
                    if (!m_userQueriesPerformer.IsSynchronized(lp))
                    {
                        // Same rule as above: a non-synchronized path after a synchronized one
                        // gives Mixed at once, one before it is caught after the loop. Example:
                        // {sync, not} and {not, sync} both give Mixed.
                        if (j > 0)
                        {
                            return LocalFilesGroupIBardStatus.MixedSynchronizedAndNot;
                        }
                        continue;
                    }
                    j++;
                }
                if (j > 0 && j < arr.Length)
                {
                    return LocalFilesGroupIBardStatus.MixedSynchronizedAndNot;
                }
                // With no synchronized path, the group is NotInIBard if any path lacks an ignored
                // parent, and AllIgnored only if every path has one. An empty collection leaves
                // both counts at zero and ends here as AllIgnored.
                if (j == 0)
                {
                    foreach (string path in arr)
                    {
                        IBardLocalPath lp = IBardLocalPath.Wrap(path);
                        if (!m_userQueriesPerformer.HasIgnoredParent(lp))
                        {
                            return LocalFilesGroupIBardStatus.NotInIBard;
                        }
                    }
                    return LocalFilesGroupIBardStatus.AllIgnored;
                }
                
                // Reached only when every path is synchronized and none was found outside the
                // IBard domain.
                return LocalFilesGroupIBardStatus.AllSynchronized;
            }
            catch (Exception ex)
            {
                Logger.WriteException(m_loggedUserContext, ex);
                return LocalFilesGroupIBardStatus.NotInIBard;
            }
        }

        /// <summary>
        /// Shows the error on the calling thread for the given context, without logging it, unlike
        /// the queued actions.
        /// </summary>
        public void HandleError(GuiProviderContext ctx, Exception ex)
        {
            m_guiProvider.GetGui(ctx).ShowErrorMessage(ex);
        }

        /// <summary>
        /// Passes the context straight to the facade's OpenWWW.
        /// </summary>
        internal void OpenWebFrontend(GuiProviderContext c)
        {
            this.m_userActionsFacade.OpenWWW(c);
        }
    }
}
