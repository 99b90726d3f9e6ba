/*
 * Shows the user's remote storage as a tree and wires the remote file commands to it. On first
 * open it resolves the facades, builds the command set and a tree helper, and registers the lazily
 * loaded "Roots" property; the contents of its three root nodes are warmed on a background worker.
 * Whenever the helper reports a SelectedNode change, a task on a dedicated thread rebuilds
 * _fileDescriptor, which the commands read through a delegate when they run. The commands'
 * Executed handlers then update the tree, and RaiseCanExecuteChanged pushes enabled-state updates
 * onto the GUI thread. OnOpen depends on the helper made in OnFirstOpen, and selection handling
 * depends on the thread made in OnOpen.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using RalvoRix.Paths;
using JalraNia.HighLevelLogic;
using JalraNia.HighLevelLogic.GUI;
using JalraNia.FunctionalSubsystems;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.FunctionalSubsystems.CachedFileSystem.Exceptions;
using JalraNia.FunctionalSubsystems.Exceptions;
using selriFen.Commands;
using selriFen.Infrastructure;
using selriFen.VIEW_MODEL.Parts;
using selriFen.WPF_VIEW.Items.Tree;
using Unity;
using ServiceClientCommon;
using Utils.Threading;
using WpfUtil.Helpers;
using WpfUtil.Interactiviti;
using System.Diagnostics;
using ThreadState = System.Threading.ThreadState;
using WpfUtil.LongBindingCache;

namespace selriFen.WPF_ViewModels.ViewModels.Workspace
{
    [MultipleVM]
    public class DataInIBardVM : BaseViewModel
    {
        private selriFen.WPF_VIEW.Items.Tree.ITreeIBardTreePathHelper _helper;

        private IServiceFacade _serviceFacade;
        private IUserActionsFacade _userActionsFacade;
        private IUserQueriesFacade _userQueriesFacade;
        private ITaskManagementFacade _tasksFacade;

        private RemoteTreeVM _remoteTreeVM;
        private RemoteFileCommands _cmds;
        private RemoteFileGroupDescriptor _fileDescriptor;
        private Thread _dataLoadingThread;
        private RemoteNode[] _rootNodes;

        #region factory part

        /// <summary>
        /// Built on first read around the current _helper, with its user root node selected. OnOpen
        /// reads this property, so the tree uses the helper from OnFirstOpen.
        /// </summary>
        public RemoteTreeVM RemoteTreeVM
        {
            get
            {
                if(_remoteTreeVM == null)
                {
                    _remoteTreeVM = new RemoteTreeVM(_helper);
                    _remoteTreeVM.UserRootNode = new UserRootNode(_helper);
                    _remoteTreeVM.UserRootNode.Select();
                }
                return _remoteTreeVM;
            }
            private set 
            { 
                _remoteTreeVM = value;
                OnPropertyChanged("RemoteTreeVM");
            }
        }

       public bool ShowContextMenu
       {
           get { return true; }
       }

       public RemoteContentAction RemoteAction { get; set; }

        public RemoteNode SelectedNode
        {
            get { return (RemoteNode) _helper.SelectedNode; }
            set {
                _helper.SelectedNode = value;
            }
        }

        public IBardVisualRemotePath SelectedPath
        {
            // Falls back to the user root path while the helper has no selected path.
            get {
                if (_helper.SelectedPath != null)
                {
                    return _helper.SelectedPath;
                }
                return _helper.GetUserRootPath();
            }
        }

        /// <summary>
        /// Reads the field directly, so RemoteTreeVM must have been read first, which OnOpen does.
        /// </summary>
        public RemoteNode RootNode
        {
            get { return _remoteTreeVM.UserRootNode; }
        }

        public ITreeIBardTreePathHelper Helper
        {
            get { return _helper; }
            set { _helper = value; }
        }

        private HashSet<ITreeNode> _expandedNodes = new HashSet<ITreeNode>();

        public HashSet<ITreeNode> ExpandedNodes
        {
            get { return _expandedNodes; }
            set { _expandedNodes = value; }
        }

        /// <summary>
        /// Two nodes are equal when both have database ids and the ids match; otherwise they are
        /// compared by Name. Expanded nodes that arrive as separate objects for the same item are
        /// therefore refreshed once.
        /// </summary>
        private class TreeNodeComparer : IEqualityComparer<ITreeNode>
        {
            public bool Equals(ITreeNode left, ITreeNode right)
            {
                if (left.DatabaseId != null && right.DatabaseId != null)
                {
                    return left.DatabaseId.Value == right.DatabaseId.Value;
                }
                return left.Name == right.Name;
            }

            public int GetHashCode(ITreeNode obj)
            { 
                if (obj.DatabaseId != null)
                {
                    return obj.DatabaseId.GetHashCode();
                }
                return obj.DatabaseId.GetHashCode();
            }
        }

        /// <summary>
        /// The value comes from the loader registered under "Roots" in OnFirstOpen.
        /// </summary>
        public RemoteNode[] Roots
        {
            get { return (RemoteNode[])LongBindingSet.Value("Roots", true); }
        }

        #region Refresh command part

        DelegateCommand<object> _refreshCommand;
        public DelegateCommand<object> RefreshCommand
        {
            get
            {
                // Refreshes the selection first, then every other expanded node.
                if (_refreshCommand == null)
                    _refreshCommand = new DelegateCommand<object>(param =>
                                                                  {
                                                                      RefreshSelectedNode();
                                                                      RefreshOtherExpandedNodes();
                                                                  },
                                                                  param => true);
                return _refreshCommand;
            }
        }

        /// <summary>
        /// Without refreshAncestor, only the selected node is tried and a missing element is
        /// logged. With it, the walk starts at the parent and moves up on each
        /// FileSystemElementNotFoundException until a refresh succeeds or Parent is null; the
        /// refreshed node becomes the selection. Example: with /a/b/c selected after b was deleted,
        /// refreshing b fails, then a is refreshed and selected.
        /// </summary>
        private void RefreshSelectedNode(bool refreshAncestor = false)
        {   
            var node = SelectedNode;
            if (refreshAncestor)
            {
                node = (RemoteNode)node.Parent;
            }
            while(node != null)
            {
                try
                {
                    node.Refresh();
                    if (SelectedNode != node)
                    {
                        SelectedNode = node;
                    }
                    return;
                } catch( FileSystemElementNotFoundException ex)
                {
                    HandleFileNotFound(ex);
                    if (refreshAncestor)
                    {
                        node = (RemoteNode)node.Parent;
                    }
                    else
                    {
                        return;
                    }
                }
            }
        }

        private void RefreshOtherExpandedNodes()
        {
            // The selected node is skipped because RefreshSelectedNode has already refreshed it. A
            // missing node is logged without stopping the loop.
            var uniqueExpandedNodes = new HashSet<ITreeNode>(new TreeNodeComparer());
            foreach (var node in ExpandedNodes)
            {
                uniqueExpandedNodes.Add(node);
            }
            foreach(var node in uniqueExpandedNodes)
            {
                if (node != SelectedNode)
                {
                    try
                    {
                        node.Refresh();
                    } catch(FileSystemElementNotFoundException ex)
                    {
                        HandleFileNotFound(ex);
                    }
                }
            }
        }

        #endregion

        public RemoteFileCommands Commands
        {
            get { return _cmds; }
        }      

        #endregion  //factory part

        #region Initializing

        [InjectionMethod]
        public void Inject(IServiceFacade serviceFacade, IGuiProvider guiProvider)
        {
            _serviceFacade = serviceFacade;
            _userActionsFacade = _serviceFacade.UserActionsFacade;
        }

        protected override void OnFirstOpen()
        {
            _userActionsFacade = _serviceFacade.UserActionsFacade;
            _userQueriesFacade = _serviceFacade.UserQueriesFacade;
            _tasksFacade = _serviceFacade.TaskManagementFacade;
            var fm = ModelContainer.Resolve<IGuiProvider>();
            // The last argument lets each command read _fileDescriptor when it executes, so
            // commands act on the descriptor last built for the selection.
            _cmds = new RemoteFileCommands(_tasksFacade, _serviceFacade.SynchronizationDatabase, _userActionsFacade, _userQueriesFacade,
                fm, obj => _fileDescriptor);
            _helper = new RemoteNodesStandardTreeHelper(_serviceFacade.UserQueriesFacade);
            ((RemoteNodesStandardTreeHelper)_helper).PropertyChanged += HelperOnPropertyChanged;
            _rootNodes = null;
            LongBindingSet.RegisterPropertyToLoad("Roots", () =>
                                                               {
                                                                   var localTreeHelper = Helper;
                                                                   // The three root nodes are created once and reused
                                                                   // on later loads, but each load runs
                                                                   // RefreshCFSRootsInfo on them again.
                                                                   if (_rootNodes == null)
                                                                   {
                                                                       _rootNodes = new RemoteNode[]
                                                                                        {
                                                                                            new UserRootNode(localTreeHelper
                                                                                                ),
                                                                                            new UserSharingWithNode(
                                                                                                localTreeHelper),
                                                                                            new UserSharingByNode(
                                                                                                localTreeHelper)
                                                                                        };
                                                                   }
                                                                   RefreshCFSRootsInfo(_rootNodes);
                                                                   return _rootNodes;
                                                               }
                                                               , true);
            AddExecutedHandlers();
        }

        private void RefreshCFSRootsInfo(RemoteNode[] nodes)
        {
            // Runs on a BackgroundWorker so the loader returns the roots without waiting. Each
            // node is marked not prepared, then directory contents are requested at high priority.
            // Each handle is disposed after use, and exceptions are logged per node, so one
            // failing root does not stop the rest.
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += (a, b) =>
                                {
                                    foreach (var node in nodes)
                                    {
                                        node.IsPrepared = false;
                                        try
                                        {
                                            using (var cachedFileSystemHandle = _userQueriesFacade.ObtainFileSystemHandle(node.GetPath()))
                                            {
                                                if(cachedFileSystemHandle.GetElement() is IDirectory)
                                                cachedFileSystemHandle.GetContents(RefreshPriority.HighPriority);
                                            }
                                        }
                                        catch(Exception ex)
                                        {
                                            global::Utils.Logger.WriteException(ex);
                                        }
                                        
                                    }
                                };
            worker.RunWorkerAsync();
        }

        private OneTaskThread _fileDescCreationThread;

        protected override void OnOpen()
        {
            // A fresh thread is created on each open and disposed in OnClose. Selection handling
            // queues work on it, so it must exist before the selection is set just below.
            _fileDescCreationThread = new OneTaskThread("FileDesc Creation Thread");
            _helper.SelectedNode = RemoteTreeVM.UserRootNode;
            _helper.SelectedPath = ((RemoteNode)_helper.SelectedNode).GetPath();
            RaiseCanExecuteChanged();
        }

        protected override void OnClose()
        {
            _fileDescCreationThread.Dispose();
            _helper.OnClosed();
        }

        #endregion

        #region Handling commands

        private void AddExecutedHandlers()
        {
            // Each handler reacts to its own command's outcome; CommandExecuted also runs after
            // commands to rebuild the descriptor.
            _cmds[RemoteFileCommandTag.DisableBackup].Executed += DisableBackupOnExecuted;
            _cmds[RemoteFileCommandTag.Delete].Executed += DeleteCommadOnExecuted;
            _cmds[RemoteFileCommandTag.Rename].Executed += RenameOnExecuted;
            _cmds[RemoteFileCommandTag.AddFolder].Executed += AddFolderOnExecuted;
            _cmds[RemoteFileCommandTag.Download].Executed += DownloadOnExecuted;
            _cmds[RemoteFileCommandTag.RecoverToSpecifiedLocation].Executed += RecoverToSpecifiedLocalizationOnExecuted;
            _cmds.CommandExecuted += CmdsOnCommandExecuted;
        }

        private void AddFolderOnExecuted(RemoteFileCommand sender, RemoteFileCommand.ExecutedEventArgs args)
        {
            if (args.Outcome)
            {
                // Outcome.State holds the new folder name. The node is added and selected only
                // when the selected node's SubNodes does not already contain an equal node.
                var toSelect = new RemoteNode(_helper, SelectedNode, true);
                toSelect.Name = (string) args.Outcome.State;
                if (!_helper.SelectedNode.SubNodes.Contains(toSelect))
                {
                    _helper.SelectedNode.SubNodes.Add(toSelect);
                    _helper.SelectedNode = toSelect;
                }
            }
            else
            {
                // HandleFileNotFound logs nothing when given null, so a failed outcome is ignored
                // here and in the similar handlers below.
                HandleFileNotFound(null);
            }
        }

        private void DownloadOnExecuted(RemoteFileCommand sender, RemoteFileCommand.ExecutedEventArgs args)
        {
            if (!args.Outcome)
            {
                HandleFileNotFound(null);
            }
        }

        private void RecoverToSpecifiedLocalizationOnExecuted(RemoteFileCommand sender, RemoteFileCommand.ExecutedEventArgs args)
        {
            if (!args.Outcome)
            {
                HandleFileNotFound(null);
            }
        }

        private void DisableBackupOnExecuted(RemoteFileCommand sender, RemoteFileCommand.ExecutedEventArgs args)
        {
            if (args.Outcome)
            {
                // After backup is disabled, only the selected node's in-memory flag is updated.
                SelectedNode.IsSynchronized = false;
                return;
            }
            HandleFileNotFound(null);
        }

        private void CmdsOnCommandExecuted(object sender, RemoteFileCommands.CommandExecutedEventArgs args)
        {
            // A delete is skipped because DeleteCommadOnExecuted removes the node. Every other
            // command rebuilds the descriptor synchronously.
            var removeCommand = args.Command as DeleteCommand;
            if (removeCommand != null)
            {
                return;
            }
            CreateFileDescriptor();
        }

        private void CreateFileDescriptor()
        {
            try
            {
                // Root nodes get a descriptor for SelectedPath, which falls back to the user root
                // path. For other nodes, a missing element triggers RefreshSelectedNode with
                // ancestors, and _fileDescriptor keeps its previous value, which is null when
                // called from the selection task.
                if (SelectedNode.IsRoot)
                {
                    var desc = new RemoteFileDescriptor(_userQueriesFacade, SelectedPath);
                    // A group of one, whose single item is also the clicked item.
                    _fileDescriptor = new RemoteFileGroupDescriptor(null, Enumerable.Repeat(desc, 1), desc);
                }
                else
                {
                    if (SelectedPath != null)
                    {
                        try
                        {
                            var stopwatch = new Stopwatch();
                            stopwatch.Start();
                            var desc = new RemoteFileDescriptor(_userQueriesFacade, SelectedPath);
                            stopwatch.Stop();
                            Console.WriteLine("Test elapsed time: " + stopwatch.ElapsedMilliseconds);
                            _fileDescriptor = new RemoteFileGroupDescriptor(null, Enumerable.Repeat(desc, 1), desc);
                        }
                        catch (FileSystemElementNotFoundException)
                        {
                            RefreshSelectedNode(true);
                        }
                    }
                }
            }
            catch (FileSystemElementNotFoundException ex)
            {
                HandleFileNotFound(ex);
            }
            catch (CannotRetrieveFolderDataException ex)
            {
                HandleFileNotFound(ex);
            }
            // Runs on every path, including after a caught exception, so command states follow
            // whatever descriptor is now set.
            RaiseCanExecuteChanged();
        }

        private void HandleFileNotFound(Exception ex)
        {
            if (ex != null)
            {
                global::Utils.Logger.WriteException(ex);
            }
        }

        public void RaiseCanExecuteChanged()
        {
            // Marshalled through GUICommons.Invoke because the descriptor task also calls this
            // from its background thread.
            GUICommons.Invoke(() =>
                             {
                                 OnPropertyChanged("IsSelectedPathVersioned");
                                 OnPropertyChanged("IsVersioningAvaiableForSelectedPath");
                                 _cmds.RaiseCanExecuteChanged();
                                 RefreshCommand.RaiseCanExecuteChanged();
                             });
        }

        private void RenameOnExecuted(RemoteFileCommand sender, RemoteFileCommand.ExecutedEventArgs args)
        {
            if (args.Outcome)
            {
                // State carries the new name, which is written to the node before it is selected
                // again.
                SelectedNode.Name = (string) args.Outcome.State;
                SelectedNode.Select();
            }
            else
            {
                HandleFileNotFound(null);
            }
        }

        private void DeleteCommadOnExecuted(RemoteFileCommand sender, RemoteFileCommand.ExecutedEventArgs args)
        {
            if (args.Outcome)
            {
                // On success, the currently selected node is removed from the tree.
                var node = _helper.SelectedNode as RemoteNode;
                node.Remove();
            }
            else
            {
                HandleFileNotFound(null);
            }
        }      

        public bool IsSelectedPathVersioned
        {
            // Reports versioned when DisableVersioning can run on the current descriptor. The
            // setter runs EnableVersioning or DisableVersioning with SelectedPath, not with the
            // descriptor.
            get { return _cmds[RemoteFileCommandTag.DisableVersioning].CanExecute(_fileDescriptor); }
            set
            {
                if (value)
                {
                    Commands[RemoteFileCommandTag.EnableVersioning].Execute(SelectedPath);
                }
                else
                {
                    Commands[RemoteFileCommandTag.DisableVersioning].Execute(SelectedPath);
                }
            }
        }
       
        public bool IsVersioningAvaiableForSelectedPath
        {
            get
            {
                // The conditions short-circuit, so a null descriptor yields false before the node
                // and path are checked. Otherwise, the clicked item must not be two-way or under a
                // two-way item, the user needs write privilege, the selected path needs a
                // grandparent, and the node must not sit directly under either sharing root.
                var result = _fileDescriptor != null && !_fileDescriptor.ClickedItemDesc.IsTwoWayOrDescendant &&
                             _helper.HasWritePrivilage(SelectedNode.GetPath()) &&
                             SelectedPath.GetParent().GetParent() != null &&
                             !(SelectedNode.Parent is UserSharingByNode) &&
                             !(SelectedNode.Parent is UserSharingWithNode);
                return result;
            }
        }

        #endregion

        #region File descriptor creation part

        private void HelperOnPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            if (args.PropertyName == "SelectedNode")
            {
                // Each selection change assigns a new NextTask. The task first clears the
                // descriptor and raises can-execute so commands reflect the loading state. It then
                // rebuilds the descriptor, notifies SelectedPath and clears IsFetchingFileDesc.
                _fileDescCreationThread.NextTask = () =>
                                                   {
                                                       IsFetchingFileDesc = true;
                                                       _fileDescriptor = null;
                                                       RaiseCanExecuteChanged();
                                                       CreateFileDescriptor();
                                                       OnPropertyChanged("SelectedPath");

                                                       IsFetchingFileDesc = false;
                                                   };
            }
        }

        /// <summary>
        /// True while the selection task is rebuilding the descriptor.
        /// </summary>
        private bool _isFetchingFileDesc = false;

        public bool IsFetchingFileDesc
        {
            get { return _isFetchingFileDesc; }
            set { 
                _isFetchingFileDesc = value;
                OnPropertyChanged("IsFetchingFileDesc");
            }
        }

        #endregion
    }
}
