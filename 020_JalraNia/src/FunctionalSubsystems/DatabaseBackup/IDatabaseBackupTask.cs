/*
 * Describes one database backup task: the server and logon, the database, the remote target and
 * local temporary path, and the schedule link. It also holds counters for incremental backups
 * since the last full one and the time and checkpoint data of the last backup. The three
 * Create…RecoveryInfo methods build ICrashRecoveryInfo objects for removing, editing or adding the
 * backup; editing and adding take a backup limit.
 */
using System;
using RalvoRix.Paths;
using JalraNia.CrashRecovery;
using JalraNia.FunctionalSubsystems.DatabaseBackup.Interfaces;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.HighLevelLogic.GUI;

namespace JalraNia.FunctionalSubsystems.DatabaseBackup
{
    public interface IDatabaseBackupTask : IBackupTask
    {
        /// <summary>
        /// Read-only, unlike most members of this interface, which have setters.
        /// </summary>
        long BackupTaskId { get; }
        string Server { get; set; }
        /// <summary>
        /// The enum has many alias names but only two values, WindowsNT and UserPassword, so any
        /// switch on it needs just two cases.
        /// </summary>
        AuthenticationType AuthenticationType { get; set; }
        string Login { get; set; }
        string Password { get; set; }
        string DatabaseName { get; set; }
        IBardVisualRemotePath TargetRemotePath { get; set; }
        string TemporaryLocalPath { get; set; }
        long ScheduleId { get; set; }
        bool ForceFullBackup { get; set; }
        DateTime? LastBackupTime { get; set; }
        DateTime? LastBackupStartTime { get; set; }
        uint IncrementalBackupsAmountSinceLastFull { get; set; }
        uint MaxIncrementalBackupsAmount { get; set; }
        long? BackupInfoIdOnServer { get; set; }
        ICrashRecoveryInfo CreateRemoveBackupRecoveryInfo();
        ICrashRecoveryInfo CreateEditBackupRecoveryInfo(uint maxBackups);
        ICrashRecoveryInfo CreateAddBackupRecoveryInfo(uint maxBackups, GuiProviderContext guiCtx);
        long? CredentialsId { get; set; }
        decimal? LastCheckpointLSN { get; set; }
    }
}
