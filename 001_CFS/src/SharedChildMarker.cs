using System.Collections.Generic;
using JalraNia.RemoteCommunication;

		sealed class SharedChildMarker : FileDirectoryBase
{
	public SharedChildMarker (IRemoteDataProvider argRemoteDataProvider, FileSystemContext argModelFS, DirectoryBase argParent, string argUsername) : base(argRemoteDataProvider, argModelFS, argParent, argUsername)
	{
	}

		protected override ICollection<IRemoteFileData> FetchRemoteFiles ()
		{
			return GetDataProvider().GetRootsSharedByUser (Name);
		}

	public override CachedElement CreateSharedChild(string argName)
	{
		var result = new CachedDirectory (GetDataProvider(), context, this, GetDataProvider().GetRootSharedByUser (Name, argName), true, true);
		AddSubdirectory (result);
		return result;
	}
}
