using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using selriFen.WPF_Model.Services;
using RalvoRix.Paths;
using JalraNia.FunctionalSubsystems;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.HighLevelLogic;
using System.ComponentModel;
using JalraNia.RemoteCommunication;

namespace selriFen.WPF_VIEW.Items.Tree
{
    /// <summary>
    /// Represents the helper class for the IBardUser control which implements the main functionality.
    /// </summary>
    internal abstract class RemoteNodesAbstractTreeHelper : ITreeIBardTreePathHelper, INotifyPropertyChanged
    {
        /// <summary>
        /// Gets the children nodes for the given TreeView.
        /// </summary>
        /// <param name="path">The remote path of the node which needs to provide the children nodes.</param>
        /// <param name="directories">All sub-directories of the node that are visible in the browsing tree.</param>
        /// <param name="files">All files of the node that are visible in the browsing tree.</param>
        public abstract void GetViewChildren(IBardVisualRemotePath path, out System.Collections.Generic.List<IDirectory> directories, out System.Collections.Generic.List<IFile> files);

        #region Fields (4)
        
        //user queries' facade
        private readonly IUserQueriesFacade _uqf;

        //root file system handle
        private IFileSystemHandle _rootHandle;
        
        /// <summary>
        /// Selected node. 
        /// </summary>
        private ITreeNode _selectedNode;

        //sync. object of the _handles
        private readonly object _handlesLock = new object();

        //handles for all the visited nodes
        private readonly Dictionary<IBardVisualRemotePath, IFileSystemHandle> _handles = new Dictionary<IBardVisualRemotePath, IFileSystemHandle>();
        #endregion

        #region Constructors (1)

        /// <summary>
        /// Handles are obtained lazily, as paths are expanded or read, and not here.
        /// </summary>
        public RemoteNodesAbstractTreeHelper(IUserQueriesFacade uqf)
        {
            _uqf = uqf;
        }

        #endregion

        #region Methods (12)

        //obtains the file system handle for the given path
        protected IFileSystemHandle ObtainFileSystemHandle(IBardVisualRemotePath remotePath)
        {
            // The check and the add run under one lock, so two callers asking for the same path
            // get one shared handle and none is left open uncached. The handle stays cached until
            // OnPathCollapsed or OnClosed.
            lock (_handlesLock)
            {
                if (!_handles.ContainsKey(remotePath))
                {
                    _handles[remotePath] = _uqf.ObtainFileSystemHandle(remotePath);
                }

                return _handles[remotePath];
            }
        }

        /// <summary>
        /// Determines if the path corresponds to a two-way synchronization root.
        /// </summary>
        /// <param name="path">The path to check.</param>
        /// <returns><c>true</c> if the path corresponds to a two-way synchronization root, <c>false</c> otherwise.</returns>
        public bool IsTwoWaySynchronizationRoot(IBardVisualRemotePath path)
        {
            return _uqf.IsTwoWaySynchronizationRoot(path);
        }

        /// <summary>
        /// Releases the file system handle associated with the given visual remote path.
        /// </summary>
        /// <param name="path"></param>
        public void OnPathCollapsed(IBardVisualRemotePath path)
        {
            //releases open file system handle; if there is such
            lock (_handlesLock)
            {
                // Only a cached handle is disposed. Collapsing a path that was never expanded does
                // nothing. Removing it after disposal stops a later call from getting a disposed
                // handle.
                if (_handles.ContainsKey(path))
                {
                    _handles[path].Dispose();
                    _handles.Remove(path);
                }
            }
        }

        /// <summary>
        /// Obtains a file system handle for the given path.
        /// </summary>
        /// <param name="path"></param>
        public void OnPathExpanded(IBardVisualRemotePath path)
        {
            //obtains file system handle for the expanded path
            lock (_handlesLock)
            {
                // ObtainFileSystemHandle takes the same lock again. C# lock is reentrant on one
                // thread, so this does not deadlock.
                ObtainFileSystemHandle(path);
            }
        }

        /// <summary>
        /// Combines two remote paths into one.
        /// </summary>
        /// <param name="pPath"></param>
        /// <param name="name"></param>
        public IBardVisualRemotePath CombinePaths(IBardVisualRemotePath pPath, string name)
        {
            var path = pPath;
            return path.Combine(name);
        }

        /// <summary>
        /// Gets the directory content for the given visual remote path.
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        protected IDirectory GetDirectoryContent(IBardVisualRemotePath path)
        {
            // Reading content caches the handle, which stays open until the path is collapsed or
            // the helper is closed.
            var handle = ObtainFileSystemHandle(path);

            // A path that refers to a file, not a directory, yields null.
            var hasContent = handle.GetElement() is IDirectory;
            if (hasContent)
            {
                return handle.GetContents(RefreshPriority.Normal);
            }
            return null;
        }

        /// <summary>
        /// Selected node. 
        /// </summary>
        public ITreeNode SelectedNode
        {
            get { return _selectedNode; }
            set
            {
                // Setting a node raises "SelectedPath" first, then "SelectedNode", then
                // SelectedNodeChanged, even when the value is unchanged. Setting null keeps the
                // previous SelectedPath.
                _selectedNode = value;
                if (value != null)
                {
                    // The cast throws InvalidCastException for any ITreeNode that is not a
                    // RemoteNode.
                    SelectedPath = ((RemoteNode)_selectedNode).GetPath();
                }
                OnPropertyChanged("SelectedNode");
                if (SelectedNodeChanged != null)
                    SelectedNodeChanged(this, EventArgs.Empty);
            }
        }

