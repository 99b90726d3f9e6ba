using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Media;
using JalraNia.FunctionalSubsystems.WorkingCopies;
using RalvoRix.Paths;
using selriFen.WPF_VIEW.Helpers.Icons;
using selriFen.WPF_ViewModels.ViewModels;

namespace selriFen.WPF_VIEW.Items.Tree
{
    /// <summary>
    /// A node of a local file tree read through a source connection: a folder lists its folders,
    /// then its files, when its sub-nodes are first asked for. The root node owns the connection.
    /// </summary>
    public class SynchRootTreeNodeVM : BaseViewModel, ITreeNode
    {
        private readonly ITreeNode _parent;
        private readonly ISourceConnection _connection;
        private ObservableCollection<ITreeNode> _subNodes;
        private string _name;
        private ImageSource _icon;
        private bool _isExpanded;
        private bool _isSelected;

        public SynchRootTreeNodeVM(ITreeNode parent, TreeContext context, IBardLocalPath localPath, ISourceConnection connection)
        {
            _parent = parent;
            Context = context;
            LocalPath = localPath;
            _connection = connection;
            IsDirectory = connection.IsDirectory(localPath);
            _name = connection.GetName(localPath);
            _icon = IsDirectory
                ? IconCache.Instance.GetDirectoryIcon(ShellIconSize.SmallIcon)
                : IconCache.Instance.GetFileIcon(localPath);
        }

        /// <summary>
        /// A node that stands for no file (such as "My Computer"): its children are given.
        /// </summary>
        protected SynchRootTreeNodeVM(ITreeNode parent, TreeContext context, string name)
        {
            _parent = parent;
            Context = context;
            IsDirectory = true;
            _name = name;
        }

        public TreeContext Context { get; private set; }

        public IBardLocalPath LocalPath { get; private set; }

        public bool IsDirectory { get; private set; }

        public bool IsExpandable
        {
            get { return IsDirectory; }
        }

        public bool IsExpanded
        {
            get { return _isExpanded; }
            set
            {
                _isExpanded = value;
                OnPropertyChanged("IsExpanded");
            }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }

        public bool IsPrepared { get; set; }

        public long? DatabaseId { get; set; }

        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                OnPropertyChanged("Name");
            }
        }

        public ImageSource Icon
        {
            get { return _icon; }
            set
            {
                _icon = value;
                OnPropertyChanged("Icon");
            }
        }

        public ITreeNode Parent
        {
            get { return _parent; }
        }

        public ITreeNode Root
        {
            get { return _parent == null ? this : _parent.Root; }
        }

        public virtual ICollection<ITreeNode> SubNodes
        {
            get
            {
                if (_subNodes == null)
                {
                    _subNodes = new ObservableCollection<ITreeNode>();
                    if (IsDirectory)
                    {
                        foreach (IFSInfo info in _connection.GetDirectories(LocalPath).Cast<IFSInfo>().Concat(_connection.GetFiles(LocalPath)))
                        {
                            _subNodes.Add(CreateChild(info.LocalPath, _connection));
                        }
                    }
                    IsPrepared = true;
                }
                return _subNodes;
            }
        }

        protected virtual SynchRootTreeNodeVM CreateChild(IBardLocalPath localPath, ISourceConnection connection)
        {
            return new SynchRootTreeNodeVM(this, Context, localPath, connection);
        }

        /// <summary>
        /// Drops the sub-nodes; they are read again when next asked for.
        /// </summary>
        public void Refresh()
        {
            DisposeSubNodes();
            _subNodes = null;
            IsPrepared = false;
            OnPropertyChanged("SubNodes");
        }

        public void Select()
        {
            IsSelected = true;
        }

        /// <summary>
        /// A local node has no remote path.
        /// </summary>
        public IBardVisualRemotePath GetPath()
        {
            return null;
        }

        public void OnExpanded()
        {
            IsExpanded = true;
        }

        public void OnCollapsed()
        {
            IsExpanded = false;
        }

        public void Dispose()
        {
            DisposeSubNodes();
            if (_parent == null && _connection != null)
            {
                _connection.Dispose();
            }
        }

        private void DisposeSubNodes()
        {
            if (_subNodes != null)
            {
                foreach (ITreeNode node in _subNodes)
                {
                    node.Dispose();
                }
            }
        }
    }
}
