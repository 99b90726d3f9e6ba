using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Data.SqlTypes;
using System.Linq;
using DatabaseCommonTools;
using DatabaseCommonTools.CommandBuilders;
using CymeVel.DatabaseCommon.Schedule;
using CymeVel.SQLServerDatabaseBackup;
using CymeVel.SQLServerDatabaseBackup.BackupConfiguration;
using CymeVel.SQLServerDatabaseBackup.Exceptions;
using JalraNia.DataElements;
using JalraNia.FunctionalSubsystems.DatabaseBackup;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using WelvoDor.DBHelpers;
using Language;

/// <summary>
/// Repository for database backup tasks and per-server tasks in the local SQLite store. Schedule
/// access goes through a ScheduleActionPerformer.
/// </summary>
internal sealed class BackupTaskRepository : SQLiteActionPerformerHelper
{
    private ScheduleActionPerformer<DBBackupScheduleData> scheduleActionPerformer() {
return scheduleActionPerformer_;
}

private void setScheduleActionPerformer(ScheduleActionPerformer<DBBackupScheduleData> value) {
scheduleActionPerformer_ = value;
}private ScheduleActionPerformer<DBBackupScheduleData> scheduleActionPerformer_;

    public BackupTaskRepository(ISQLiteConnectionProvider connectionProvider) : base(connectionProvider)
    {
        // The schedule performer uses the same connection provider as this repository.
        setScheduleActionPerformer(new ScheduleActionPerformer<DBBackupScheduleData>(connectionProvider, new DBBackupScheduleDBHelper()));
    }

    #region Select statements

    /// <summary>
    /// Selects all configurations from the internal table.
    /// </summary>
    /// <returns>All configurations</returns>
    public ICollection<DatabaseBackupTask> GetAllBackupTasks()
    {
        return selectElementHelper(DatabaseBackupDBH.PrepareSelectAllCommand, cmd => DatabaseBackupDBH.PerformSelectAllCommand(cmd));
    }

    /// <summary>
    /// Selects all configurations from the internal table with one connection.
    /// The advantage of this method is, that all Configurations are selected while having
    /// only one connection to the database. So most possibly no other process can write
    /// data between the read processes, what could cause data corruption in the returned result.
    /// </summary>
    /// <returns>All configurations</returns>
    public ICollection<DatabaseBackupTask> GetAllBackupTasksInTransaction()
    {
        // Rows here are read without credentials, unlike the selects that go through
        // selectElementHelper.
        return PerformTrasactionDatabaseAction((cnt, trans) =>
            {
                IList<DatabaseBackupTask> result = new List<DatabaseBackupTask>();
                using (SQLiteCommand command = cnt.CreateCommand())
                {
                    command.Transaction = trans;
                    DatabaseBackupDBH.PrepareSelectAllCommand(command);
                    using (SQLiteDataReader reader = DatabaseBackupDBH.PerformSelectAllCommand(command))
                    {
                        while (reader.Read())
                        {
                            DatabaseBackupTask row = DatabaseBackupDBH.ReadBackupTaskWithoutCredentials(reader);
                            result.Add(row);
                        }
                    }
                }
                return result;
            });
    }

    /// <summary>
    /// Selects all configurations for a specific server from the internal table.
    /// </summary>
    /// <param name="serverName">The server name, the queries configurations belong to</param>
    /// <returns>All configurations for a specific server</returns>
    public ICollection<DatabaseBackupTask> GetBackupTasksByServer(string serverName)
    {
        // A server without tasks yields an empty collection.
        return selectElementHelper(DatabaseBackupDBH.PrepareSelectByServerNameCommand, cmd => DatabaseBackupDBH.PerformSelectByServerNameCommand(cmd, serverName));
    }

    /// <summary>
    /// Selects all remote host tasks for the specified server name.
    /// </summary>
    /// <param name="serverName">Name of the server.</param>
    /// <returns>All remote host tasks for the specified server name</returns>
    public ICollection<ServerBackupTask> GetServerBackupTasksByServer(string serverName)
    {
        // Server tasks are read row by row with BackupTaskStore.ReadTask.
        return selectRemoteHostTasksHelper(BackupTaskStore.BuildSelectByKeyCommand, cmd => BackupTaskStore.QueryByKey(cmd, serverName));
    }

