using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Utils.Chronic
{
    /// <summary>
    /// Serves the registered servants when they are due, each on a pool thread and never twice at
    /// the same time. Connected servants run only while the connection is up, Disconnected ones
    /// only while it is down, All ones always; a Once servant is dropped after its serve.
    /// </summary>
    public class ChronMaster
    {
        // Longest sleep between two looks at the servants.
        private static readonly TimeSpan MaxSleep = TimeSpan.FromSeconds(1);

        private readonly object _lock = new object();
        private readonly List<ChronServant> _servants = new List<ChronServant>();
        private readonly HashSet<ChronServant> _serving = new HashSet<ChronServant>();
        private readonly AutoResetEvent _wakeUp = new AutoResetEvent(false);
        private bool _connected = true;
        private bool _started;
        private Thread _thread;

        public bool IsStarted
        {
            get { lock (_lock) return _started; }
        }

        public void RegisterServant(ChronServant servant)
        {
            lock (_lock)
            {
                if (!_servants.Contains(servant))
                    _servants.Add(servant);
            }
            _wakeUp.Set();
        }

        public void UnregisterServant(ChronServant servant)
        {
            lock (_lock)
                _servants.Remove(servant);
        }

        /// <summary>
        /// Tells the master whether the server can be reached.
        /// </summary>
        public void RespondToConnectionChanged(bool connected)
        {
            lock (_lock)
                _connected = connected;
            _wakeUp.Set();
        }

        public void Start()
        {
            lock (_lock)
            {
                if (_started)
                    return;
                _started = true;
                _thread = new Thread(Run) { Name = "ChronMaster", IsBackground = true };
                _thread.Start();
            }
        }

        /// <summary>
        /// Stops serving and waits for the serves in progress to end.
        /// </summary>
        public void Stop()
        {
            Thread thread;
            lock (_lock)
            {
                if (!_started)
                    return;
                _started = false;
                thread = _thread;
                _thread = null;
            }
            _wakeUp.Set();
            if (thread != Thread.CurrentThread)
                thread.Join();
            lock (_lock)
            {
                while (_serving.Count > 0)
                    Monitor.Wait(_lock);
            }
        }

        private bool MayServe(ChronServant servant)
        {
            switch (servant.Type)
            {
                case ChronType.Disconnected:
                    return !_connected;
                case ChronType.All:
                    return true;
                default:
                    return _connected;
            }
        }

        private void Run()
        {
            while (true)
            {
                TimeSpan sleep = MaxSleep;
                lock (_lock)
                {
                    if (!_started)
                        return;
                    DateTime now = DateTime.UtcNow;
                    foreach (ChronServant servant in _servants.ToArray())
                    {
                        if (_serving.Contains(servant) || !MayServe(servant))
                            continue;
                        if (servant.NextServeUtc <= now)
                        {
                            _serving.Add(servant);
                            if (servant.Type == ChronType.Once)
                                _servants.Remove(servant);
                            ThreadPool.QueueUserWorkItem(_ => Serve(servant));
                        }
                        else if (servant.NextServeUtc - now < sleep)
                        {
                            sleep = servant.NextServeUtc - now;
                        }
                    }
                }
                _wakeUp.WaitOne(sleep);
            }
        }

        private void Serve(ChronServant servant)
        {
            try
            {
                servant.ServeAndPlan();
            }
            finally
            {
                lock (_lock)
                {
                    _serving.Remove(servant);
                    Monitor.PulseAll(_lock);
                }
                _wakeUp.Set();
            }
        }
    }
}
