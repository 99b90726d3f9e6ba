/*
 * Builds the fixed top of the cached tree. The constructor adds the user's root directory, a
 * SharingUsersFolder, a SharedRootMarker and the recycle folder, then sets the validation time to
 * UnsetDate2 so IsExpired never reports the root as expired. Refresh does nothing and FindChild
 * always throws, so the four children made at construction stay the root's only children.
 */
using System;
using JalraNia.RemoteCommunication;
using RalvoRix.Paths;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.FunctionalSubsystems.Exceptions;
using Utils;
using Language;

internal sealed class RootFolder : FolderElement {
    /// <summary>
    /// The top level is built here, once, and never expires.
    /// </summary>
    public RootFolder(IRemoteDataProvider dataProvider, FileSystemContext context)
        : base(dataProvider, context, (ulong)SpecialShellIds.Root, null, null) {
        InitializeChildren();
        SetLastValidated(UnsetDate2);
    }

    protected override bool InitializeChildren() {
        lock (structureLock) {
            lock (stateLock) {
                CachedDirectory userVirtualRoot = new CachedDirectory(GetDataProvider(), context, this, GetDataProvider().GetRootDirectory(), false, true);

                // The user's root must come back with internal id 5; any other id aborts
                // construction with InvalidOperationException before any child is added.
                if (userVirtualRoot.InternalId.ToString() != 5L.ToString())
                    throw new InvalidOperationException("userUnacceptedRootID" + userVirtualRoot.InternalId.ToString() + "userRootIDExpected" + 5L.ToString());

                AddSubdirectory(userVirtualRoot);

                AddSubdirectory(new SharingUsersFolder(GetDataProvider(), context, this));
                AddSubdirectory(new SharedRootMarker(GetDataProvider(), context, this));
                AddSubdirectory(new CachedDirectory(GetDataProvider(), context, this, GetDataProvider().GetSpecialFolder(SpecialFileType.Recycle, null), false, false));

                return false;
            }
        }
    }

    public override bool Refresh() {
        return false;
    }

    public override CachedElement FindChild(string name) {
        throw new FileSystemElementNotFoundException(GetRemotePath().Combine(name));
    }

    /// <summary>
    /// The root path is the full prefix alone; FindChild appends the requested name to it for its
    /// exception.
    /// </summary>
    public override IBardVisualRemotePath GetRemotePath() {
        return IBardVisualRemotePath.Wrap(IBardVisualRemotePath.FullPrefix);
    }
}
