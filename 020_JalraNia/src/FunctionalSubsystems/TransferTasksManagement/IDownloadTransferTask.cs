/*
 * Transfer task that adds an event raised on synchronization lock acquisition.
 */
using System;




namespace JalraNia.FunctionalSubsystems.TransferTasksManagement
{
	public interface IDownloadTransferTask : ITransferTask
	{
		event EventHandler<SynchronizationLockAcquiredEventArgs> SynchronizationLockAcquired;
	}
}
