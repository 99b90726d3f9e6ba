using JalraNia.RemoteCommunication;

	sealed class SharedRootMarker : DirectoryBase
	{
		public SharedRootMarker (IRemoteDataProvider argRemoteDataProvider, FileSystemContext argModelFS, RootFolder argParent) : base(argRemoteDataProvider, argModelFS, (ulong)JalraNia.FunctionalSubsystems.CachedFileSystem.SpecialShellIds.UsersSharingWithMeDir, argParent, Language.Resource.VD_OthersSharedFilesDirName) {}

		protected override bool HasSharedUsers ()
{
			lock (structureLock) {
				lock (stateLock) {

return AddMissingDirectories (GetDataProvider ().GetUsersSharingBy ());
				}
			}
		}

		protected override FolderElement CreateChild (string argName)
		{
			return new SharedChildMarker (GetDataProvider (), context, this, argName);
		}

	}
