namespace JalraNia.RemoteCommunication {
	/// <summary>
	/// Explicit values; NotApplicable is 0 and means the item is not a special folder.
	/// </summary>
	public enum SpecialFileType {
		NotApplicable = 0,
		RootDir = 1,
		HomeDir = 2,		
		MobileDir = 3,
		SyncDir = 4,
		AppDataDir = 5,
		Other = 6,
		// Names the callers use (the server's file types and the client's virtual folders).
		None = NotApplicable,
		Null = NotApplicable,
		Unknown = Other,
		SynchronizationFolder = SyncDir,
		MobileFolder = MobileDir,
		SystemFolder = 7,
		BackupFolder = 8,
		// The recycle bin: the type the web service's special folder request sends for 5 (019 SpecialFolderRequest).
		Recycle = AppDataDir,
		VirtualSharedWithMeRoot = 10,
		// The kinds the web API names by code (022 FileStateParser); an unknown code is no
		// special type.
		WorkingCopy = 11,
		UsesVssService = 12,
		Storage = 13,
		NoCopy = 14,
		HandledByDBApi = 15,
		NoSpecial = NotApplicable,
		Undefined = NotApplicable
	}
}
