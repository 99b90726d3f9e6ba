using System.Data;
using System.Data.SQLite;

namespace WelvoDor.DBHelpers
{
    /// <summary>
    /// The schedule move of the table DatabaseBackups that deleting a schedule makes. The table's
    /// helper, DatabaseBackupDBH, is built with 011 (above this part), so the two statements this
    /// part runs on that table are here, as DatabaseBackupDBH words them.
    /// </summary>
    internal static class DatabaseBackupsScheduleDBHelper
    {
        private const string TableName = "DatabaseBackups";

        internal static void PrepareUpdateRootNodesScheduleIDCommand(SQLiteCommand command)
        {
            command.CommandText = "UPDATE " + TableName + " SET scheduleId = @databaseID WHERE scheduleID = @databaseIDOld;";

            command.Parameters.Add("@databaseID", DbType.Int64);
            command.Parameters.Add("@databaseIDOld", DbType.Int64);
        }

        /// <summary>
        /// Every task on the old schedule is moved to the new one.
        /// </summary>
        internal static void PerformUpdateRootNodesScheduleIDCommand(SQLiteCommand command, long databaseIDOld, long databaseID)
        {
            command.Parameters["@databaseID"].Value = databaseID;
            command.Parameters["@databaseIDOld"].Value = databaseIDOld;
            command.ExecuteNonQuery();
        }
    }
}
