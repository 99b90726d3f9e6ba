/*
 * Stores database backup tasks, per-server backup records and backup schedules in SQLite. Each
 * call runs one unit of work through the base class's transaction or simple action helpers. It
 * creates a command, lets DatabaseBackupDBH or ServerBackupDBH prepare and run it, and turns the
 * rows into task objects. Reads share the GetTasks and GetServerTasks loops, while schedule reads
 * and removal go through a ScheduleActionPerformer built on DBBackupScheduleDBHelper. Removals
 * keep related rows consistent: removing a task can remove its server record, and removing a
 * schedule first moves its tasks to the default schedule.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using DatabaseCommonTools;
using CymeVel.DatabaseCommon.Schedule;
using CymeVel.SQLServerDatabaseBackup.Exceptions;
using JalraNia.DataElements;
using JalraNia.FunctionalSubsystems.DatabaseBackup;
using WelvoDor.DBHelpers;
using Language;

namespace CymeVel.SQLServerDatabaseBackup.BackupConfiguration.DBHelpers
{
	internal class DatabaseBackupSQLiteActionsPerformer : SQLiteActionPerformerHelper
	{
		/// <summary>
		/// Built once in the constructor from the same connection provider, so schedule operations
		/// reach the same database as task operations.
		/// </summary>
		private ScheduleActionPerformer<DBBackupScheduleData> ScheduleActionPerformer { get; set; }

		public DatabaseBackupSQLiteActionsPerformer(ISQLiteConnectionProvider connectionProvider) : base(connectionProvider)
		{
			this.ScheduleActionPerformer =
				new ScheduleActionPerformer<DBBackupScheduleData>(connectionProvider, new DBBackupScheduleDBHelper());
		}

		public ICollection<DatabaseBackupTask> GetAllTasks()
		{
			return GetTasks(DatabaseBackupDBH.PrepareSelectAllCommand, DatabaseBackupDBH.PerformSelectAllCommand);
		}

		public ICollection<DatabaseBackupTask> GetAllTasksV3()
		{
			// Uses the same loop as GetTasks over the select-all query, but reads each row with
			// the V3 row reader instead of ReadSingleBackupTask.
			return PerformTrasactionDatabaseAction((connection, transaction) =>
			{
				IList<DatabaseBackupTask> res = new List<DatabaseBackupTask>();
				using (var command = connection.CreateCommand())
				{
					command.Transaction = transaction;
					DatabaseBackupDBH.PrepareSelectAllCommand(command);
					using (var reader = DatabaseBackupDBH.PerformSelectAllCommand(command))
					{
						while (reader.Read())
						{
							var task = DatabaseBackupDBH.ReadSingleBackupTaskV3(reader);
							res.Add(task);
						}
					}
				}
				return res;
			});
		}

		public ICollection<DatabaseBackupTask> GetAllTasksFromServer(string serverName)
		{
			return GetTasks(DatabaseBackupDBH.PrepareSelectByServerNameCommand,
				command => DatabaseBackupDBH.PerformSelectByServerNameCommand(command, serverName));
		}

		public ICollection<ServerBackupTask> GetServerBackuByName(string serverName)
		{
			return GetServerTasks(ServerBackupDBH.PrepareSelectByServerNameCommand,
				command => ServerBackupDBH.PerformSelectByServerNameCommand(command, serverName));
		}


		public DatabaseBackupTask GetTaskFromServer(string serverName, string dbName)
		{
			// GetTasks always builds a List, so the cast holds. When several rows match the server
			// and database name, only the first is returned, and no match gives null.
			var tasks =
				(IList<DatabaseBackupTask>)
					GetTasks(DatabaseBackupDBH.PrepareSelectByServerNameAndDBNameCommand,
						command => DatabaseBackupDBH.PerformSelectByServerNameAndDBNameCommand(command, serverName, dbName));
			if (tasks.Count == 0)
				return null;
			return tasks[0];
		}

		/// <summary>
		/// Shared read path: the prepare delegate sets up the command, the reader delegate binds
		/// any arguments and executes it, and every row becomes a DatabaseBackupTask. An empty
		/// result gives an empty list, never null.
		/// </summary>
		private ICollection<DatabaseBackupTask> GetTasks(Action<SQLiteCommand> prepareCommandAction, Func<SQLiteCommand, SQLiteDataReader> getReaderMethod)
		{
			return PerformTrasactionDatabaseAction((connection, transaction) =>
			{
				IList<DatabaseBackupTask> res = new List<DatabaseBackupTask>();
				using (var command = connection.CreateCommand())
				{
					// Enlisting the command in the action's transaction keeps the query and the
					// row reading inside that transaction.
					command.Transaction = transaction;
					prepareCommandAction(command);
					using (var reader = getReaderMethod(command))
					{
						while (reader.Read())
						{
							var task = DatabaseBackupDBH.ReadSingleBackupTask(reader);
							res.Add(task);
						}
					}
				}
				return res;
			});
		}

		/// <summary>
		/// Server-record counterpart of GetTasks, which reads each row with ReadSingleServerTask.
		/// </summary>
		private ICollection<ServerBackupTask> GetServerTasks(Action<SQLiteCommand> prepareCommandAction, Func<SQLiteCommand, SQLiteDataReader> getReaderMethod)
		{
			return PerformTrasactionDatabaseAction((connection, transaction) =>
			{
				IList<ServerBackupTask> res = new List<ServerBackupTask>();
				using (var command = connection.CreateCommand())
				{
					command.Transaction = transaction;
					prepareCommandAction(command);
					using (var reader = getReaderMethod(command))
					{
						while (reader.Read())
						{
							var task = ServerBackupDBH.ReadSingleServerTask(reader);
							res.Add(task);
						}
					}
				}
				return res;
			});
		}

		public DatabaseBackupTask AddNewTask(DatabaseBackupTask task)
		{
			return PerformSimpleDatabaseAction(connection =>
			{
				using (var command = connection.CreateCommand())
				{
					DatabaseBackupDBH.PrepareInsertCommand(command);
					DatabaseBackupDBH.PerformInsertCommand(command, task);
					// Returns the same instance that was passed in, after the insert has run with
					// it.
					return task;
				}
			});
		}

		public int UpdateTaskData(DatabaseBackupTask task)
		{
			return
			  PerformSimpleDatabaseAction(connection =>
			  {
				  using (var command = connection.CreateCommand())
				  {
					  DatabaseBackupDBH.PrepareUpdateCommand(command);
					  return DatabaseBackupDBH.PerformUpdateCommand(command, task);
				  }
			  });
		}

		internal int UpdateLastBackupInfoOnly(DatabaseBackupTask cpTask)
		{
			return
			  PerformSimpleDatabaseAction(connection =>
			  {
				  using (var command = connection.CreateCommand())
				  {
					  DatabaseBackupDBH.PrepareUpdateLastBackupInfoOnlyCommand(command);
					  return DatabaseBackupDBH.PerformUpdateLastBackupInfoOnlyCommand(command, cpTask);
				  }
			  });
		}

		internal int RemoveTask(DatabaseBackupTask databaseBackupTask)
		{
			var res =
				PerformSimpleDatabaseAction(
					connection =>
					{
						using (var command = connection.CreateCommand())
						{
							DatabaseBackupDBH.PrepareDeleteCommand(command);
							return DatabaseBackupDBH.PerformDeleteCommand(command, databaseBackupTask.BackupTaskId);
						}
					});
			// This check runs after the delete, so the removed task is no longer counted. If it
			// was the server's last task, the server's record is deleted too, and the delete's
			// result is returned either way.
			if (!GetAllTasksFromServer(databaseBackupTask.Server).Any())
			{
				PerfromSimpleVoidDatabaseAction(
					connection =>
					{
						using (var command = connection.CreateCommand())
						{
							ServerBackupDBH.PrepareDeleteCommand(command);
							ServerBackupDBH.PerformDeleteCommand(command, databaseBackupTask.Server);
						}
					});
			}
			return res;
		}

		public ProfiledItemsCollection<DBBackupScheduleData> GetAllSchedules()
		{
			return ScheduleActionPerformer.GetAllSchedules();
		}

		/// <summary>
		/// Moves every task on oldScheduleId over to newScheduleId; RemoveSchedule depends on this.
		/// </summary>
		internal void ChangeScheduleIdForAllTasks(long oldScheduleId, long newScheduleId)
		{
			PerfromSimpleVoidDatabaseAction(connection =>
			{
				using (var command = connection.CreateCommand())
				{
					DatabaseBackupDBH.PrepareUpdateScheduleIdForAllCommand(command);
					DatabaseBackupDBH.PerformUpdateScheduleIdForAllCommand(command, oldScheduleId, newScheduleId);
				}
			});
		}

		internal void RemoveSchedule(DBBackupScheduleData schedule)
		{
			// Tasks are moved to DefaultId before the schedule row is removed, so no task is left
			// pointing at a removed schedule id.
			ChangeScheduleIdForAllTasks(schedule.ProfileId, DBBackupScheduleData.DefaultId);
			ScheduleActionPerformer.RemoveSchedule(schedule.ProfileId);
		}

		internal void UpdateCompression(IDatabaseBackupTask task, bool compression)
		{
			PerfromSimpleVoidDatabaseAction(connection =>
			{
				using (var command = connection.CreateCommand())
				{
					DatabaseBackupDBH.PrepareUpdateCompressionByRemotePathCommand(command);
					// Rows are matched on remote path, database name and server together, not on
					// the task id.
					DatabaseBackupDBH.PerformUpdateCompressionByRemotePathCommand(command, task.TargetRemotePath,
						task.DatabaseName, task.Server, compression);
				}
			});
		}

		internal IDatabaseBackupTask GetTaskFromServer(long idOnServer)
		{
			var tasks = (IList<DatabaseBackupTask>)GetTasks(DatabaseBackupDBH.PrepareSelectByIdOnServerCommand, command => DatabaseBackupDBH.PerformSelectByIdOnServerCommand(command, idOnServer));
			// Unlike the name-based overload, a miss here throws ElementNotFoundException instead
			// of returning null.
			if (tasks.Count == 0)
			{
				throw new ElementNotFoundException(string.Format(Resource.SQL_TaskNotFound, idOnServer, ""));
			}
			return tasks[0];
		}

		internal void UpdateEncryption(IDatabaseBackupTask task, bool encryption)
		{
			PerfromSimpleVoidDatabaseAction(connection =>
			{
				using (var command = connection.CreateCommand())
				{
					DatabaseBackupDBH.PrepareUpdateEncryptionByRemotePathCommand(command);
					DatabaseBackupDBH.PerformUpdateEncryptionByRemotePathCommand(command, task.TargetRemotePath, task.DatabaseName, task.Server, encryption);
				}
			});
		}

		internal IDatabaseServerTask AddNewServerTask(ServerBackupTask backupTask)
		{
			// An existing record for the server takes precedence: its first match is returned and
			// nothing is inserted, so calling this again for the same server adds no row.
			var tasks = GetServerBackuByName(backupTask.Server);
			if (tasks.Count > 0)
			{
				return tasks.First();
			}
			return PerformSimpleDatabaseAction(connection =>
			{
				using (var command = connection.CreateCommand())
				{
					ServerBackupDBH.PrepareInsertCommand(command);
					ServerBackupDBH.PerformInsertCommand(command, backupTask);
					// On insert, the caller's own object is returned.
					return backupTask;
				}
			});
		}

		internal void UpdateServerBackupTask(ServerBackupTask task)
		{
			PerfromSimpleVoidDatabaseAction(connection =>
			{
				using (var command = connection.CreateCommand())
				{
					ServerBackupDBH.PrepareUpdateCommand(command);
					ServerBackupDBH.PerformUpdateCommand(command, task);
				}
			});
		}

		internal ICollection<ServerBackupTask> GetAllServerBackups()
		{
			return GetServerTasks(ServerBackupDBH.PrepareSelectAllServersCommand, command => ServerBackupDBH.PerformSelectAllServersCommand(command));
		}
	}
}
