using JalraNia.FunctionalSubsystems.Crypt;
using selriFen.Infrastructure;
using selriFen.VIEW_MODEL.Parts;
using selriFen.WPF_Model.Services;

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
            if (_initSelectedPath == null)
            {
                _initSelectedPath = ModelContainer.Resolve<SettingsService>().DefaultBackupFolder;
            }
            OnAllDataLoaded();
        }
    }
}
