using System;

namespace JalraNia.FunctionalSubsystems.TransferTasksManagement
{
    /// <summary>
    /// Raised when a transfer task has acquired its synchronization lock.
    /// </summary>
    public class SynchronizationLockAcquiredEventArgs : EventArgs
    {
    }
}
