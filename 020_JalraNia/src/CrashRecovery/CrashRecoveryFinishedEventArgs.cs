using System;

namespace JalraNia.CrashRecovery
{
    /// <summary>
    /// Raised after each crash recovery cycle.
    /// </summary>
    public class CrashRecoveryFinishedEventArgs : EventArgs
    {
    }
}
