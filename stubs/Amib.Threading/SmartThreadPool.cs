// Stand-in for the SmartThreadPool library (Amib.Threading), which is not available here.
// It keeps the names and the members that the first commit calls; the work items run on the
// .NET thread pool, and a work items group runs at most `concurrency` items at a time, in queue order.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Amib.Threading
{
    public enum WorkItemPriority
    {
        Lowest,
        BelowNormal,
        Normal,
        AboveNormal,
        Highest,
    }

    public interface IWorkItemResult<TResult>
    {
        TResult GetResult();
        TResult Result { get; }
        bool IsCompleted { get; }
        bool IsCanceled { get; }
        object Exception { get; }
    }

    public interface IWorkItemResult
    {
        IWorkItemResult GetWorkItemResult();
        IWorkItemResult<TResult> GetWorkItemResultT<TResult>();
        object GetResult();
        object GetResult(int millisecondsTimeout, bool exitContext);
        object GetResult(TimeSpan timeout, bool exitContext);
        object GetResult(int millisecondsTimeout, bool exitContext, WaitHandle cancelWaitHandle);
        object GetResult(TimeSpan timeout, bool exitContext, WaitHandle cancelWaitHandle);
        object GetResult(out Exception e);
        object GetResult(int millisecondsTimeout, bool exitContext, out Exception e);
        object GetResult(TimeSpan timeout, bool exitContext, out Exception e);
        object GetResult(int millisecondsTimeout, bool exitContext, WaitHandle cancelWaitHandle, out Exception e);
        object GetResult(TimeSpan timeout, bool exitContext, WaitHandle cancelWaitHandle, out Exception e);
        bool Cancel();
        bool Cancel(bool abortExecution);
        bool IsCompleted { get; }
        bool IsCanceled { get; }
        object State { get; }
        WorkItemPriority WorkItemPriority { get; }
        object Result { get; }
        object Exception { get; }
    }

    public interface IWorkItemsGroup
    {
        string Name { get; set; }
        IWorkItemResult QueueWorkItem(Action action);
        void WaitForIdle();
    }

    /// <summary>
    /// Raised by GetResult when the work item was cancelled before it ran.
    /// </summary>
    public sealed class WorkItemCancelException : Exception
    {
        public WorkItemCancelException() : base("Work item canceled") { }
    }

    /// <summary>
    /// Raised by GetResult when the wait timed out or the cancel handle was signalled.
    /// </summary>
    public sealed class WorkItemTimeoutException : Exception
    {
        public WorkItemTimeoutException() : base("Work item timeout") { }
    }

    /// <summary>
    /// Raised by GetResult when the work item threw; the original exception is the inner one.
    /// </summary>
    public sealed class WorkItemResultException : Exception
    {
        public WorkItemResultException(Exception inner) : base("Work item threw an exception", inner) { }
    }

    internal sealed class WorkItem : IWorkItemResult
    {
        private readonly Action _action;
        private readonly ManualResetEvent _done = new ManualResetEvent(false);
        private readonly object _lock = new object();
        private bool _started;
        private bool _canceled;
        private Exception _exception;

        internal WorkItem(Action action)
        {
            _action = action;
        }

        /// <summary>Runs the action unless it was cancelled first.</summary>
        internal void Execute()
        {
            lock (_lock)
            {
                if (_canceled)
                    return;
                _started = true;
            }
            try
            {
                _action();
            }
            catch (Exception e)
            {
                _exception = e;
            }
            finally
            {
                _done.Set();
            }
        }

        public IWorkItemResult GetWorkItemResult() { return this; }

        public IWorkItemResult<TResult> GetWorkItemResultT<TResult>() { return new TypedResult<TResult>(this); }

        public object GetResult() { return GetResult(Timeout.Infinite, true, null); }
        public object GetResult(int millisecondsTimeout, bool exitContext) { return GetResult(millisecondsTimeout, exitContext, null); }
        public object GetResult(TimeSpan timeout, bool exitContext) { return GetResult((int)timeout.TotalMilliseconds, exitContext, null); }
        public object GetResult(TimeSpan timeout, bool exitContext, WaitHandle cancelWaitHandle) { return GetResult((int)timeout.TotalMilliseconds, exitContext, cancelWaitHandle); }

        public object GetResult(int millisecondsTimeout, bool exitContext, WaitHandle cancelWaitHandle)
        {
            Exception e;
            object result = GetResult(millisecondsTimeout, exitContext, cancelWaitHandle, out e);
            if (e != null)
                throw new WorkItemResultException(e);
            return result;
        }

        public object GetResult(out Exception e) { return GetResult(Timeout.Infinite, true, null, out e); }
        public object GetResult(int millisecondsTimeout, bool exitContext, out Exception e) { return GetResult(millisecondsTimeout, exitContext, null, out e); }
        public object GetResult(TimeSpan timeout, bool exitContext, out Exception e) { return GetResult((int)timeout.TotalMilliseconds, exitContext, null, out e); }
        public object GetResult(TimeSpan timeout, bool exitContext, WaitHandle cancelWaitHandle, out Exception e) { return GetResult((int)timeout.TotalMilliseconds, exitContext, cancelWaitHandle, out e); }

        public object GetResult(int millisecondsTimeout, bool exitContext, WaitHandle cancelWaitHandle, out Exception e)
        {
            if (IsCanceled)
                throw new WorkItemCancelException();
            bool done = cancelWaitHandle == null
                ? _done.WaitOne(millisecondsTimeout, exitContext)
                : WaitHandle.WaitAny(new[] { _done, cancelWaitHandle }, millisecondsTimeout, exitContext) == 0;
            if (!done)
                throw new WorkItemTimeoutException();
            e = _exception;
            return null;
        }

        public bool Cancel() { return Cancel(false); }

        /// <summary>
        /// Cancels a work item that has not started yet; a running one is not aborted.
        /// </summary>
        public bool Cancel(bool abortExecution)
        {
            lock (_lock)
            {
                if (_started)
                    return false;
                _canceled = true;
            }
            return true;
        }

        public bool IsCompleted { get { return _done.WaitOne(0) || IsCanceled; } }
        public bool IsCanceled { get { lock (_lock) return _canceled; } }
        public object State { get { return null; } }
        public WorkItemPriority WorkItemPriority { get { return WorkItemPriority.Normal; } }
        public object Result { get { return GetResult(); } }
        public object Exception { get { return _exception; } }

        private sealed class TypedResult<TResult> : IWorkItemResult<TResult>
        {
            private readonly WorkItem _item;
            public TypedResult(WorkItem item) { _item = item; }
            public TResult GetResult() { return (TResult)_item.GetResult(); }
            public TResult Result { get { return GetResult(); } }
            public bool IsCompleted { get { return _item.IsCompleted; } }
            public bool IsCanceled { get { return _item.IsCanceled; } }
            public object Exception { get { return _item.Exception; } }
        }
    }

    /// <summary>
    /// Queue of work items of which at most Concurrency run at the same time on the .NET thread pool.
    /// </summary>
    public class WorkItemsGroup : IWorkItemsGroup
    {
        private readonly SmartThreadPool _pool;
        private readonly int _concurrency;
        private readonly Queue<WorkItem> _queue = new Queue<WorkItem>();
        private readonly object _lock = new object();
        private int _running;

        internal WorkItemsGroup(SmartThreadPool pool, int concurrency)
        {
            _pool = pool;
            _concurrency = Math.Max(1, concurrency);
        }

        public string Name { get; set; }

        public IWorkItemResult QueueWorkItem(Action action)
        {
            var item = new WorkItem(action);
            lock (_lock)
            {
                if (_pool.IsShuttingDown)
                    throw new InvalidOperationException("The thread pool is shut down");
                _queue.Enqueue(item);
                Pump();
            }
            return item;
        }

        // Called under _lock: hands queued items to the .NET thread pool while a slot is free.
        private void Pump()
        {
            while (_running < _concurrency && _queue.Count > 0 && _pool.IsStarted)
            {
                WorkItem item = _queue.Dequeue();
                _running++;
                ThreadPool.QueueUserWorkItem(_ => Run(item));
            }
        }

        private void Run(WorkItem item)
        {
            try
            {
                item.Execute();
            }
            finally
            {
                lock (_lock)
                {
                    _running--;
                    Pump();
                    Monitor.PulseAll(_lock);
                }
            }
        }

        internal void Start()
        {
            lock (_lock)
                Pump();
        }

        internal void CancelQueued()
        {
            lock (_lock)
            {
                while (_queue.Count > 0)
                    _queue.Dequeue().Cancel();
                Monitor.PulseAll(_lock);
            }
        }

        public void WaitForIdle()
        {
            lock (_lock)
            {
                while (_running > 0 || (_queue.Count > 0 && _pool.IsStarted))
                    Monitor.Wait(_lock);
            }
        }
    }

    public class SmartThreadPool
    {
        private readonly List<WorkItemsGroup> _groups = new List<WorkItemsGroup>();
        private readonly int _maxThreads;
        private volatile bool _started;
        private volatile bool _shuttingDown;

        /// <param name="idleTimeout">Kept for the callers; the .NET thread pool manages its threads.</param>
        /// <param name="minThreads">Kept for the callers; the .NET thread pool manages its threads.</param>
        /// <param name="maxThreads">Upper bound of items that one group runs at the same time.</param>
        public SmartThreadPool(int idleTimeout, int minThreads, int maxThreads)
        {
            _maxThreads = maxThreads;
        }

        public string Name { get; set; }

        internal bool IsStarted { get { return _started; } }
        internal bool IsShuttingDown { get { return _shuttingDown; } }

        public IWorkItemsGroup CreateWorkItemsGroup(int concurrency)
        {
            var group = new WorkItemsGroup(this, Math.Min(concurrency, _maxThreads));
            lock (_groups)
                _groups.Add(group);
            return group;
        }

        /// <summary>Starts running the queued work items.</summary>
        public void Start()
        {
            _started = true;
            lock (_groups)
                foreach (var group in _groups)
                    group.Start();
        }

        /// <summary>Cancels the work items that have not started.</summary>
        public void Cancel()
        {
            lock (_groups)
                foreach (var group in _groups)
                    group.CancelQueued();
        }

        /// <summary>Cancels the waiting work items and refuses new ones.</summary>
        public void Shutdown()
        {
            _shuttingDown = true;
            Cancel();
        }
    }
}
