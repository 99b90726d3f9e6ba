using System.Collections.Generic;
using System.Linq;
using System.Windows;
using selriFen.WPF_Model.Services;
using RalvoRix.Paths;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.HighLevelLogic;
using JalraNia.RemoteCommunication;

namespace selriFen.WPF_VIEW.Items.Tree
{
    /// <summary>
    /// The helper implementing the behavior for the standard IBard tree user control (it displays the entire remote file system).
    /// </summary>
	internal class RemoteNodesStandardTreeHelper : RemoteNodesAbstractTreeHelper
	{
        #region Constructors (1)

        /// <summary>
        /// All handle caching and release is done by the base class.
        /// </summary>
        public RemoteNodesStandardTreeHelper(IUserQueriesFacade uqf)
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
        /// <param name="files">All files of the node that are visible in the browsing tree.</param>
		public override void GetViewChildren(IBardVisualRemotePath path, out List<IDirectory> directories, out List<IFile> files)
		{
		    // When the path is not a directory, both lists are null rather than empty, so callers
		    // must check for null.
		    var d = GetDirectoryContent(path);

		    //provides TreeView bindings with all nodes
            if (d != null)
            {
                // Subdirectories are filtered by IsVisible but files are not, so every file of the
                // directory is listed.
                directories = d.Subdirectories.Where(f => f.IsVisible).ToList();
                files = d.Files.ToList();
            }
            else
            {
                directories = null;
                files = null;
            }
		}

        #endregion
	}
}
