/*
 * Kinds of backup the tool tells apart, by numeric backup-type code.
 */
namespace IBardSQLServerRestoreTool
{
    enum BackupType : int
    {
        Full = 1,
        Differential = 5
    }
}
