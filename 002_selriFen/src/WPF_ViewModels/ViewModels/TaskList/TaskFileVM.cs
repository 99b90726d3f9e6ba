using JalraNia.FunctionalSubsystems.LocalDBManagement;
using RalvoRix.Paths;

namespace selriFen.WPF_ViewModels.ViewModels.TaskList
{
    /// <summary>
    /// Task list entry for a files backup root (an ISynchronizationRoot that is not two-way sync).
    /// </summary>
    public class TaskFileVM : TaskLeaf
    {
        public TaskFileVM(ISynchronizationRoot root) : base(root)
        {
            Root = root;
            Type = Language.Resource.CTP_TaskTypeFiles;
        }

        public ISynchronizationRoot Root { get; private set; }

        public string LocalPath
        {
            get { return Root.LocalPath != null ? Root.LocalPath.ToString() : null; }
        }

        public override IBardVisualRemotePath VisualRemotePath
        {
            get { return Root.TargetRemotePath; }
        }
    }

    /// <summary>
    /// Task list entry for a two-way synchronization root.
    /// </summary>
    public class TaskTwoWaySynchronizationVM : TaskFileVM
    {
        public TaskTwoWaySynchronizationVM(ISynchronizationRoot root) : base(root)
        {
        }
    }
}
