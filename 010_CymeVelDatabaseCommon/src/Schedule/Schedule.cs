/*
 * Allows synchronization when the schedule cell for the time's hour and weekday is set; minutes
 * and the date are ignored.
 */
using System;

using JalraNia.DataElements;
using JalraNia.FunctionalSubsystems.LocalDBManagement;

namespace CymeVel.DatabaseCommon.Schedule {
	public class Schedule : ISchedule {
		private BaseScheduleData _data;
		public Schedule(BaseScheduleData data) {
			this._data = data;
		}
		public virtual bool CanSynchronize(DateTime time) {
			return this._data[time.Hour, time.DayOfWeek];
		}
	}
}
