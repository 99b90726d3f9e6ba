/*
 * Collects transfer tasks added in batches and lets callers either hibernate every active task or
 * enumerate a copy of the list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using JalraNia.Configuration;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.HighLevelLogic.GUI;

/// <summary>
/// Every access to the task list goes through one lock object; enumeration uses a snapshot taken under it.
/// </summary>
internal sealed class TransferTaskList : MarshalByRefObject, IEnumerable<ITransferTask>, ITransferTasksList, IEnumerable, IDisposable
{
    private readonly object _lockTransfersObject = new object();
    private readonly IGuiDispatcher _guiDispatcher;
    private readonly List<ITransferTask> _tasksList;

    public TransferTaskList(IGuiDispatcher guiDispatcher, ProfileConfiguration profileConfiguration)
    {
        _guiDispatcher = guiDispatcher;
        _tasksList = new List<ITransferTask>();
    }

    /// <summary>
    /// Runs the action on each task while holding the lock. The lock is re-entrant, so an action
    /// that called AddTasks on the same thread would change the list mid-loop and make the foreach
    /// throw.
    /// </summary>
    private void ProceedWithList(TaskAction proceedDelegate)
    {
        lock (this._lockTransfersObject)
        {
            foreach (ITransferTask task in this._tasksList)
            {
                proceedDelegate(task);
            }
        }
    }

    /// <summary>
    /// AddRange enumerates the given sequence while holding the lock. Duplicates are kept, and a
    /// null argument throws.
    /// </summary>
    public void AddTasks(IEnumerable<ITransferTask> transferTasks)
    {
        lock (_lockTransfersObject)
        {
            _tasksList.AddRange(transferTasks);
        }
    }

    #region  Events
    /// <summary>
    /// Only tasks in Progressing, Pending or Completing status are hibernated; tasks in any other
    /// status are left untouched.
    /// </summary>
    private static void OnTaskProgress(ITransferTask progressingTask)
    {
        if (progressingTask.Status == TransferStatus.Progressing || progressingTask.Status == TransferStatus.Pending ||
            progressingTask.Status == TransferStatus.Completing)
            progressingTask.Hibernate();
    }
    #endregion

    /// <summary>
    /// The lock is held through every Hibernate call, so additions and enumerations on other
    /// threads wait until all tasks have been handled.
    /// </summary>
    public void PreserveTasks()
    {
        TaskAction deleg = OnTaskProgress;
        ProceedWithList(deleg);
    }

    /// <summary>
    /// Enumeration uses a snapshot taken under the lock, so tasks added while iterating are not seen.
    /// </summary>
    public IEnumerator<ITransferTask> GetEnumerator()
    {
        lock (_lockTransfersObject)
        {
            return new List<ITransferTask>(_tasksList).GetEnumerator();
        }
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    public void Dispose()
    {
    }

    private delegate void TaskAction(ITransferTask task);
}
