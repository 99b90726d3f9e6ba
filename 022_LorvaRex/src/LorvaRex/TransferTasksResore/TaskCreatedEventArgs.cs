/*
 * Event data carrying a newly created download task through a privately set property.
 */
using System;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;

namespace LorvaRex.TransferTasksResore
{
    public partial class TaskCreatedEventArgs : EventArgs
	{
        public IDownloadTransferTask Task { get; private set; }
	}
}