    /// <summary>
    /// Selects the database backup task for one database on a specific server.
    /// </summary>
    /// <param name="serverName">Name of the server</param>
    /// <param name="databaseName">Name of the database.</param>
    /// <returns>The first matching task or null</returns>
    public DatabaseBackupTask GetBackupTaskByServerAndDatabase(string serverName, string databaseName) {
// The cast holds because selectElementHelper always builds a List. If several rows match, only the
// first is returned; no match gives null.
IList<DatabaseBackupTask> result = (IList<DatabaseBackupTask>)selectElementHelper(DatabaseBackupDBH.PrepareSelectByServerNameAndDBNameCommand, cmd => DatabaseBackupDBH.PerformSelectByServerNameAndDBNameCommand(cmd, serverName, databaseName));
        if (result.Count == 0) {
            return null;
        }
        return result[0];
    }

    /// <summary>
    /// Binds the command to the transaction before the preparer sets the statement, then creates
    /// the reader. When no rows match it returns an empty list, never null. Rows are read with
    /// ReadSingleBackupTask, unlike GetAllBackupTasksInTransaction.
    /// </summary>
    private ICollection<DatabaseBackupTask> selectElementHelper(Action<SQLiteCommand> commandPreparer, Func<SQLiteCommand, SQLiteDataReader> readerFactory) {
return PerformTrasactionDatabaseAction<IList<DatabaseBackupTask>>((cnt, trans) =>
        {
            IList<DatabaseBackupTask> tasks = new List<DatabaseBackupTask>();
            using (SQLiteCommand command = cnt.CreateCommand())
            {
                command.Transaction = trans;
                commandPreparer(command);
                using (SQLiteDataReader reader = readerFactory(command))
                {
                    while (reader.Read())
                    {
                        DatabaseBackupTask row = DatabaseBackupDBH.ReadSingleBackupTask(reader);
                        tasks.Add(row);
                    }
                }
            }
            return tasks;
        });
    }

    /// <summary>
    /// Same pattern as selectElementHelper, but for server task rows. It returns an empty list,
    /// never null, when nothing matches.
    /// </summary>
    private ICollection<ServerBackupTask> selectRemoteHostTasksHelper(Action<SQLiteCommand> commandPreparer, Func<SQLiteCommand, SQLiteDataReader> readerFactory) {
return PerformTrasactionDatabaseAction<IList<ServerBackupTask>>((cnt, trans) =>
        {
            IList<ServerBackupTask> tasks = new List<ServerBackupTask>();
            using (SQLiteCommand command = cnt.CreateCommand())
            {
                command.Transaction = trans;
                commandPreparer(command);
                using (SQLiteDataReader reader = readerFactory(command))
                {
                    while (reader.Read())
                    {
                        ServerBackupTask row = BackupTaskStore.ReadTask(reader);
                        tasks.Add(row);
                    }
                }
            }
            return tasks;
        });
    }

    #endregion

    #region Insert Statements

    /// <summary>
    /// Inserts one entry into the Table.
    /// The inserted values do also stored in the referenced data storage in the given data object.
    /// </summary>
    /// <param name="taskToInsert">Entry for to be inserted into the table. The data will also stored into that, witch is referenced by the given data object.</param>
    /// <returns>The inserted task</returns>
    public DatabaseBackupTask InsertBackupTask(DatabaseBackupTask taskToInsert)
    {
        // Runs without an explicit transaction and returns the same instance that was passed in.
        return PerformSimpleDatabaseAction<DatabaseBackupTask>(cnt =>
            {
                using (SQLiteCommand command = cnt.CreateCommand())
                {
                    DatabaseBackupDBH.PrepareInsertCommand(command);
                    DatabaseBackupDBH.PerformInsertCommand(command, taskToInsert);
                    DatabaseBackupTask result = taskToInsert;
                    return result;
                }
            });
    }

