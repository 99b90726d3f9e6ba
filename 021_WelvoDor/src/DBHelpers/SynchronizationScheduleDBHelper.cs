/*
 * Schedule helper whose delete of orphaned own schedules can be called statically.
 */
using System.Data.SQLite;
using JalraNia.DataElements;
using CymeVel.DatabaseCommon;
using CymeVel.DatabaseCommon.Schedule;

namespace WelvoDor.DBHelpers {
    internal class SynchronizationScheduleDBHelper : ScheduleDBHelper {
        /// <summary>
        /// Runs the same SQL as the inherited instance method and needs no instance. Being static,
        /// it hides that method on this type.
        /// </summary>
        public static int DeleteAllOwnWithoutParent(SQLiteCommand deleteCommand) {
            deleteCommand.CommandText = "DELETE FROM " + TableName + " WHERE isOwn = 1 AND ID NOT IN (SELECT IdSchedule FROM RootNodes)";
            return deleteCommand.ExecuteNonQuery();
        }
    }
}
