/*
 * Builds a folder tree from which local paths are chosen for backup, copy or two-way
 * synchronization. On open it builds the top nodes (Desktop, Personal and a My Computer node with
 * a child per drive). It then adds the synchronization roots from the service facade's database as
 * black roots, and walks up from each black root to expand its ancestors. The TreeContext holds
 * the TreeModel, whose root folders are the paths that the commands work on. The commands hand
 * these to a remote content window, the network backup wizard or the RemoteActionsService. Inject
 * must run before OnOpen, since the sync roots come from the injected facade; OnClose disposes the
 * nodes and swaps in a fresh context.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Collections.ObjectModel;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using selriFen.Helpers;
using selriFen.Infrastructure;
using selriFen.MODEL.Standard;
using selriFen.WPF_Model.TreeModel;
using selriFen.WPF_ViewModels.Utils;
using selriFen.WPF_ViewModels.ViewModels.WizardVMs.FilesBackupVMs;
using selriFen.WPF_VIEW.Helpers;
using selriFen.WPF_VIEW.Helpers.Icons;
using selriFen.WPF_VIEW.Items.Tree;
using selriFen.VIEW_MODEL.Wizards.NetworkBackupVMs;
using selriFen.VIEW_MODEL.Windows;
using RalvoRix.Paths.LocalPaths;
using JalraNia;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using Utils;

using RalvoRix.Paths;
using JalraNia.FunctionalSubsystems.WorkingCopies;
using LorvaRex.SourceAccess.MountedDriveConnections;
using Unity;

namespace selriFen.WPF_ViewModels.ViewModels.Workspace
{
    public class FilesBackupVM : BaseViewModel
    {
        /// <summary>
        /// Backed by _dir, which is null until BuildRootCollection runs on the first open and is
        /// emptied again on close.
        /// </summary>
        public ObservableCollection<ITreeNode> TreeItems
        {
            get { return _dir; }
            set { _dir = value; }
        }

        /// <summary>
        /// Creating the context and model here lets Inject attach the user queries facade before
        /// any open.
        /// </summary>
        public FilesBackupVM()
        {
            _treeContext = new TreeContext();
            _treeContext.TreeModel = new TreeModel();
        }

        /// <summary>
        /// The root folders of the tree model are the paths that the commands below act on.
        /// </summary>
        public string[] GetRoots()
        {
            return _treeContext.TreeModel.GetRootFoldres();
        }

        #region setup service / ui context
        /// <summary>
        /// Sets the user queries facade on the current context; ClearCashedData copies it onto each
        /// replacement context.
        /// </summary>
        [InjectionMethod]
		public void Inject(ServiceClientCommon.IServiceFacade serviceFacade, RemoteActionsService remoteActionsService)
        {
            _serviceFacade = serviceFacade;
            _remoteActionsService = remoteActionsService;
            _treeContext.UserQueriesFacade = _serviceFacade.UserQueriesFacade;
        }

        /// <summary>
        /// For every black root, walks the path upward one folder at a time and fills each opened
        /// ancestor, stopping at the first one that needs no filling.
        /// </summary>
        private void FillRootNodeParentsIfNecessary()
        {
            TreeModel treeModel = _treeContext.TreeModel;
            string[] roots = treeModel.GetRootFoldres(NodeColor.Black);

            foreach (string root in roots)
            {
                // One mounted drive connection is shared by all the temporary nodes built for this
                // root.
                ISourceConnection connection = new MountedDriveConnection();

                foreach (string element in IteratePathUp(root))
                {
                    IBardLocalPath localPath;
                    // A bare drive element such as "C:" gets a trailing separator so that it names
                    // the drive root and not the current folder on that drive.
                    if (element.EndsWith(":"))
                        localPath = IBardLocalPath.Wrap(element + Path.DirectorySeparatorChar);
                    else
                        localPath = IBardLocalPath.Wrap(element);
                    // The node is attached only while FillNodeIfNecessary runs and is detached
                    // right after, so it does not stay in the model.
                    BackupTreeNodeVM node = new BackupTreeNodeVM(null, _treeContext, localPath, connection);
                    treeModel.Attach(node);
                    bool filled = FillNodeIfNecessary(node);
                    treeModel.Detach(node);
                    // Дошли до раскрытого элемента-предка; дальше идти нет смысла
                    if (!filled)
                        break;
                }
            }
        }

        /// <summary>
        /// Returns true only for a node that is opened, not a root and not content; for such a node
        /// SubNodes is read and the result is dropped.
        /// </summary>
        private static bool FillNodeIfNecessary(BackupTreeNodeVM node)
        {
            if (node.State == FetchingState.NodeIsOpened && !node.IsRoot && !node.IsContent)
            {
                // Следить за результатом нельзя, т.к. expand, раскрывающий элемент, отложен. А загоняться асинхронные концепции нет желания.
                var stubResult = node.SubNodes;
                return true;
            }
            return false;
        }

        
        /// <summary>
        /// Only roots whose local path is a MountedLocalPath are added, each as a black root by its
        /// full path.
        /// </summary>
        private void AddSynchronizationRootsToTree()
        {
            var roots = _serviceFacade.SynchronizationDatabase.GetRootElements();

            foreach (var syncRoot in roots)
            {
                if (syncRoot.LocalPath is MountedLocalPath)
                {
                    var path = syncRoot.LocalPath.FullPath;
                    _treeContext.TreeModel.AddRoot(path, NodeColor.Black);
                }
            }
        }

        #endregion


        /// <summary>
        /// Order matters: the tree is built first, then the sync roots are added as black roots,
        /// and only then can the ancestors of those black roots be filled.
        /// </summary>
        protected override void OnOpen()
        {
            BuildRootCollection();
            AddSynchronizationRootsToTree();
            FillRootNodeParentsIfNecessary();
        }

        protected override void OnClose()
        {
            ClearCashedData();
        }
        
        /// <summary>
        /// Drops every root, disposes and removes the top nodes, clears the icon cache and starts a
        /// new context, so the next OnOpen builds everything from empty.
        /// </summary>
        private void ClearCashedData()
        {
            _treeContext.TreeModel.RemoveAllRoots();
            foreach (var it in _dir)
            {
                it.Dispose();
            }
            _dir.Clear();
            IconCache.Instance.Clear();
            _treeContext = new TreeContext();
            _treeContext.TreeModel = new TreeModel();
            if (_serviceFacade != null)
                _treeContext.UserQueriesFacade = _serviceFacade.UserQueriesFacade;
        }

        /// <summary>
        /// Top level order is Desktop, Personal, then My Computer with its drive nodes; the new
        /// collection replaces _dir.
        /// </summary>
        private void BuildRootCollection()
        {
            ObservableCollection<ITreeNode> collection = new ObservableCollection<ITreeNode>();

            CreateAddToList(collection, Environment.SpecialFolder.Desktop);
            CreateAddToList(collection, Environment.SpecialFolder.Personal);

            ObservableCollection<SynchRootTreeNodeVM> myComputerCollection =
                new ObservableCollection<SynchRootTreeNodeVM>();
            BackupTreeNodeVM myComputer = new BackupTreeNodeVM(
                null, _treeContext, Properties.Resources.MyComputer,
                null, Environment.SpecialFolder.MyComputer, myComputerCollection);
            AddDriveNodes(myComputer, myComputerCollection);

            collection.Add(myComputer);
            _dir = collection;
        }

        /// <summary>
        /// Adds one child node per drive reported by DriveInfo.GetDrives, named from the Drive
        /// resource and the drive name, then asks the My Computer node to change state.
        /// </summary>
        private void AddDriveNodes(BackupTreeNodeVM myComputer, ObservableCollection<SynchRootTreeNodeVM> myComputerCollection)
        {
            DriveInfo[] drives = System.IO.DriveInfo.GetDrives();

            foreach (DriveInfo nextDriveInfo in drives)
            {
                string nodeName = Properties.Resources.Drive + " " + nextDriveInfo.Name;
                IBardLocalPath driveLocalPath = IBardLocalPath.Wrap(nextDriveInfo.Name);
                BackupTreeNodeVM treeNodeVm = new BackupTreeNodeVM(myComputer, _treeContext, driveLocalPath, new MountedDriveConnection(), nodeName);

                // When the drive is ready, its volume label is appended to the node name in
                // parentheses, for example " (Data)" after the drive name.
                var threadFunc = new ParameterizedThreadStart(driveObj_ =>
                {
                    DriveInfo driveInfo_ = (DriveInfo)driveObj_;
                    if (driveInfo_.IsReady)
                        treeNodeVm.Name += string.Format(" ({0})", driveInfo_.VolumeLabel);
                });

                // Unknown, removable, network and CD drives can be slow to report readiness, so
                // the label is read on a background thread and the name changes later; other drive
                // types are read at once on the calling thread.
                switch (nextDriveInfo.DriveType)
                {
                    // Способны долго отвечать, если в устройстве нет диска
                    case DriveType.Unknown:
                    case DriveType.Removable:
                    case DriveType.Network:
                    case DriveType.CDRom:
                        var thread = new Thread(threadFunc)
                        {
                            Name = "Add volume label to node tree Thread",
                            IsBackground = true
                        };
                        thread.Start(nextDriveInfo);
                        break;
                    default:
                        threadFunc(nextDriveInfo);
                        break;
                }

                myComputerCollection.Add(treeNodeVm);
            }
            myComputer.RequestChangeState();
        }

        /// <summary>
        /// Wraps the path of any given special folder, not only Desktop, in a top level node with
        /// its own mounted drive connection.
        /// </summary>
        private BackupTreeNodeVM CreateAddToList(ObservableCollection<ITreeNode> nodesCollection, Environment.SpecialFolder specialFolderType)
        {
            string specFolderDesktopPath = Environment.GetFolderPath(specialFolderType);
            DirectoryInfo desktopDirInfo = new DirectoryInfo(specFolderDesktopPath);
            IBardLocalPath desktopLocalPath = IBardLocalPath.Wrap(desktopDirInfo.FullName);
            BackupTreeNodeVM synchRootTreeNodeVM = new BackupTreeNodeVM(
                null, _treeContext, desktopLocalPath,
                new MountedDriveConnection(), specialFolderType);

            nodesCollection.Add(synchRootTreeNodeVM);
            return synchRootTreeNodeVM;
        }

        public event SelectedPathChangedEventHandler SelectedPathChanged;


        /// <summary>
        /// Two-way sync is enabled only when exactly one root is chosen and it is an existing
        /// directory: one file root gives false, and two folder roots also give false.
        /// </summary>
        public void SelectionChanged()
        {
            var roots = _treeContext.TreeModel.GetRootFoldres();
            IsTwoWaySynchronizationEnabled = (roots.Length == 1 && Directory.Exists(roots[0]));
            OnPropertyChanged("IsTwoWaySynchronizationEnabled");
        }

        public bool IsTwoWaySynchronizationEnabled { get; private set; }

        #region commands

        /// <summary>
        /// Each read builds a new command that resolves the files backup wizard from VMContainer
        /// and opens it.
        /// </summary>
        public ICommand OpenWizardCommand
        {
            get
            {
                return new RelayCommand(new System.Action<object>(delegate
                {

                    FilesBackupWizardVM filesBackupWizardVM = VMContainer.Resolve<FilesBackupWizardVM>();
                    filesBackupWizardVM.OpenDialog();
                }));
            }
        }

        public ICommand BackupToIBardCommand
        {
            get
            {
                var command = CreateOpenRemoteContentCommand(RemoteContentAction.Backup);
                return command;
            }
        }

        public ICommand CopyToIBardCommand
        {
            get
            {
                var command = CreateOpenRemoteContentCommand(RemoteContentAction.Copy);
                return command;
            }
        }

        public ICommand SynchronizeToIBardCommand
        {
            get
            {
                return CreateOpenRemoteContentCommand(RemoteContentAction.TwoWaySynchronization);
            }
        }

        /// <summary>
        /// Removes each green root and leaves the black roots, such as those from the
        /// synchronization database, in place.
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                return new RelayCommand(new System.Action<object>(delegate
                {
                    string[] paths = _treeContext.TreeModel.GetRootFoldres(NodeColor.Green);

                    foreach (var path in paths)
                    {
                        _treeContext.TreeModel.RemoveGreenRoot(path);
                    }
                }));
            }
        }

        #endregion

        /// <summary>
        /// The command does nothing when there are no roots. If any root lies on a network drive,
        /// it shows a message, opens the network backup wizard and returns without opening the
        /// remote content window.
        /// </summary>
        private RelayCommand CreateOpenRemoteContentCommand( RemoteContentAction action )
        {            
            var command = new RelayCommand(new System.Action<object>( delegate
            {
                if (_treeContext.TreeModel.GetRootFoldres().Length == 0)
                {
                    return;
                }

                foreach (var path in _treeContext.TreeModel.GetRootFoldres())
                {
                    var localPath = IBardLocalPath.Wrap(path);
                    if (new DriveInfo(localPath.GetRoot().FullPath).DriveType == DriveType.Network)
                    {
                        MessageBoxHelper.ShowInfo(Properties.Resources.NetworkBackupHasDedicatedWizard);
                        // The wizard is opened through the thread pool and then the dispatcher,
                        // not inside this handler.
                        ThreadPool.QueueUserWorkItem(_ => DispatcherExt.Invoke(new System.Action(() =>
                        {
                            var networkBackupWizardVM = VMContainer.Resolve<NetworkBackupWizardVM>();
                            networkBackupWizardVM.OpenDialog();
                        })));
                        return;
                    }
                }
                var remoteContentWndVM = VMContainer.Resolve<RemoteContentWindowVM>();
                DisplayRemoteContentWindow(remoteContentWndVM, action);
            }));

            return command;
        }

        /// <summary>
        /// DialogResult is read as soon as OpenDialog returns, and only Ok leads on to running the
        /// action.
        /// </summary>
        private void DisplayRemoteContentWindow(RemoteContentWindowVM rmVM, RemoteContentAction action)
        {
            rmVM.RemoteAction = action;
            rmVM.LocalPaths = _treeContext.TreeModel.GetRootFoldres();
            rmVM.OpenDialog();

            if (rmVM.DialogResult == JalraNia.HighLevelLogic.GUI.OkCancelDialogResult.Ok)
                HandleRemoteContentWindowOk(rmVM);
        }

        /// <summary>
        /// Roots are read before the main window is opened and switched to its default tab; an
        /// empty selected path stops here. The action itself runs on a thread pool thread, where
        /// any exception is logged and shown in an error box.
        /// </summary>
        private void HandleRemoteContentWindowOk(RemoteContentWindowVM remoteContentWndVM)
        {
            if (remoteContentWndVM == null)
                throw new ArgumentException("remoteContentWndVM");

            var roots = _treeContext.TreeModel.GetRootFoldres();
            var selectedPath = remoteContentWndVM.SelectedPath;
            if (String.IsNullOrEmpty(selectedPath))
                return;

            MainWindowVM mainWindowVM = VMContainer.Resolve<MainWindowVM>();
            mainWindowVM.Open();
            mainWindowVM.SwitchToDefaultTab();

            ThreadPool.QueueUserWorkItem(_ =>
            {
                try
                {
                    DoSelectedActionOnRoots(remoteContentWndVM, roots);
                }
                catch (Exception exc)
                {
                    Logger.WriteException(exc);
                    MessageBoxHelper.ShowError(exc);
                }
            });
        }

        /// <summary>
        /// syncAll is true only when the info is a RemoteContentWindowVM with IsSynchronizeContent
        /// set; any other IRemoteActionInfo passes false.
        /// </summary>
        public void DoSelectedActionOnRoots(IRemoteActionInfo info, string[] roots)
        {
            var syncAll = false;

            if( info is RemoteContentWindowVM )
                syncAll = ( ( RemoteContentWindowVM )info ).IsSynchronizeContent;

            _remoteActionsService.DoAction(info, roots, _treeContext, syncAll);
        }

        /// <summary>
        /// Raised only when there is at least one subscriber.
        /// </summary>
        public void InvokeSelectedPathChanged(SelectedPathChangedEventArgs args)
        {
            if (SelectedPathChanged != null)
            {
                SelectedPathChanged(this, args);
            }
        }

        /// <summary>
        /// Перебор путей; первый итерируемый путь самый "глубокий"
        /// </summary>
        public static IEnumerable<string> IteratePathUp(string path)
        {
            // Example: "C:\A\B" splits into "C:", "A", "B" and yields "C:\A" and then "C:", so the
            // given path itself is not yielded unless it ends with a separator.
            var pathElements = path.Split(Path.DirectorySeparatorChar);
            var joinString = Path.DirectorySeparatorChar.ToString();
            for (int i = pathElements.Length - 2; i >= 0; i--)
                yield return String.Join(joinString, pathElements, 0, i + 1);
        }

        #region private fields

        private System.Collections.ObjectModel.ObservableCollection<ITreeNode> _dir;
        private TreeContext _treeContext;
        private ServiceClientCommon.IServiceFacade _serviceFacade;
        private RemoteActionsService _remoteActionsService;
        #endregion

        #region событие SelectedPathChanged

        public delegate void SelectedPathChangedEventHandler(FilesBackupVM sender, SelectedPathChangedEventArgs args);

        public class SelectedPathChangedEventArgs
        {
            public SelectedPathChangedEventArgs(string path)
            {
                Path = path;
            }
            public string Path { get; set; }
        }
        #endregion
    }
}
