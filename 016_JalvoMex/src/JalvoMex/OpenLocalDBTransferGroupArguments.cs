/*
 * Declares two public callbacks: one takes an array of file revisions and returns another revision
 * array, and the other returns a file system handle for a remote path.
 */
using JalvoMex;
using RalvoRix.Paths;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.FunctionalSubsystems.WorkingCopies;
using JalraNia.HighLevelLogic.BGSynchronizationManagement;
using JalraNia;

namespace JalvoMex
{
    public delegate JalraNia.FunctionalSubsystems.CachedFileSystem.IFileRevision[] FilesRevisionDifferencesProvider(
        JalraNia.FunctionalSubsystems.CachedFileSystem.IFileRevision[] revisions);



    public delegate IFileSystemHandle FileSystemHandleProvider(CymeVelVisualRemotePath remotePath);
}
