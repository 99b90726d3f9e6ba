/*
 * Adds a minimum-interval rule to the base time schedule: a backup is allowed only when the base
 * time check passes and MinimumIntervalBetweenBackups has passed since the last backup.
 */
using System;

using CymeVel.DatabaseCommon.Schedule;

namespace CymeVel.SQLServerDatabaseBackup.BackupConfiguration
{
	public class DatabaseBackupSchedule : Schedule
	{
		DBBackupScheduleData m_data;
		
		public DatabaseBackupSchedule(DBBackupScheduleData data)
			: base(data)
		{
			m_data = data;
		}
		
		public virtual bool CanSynchronize(DateTime time, DateTime? lastBackupFinishTime, DateTime? lastBackupStartTime)
		{
			bool allowedByTimeCondition = CanSynchronize(time);
			bool allowedByOnceByHourCondition = false;

			// Вычисляем время, которое будем использовать в дальнейшем
			DateTime? lastTime = null;
			
			// When both times exist the earlier one is used. For example, with start 10:00, finish
			// 10:30 and a one-hour interval, 10:00 + 1h = 11:00, so 11:05 is allowed but exactly
			// 11:00 is not, because the comparison is strict.
			if( lastBackupStartTime != null && lastBackupFinishTime != null )
				lastTime = lastBackupStartTime < lastBackupFinishTime ? lastBackupStartTime : lastBackupFinishTime;
			else if( lastBackupFinishTime != null )
				lastTime = lastBackupFinishTime;
			else if( lastBackupStartTime != null )
				lastTime = lastBackupStartTime;
			
			// No history at all, or a last time later than the current time, allows the backup.
			if( lastTime != null )
			{
				// Если какое-то время не инициализировано, то успешных попыток
				// синхронизации точно не было, значит, достаточно времени прошло
				// с момента сбоя
				if( lastTime > time )
					allowedByOnceByHourCondition = true;
				else
					allowedByOnceByHourCondition = lastTime.Value.Add(m_data.MinimumIntervalBetweenBackups) < time;
			}
			else
				allowedByOnceByHourCondition = true;
			
			return allowedByTimeCondition && allowedByOnceByHourCondition;
		}
	}
}
