/*
 * Rewrites each BackupTasks row that has a backslash in its ninth column, storing only the last
 * backslash-separated segment in TempPath. For example, D:\Temp\Backup becomes Backup, and values
 * without a backslash are left alone.
 */
using System.Linq;
using System.Collections.Generic;
using DatabaseCommonTools;
using System.Data.SQLite;

namespace CymeVel.SQLServerDatabaseBackup.BackupConfiguration
{
	internal class DBUpgradeV3Module : IDatabaseUpgradeModule
	{
		public void RunUpgrade(SQLiteCommand command)
		{
			command.CommandText = "SELECT * FROM `BackupTasks`;";
			var idToTempPath = new Dictionary<int, string>();
			var reader = command.ExecuteReader();
			try
			{
				while (reader.Read())
				{
					var initPath = reader.GetString(8);
					if (initPath.Contains("\\"))
					{
						idToTempPath.Add(reader.GetInt32(0), initPath.Split('\\').Last());
					}
				}
			}
			finally
			{
				// All ids are collected and the reader is closed before the same command is reused
				// for the updates.
				reader.Close();
			}

			foreach (var taskId in idToTempPath.Keys)
			{
				command.CommandText = "UPDATE `BackupTasks` SET `TempPath`=@tempPath WHERE `Id`=@id;";
				command.Parameters.Clear();
				command.Parameters.AddWithValue("@tempPath", idToTempPath[taskId]);
				command.Parameters.AddWithValue("@id", taskId);
				command.ExecuteNonQuery();
			}
			// Leaves the command with no leftover parameters.
			command.Parameters.Clear();
		}
	}
}
