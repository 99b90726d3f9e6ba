/*
 * Settable record of one backup: its Guid, state and outcome as strings, and creation and
 * last-activity times.
 */
using System;

namespace JalraNia.RemoteCommunication
{
    public interface IBackupLog
    {
        String BackupGuid { get; set; }
        String BackupState { get; set; }
        String BackupOutcome { get; set; }
        DateTime BackupLastActivityTime { get; set; }
        DateTime BackupCreationTime { get; set; }
    }
}
