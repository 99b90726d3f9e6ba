using System;

namespace JalraNia.FunctionalSubsystems.TransferTasksManagement
{
    /// <summary>
    /// Raised when a transfer task could not connect to the server.
    /// </summary>
    public class ConnectionFailedEventArgs : EventArgs
    {
    }
}
