using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Media;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using RalvoRix.Paths;
using selriFen.WPF_ViewModels.ViewModels;

namespace selriFen.WPF_VIEW.Items.Tree
{
    /// <summary>
    /// A node of the remote tree: a folder or a file under its parent node, named as the element.
    /// A folder reads its children through the helper when they are first asked for; Refresh reads
    /// them again. Two nodes are equal when they have the same parent and name.
    /// </summary>
    public class RemoteNode : BaseViewModel, ITreeNode
    {
        protected readonly ITreeIBardTreePathHelper _helper;
        private readonly ITreeNode _parent;
        private ObservableCollection<ITreeNode> _subNodes;
        private string _name;
        private ImageSource _icon;
        private bool _isExpanded;
        private bool _isSynchronized;

        public RemoteNode(ITreeIBardTreePathHelper helper, ITreeNode parent, bool isDirectory)
        {
            _helper = helper;
            _parent = parent;
            IsDirectory = isDirectory;
        }

        public bool IsDirectory { get; private set; }

        public bool IsExpandable
        {
            get { return IsDirectory; }
        }

        public bool IsRoot
        {
            get { return _parent == null; }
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

        public bool IsPrepared { get; set; }

        public long? DatabaseId { get; set; }

        public bool IsSynchronized
        {
            get { return _isSynchronized; }
            set
            {
                _isSynchronized = value;
                OnPropertyChanged("IsSynchronized");
            }
        }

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

        public ICollection<ITreeNode> SubNodes
        {
            get
            {
                if (_subNodes == null)
                {
                    _subNodes = new ObservableCollection<ITreeNode>();
                    if (IsDirectory)
                        LoadSubNodes();
                }
                return _subNodes;
            }
        }

        private void LoadSubNodes()
        {
            List<IDirectory> directories;
            List<IFile> files;
            _helper.GetViewChildren(GetPath(), out directories, out files);
            IEnumerable<IFileSystemElement> children = (directories ?? new List<IDirectory>()).Cast<IFileSystemElement>()
                .Concat(files ?? new List<IFile>());
            foreach (IFileSystemElement element in children)
            {
                _subNodes.Add(new RemoteNode(_helper, this, element is IDirectory)
                                  {
                                      Name = element.Name,
                                      DatabaseId = element.DatabaseId,
                                      IsSynchronized = element.IsSynchronized
                                  });
            }
            IsPrepared = true;
        }

        /// <summary>
        /// Reads the children again (a missing folder throws FileSystemElementNotFoundException).
        /// </summary>
        public virtual void Refresh()
        {
            if (!IsDirectory)
                return;
            var subNodes = (ObservableCollection<ITreeNode>)SubNodes;
            foreach (ITreeNode node in subNodes)
                node.Dispose();
            subNodes.Clear();
            LoadSubNodes();
        }

        public void Select()
        {
            _helper.SelectedNode = this;
        }

        /// <summary>
        /// Takes the node out of its parent and selects the parent.
        /// </summary>
        public void Remove()
        {
            if (_parent == null)
                return;
            _parent.SubNodes.Remove(this);
            Dispose();
            _parent.Select();
        }

        public virtual IBardVisualRemotePath GetPath()
        {
            return _helper.CombinePaths(_parent.GetPath(), Name);
        }

        public void OnExpanded()
        {
            IsExpanded = true;
            _helper.OnPathExpanded(GetPath());
        }

        public void OnCollapsed()
        {
            IsExpanded = false;
            _helper.OnPathCollapsed(GetPath());
        }

        public void Dispose()
        {
            if (_subNodes != null)
            {
                foreach (ITreeNode node in _subNodes)
                    node.Dispose();
            }
        }

        public override bool Equals(object obj)
        {
            var other = obj as RemoteNode;
            return other != null && ReferenceEquals(other._parent, _parent) && other.Name == Name
                   && (_parent != null || other.GetType() == GetType());
        }

        public override int GetHashCode()
        {
            return Name == null ? 0 : Name.GetHashCode();
        }
    }

    /// <summary>
    /// The user's own root folder.
    /// </summary>
    public class UserRootNode : RemoteNode
    {
        public UserRootNode(ITreeIBardTreePathHelper helper)
            : base(helper, null, true)
        {
            Name = helper.GetUserRootPath().GetFileName();
            helper.UserRoot = this;
        }

        public override IBardVisualRemotePath GetPath()
        {
            return _helper.GetUserRootPath();
        }
    }

    /// <summary>
    /// A virtual folder of the file system's top level, found and addressed by its fixed internal id.
    /// </summary>
    public abstract class TopLevelVirtualNode : RemoteNode
    {
        private readonly SpecialShellIds _id;
        private IBardVisualRemotePath _path;

        protected TopLevelVirtualNode(ITreeIBardTreePathHelper helper, SpecialShellIds id)
            : base(helper, null, true)
        {
            _id = id;
            // Named as the file system names the folder.
            GetPath();
        }

        public override IBardVisualRemotePath GetPath()
        {
            if (_path == null)
            {
                IBardVisualRemotePath top = IBardVisualRemotePath.Wrap(IBardVisualRemotePath.FullPrefix);
                List<IDirectory> directories;
                List<IFile> files;
                _helper.GetViewChildren(top, out directories, out files);
                IDirectory directory = directories.First(d => d.InternalId == (ulong)_id);
                Name = directory.Name;
                _path = top.Combine(directory.InternalName);
            }
            return _path;
        }
    }

    /// <summary>
    /// The users the current user shares with, and under each what is shared.
    /// </summary>
    public class UserSharingWithNode : TopLevelVirtualNode
    {
        public UserSharingWithNode(ITreeIBardTreePathHelper helper)
            : base(helper, SpecialShellIds.UsersIShareWithDir)
        {
        }
    }

    /// <summary>
    /// The users who share with the current user, and under each what they share.
    /// </summary>
    public class UserSharingByNode : TopLevelVirtualNode
    {
        public UserSharingByNode(ITreeIBardTreePathHelper helper)
            : base(helper, SpecialShellIds.UsersSharingWithMeDir)
        {
        }
    }
}
