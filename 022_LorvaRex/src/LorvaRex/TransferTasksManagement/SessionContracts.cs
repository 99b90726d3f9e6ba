using System;

namespace JalraNia.FunctionalSubsystems.TransferTasksManagement
{
    /// <summary>
    /// A transfer session's progress or connection state changed; read its statistics again.
    /// </summary>
    public class SessionUpdatedEventArgs : EventArgs
    {
    }

    /// <summary>
    /// Releases a lock that its creator holds when disposed.
    /// </summary>
    public interface ISmartDelocker : IDisposable
    {
    }
}
