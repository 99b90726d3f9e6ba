using System;
using System.Collections.Generic;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.FunctionalSubsystems.WorkingCopies;

internal sealed partial class TransferTaskFailureEventArgs
{
    /// <summary>
    /// Upload failures that the task itself has already shown to the user (a source path it could
    /// not read) or that the user caused (a cancelled transfer) are not reported again.
    /// </summary>
    private TransferTaskFailureEventArgs(ITransferTask transferTask)
    {
        this.transferTask = transferTask;
        this.excludedExceptionTypes = new List<Type> { typeof(PathAccessException), typeof(TransferCancelledException) };
    }
}
