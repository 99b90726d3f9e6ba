using System;

namespace JalraNia.FunctionalSubsystems
{
    /// <summary>
    /// Carries the number of backup operations now in progress.
    /// </summary>
    [Serializable]
    public class TasksInProgressChangedEventArgs : EventArgs
    {
        public TasksInProgressChangedEventArgs(int operationsCountInProgress)
        {
            OperationsCountInProgress = operationsCountInProgress;
        }

        public int OperationsCountInProgress { get; private set; }
    }
}
