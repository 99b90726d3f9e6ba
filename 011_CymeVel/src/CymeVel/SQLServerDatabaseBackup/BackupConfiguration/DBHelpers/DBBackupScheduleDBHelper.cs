/*
 * Reads rows of the Schedules table into DBBackupScheduleData, adding the MinInterval column to
 * what the base schedule helper fills in. A static dictionary maps each private attribute enum
 * value to its column name and type, and every lookup goes through it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using DatabaseCommonTools;
using DatabaseCommonTools.CommandBuilders;
using CymeVel.DatabaseCommon.Schedule;
using JalraNia.DataElements;

namespace CymeVel.SQLServerDatabaseBackup.BackupConfiguration.DBHelpers
{
	internal class DBBackupScheduleDBHelper : BaseScheduleDBHelper<DBBackupScheduleData>
	{
		private enum DBBackupScheduleAttribute
		{
			MinInterval
		}

		public const string TableName = "Schedules";

		private static IDictionary<DBBackupScheduleAttribute, TableAttributeData> attributes;
		
		public DBBackupScheduleDBHelper()
			: base(TableName)
		{
		}

		static DBBackupScheduleDBHelper()
		{
			attributes = new Dictionary<DBBackupScheduleAttribute, TableAttributeData>();
			// Every DBBackupScheduleAttribute value needs an entry here, because lookups index the
			// dictionary directly and a missing key throws.
			attributes.Add(DBBackupScheduleAttribute.MinInterval, new TableAttributeData("MinInterval", DbType.Int64));
		}

		public override DBBackupScheduleData Read(SQLiteDataReader reader)
		{
			var res = new DBBackupScheduleData(-1);
			FillBaseScheduleData(reader, res);
			// The cast needs the column to come back as a 64-bit integer, so a NULL or any other
			// type throws before the value is converted to an interval.
			res.MinimumIntervalBetweenBackups = DBBackupScheduleData.Int64ToInterval((long) reader[attributes[DBBackupScheduleAttribute.MinInterval].Name]);
			return res;
		}

		private void DoActionOnAllAttributes(Action<TableAttributeData> action)
		{
			foreach (DBBackupScheduleAttribute value in Enum.GetValues(typeof(DBBackupScheduleAttribute)))
			{
				var att = attributes[value];
				action(att);
			}
		}

		private SQLiteParameter GetParameter(SQLiteCommand command, DBBackupScheduleAttribute attribute)
		{
			return CommandBuilder.GetParameter(command, attributes[attribute].Name);
		}
	}
}
