/*
 * Holds one SharedRootsFolder per name returned by GetUsersSharingWith, each built through
 * CreateChild, under the fixed id UsersIShareWithDir beneath RootFolder.
 */
using JalraNia.RemoteCommunication;
using Language;

internal sealed class SharingUsersFolder : DirectoryBase {
    public SharingUsersFolder(IRemoteDataProvider dataProvider, FileSystemContext context, RootFolder parent)
        : base(dataProvider, context, (ulong)JalraNia.FunctionalSubsystems.CachedFileSystem.SpecialShellIds.UsersIShareWithDir, parent, Resource.VD_MySharedFilesDirName) {
    }

    protected override bool InitializeChildren() {
        lock (structureLock) {
            lock (stateLock) {
                // Runs under both locks with structureLock first, matching CachedDirectoryNode;
                // the result becomes Refresh's return value.
                return AddMissingDirectories(GetDataProvider().GetUsersSharingWith());
            }
        }
    }

    protected override FolderElement CreateChild(string name) {
        return new SharedRootsFolder(GetDataProvider(), context, this, name);
    }
}
