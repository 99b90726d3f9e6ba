/*
 * Lists the roots one user shares with the current user, passing this folder's Name to the data
 * provider as that user's key. FindChild queries the provider again, matches names ignoring case,
 * and adds the match as a new shared subdirectory.
 */
using System.Collections.Generic;
using JalraNia.RemoteCommunication;
using Language;

internal sealed class SharedRootsFolder : FileDirectoryBase {
    public SharedRootsFolder(IRemoteDataProvider dataProvider, FileSystemContext context, CachedDirectoryNode parent, string name)
        : base(dataProvider, context, parent, name) {
    }

    protected override ICollection<IRemoteFileData> FetchRemoteFiles() {
        return GetDataProvider().GetRootsSharedWithUser(Name);
    }

    public override CachedElement FindChild(string name) {
        foreach (JalraNia.RemoteCommunication.IRemoteFileData root in GetDataProvider().GetRootsSharedWithUser(Name)) {
            // string.Compare with ignoreCase true lets "Photos" match "photos"; the first matching
            // root wins and the loop returns at once.
            if (string.Compare(root.Name, name, true) == 0) {
                CachedDirectory directory = new CachedDirectory(GetDataProvider(), context, this, root, true, true);
                AddSubdirectory(directory);
                return directory;
            }
        }

        throw new JalraNia.FunctionalSubsystems.Exceptions.FileSystemElementNotFoundException("userSharedUpdate" + name);
    }
}
