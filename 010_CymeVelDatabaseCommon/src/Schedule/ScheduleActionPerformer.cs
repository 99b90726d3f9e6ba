/*
 * Runs schedule reads and deletes on connections from the base helper, while the injected
 * IScheduleDBHelper builds and binds all the SQL. GetAllSchedules passes the helper's
 * PrepareSelectAll and Read as delegates to the base GetAll, then copies the rows into a
 * ProfiledItemsCollection. RemoveSchedule prepares and runs the delete on a single command that is
 * disposed afterwards.
 */
using System.Collections.Generic;
using System.Data.SQLite;
using JalraNia.DataElements;
using DatabaseCommonTools;

namespace CymeVel.DatabaseCommon.Schedule {
	public class ScheduleActionPerformer<T>	: SQLiteActionPerformerHelper where T : BaseScheduleData {
		private IScheduleDBHelper<T> _dbHelper;
		private IScheduleDBHelper<T> _dbHelperInstance { get { return this._dbHelper; } }
		private void _setDBHelper(IScheduleDBHelper<T> dbHelper) { this._dbHelper = dbHelper; }
		public ScheduleActionPerformer(ISQLiteConnectionProvider connectionProvider, IScheduleDBHelper<T> dbHelper)
			: base(connectionProvider) {
			this._setDBHelper(dbHelper);
		}
		public ProfiledItemsCollection<T> GetAllSchedules() {
			ICollection<T> schedules = base.GetAll<T>(new PrepareSelectAll(this._dbHelperInstance.PrepareSelectAll), new ReadSingleItem<T>(this._dbHelperInstance.Read));
			ProfiledItemsCollection<T> result = new ProfiledItemsCollection<T>();
			result.AddRange(schedules);
			return result;
		}
		public void RemoveSchedule(long scheduleId) {
			base.PerfromSimpleVoidDatabaseAction(
				(connection) => {
					using (SQLiteCommand command = connection.CreateCommand()) {
						this._dbHelperInstance.PrepareDeleteById(command);
						// The count of deleted rows is discarded, so removing an id that does not
						// exist raises no error.
						this._dbHelperInstance.PerformDeleteById(command, scheduleId);
					}
				});
		}
	}
}
