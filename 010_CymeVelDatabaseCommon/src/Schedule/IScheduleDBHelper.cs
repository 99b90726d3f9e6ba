/*
 * The operations that ScheduleActionPerformer needs: preparing and running a delete by id, reading
 * one row, and selecting all rows.
 */
using System.Data.SQLite;
using JalraNia.DataElements;

namespace CymeVel.DatabaseCommon.Schedule {
	public interface IScheduleDBHelper<T> where T : BaseScheduleData {
		void PrepareDeleteById(System.Data.SQLite.SQLiteCommand deleteCommand);
		int PerformDeleteById(System.Data.SQLite.SQLiteCommand deleteCommand, long id);
		T Read(SQLiteDataReader reader);
		void PrepareSelectAll(SQLiteCommand command);
	}
}
