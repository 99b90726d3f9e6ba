using System;
using System.Collections.Generic;
using System.Threading;
using JalraNia.HighLevelLogic;
using ServiceClientCommon;
using ServiceClientCommon.API;
using Utils;

namespace ElriDor.API
{
    /// <summary>
    /// Runs the tasks that other programs post to the service (002's command line: add a database
    /// backup task, raise the synchronization of a trigger). A posted task is asked whether it can
    /// run now (CheckTask): Ok runs it; Postponed, Fail or InsufficientRights (for instance its
    /// Windows user has no client logged on yet) keep it for the next try, every RetryPeriod;
    /// REMOVE and Stopped drop it; so does its best-before date passing. A task that throws is
    /// logged and dropped.
    /// </summary>
    internal class APITaskExecuter
    {
        public static readonly TimeSpan RetryPeriod = TimeSpan.FromSeconds(10);

        private readonly object _lock = new object();
        private readonly List<APITask> _tasks = new List<APITask>();
        private readonly Timer _timer;
        private bool _running;

        public APITaskExecuter()
        {
            _timer = new Timer(_ => RunPending(), null, RetryPeriod, RetryPeriod);
        }

        /// <summary>
        /// The administrator the tasks run against.
        /// </summary>
        public IServiceAdministrator ElriDorAdministrator { get; set; }

        public void Add(APITask task)
        {
            lock (_lock)
            {
                _tasks.Add(task);
            }
            ThreadPool.QueueUserWorkItem(_ => RunPending());
        }

        /// <summary>
        /// Runs the task now, on the calling thread.
        /// </summary>
        public void RunTask(APITask task)
        {
            Logger.WriteText("API task {0}", task.Name);
            task.Run(ElriDorAdministrator);
        }

        private void RunPending()
        {
            List<APITask> tasks;
            lock (_lock)
            {
                // One pass at a time, so a task is never run twice.
                if (_running || _tasks.Count == 0)
                {
                    return;
                }
                _running = true;
                tasks = new List<APITask>(_tasks);
            }
            try
            {
                foreach (APITask task in tasks)
                {
                    if (Process(task))
                    {
                        lock (_lock)
                        {
                            _tasks.Remove(task);
                        }
                    }
                }
            }
            finally
            {
                lock (_lock)
                {
                    _running = false;
                }
            }
        }

        /// <summary>
        /// True when the task is done with (run, dropped or failed).
        /// </summary>
        private bool Process(APITask task)
        {
            try
            {
                if (DateTime.Now > task.BestBeforeDate)
                {
                    Logger.WriteText("API task {0} dropped: too late", task.Name);
                    return true;
                }
                CheckTaskResult check = task.CheckTask(ElriDorAdministrator);
                switch (check)
                {
                    case CheckTaskResult.Ok:
                    case CheckTaskResult.Run_nextPhase:
                        RunTask(task);
                        return true;
                    case CheckTaskResult.REMOVE:
                    case CheckTaskResult.Stopped:
                        Logger.WriteText("API task {0} dropped: {1}", task.Name, check);
                        return true;
                    default:
                        return false;
                }
            }
            catch (Exception ex)
            {
                Logger.WriteText("API task {0} failed", task.Name);
                Logger.WriteException(ex);
                return true;
            }
        }
    }
}
