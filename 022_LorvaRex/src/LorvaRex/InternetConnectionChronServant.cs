using System;
using System.Threading;
using JalraNia.RemoteCommunication;
using JalraNia.RemoteCommunication.RSync;
using Utils;
using Utils.Chronic;

namespace LorvaRex
{
    /// <summary>
    /// Knows whether the backup server can be reached. The service reports each change of the
    /// RSync and web service connections; while either is down this servant pings the RSync server
    /// every 30 seconds, and a task that lost its connection waits here until both are up again.
    /// </summary>
    public class InternetConnectionChronServant : ChronServant, IInternetConnectionChronServant
    {
        private static readonly TimeSpan PingPeriod = TimeSpan.FromSeconds(30);

        private readonly IRSyncConnector _rsyncConnector;
        private readonly IRemoteDataProvider _dataProvider;
        private readonly ManualResetEvent _connectionAlive = new ManualResetEvent(true);
        private readonly object _sync = new object();
        private bool _isRSyncAlive = true;
        private bool _isDataProviderAlive = true;

        public InternetConnectionChronServant(IRSyncConnector rsyncConnector, IRemoteDataProvider dataProvider)
            : base(DateTime.UtcNow, PingPeriod, ChronType.Disconnected, ServantRestDelayStrategy.FixedDelay, "InternetConnectionChronServant")
        {
            if (rsyncConnector == null)
                throw new ArgumentNullException("rsyncConnector");
            _rsyncConnector = rsyncConnector;
            _dataProvider = dataProvider;
        }

        public bool IsConnectionAlive
        {
            get { lock (_sync) return _isRSyncAlive && _isDataProviderAlive; }
        }

        /// <summary>
        /// Takes the connection states that the service observed.
        /// </summary>
        public void OnConnectionStateChangedExternally(bool isRSyncConnectionAlive, bool isDataProviderConnectionAlive)
        {
            lock (_sync)
            {
                _isRSyncAlive = isRSyncConnectionAlive;
                _isDataProviderAlive = isDataProviderConnectionAlive;
                UpdateEvent();
            }
        }

        /// <summary>
        /// Pings the RSync server; a good answer marks the RSync connection alive.
        /// </summary>
        public override void Serve()
        {
            bool alive;
            using (IPingRSyncSession session = _rsyncConnector.CreatePingSession())
            {
                alive = session.IsRSyncServerAlive();
            }
            lock (_sync)
            {
                _isRSyncAlive = alive;
                UpdateEvent();
            }
        }

        /// <summary>
        /// Blocks until both connections are alive; returns true then.
        /// </summary>
        public bool WaitUntilConnectionIsAlive()
        {
            _connectionAlive.WaitOne();
            return true;
        }

        private void UpdateEvent()
        {
            if (_isRSyncAlive && _isDataProviderAlive)
                _connectionAlive.Set();
            else
                _connectionAlive.Reset();
        }
    }
}
