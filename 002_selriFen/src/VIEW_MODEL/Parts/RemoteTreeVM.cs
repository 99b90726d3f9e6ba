using selriFen.WPF_ViewModels.ViewModels;
using selriFen.WPF_VIEW.Items.Tree;

namespace selriFen.VIEW_MODEL.Parts
{
    /// <summary>
    /// The remote folder tree (RemoteContentTree): its helper fills it from the service and keeps
    /// the selected node. A path is acceptable when a folder is selected.
    /// </summary>
    public class RemoteTreeVM : BaseViewModel
    {
        private readonly ITreeIBardTreePathHelper _helper;

        public RemoteTreeVM(ITreeIBardTreePathHelper helper)
        {
            _helper = helper;
        }

        public ITreeIBardTreePathHelper Helper
        {
            get { return _helper; }
        }

        public string SelectedPath
        {
            get
            {
                ITreeNode node = _helper.SelectedNode;
                return node != null ? node.GetPath().FullPath : null;
            }
        }

        public bool IsPathAcceptable
        {
            get
            {
                ITreeNode node = _helper.SelectedNode;
                return node != null && node.IsDirectory;
            }
        }
    }
}
