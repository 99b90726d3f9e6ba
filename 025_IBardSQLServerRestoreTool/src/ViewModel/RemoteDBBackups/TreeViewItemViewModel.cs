using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;

namespace IBardSQLServerRestoreTool.ViewModel.RemoteDBBackups
{
    public class TreeViewItemViewModel : ITreeViewItemViewModel, INotifyPropertyChanged
    {

        private ObservableCollection<TreeViewItemViewModel> _children;
        private TreeViewItemViewModel _parent;

        private bool _isSelected;
        private bool _isExpanded;

        /// <summary>
        /// One shared placeholder for every node. HasDummyChild matches it by reference, so a
        /// lazily loaded node shows an expander before its real children exist.
        /// </summary>
        static DummyChild _dumy = new DummyChild(null);
        static DummyChild DummyChild { get { return _dumy; } }

        /// <summary>
        /// Gets the parent of this TreeViewItemModel.
        /// </summary>
        public TreeViewItemViewModel Parent
        {
            get { return _parent; }
        }

        #region IsSelected

        /// <summary>
        /// Gets/sets whether this TreeViewItem is selected.
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // Any assignment, even false, sets IsExpanded to true. That also expands all
                // ancestors and triggers lazy loading.
                _isSelected = value;
                IsExpanded = true;
            }
        }

        public ObservableCollection<TreeViewItemViewModel> Children
        {
            get { return _children; }
        }
	
        #endregion // IsSelected

        #region Construction

        /// <summary>
        /// Initializes a new instance of TreeViewItemModel.
        /// </summary>
        protected TreeViewItemViewModel(TreeViewItemViewModel parent, bool lazyLoadChildren)
        {

            _parent = parent;

            _children = new ObservableCollection<TreeViewItemViewModel>();

            if (lazyLoadChildren)
                _children.Add((TreeViewItemViewModel)DummyChild);
        }


        #region IsExpanded

        /// <summary>
        /// Gets/sets whether this TreeViewItem is expanded.
        /// </summary>
        public bool IsExpanded
        {

            get { return _isExpanded; }
            set
            {
                // Only the change notification depends on a new value. The ancestor and lazy-load
                // steps below run on every set, and lazy loading runs even when collapsing.
                if (value != _isExpanded)
                {
                    _isExpanded = value;
                    this.OnPropertyChanged("IsExpanded");
                }

                // Expand all the way up to the root.
                if (_isExpanded && _parent != null)
                    _parent.IsExpanded = true;


                // Lazy load the child items, if necessary.
                if (this.HasDummyChild)
                {
                    // Remove the placeholder first, so LoadChildren adds to an empty collection.
                    // HasDummyChild is then false afterward, so loading happens only once.
                    this.Children.Remove((TreeViewItemViewModel)DummyChild);
                    this.LoadChildren();
                }


            }
        }

        /// <summary>
        /// Returns true if this object's Children have not yet been populated.
        /// </summary>
        public bool HasDummyChild
        {


            // True only when the placeholder is the sole child. Nodes built without
            // lazyLoadChildren never match.
            get { return this.Children.Count == 1 && this.Children[0] == DummyChild; }
        }


        #endregion // IsExpanded
        #region Load ChildrenOverride

        /// <summary>
        /// Invoked when the child items need to be loaded on demand.
        /// Subclasses can override this to populate the Children collection.
        /// </summary>
        protected virtual void LoadChildren()
        {
        }


        #endregion // Load Children
        #endregion // Construction

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string p)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(p));
            }
        }

        #endregion
    }

    public class DummyChild : TreeViewItemViewModel
    {
        public DummyChild(TreeViewItemViewModel parent)
            : base(parent, false)
        {


        }
    }
}
