using System;
using System.Threading;
using Utils;

namespace IBardHighLevel.UserActionsFacadeHelpers
{
    /// <summary>
    /// The outcome of a long operation: the exception it ended with, if any.
    /// </summary>
    public class OperationWorkerEventArgs : EventArgs
    {
        public OperationWorkerEventArgs(Exception exception)
        {
            Exception = exception;
        }

        public Exception Exception { get; private set; }

        public bool ExceptionThrown
        {
            get { return Exception != null; }
        }
    }

    /// <summary>
    /// Runs a call to the service that may take long (a remote action, sending logs) on a worker
    /// thread, so the window that asked for it stays responsive; LongTaskStart and LongTaskEnded
    /// frame it. With a lock given, the operation runs holding it.
    /// </summary>
    public class LongOperationWorker
    {
        private readonly object _operationLock;
        private int _inProgress;

        public LongOperationWorker()
            : this(new object())
        {
        }

        public LongOperationWorker(object operationLock)
        {
            _operationLock = operationLock;
        }

        public event EventHandler<EventArgs> LongTaskStart;

        public event EventHandler<OperationWorkerEventArgs> LongTaskEnded;

        public bool LongOperationInProgress
        {
            get { return Thread.VolatileRead(ref _inProgress) > 0; }
        }

        public void DoLongOperation(Action operation)
        {
            Interlocked.Increment(ref _inProgress);
            EventHandler<EventArgs> start = LongTaskStart;
            if (start != null)
            {
                start(this, EventArgs.Empty);
            }
            ThreadPool.QueueUserWorkItem(a =>
            {
                Exception error = null;
                try
                {
                    lock (_operationLock)
                    {
                        operation();
                    }
                }
                catch (Exception e)
                {
                    Logger.WriteException(e);
                    error = e;
                }
                finally
                {
                    Interlocked.Decrement(ref _inProgress);
                }
                EventHandler<OperationWorkerEventArgs> ended = LongTaskEnded;
                if (ended != null)
                {
                    ended(this, new OperationWorkerEventArgs(error));
                }
            });
        }
    }
}
