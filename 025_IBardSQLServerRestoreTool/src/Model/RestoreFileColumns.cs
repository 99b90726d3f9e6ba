/*
 * Zero-based column positions of the RESTORE FILELISTONLY result set, which has one row per data
 * or log file stored in the backup.
 */
using System;

namespace IBardSQLServerRestoreTool.Model
{
    enum RestoreFileColumns : int
    {
        LogicalName = 0,
        PhysicalName = 1,
        /// <summary>
        /// A one-letter file kind, such as D for data or L for log.
        /// </summary>
        Type = 2,
        FileGroupName = 3,
        Size = 4,
        MaxSize = 5,
        FileId = 6,
        CreateLSN = 7,
        DropLSN = 8,
        UniqueId = 9,
        ReadOnlyLSN = 10,
        ReadWriteLSN = 11,
        BackupSizeInBytes = 12,
        SourceBlockSize = 13,
        FileGroupId = 14,
        LogGroupGUID = 15,
        DifferentialBaseLSN = 16,
        DifferentialBaseGUID = 17,
        IsReadOnly = 18,
        IsPresent = 19,
        TDEThumbprint = 20
    }
}
