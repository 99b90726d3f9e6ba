/*
 * Carries two GUID arrays, pending file backups and pending database backups, as an IQSSNResponse;
 * only this class can reassign them.
 */
using System;
using JalraNia.RemoteCommunication;

namespace LorvaRex.EventServer
{
    public class QSSNResponse : IQSSNResponse
    {
        private Guid[] pendingFileBackups;

        /// <summary>
        /// Returns the stored array itself, which is null until assigned.
        /// </summary>
        public Guid[] PendingFileBackups { get { return pendingFileBackups; } private set { pendingFileBackups = value; } }

        private Guid[] pendingDbBackups;

        public Guid[] PendingDbBackups { get { return pendingDbBackups; } private set { pendingDbBackups = value; } }
    }
}
