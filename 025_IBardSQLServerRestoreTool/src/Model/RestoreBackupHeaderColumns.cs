/*
 * Zero-based column positions of the result set that SQL Server's RESTORE HEADERONLY returns, one
 * row per backup set, so header fields can be read by index instead of by name. Each value must
 * match the server's column order, because a shifted position reads a different field without any
 * error.
 */
using System;

namespace IBardSQLServerRestoreTool.Model
{
    enum RestoreBackupHeaderColumns : int
    {
        BackupName = 0,
        BackupDescription = 1,
        /// <summary>
        /// Numeric backup-type code; the BackupType enum values 1 (full) and 5 (differential) are
        /// codes from this column.
        /// </summary>
        BackupType = 2,
        ExpirationDate = 3,
        Compressed = 4,
        Position = 5,
        DeviceType = 6,
        UserName = 7,
        ServerName = 8,
        DatabaseName = 9,
        DatabaseVersion = 10,
        DatabaseCreationDate = 11,
        BackupSize = 12,
        FirstLSN = 13,
        LastLSN = 14,
        CheckpointLSN = 15,
        DatabaseBackupLSN = 16,
        BackupStartDate = 17,
        BackupFinishDate = 18,
        SortOrder = 19,
        CodePage = 20,
        UnicodeLocaleId = 21,
        UnicodeComparisonStyle = 22,
        CompatibilityLevel = 23,
        SoftwareVendorId = 24,
        SoftwareVersionMajor = 25,
        SoftwareVersionMinor = 26,
        SoftwareVersionBuild = 27,
        MachineName = 28,
        Flags = 29,
        BindingID = 30,
        RecoveryForkID = 31,
        Collation = 32,
        FamilyGUID = 33,
        HasBulkLoggedData = 34,
        IsSnapshot = 35,
        IsReadOnly = 36,
        IsSingleUser = 37,
        HasBackupChecksums = 38,
        IsDamaged = 39,
        BeginsLogChain = 40,
        HasIncompleteMetaData = 41,
        IsForceOffline = 42,
        IsCopyOnly = 43,
        FirstRecoveryForkID = 44,
        ForkPointLSN = 45,
        RecoveryModel = 46,
        /// <summary>
        /// For a differential backup, the checkpoint LSN of the full backup it is based on.
        /// </summary>
        DifferentialBaseLSN = 47,
        DifferentialBaseGUID = 48,
        BackupTypeDescription = 49,
        BackupSetGUID = 50,
        CompressedBackupSize = 51
    }
}
