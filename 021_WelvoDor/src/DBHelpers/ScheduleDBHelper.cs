/*
 * Maps rows of the Schedules table to ScheduleData through the base schedule helper, and deletes
 * own schedules that no RootNodes row references.
 */
using System.Data.SQLite;
using JalraNia.DataElements;
using CymeVel.DatabaseCommon;
using CymeVel.DatabaseCommon.Schedule;

namespace WelvoDor.DBHelpers {
    internal class ScheduleDBHelper: BaseScheduleDBHelper<ScheduleData> {
        public const string TableName = "Schedules";
        public ScheduleDBHelper(): base(TableName){}
        public int DeleteAllOwnWithoutParent(SQLiteCommand deleteCommand) {
            // A row is removed when isOwn is 1 and its ID appears in no RootNodes.IdSchedule. The
            // return value is the number of rows deleted.
            deleteCommand.CommandText = "DELETE FROM " + TableName + " WHERE isOwn = 1 AND ID NOT IN (SELECT IdSchedule FROM RootNodes)";
            return deleteCommand.ExecuteNonQuery();
        }
    
        public override ScheduleData Read(SQLiteDataReader reader) {
            ScheduleData data = new ScheduleData(-1L);
            this.FillBaseScheduleData(reader, data);
            
            return data;
        }
    }
}
