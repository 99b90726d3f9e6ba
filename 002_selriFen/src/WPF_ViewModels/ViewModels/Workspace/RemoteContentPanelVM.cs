using JalraNia.FunctionalSubsystems.Crypt;
using selriFen.Infrastructure;
using selriFen.VIEW_MODEL.Parts;
using selriFen.WPF_Model.Services;
using selriFen.WPF_VIEW.Items.Tree;

namespace selriFen.WPF_ViewModels.ViewModels.Workspace
{
    /// <summary>
    /// The panel that picks a remote folder (RemoteContentPanel) with the compression and
    /// encryption of what goes there. Without a tree the selected path is the initial one.
    /// </summary>
    public class RemoteContentPanelVM : BaseViewModel
    {
        private string _initSelectedPath;
        private bool _compressPackages;
        private EncryptionType _encryptionType;

        public RemoteContentAction RemoteAction { get; set; }

        public RemoteTreeVM RemoteTreeVM { get; set; }

        public string InitSelectedPath
        {
            get { return _initSelectedPath; }
            set { _initSelectedPath = value; OnPropertyChanged("InitSelectedPath"); OnPropertyChanged("SelectedPath"); }
        }

        public string SelectedPath
        {
            get
            {
                string treePath = RemoteTreeVM != null ? RemoteTreeVM.SelectedPath : null;
                return treePath ?? _initSelectedPath;
            }
        }

        public bool CompressPackages
        {
            get { return _compressPackages; }
            set { _compressPackages = value; OnPropertyChanged("CompressPackages"); }
        }

        public EncryptionType EncryptionType
        {
            get { return _encryptionType; }
            set { _encryptionType = value; OnPropertyChanged("EncryptionType"); }
        }

        protected override void OnFirstOpen()
        {
            // The picker browses the user's remote folders (no files), from the user's root; until
            // the user picks one, the selected path is the initial one.
            if (RemoteTreeVM == null)
            {
                var helper = new RemoteNodesFoldersTreeHelper(ModelContainer.Resolve<ServiceClientCommon.IServiceFacade>().UserQueriesFacade);
                RemoteTreeVM = new RemoteTreeVM(helper) { UserRootNode = new UserRootNode(helper) };
            }
            if (_initSelectedPath == null)
            {
                _initSelectedPath = ModelContainer.Resolve<SettingsService>().DefaultBackupFolder;
            }
            OnAllDataLoaded();
        }
    }
}
