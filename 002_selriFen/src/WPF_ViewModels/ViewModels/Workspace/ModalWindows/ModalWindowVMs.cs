using System.Windows.Input;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using RalvoRix.Paths;
using selriFen.Infrastructure;
using selriFen.WPF_Model.Services;
using selriFen.WPF_ViewModels.Utils;
using selriFen.WPF_ViewModels.ViewModels.Workspace.Items;
using selriFen.WPF_ViewModels.ViewModels.Workspace.Items.Lists;
using ServiceClientCommon;

namespace selriFen.WPF_ViewModels.ViewModels.Workspace.ModalWindows
{
    /// <summary>
    /// Sharing of a remote file or folder.
    /// </summary>
    public class ShareFileVM : WindowViewModel
    {
        private System.Collections.Generic.List<JalraNia.RemoteCommunication.ISharingPrivileges> _users;

        public string IBardPath { get; set; }

        /// <summary>
        /// The users the element is shared with, read from the service when the window opens.
        /// </summary>
        public System.Collections.Generic.List<JalraNia.RemoteCommunication.ISharingPrivileges> Users
        {
            get { return _users; }
        }

        public string UserLogin { get; set; }

        public bool Read { get; set; }

        public bool Write { get; set; }

        protected override void OnOpen()
        {
            using (var sharing = ModelContainer.Resolve<ShareService>().GetFileSharingInfo(IBardVisualRemotePath.Wrap(IBardPath)))
            {
                _users = new System.Collections.Generic.List<JalraNia.RemoteCommunication.ISharingPrivileges>(sharing.GetSharingInfo());
            }
            OnPropertyChanged("Users");
        }

        /// <summary>
        /// Shares the element with the user named (refused without a name).
        /// </summary>
        public ICommand ShareCommand
        {
            get
            {
                return new RelayCommand(param =>
                {
                    ModelContainer.Resolve<ShareService>().ShareFile(IBardVisualRemotePath.Wrap(IBardPath), UserLogin, Read, Write);
                }, param => !string.IsNullOrEmpty(UserLogin));
            }
        }
    }

    /// <summary>
    /// The versions of a remote file (FileName in the folder IBardPath): read from the service when
    /// the window opens; the selected one can be downloaded or deleted.
    /// </summary>
    public class VersioningWindowVM : WindowViewModel
    {
        private VersionsListVM _versions;

        public string FileName { get; set; }

        public string IBardPath { get; set; }

        public System.Collections.IEnumerable Versions
        {
            get { return _versions; }
        }

        public object SelectedVersion { get; set; }

        private IBardVisualRemotePath FilePath
        {
            get { return IBardVisualRemotePath.Wrap(IBardPath).Combine(FileName); }
        }

        private static VersioningService Service
        {
            get { return ModelContainer.Resolve<VersioningService>(); }
        }

        protected override void OnOpen()
        {
            _versions = new VersionsListVM(Service.GetVersionsByPath(FilePath));
            OnPropertyChanged("Versions");
        }

        public ICommand DownloadCommand
        {
            get
            {
                return new RelayCommand(param => Service.DownloadVersion(FilePath, ((VersionEntryVM)SelectedVersion).FileVersionData),
                                        param => SelectedVersion != null);
            }
        }

        public ICommand DeleteCommand
        {
            get
            {
                return new RelayCommand(param =>
                {
                    var version = (VersionEntryVM)SelectedVersion;
                    Service.RemoveVersion(FilePath, version.FileVersionData);
                    _versions.RemoveInternal(version);
                }, param => SelectedVersion != null);
            }
        }
    }

    /// <summary>
    /// The permissions of a remote element.
    /// </summary>
    public class FilePermissionsVM : WindowViewModel
    {
        public IFileSystemHandle Handle { get; private set; }

        /// <summary>
        /// The element's permissions, read from the service when the window opens; edited in place
        /// and written back by Save.
        /// </summary>
        public JalraNia.RemoteCommunication.IFilePermissions Permissions { get; private set; }

        /// <summary>
        /// The account's groups, one of which the element can be given to.
        /// </summary>
        public System.Collections.Generic.ICollection<string> Groups { get; private set; }

        protected override void OnOpen()
        {
            var facade = ModelContainer.Resolve<IServiceFacade>();
            Permissions = facade.UserQueriesFacade.GetFilePermissions(Handle);
            Groups = facade.UserQueriesFacade.GetAccountGroups();
            OnPropertyChanged("Permissions");
            OnPropertyChanged("Groups");
        }

        public ICommand SaveCommand
        {
            get
            {
                return new RelayCommand(param =>
                {
                    ModelContainer.Resolve<IServiceFacade>().UserActionsFacade.SetFilePrivileges(Handle, Permissions);
                    Close();
                }, param => Permissions != null && Permissions.IsOwner);
            }
        }

        public void OpenDialog(IFileSystemHandle handle)
        {
            Handle = handle;
            OpenDialog();
        }
    }
}