    #endregion

    #region Update Statements

    /// <summary>
    /// Updates one entry in the table.
    /// </summary>
    /// <param name="taskToUpdate">Entry to be updated in the table.</param>
    /// <returns>The number of affected rows</returns>
    public int UpdateBackupTask(DatabaseBackupTask taskToUpdate)
    {
        // Returns the affected row count from the update, so 0 means no row matched.
        return PerformSimpleDatabaseAction<int>(cnt => {
            using (SQLiteCommand command = cnt.CreateCommand())
            {
                DatabaseBackupDBH.PrepareUpdateCommand(command);
                return DatabaseBackupDBH.PerformUpdateCommand(command, taskToUpdate);
            }
        });
    }

    /// <summary>
    /// Writes the last backup data of the given task into the table.
    /// </summary>
    /// <param name="taskToSave">The task.</param>
    /// <returns>The number of affected rows</returns>
    internal int SaveBackupTask(DatabaseBackupTask taskToSave)
    {
        return PerformSimpleDatabaseAction<int>(cnt => {
            using (SQLiteCommand command = cnt.CreateCommand())
            {
                // Only the last-backup data is written here, not the whole task.
                DatabaseBackupDBH.PrepareUpdateLastBackupCommand(command);
                return DatabaseBackupDBH.PerformUpdateLastBackupCommand(command, taskToSave);
            }
        });
    }

    #endregion

    #region Delete Statements

    /// <summary>
    /// Deletes the element and if the last backup task of on server it removes the last remote host task.
    /// </summary>
    /// <param name="taskToDelete">The item.</param>
    /// <returns>The number of affected rows</returns>
    internal int DeleteBackupTask(DatabaseBackupTask taskToDelete)
    {
// The delete, the remaining-task check and the server task cleanup are three separate database
// actions, not one transaction. The check must follow the delete so that the removed task is no
// longer counted.
int result = PerformSimpleDatabaseAction<int>(cnt => {
            using (SQLiteCommand command = cnt.CreateCommand())
            {
                DatabaseBackupDBH.PrepareDeleteByIdCommand(command);
                return DatabaseBackupDBH.PerformDeleteByIdCommand(command, taskToDelete.BackupTaskId);
            }
        });

        // When no backup task is left for this server, its server task row is removed as well.
        if (!GetBackupTasksByServer(taskToDelete.Server).Any())
        {
            //delete unnecessary remote host tasks.
            PerfromSimpleVoidDatabaseAction(cnt =>
                {
                    using (SQLiteCommand command = cnt.CreateCommand())
                    {
                        BackupTaskStore.BuildDeleteCommand(command);
                        BackupTaskStore.DeleteByKey(command, taskToDelete.Server);
                    }
                });
        }
        return result;
    }

    #endregion

    /// <summary>
    /// Returns the Profile which describes all schedules for all configurations.
    /// </summary>
    /// <returns>Profile which describes all schedules for all configurations</returns>
    public ProfiledItemsCollection<DBBackupScheduleData> GetBackupSchedules() {
return scheduleActionPerformer().GetAllSchedules();
	}

    /// <summary>
    /// Runs as a single action without an explicit transaction. ResetSchedule calls it with
    /// DBBackupScheduleData.DefaultId as the second value.
    /// </summary>
    internal void SetScheduleInterval(long profileId, long defaultId)
    {
        PerfromSimpleVoidDatabaseAction(cnt =>
            {
                using (SQLiteCommand command = cnt.CreateCommand())
                {
                    DatabaseBackupDBH.PrepareUpdateByScheduleIdCommand(command);
                    DatabaseBackupDBH.PerformUpdateByScheduleIdCommand(command, profileId, defaultId);
                }
            });
    }

    /// <summary>
    /// Deletes the given Schedule.
    /// </summary>
    /// <param name="schedule">Schedule to delete</param>
    internal void ResetSchedule(DBBackupScheduleData schedule) {
// Order: the task rows are updated with the default id first, then the schedule itself is removed.
SetScheduleInterval(schedule.ProfileId, DBBackupScheduleData.DefaultId);
		scheduleActionPerformer().RemoveSchedule(schedule.ProfileId);
	}

