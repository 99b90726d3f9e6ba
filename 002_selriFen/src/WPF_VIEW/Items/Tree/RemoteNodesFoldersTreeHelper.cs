using System.Collections.Generic;
using System.Linq;
using RalvoRix.Paths;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.HighLevelLogic;

namespace selriFen.WPF_VIEW.Items.Tree
{
    /// <summary>
    /// The helper implementing the behavior for the IBard tree user control browsing only folders (it doesn't display the files).
    /// </summary>
    internal class RemoteNodesFoldersTreeHelper: RemoteNodesAbstractTreeHelper
    {
        #region Constructors (1)

        public RemoteNodesFoldersTreeHelper(IUserQueriesFacade uqf)
            : base(uqf)
        {
        }

        #endregion

        #region Methods (1)

        /// <summary>
        /// Gets the children nodes for the given TreeView path.
        /// </summary>
        /// <param name="path">The visual remote path of the node.</param>
        /// <param name="directories">All sub-directories of the node that are visible in the browsing tree.</param>
        /// <param name="files">Always null, files are not displayed.</param>
        public override void GetViewChildren(IBardVisualRemotePath path, out List<IDirectory> directories, out List<IFile> files)
        {
            var d = GetDirectoryContent(path);

            //provides TreeView bindings with the folder nodes
            if (d != null)
            {
                // Only subdirectories with IsVisible set are kept.
                directories = d.Subdirectories.Where(f => f.IsVisible).ToList();
            }
            else
            {
                // Null, not an empty list, when the path is not a directory.
                directories = null;
            }

            // Always null, even for a directory, so the tree shows only folders.
            files = null;
        }

        #endregion
    }
}
