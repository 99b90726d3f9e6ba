namespace JalraNia.FunctionalSubsystems.TransferTasksManagement
{
	/// <summary>
	/// Choice made per local file or folder when a download would hit an existing item.
	/// </summary>
	public enum ApproachToLocalFileOnDownload {CreateNew, Overwrite, LeaveUnmodified, DeleteAndQuit} 
}
