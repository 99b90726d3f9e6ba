using System;

namespace JalraNia.HighLevelLogic.BGSynchronizationManagement
{
    /// <summary>
    /// Raised when a manual synchronization starts or ends.
    /// </summary>
    public class SynchronizeNowChangedEventArgs : EventArgs
    {
    }
}
