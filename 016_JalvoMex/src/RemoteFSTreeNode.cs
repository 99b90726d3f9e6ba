/*
 * Presents a remote path as a node of the quick tree and reads its children from the remote side
 * on demand. Each enumeration of Children opens a file system handle for the node's path. It
 * yields nothing unless that element is a directory; otherwise it yields subdirectories, then
 * files, as new nodes whose paths extend this one and which inherit its Extra value.
 */
using System.Collections.Generic;
using JalvoMex;
using RalvoRix.Paths;
using JalraNia.FunctionalSubsystems;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.HighLevelLogic.BGSynchronizationManagement;

internal sealed class RemoteFSTreeNode : JalvoMex.PassiveObservers.QuickFSTreeBase
{
    readonly IBardVisualRemotePath public_path;
    readonly RemoteActionsStub remote_actions;
    public RemoteFSTreeNode(RemoteActionsStub querier, IBardVisualRemotePath name, object extra = null)
    { remote_actions = querier; public_path = name; Extra = extra; }

    public sealed override object Extra
    { get; set; }

    public override string Name { get { return public_path.GetFileName(); } }

    public override IEnumerable<IQuickFSTree> Children
    {
        get
        {
            // The handle stays open for the whole enumeration and is disposed when the enumerator
            // finishes or is disposed. Nothing is cached, so every enumeration queries the remote
            // side again.
            using (var handle = remote_actions.GetFileSystemHandle(public_path))
            {
                if (!(handle.GetElement() is IDirectory)) yield break;

                var contnets = handle.GetContents(RefreshPriority.Normal);
                foreach (var dir in contnets.Subdirectories) yield return ConvertToLocal(dir);
                foreach (var file in contnets.Files) yield return ConvertToLocal(file);
            }
        }
    }

    IQuickFSTree ConvertToLocal(IFileSystemElement localelement)
    { return new RemoteFSTreeNode(remote_actions, public_path.Combine(localelement.Name), Extra); }

    /// <summary>
    /// The separator argument is ignored; the remote path's own full path is returned.
    /// </summary>
    public override string GetFullPath(string sep = null)
    { return public_path.FullPath; }
}
