/*
 * Transfer states reported in TransferModifiedEventArgs.State, where three alias names share
 * values.
 */
using System;
using System.Runtime.InteropServices;

namespace galraRix.Api
{
    [ComVisible(true)]
    [Guid("12716D78-55F8-4A66-A2DB-8A46A94C24BC")]
    public enum TransferState
    {
        Succeeded = 0,
        Failed,
        Paused,
        Waiting,
        Transferring,
        Completed = Succeeded,
        Queued = Waiting,
        Running = Transferring,
        /// <summary>
        /// Numbering resumes after Transferring, so Starting is 5 and Cancelled is 6.
        /// </summary>
        Starting,
        Cancelled,
    }
}
