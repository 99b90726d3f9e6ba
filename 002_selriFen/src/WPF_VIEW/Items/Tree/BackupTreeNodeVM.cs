using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using JalraNia.FunctionalSubsystems.WorkingCopies;
using RalvoRix.Paths;
using selriFen.WPF_Model.TreeModel;

namespace selriFen.WPF_VIEW.Items.Tree
{
    /// <summary>
    /// Whether a node of the local tree is to be shown opened: it is when a marked root lies below it.
    /// </summary>
    public enum FetchingState
    {
        NodeIsClosed,
        NodeIsOpened
    }

    /// <summary>
    /// A node of the files backup tab's local tree. Its check box shows how it stands to the roots
    /// marked in the tree model: checked when it is a root (IsRoot) or lies in one (IsContent), half
    /// checked when a root lies below it, else unchecked. Checking marks it as a new (green) root,
    /// unchecking removes that mark; the roots already backed up (black) stay.
    /// </summary>
    public class BackupTreeNodeVM : SynchRootTreeNodeVM, ITreeNode
    {
        private readonly ObservableCollection<SynchRootTreeNodeVM> _givenSubNodes;

        public BackupTreeNodeVM(ITreeNode parent, TreeContext context, IBardLocalPath localPath, ISourceConnection connection)
            : base(parent, context, localPath, connection)
        {
            context.TreeModel.Attach(this);
        }

        public BackupTreeNodeVM(ITreeNode parent, TreeContext context, IBardLocalPath localPath, ISourceConnection connection, string name)
            : this(parent, context, localPath, connection)
        {
            Name = name;
        }

        public BackupTreeNodeVM(ITreeNode parent, TreeContext context, IBardLocalPath localPath, ISourceConnection connection, Environment.SpecialFolder specialFolder)
            : this(parent, context, localPath, connection)
        {
        }

        /// <summary>
        /// A node that is no folder (such as "My Computer") whose sub-nodes are the given ones.
        /// </summary>
        public BackupTreeNodeVM(ITreeNode parent, TreeContext context, string name, ISourceConnection connection,
                                Environment.SpecialFolder specialFolder, ObservableCollection<SynchRootTreeNodeVM> subNodes)
            : base(parent, context, name)
        {
            _givenSubNodes = subNodes;
            context.TreeModel.Attach(this);
        }

        public override ICollection<ITreeNode> SubNodes
        {
            get { return _givenSubNodes != null ? _givenSubNodes.Cast<ITreeNode>().ToList() : base.SubNodes; }
        }

        protected override SynchRootTreeNodeVM CreateChild(IBardLocalPath localPath, ISourceConnection connection)
        {
            return new BackupTreeNodeVM(this, Context, localPath, connection);
        }

        private string FullPath
        {
            get { return LocalPath == null ? null : LocalPath.FullPath; }
        }

        private static bool IsBelow(string path, string ancestor)
        {
            string prefix = ancestor.EndsWith(Path.DirectorySeparatorChar.ToString()) ? ancestor : ancestor + Path.DirectorySeparatorChar;
            return path.StartsWith(prefix, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The roots already synchronized (black) and those picked (green).
        /// </summary>
        private string[] AllRoots
        {
            get { return Context.TreeModel.GetRootFoldres(NodeColor.Black).Concat(Context.TreeModel.GetRootFoldres(NodeColor.Green)).ToArray(); }
        }

        public bool IsRoot
        {
            get { return FullPath != null && AllRoots.Any(r => String.Equals(r, FullPath, StringComparison.OrdinalIgnoreCase)); }
        }

        public bool IsContent
        {
            get { return FullPath != null && AllRoots.Any(r => IsBelow(FullPath, r)); }
        }

        public FetchingState State
        {
            get
            {
                bool rootBelow = FullPath == null
                    ? AllRoots.Any()
                    : AllRoots.Any(r => IsBelow(r, FullPath));
                return rootBelow ? FetchingState.NodeIsOpened : FetchingState.NodeIsClosed;
            }
        }

        public bool? IsChecked
        {
            get
            {
                if (IsRoot || IsContent)
                    return true;
                return State == FetchingState.NodeIsOpened ? (bool?)null : false;
            }
            set
            {
                if (FullPath == null)
                    return;
                if (value == true)
                    Context.TreeModel.AddRoot(FullPath, NodeColor.Green);
                else
                    Context.TreeModel.RemoveGreenRoot(FullPath);
            }
        }

        /// <summary>
        /// Tells the view that the check box may have changed (after the marked roots changed).
        /// </summary>
        public void RequestChangeState()
        {
            OnPropertyChanged("IsChecked");
        }

        public new void Dispose()
        {
            Context.TreeModel.Detach(this);
            base.Dispose();
        }
    }
}