        public event EventHandler<EventArgs> SelectedNodeChanged;


        /// <summary>
        /// Node which denotes the root file system started from the current user's. 
        /// </summary>
        public ITreeNode UserRoot { get; set; }

        /// <summary>
        /// Determines if the node corresponding to the given path is synchronized.
        /// </summary>
        /// <param name="path"></param>
        /// <returns>True if the node is synchronized; false otherwise.</returns>
        public bool IsSynchronized(IBardVisualRemotePath path)
        {
            // Opens a fresh handle and disposes it at once. The cache in _handles is not touched.
            using (var handle = _uqf.ObtainFileSystemHandle(path))
            {
                return handle.GetElement().IsSynchronized;
            }
        }

        /// <summary>
        /// Determines if the user has write privilege for the file system element corresponding to the given path.
        /// </summary>
        /// <param name="path"></param>
        /// <returns>True if the user has write privilege; otherwise false.</returns>
        public bool HasWritePrivilage(IBardVisualRemotePath path)
        {
            // Same as IsSynchronized: a short-lived handle outside the cache.
            using (var handle = _uqf.ObtainFileSystemHandle(path))
            {
                return handle.GetElement().HasWritePrivilege;
            }
        }

        /// <summary>
        /// Gets a handle for the root node.
        /// </summary>
        public IFileSystemHandle UserRootHandle
        {
            get
            {
                // The root handle is kept apart from _handles, so collapsing paths never releases
                // it. Only OnClosed does.
                lock (_handlesLock)
                {
                    if (_rootHandle == null)
                    {
                        _rootHandle = _uqf.GetUserRootHandle();
                    }
                    return _rootHandle;
                }
            }
        }

        /// <summary>
        /// Gets a root path for the current user.
        /// </summary>
        /// <returns></returns>
        public IBardVisualRemotePath GetUserRootPath()
        {
            return UserRootHandle.GetRemotePath();
        }

        /// <summary>
        /// Finds the node corresponding to the path specified
        /// </summary>
        /// <param name="path"></param>
        public ITreeNode FindNode(IBardVisualRemotePath path)
        {
            // The first path element must match the root node's name, and each later element must
            // match a child name. For example, ["u","docs","a"] under a root named "u" resolves to
            // root, then docs, then a. An empty path or any missing name gives null. UserRoot must
            // be set before a non-empty path is searched.
            var crt = UserRoot;

            var elements = path.Elements;
            if (elements.Length == 0)
            {
                return null;
            }
            if (elements[0] != crt.Name)
            {
                // diferent root
                return null;
            }
            for (int i = 1; i < elements.Length; i++)
            {
                var element = elements[i];
                // Names are compared with ordinal, case-sensitive equality. If two children share
                // a name, the first one wins.
                crt = crt.SubNodes.FirstOrDefault(n => n.Name == element);
                if (crt == null)
                {
                    return null;
                }
            }
            return crt;
        }

        #endregion



        public IBardVisualRemotePath SelectedPath
        {
            get
            {
                return _selectedPath;
            }
            set
            {
                _selectedPath = value;
                OnPropertyChanged("SelectedPath");
            }
        }

        IBardVisualRemotePath _selectedPath;



        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propName)
        {
            this.OnPropertyChanged(new PropertyChangedEventArgs(propName));
        }

        /// <summary>
        /// Raises this object's PropertyChanged event.
        /// </summary>
        /// <param name="e">The PropertyChangedEventArgs to use when raising the event.</param>
        protected void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            // The handler is copied to a local first, so a subscriber removed between the null
            // check and the call cannot cause a NullReferenceException.
            PropertyChangedEventHandler pc = this.PropertyChanged;

            if (pc != null)
            {
                pc(this, e);
            }
        }

        [System.Diagnostics.Conditional("DEBUG"), System.Diagnostics.DebuggerStepThrough]
        protected void VerifyPropertyName(string propertyName)
        {
            PropertyDescriptor p = System.ComponentModel.TypeDescriptor.GetProperties(this)[propertyName];
            if (p == null)
            {
                string msg = "Invalid property name: " + propertyName;

                if (ThrowOnInvalidPropertyName)
                    throw new Exception(msg);
            }
        }

        private bool _throwOnInvalidPropertyName = true;
        public bool ThrowOnInvalidPropertyName
        {
            get { return _throwOnInvalidPropertyName; }
            set { _throwOnInvalidPropertyName = value; }
        }

        #region Cleanup


        /// <summary>
        /// Performs the cleans up when the user control is closing.
        /// </summary>
        public void OnClosed()
        {
            // Every cached handle and the root handle are disposed and then dropped. Later calls
            // obtain fresh handles instead of disposed ones, and a second OnClosed finds nothing
            // left to release.
            lock (_handlesLock)
            {
                foreach (var fileSystemHandle in _handles.Values)
                {
                    fileSystemHandle.Dispose();
                }
                _handles.Clear();

                // The root may never have been requested, or may already have been released by an
                // earlier OnClosed.
                if (_rootHandle != null)
                {
                    _rootHandle.Dispose();
                    _rootHandle = null;
                }
            }
        }


        #endregion
    }
}
