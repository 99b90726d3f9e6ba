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
		Other = 6
	}
}
