/*
 * Works out which transfer operations (pause, resume, stop) are available from the assigned
 * session's state. GetAvailableOperations first copies the session's idle and connection flags
 * into fields. Only then does it read the three abstract properties, so derived classes decide
 * each flag from that fresh copy plus IsPaused.
 */
using System;
using JalraNia;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.RemoteCommunication.RSync;

namespace LorvaRex.TransferTasksManagement
{
    public abstract class TransferSessionController : ITransferSessionController
    {
        private bool _isPaused;
        private ITransferSession _session;
        /// <summary>
        /// These two copies are refreshed only by GetAvailableOperations. Before its first call
        /// both are false.
        /// </summary>
        private bool _isSessionIdle;
        private bool _isConnectionAlive;

        public abstract IRemoteActionSession GetTransferSession();
        protected abstract bool IsPausingAvailableInternal { get; }
        protected abstract bool IsResumingAvailableInternal { get; }
        protected abstract bool IsStoppingAvailableInternal { get; }
        
        protected bool IsConnectionAlive { get { return _isConnectionAlive; } }
        protected bool IsSessionIdle { get { return _isSessionIdle; } }

        public ITransferSession Session
        {
            get { return _session; }
            set { _session = value; }
        }

        public bool IsPaused
        {
            get { return _isPaused; }
            set { _isPaused = value; }
        }

        private bool IsSessionAssigned()
        {
            return (Session != null);
        }

        public IAvailableOperationsInfo GetAvailableOperations()
        {
            if (!IsSessionAssigned()) throw new InvalidOperationException(StringResources.SessionNotEstablished);

            // Both copies must be taken before the abstract properties below run. Otherwise those
            // properties would judge by the state seen on the previous call.
            _isSessionIdle = Session.Idle;
            _isConnectionAlive = Session.IsConnectionAlive;
            var result = new AvailableOperationsInfo();
            result.SetPausingAvailable(IsPausingAvailableInternal);
            result.SetResumingAvailable(IsResumingAvailableInternal);
            result.SetStoppingAvailable(IsStoppingAvailableInternal);
            return result;
        }
    }
}