    /// <summary>
    /// Updates the stored flag of the given task in the table.
    /// </summary>
    /// <param name="remoteTask">Task to update</param>
    /// <param name="replaceExisting">The value of the flag.</param>
    internal void CreateRemoteTask(IDatabaseBackupTask remoteTask, bool replaceExisting)
    {
        PerfromSimpleVoidDatabaseAction(cnt =>
            {
                using (SQLiteCommand command = cnt.CreateCommand())
                {
                    DatabaseBackupDBH.PrepareUpdateRootNodeFlagCommand(command);
                    // The row is addressed by target path, database name and server rather than by
                    // task id.
                    DatabaseBackupDBH.PerformUpdateRootNodeFlagCommand(command, remoteTask.TargetRemotePath, remoteTask.DatabaseName, remoteTask.Server, replaceExisting);
                }
            });
    }

    /// <summary>
    /// Selects the database backup task for one database on one server by id.
    /// If can't find the element with the id the method will throw a exception.
    /// </summary>
    /// <param name="taskId">The id.</param>
    /// <returns>The database backup task</returns>
    internal IDatabaseBackupTask GetBackupTaskById(long taskId)
    {
        // No match throws ElementNotFoundException with the id in the message; several matches
        // return the first. The cast relies on the helper always building a List.
        IList<DatabaseBackupTask> tasks = (IList<DatabaseBackupTask>)selectElementHelper(DatabaseBackupDBH.PrepareSelectByIdOnServerCommand, cmd => DatabaseBackupDBH.PerformSelectByIdOnServerCommand(cmd, taskId));

        if (tasks.Count == 0)
        {
            throw new ElementNotFoundException(string.Format(Resource.SQL_TaskNotFound, taskId, string.Empty));
        }
        return tasks[0];
    }

    /// <summary>
    /// Updates the second stored flag of the given task in the table.
    /// </summary>
    /// <param name="remoteTask">The task.</param>
    /// <param name="replaceExisting">The value of the flag.</param>
    internal void UpdateRemoteTask(IDatabaseBackupTask remoteTask, bool replaceExisting)
    {
        PerfromSimpleVoidDatabaseAction(cnt =>
            {
                using (SQLiteCommand command = cnt.CreateCommand())
                {
                    DatabaseBackupDBH.PrepareUpdateRootNodeAltFlagCommand(command);
                    // Same addressing as CreateRemoteTask, but this writes the second flag.
                    DatabaseBackupDBH.PerformUpdateRootNodeAltFlagCommand(command, remoteTask.TargetRemotePath, remoteTask.DatabaseName, remoteTask.Server, replaceExisting);
                }
            });
    }

    /// <summary>
    /// Inserts the new server task, unless a task for the same server already exists.
    /// </summary>
    /// <param name="serverTaskToInsert">The server task.</param>
    /// <returns>The existing or the inserted server task</returns>
    internal IDatabaseServerTask GetOrCreateServerTask(ServerBackupTask serverTaskToInsert)
    {
        // The lookup and the insert are separate database actions. If a task for the server
        // exists, the first one is returned and the given one is not stored. Otherwise the given
        // instance itself is returned after the insert.
        ICollection<ServerBackupTask> existingTasks = GetServerBackupTasksByServer(serverTaskToInsert.Server);
        if (existingTasks.Count > 0)
        {
            return existingTasks.First();
        }
        return PerformSimpleDatabaseAction<IDatabaseServerTask>(cnt =>
            {
                using (SQLiteCommand command = cnt.CreateCommand())
                {
                    BackupTaskStore.BuildInsertCommand(command);
                    BackupTaskStore.InsertTask(command, serverTaskToInsert);
                    return serverTaskToInsert;
                }
            });
    }

