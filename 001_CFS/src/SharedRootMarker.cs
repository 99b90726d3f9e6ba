using JalraNia.RemoteCommunication;

	sealed class SharedRootMarker : DirectoryBase
	{
		public SharedRootMarker (IRemoteDataProvider argRemoteDataProvider, FileSystemContext argModelFS, string argUsername) : base(argRemoteDataProvider, argModelFS, argUsername) {}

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
