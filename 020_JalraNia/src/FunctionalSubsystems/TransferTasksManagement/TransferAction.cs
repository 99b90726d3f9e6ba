using System;

namespace JalraNia.FunctionalSubsystems.TransferTasksManagement
{
	public enum TransferAction
	{
		/// <summary>
		/// The Polish message marks this as a leftover from older functionality that is due for
		/// removal.
		/// </summary>
		[Obsolete("W nowym kliencie do wywalenia - pozostalosc po starej funkcjonalnosci")]
		Archivization,
		Synchronization,
		Copy,
		Recover,
		ExecuteLocally,
		// Actions the callers name of their own, and their names for the same actions.
		DownloadSingleFile,
		UploadSingleFile,
		Update,
		Resynchronize,
		Download = Copy,
		Upload = Synchronization,
		Restore = Recover
	}
}
