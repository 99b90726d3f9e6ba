/*
 * Sets one rule set for pause, resume and stop from the cached connection, idle and pause state,
 * and keeps the rsync connector that derived controllers use to create sessions. A null connector
 * is rejected at construction, so Connector is never null.
 */
using System;
using JalraNia.RemoteCommunication.RSync;

namespace LorvaRex.TransferTasksManagement
{
    public abstract class UniformTransferSessionController : TransferSessionController
    {
        private readonly IRSyncConnector _connector;

        public UniformTransferSessionController(IRSyncConnector rsyncConnector)
        {
            if (rsyncConnector == null) throw new ArgumentNullException(StringResources.RSyncConnectorNotAssigned);

            _connector = rsyncConnector;
        }

        protected IRSyncConnector Connector
        {
            get { return _connector; }
        }

        protected override bool IsPausingAvailableInternal
        {
            get
            {
                // Pausing needs a live connection, no pause already in effect and a busy session.
                // For example, alive, not paused and not idle gives true, while a session that is
                // idle gives false.
                if (IsConnectionAlive && (!IsPaused && !IsSessionIdle))
                    return true;
                return false;
            }
        }

        protected override bool IsResumingAvailableInternal 
        { 
            get 
            { 
                // The connection state is not checked here. A paused, non-idle session with a dead
                // connection still reports resuming as available.
                if (!IsSessionIdle && IsPaused)
                    return true;
                return false;
            } 
        }

        protected override bool IsStoppingAvailableInternal 
        {
            get
            {
                // Stopping depends only on the session being busy, whatever the pause or
                // connection state.
                if (!IsSessionIdle)
                    return true;
                return false;
            }
        }
    }
}
