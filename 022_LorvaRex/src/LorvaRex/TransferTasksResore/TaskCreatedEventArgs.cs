using System;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;

namespace LorvaRex.TransferTasksResore
{
    /// <summary>
    /// Carries a download task created during recovery.
    /// </summary>
    public class TaskCreatedEventArgs : EventArgs
	{
        public IDownloadTransferTask Task { get; private set; }
	}
}
