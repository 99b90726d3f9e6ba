namespace JalraNia.FunctionalSubsystems.TransferTasksManagement
{
    /// <summary>
    /// Severity of a log entry.
    /// </summary>
    public enum LogEventType { Message, Warning, Error,
        // A state the callers name of its own, and their names for the same kinds.
        None,
        Info = Message, Information = Message, SuccessEvent = Message, Done = Message,
        PostponedEvent = Warning,
        Failure = Error, FailureEvent = Error }
}