    /// <summary>
    /// Updates the server task.
    /// </summary>
    /// <param name="serverTaskToUpdate">The task.</param>
    internal void UpdateServerTask(ServerBackupTask serverTaskToUpdate)
    {
        PerfromSimpleVoidDatabaseAction(cnt =>
        {
            using (SQLiteCommand command = cnt.CreateCommand())
            {
                BackupTaskStore.BuildUpdateCommand(command);
                BackupTaskStore.UpdateTask(command, serverTaskToUpdate);
                return;
            }
        });
    }

    /// <summary>
    /// Reads all remote host tasks.
    /// </summary>
    /// <returns>All remote host tasks</returns>
    internal ICollection<ServerBackupTask> GetAllServerTasks()
    {
        return selectRemoteHostTasksHelper(BackupTaskStore.BuildSelectAllCommand, cmd => BackupTaskStore.ExecuteQuery(cmd));
    }
}

/// <summary>
/// SQLite Helper to transfer schedule data into sqlite datarecord and vice versa
/// </summary>
internal sealed class DBBackupScheduleDBHelper : BaseScheduleDBHelper<DBBackupScheduleData>
{
    /// <summary>
    /// Attribute names of the schedule table.
    /// </summary>
    private enum DBBackupScheduleAttribute {
		/// <summary>
		/// prepareCommandParameter walks every member of this enum, so each member needs an entry
		/// in attributeMap or the dictionary lookup throws KeyNotFoundException.
		/// </summary>
		MinInterval = 0
	}

    /// <summary>
    /// The map of database attribites to sql table attributes.
    /// </summary>
    private static IDictionary<DBBackupScheduleAttribute, TableAttributeData> attributeMap = new Dictionary<DBBackupScheduleAttribute, TableAttributeData>();

    public DBBackupScheduleDBHelper() : base(SQLStatementCategory.DatabaseBackup.Database_Backup_Schedule_Table)
    {
    }

    /// <summary>
    /// Initializes the <see cref="DBBackupScheduleDBHelper"/> class.
    /// Fills the attribute map with database relations.
    /// </summary>
    static DBBackupScheduleDBHelper()
    {
        // The static constructor fills the map once, before the first instance or static member is
        // used.
        attributeMap.Add(DBBackupScheduleAttribute.MinInterval, new TableAttributeData(SQLStatementCategory.DatabaseBackup.Database_Backup_Schedule_min_backup_interval_Column, System.Data.DbType.Int64));
    }

    /// <summary>
    /// Reads a sinlge row from the DataReader and transforms it into a a <see cref="DBBackupScheduleData"/> object.
    /// </summary>
    /// <param name="reader">The DataReader</param>
    /// <returns>The schedule data of the row</returns>
    public override DBBackupScheduleData Read(SQLiteDataReader reader)
    {
        DBBackupScheduleData result = new DBBackupScheduleData(-1L);
        base.FillBaseScheduleData(reader, result);
        // Unboxing to Int64 throws InvalidCastException if the column holds NULL or a value of
        // another type.
        result.MinimumIntervalBetweenBackups = DBBackupScheduleData.Int64ToInterval((Int64)reader[attributeMap[DBBackupScheduleAttribute.MinInterval].Name]);
        return result;
    }

    /// <summary>
    /// Prepares the command parameters.
    /// </summary>
    /// <param name="handler">The handler.</param>
    private void prepareCommandParameter(Action<TableAttributeData> handler) {
DBBackupScheduleAttribute current = default(DBBackupScheduleAttribute);
		foreach (DBBackupScheduleAttribute value in Enum.GetValues(typeof(DBBackupScheduleAttribute)))
		{
			current = value;
			handler(attributeMap[current]);
		}
	}

    /// <summary>
    /// Gets the parameter of the specified attribute from the command.
    /// </summary>
    /// <param name="command">The command.</param>
    /// <param name="attribute">The attribute.</param>
    /// <returns>The parameter of the attribute</returns>
    private SQLiteParameter getParameter(SQLiteCommand command, DBBackupScheduleAttribute attribute) {
// Looks the parameter up by the column name mapped for the attribute.
return CommandBuilder.GetParameter(command, attributeMap[attribute].Name);
	}
}
