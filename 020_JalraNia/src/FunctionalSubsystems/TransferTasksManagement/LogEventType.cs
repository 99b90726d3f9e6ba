namespace JalraNia.FunctionalSubsystems.TransferTasksManagement
{
    /// <summary>
    /// Severity of a log entry.
    /// </summary>
    public enum LogEventType { Message, Warning, Error }
}
