using System.Linq;
using selriFen.Infrastructure;
using selriFen.WPF_Model.Services;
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
            // The selection lives in the helper: what depends on it changes with it.
            var notifying = helper as System.ComponentModel.INotifyPropertyChanged;
            if (notifying != null)
                notifying.PropertyChanged += (sender, args) =>
                {
                    if (args.PropertyName == "SelectedNode")
                    {
                        OnPropertyChanged("SelectedPath");
                        OnPropertyChanged("IsPathAcceptable");
                        OnPropertyChanged("IsTwoWaySynchronization");
                    }
                };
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

        /// <summary>
        /// The user's root node of the tree (set by the view model that fills it).
        /// </summary>
        public RemoteNode UserRootNode { get; set; }

        /// <summary>
        /// The tree's top nodes (RemoteContentTree shows them): the user's root.
        /// </summary>
        public RemoteNode[] Roots
        {
            get { return UserRootNode == null ? new RemoteNode[0] : new[] { UserRootNode }; }
        }

        /// <summary>
        /// True when the selected folder is already the target of a two-way synchronization.
        /// </summary>
        public bool IsTwoWaySynchronization
        {
            get
            {
                ITreeNode node = _helper.SelectedNode;
                return node != null && ModelContainer.Resolve<BackupTasksService>().TwoWaySynchronizationTasks
                    .Any(t => t.TargetRemotePath != null && t.TargetRemotePath.Equals(node.GetPath()));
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
