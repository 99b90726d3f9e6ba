namespace JalraNia.FunctionalSubsystems.TransferTasksManagement
{
	/// <summary>
	/// Choice made per local file or folder when a download would hit an existing item.
	/// </summary>
	public enum ApproachToLocalFileOnDownload {CreateNew, Overwrite, LeaveUnmodified, DeleteAndQuit,
		// Approaches the callers name of their own, and their names for the same approaches ("Resume"
		// deletes the local file and stops, as DeleteAndQuit).
		AskUser, AppendContent, Rewrite,
		Create = CreateNew, OverwriteRemote = Overwrite, Ignore = LeaveUnmodified,
		Cancel = LeaveUnmodified, Resume = DeleteAndQuit} 
}
