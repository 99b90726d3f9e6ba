/*
 * Carries a failed transfer task and its exception, and decides whether the failure should be
 * reported. Downloads always are. Other directions are reported only when the exception's exact
 * runtime type is absent from the exclusion list.
 */
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using System;
using System.Collections.Generic;

internal sealed partial class TransferTaskFailureEventArgs : EventArgs
{
  private List<Type> excludedExceptionTypes;

  private readonly ITransferTask transferTask;

  private readonly Exception exception;

  public TransferTaskFailureEventArgs(ITransferTask transferTask, Exception exception)
    : this(transferTask)
  {
    // This constructor rejects a null exception, so objects built through it always return true
    // from HasException.
    if (exception == null)
    {
      throw new ArgumentNullException(StringLookup.GetString(-1084486144));
    }
    this.exception = exception;
  }

  public ITransferTask GetTransferTask()
  {
    return this.transferTask;
  }

  public Exception GetException()
  {
    return this.exception;
  }

  public bool HasException()
  {
    return this.exception != null;
  }

  public bool ShouldReportFailure()
  {
    if (!this.HasException())
    {
      return false;
    }
    if (this.transferTask.Direction == TransferDirection.Download)
    {
      return true;
    }
    return !this.excludedExceptionTypes.Contains(this.exception.GetType());
  }
}
