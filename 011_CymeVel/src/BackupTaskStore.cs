/*
 * Stores server backup tasks as rows of one SQLite table, one row per server name, and rebuilds
 * task objects from read rows. A static map from column key to column name and database type
 * drives every command: the Build methods write a command's text and parameters from it, and the
 * matching Insert, Update, QueryByKey or DeleteByKey call fills those parameters by column name
 * and runs the command. ReadTask turns each row of a reader into a ServerBackupTask. Select,
 * update and delete all match rows on the server column.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SQLite;
using System.Collections.Generic;
using DatabaseCommonTools.CommandBuilders;
using DatabaseCommonTools;
using CymeVel.DatabaseCommon;

using RalvoRix.Paths;
using JalraNia.FunctionalSubsystems.DatabaseBackup.Interfaces;
using CymeVel.SQLServerDatabaseBackup.BackupConfiguration;


internal sealed partial class BackupTaskStore
{
    /// <summary>
    /// Each column key maps to its SQL column name and parameter type; there are 15 entries. Insert
    /// and update prepare parameters for the 14 entries other than ServerId.
    /// </summary>
    private static IDictionary<BackupTaskColumn, TableAttributeData> _dbNames;
    public static string TableName;
    static BackupTaskStore()
    {
        TableName = "server_backup_tasks";
        _dbNames = new Dictionary<BackupTaskColumn, TableAttributeData>();

        _dbNames.Add(BackupTaskColumn.ServerId, new TableAttributeData("server_id", DbType.Int64));
        _dbNames.Add(BackupTaskColumn.ScheduleId, new TableAttributeData("schedule_id", DbType.Int64));
        _dbNames.Add(BackupTaskColumn.Server, new TableAttributeData("server", DbType.String));
        _dbNames.Add(BackupTaskColumn.WindowsAuthentication, new TableAttributeData("windows_authentication", DbType.Boolean));

        _dbNames.Add(BackupTaskColumn.Login, new TableAttributeData("login", DbType.String));
        _dbNames.Add(BackupTaskColumn.Password, new TableAttributeData("password", DbType.String));
        _dbNames.Add(BackupTaskColumn.TargetRemotePath, new TableAttributeData("target_remote_path", DbType.String));
        _dbNames.Add(BackupTaskColumn.MaxIncrementalBackupsAmount, new TableAttributeData("max_incremental_backups_amount", DbType.Int32));
        _dbNames.Add(BackupTaskColumn.Compression, new TableAttributeData("compression", DbType.Int64));
        _dbNames.Add(BackupTaskColumn.Encrypted, new TableAttributeData("encrypted", DbType.Int64));
        _dbNames.Add(BackupTaskColumn.AutoAdd, new TableAttributeData("auto_add", DbType.Boolean));
        _dbNames.Add(BackupTaskColumn.UpdateScheduleId, new TableAttributeData("update_schedule_id", DbType.Int64));
        _dbNames.Add(BackupTaskColumn.UpdateFilterId, new TableAttributeData("update_filter_id", DbType.Int64));
        _dbNames.Add(BackupTaskColumn.MaxBackupsAmount, new TableAttributeData("max_backups_amount", DbType.Int32));
        _dbNames.Add(BackupTaskColumn.CredentialsId, new TableAttributeData("credentials_id", DbType.Int64));
    }
    /// <summary>
    /// Fails with KeyNotFoundException for a column key missing from the map. The value is stored
    /// exactly as given, so a null passes through unchanged.
    /// </summary>
    private static void AddParameter(SQLiteCommand command, BackupTaskColumn dbName, object value)
    {
        CommandBuilder.GetParameter(command, _dbNames[dbName].Name).Value = value;
    }
    /// <summary>
    /// Fills every column the insert and update commands have, except ServerId, from the task.
    /// Login and password are always written as null here, whatever the task holds. The
    /// authentication type is stored as a bool that is true only for Windows authentication.
    /// </summary>
    private static void AddParameters(SQLiteCommand command, ServerBackupTask serverBackupTask)
    {
        AddParameter(command, BackupTaskColumn.Login, null);
        AddParameter(command, BackupTaskColumn.Password, null);
        AddParameter(command, BackupTaskColumn.ScheduleId, serverBackupTask.ScheduleId);
        AddParameter(command, BackupTaskColumn.Server, serverBackupTask.Server);
        AddParameter(command, BackupTaskColumn.WindowsAuthentication, AuthenticationType.Windows == serverBackupTask.AuthenticationType);
        AddParameter(command, BackupTaskColumn.TargetRemotePath, serverBackupTask.TargetRemotePath.FullPath);
        AddParameter(command, BackupTaskColumn.WindowsAuthentication, AuthenticationType.Windows == serverBackupTask.AuthenticationType);
        AddParameter(command, BackupTaskColumn.MaxIncrementalBackupsAmount, serverBackupTask.MaxIncrementalBackupsAmount);
        AddParameter(command, BackupTaskColumn.Compression, serverBackupTask.Compression);
        AddParameter(command, BackupTaskColumn.Encrypted, serverBackupTask.Encrypted);
        AddParameter(command, BackupTaskColumn.AutoAdd, serverBackupTask.AutoAddDBs);
        AddParameter(command, BackupTaskColumn.UpdateScheduleId, serverBackupTask.UpdateScheduleId);
        AddParameter(command, BackupTaskColumn.UpdateFilterId, serverBackupTask.UpdateFilterId);
        AddParameter(command, BackupTaskColumn.MaxBackupsAmount, serverBackupTask.MaxBackupsOnServer);
		AddParameter(command, BackupTaskColumn.CredentialsId, serverBackupTask.CredentialsId);
    }
    /// <summary>
    /// Adds one parameter per mapped column and skips ServerId, so the server id value comes from
    /// the database rather than from the task.
    /// </summary>
    public static void BuildInsertCommand(SQLiteCommand command)
    {
        BackupTaskColumn dbName = default(BackupTaskColumn);
        InsertCommandBuilder insertCommand = new InsertCommandBuilder(TableName);
        foreach (BackupTaskColumn keyNumber in _dbNames.Keys)
        {
            if (BackupTaskColumn.ServerId == keyNumber) { continue; }
            dbName = keyNumber;
            TableAttributeData tableAttributeData = _dbNames[dbName];
            insertCommand.AddParameter(tableAttributeData.Name, tableAttributeData.DatabaseType);
        }
        insertCommand.BuildCommand(command);
    }
    /// <summary>
    /// Expects a command already prepared by BuildInsertCommand. The scalar result is unboxed to
    /// long?: a non-null value becomes the task's id, a null result raises SQLiteException, and a
    /// boxed value of any other type fails the cast.
    /// </summary>
    public static void InsertTask(SQLiteCommand command, ServerBackupTask serverBackupTask)
    {
        AddParameters(command, serverBackupTask);
        object execObject = command.ExecuteScalar();
        long? id = (long?)execObject;
        if (id.HasValue)
        {
            serverBackupTask.SetBackupTaskId(id.Value);
        }
        else { throw new SQLiteException("Не повезло с айди"); }
    }
    /// <summary>
    /// The only filter is equality on the server column, so QueryByKey returns the rows whose
    /// server name matches.
    /// </summary>
    public static void BuildSelectByKeyCommand(SQLiteCommand command)
    {
        WhereConditionComponent[] serverConditionComponents = {
            new WhereConditionComponent(_dbNames[BackupTaskColumn.Server].Name, _dbNames[BackupTaskColumn.Server].DatabaseType)};
        SelectCommandBuilder selectCommand = new SelectCommandBuilder(TableName);
        selectCommand.AddWhereCondition(new WhereConditionBuilder("=", serverConditionComponents));
        selectCommand.BuildCommand(command);
    }
    /// <summary>
    /// The caller owns the returned reader and must dispose it.
    /// </summary>
    public static SQLiteDataReader QueryByKey(SQLiteCommand command, string server)
    {
        CommandBuilder.GetParameter(command, _dbNames[BackupTaskColumn.Server].Name).Value = server;
        return command.ExecuteReader();
    }
    /// <summary>
    /// The SET list covers the same 14 columns as the insert. The WHERE condition also keys on the
    /// server column, so rows are found by server name and not by id.
    /// </summary>
    public static void BuildUpdateCommand(SQLiteCommand command)
    {
        BackupTaskColumn dbName = default(BackupTaskColumn);
        UpdateCommandBuilder updateCommand = new UpdateCommandBuilder(TableName);
        foreach (BackupTaskColumn keyNumber in _dbNames.Keys)
        {
            if (BackupTaskColumn.ServerId == keyNumber) { continue; }
            dbName = keyNumber;
            TableAttributeData tableAttributeData = _dbNames[dbName];
            updateCommand.AddParameter(tableAttributeData.Name, tableAttributeData.DatabaseType);
        }
        TableAttributeData serverIDTableAttribute = _dbNames[BackupTaskColumn.Server];
        updateCommand.AddWhereCondition(new WhereConditionBuilder("=", new WhereConditionComponent(serverIDTableAttribute.Name, serverIDTableAttribute.DatabaseType)));
        updateCommand.BuildCommand(command);
    }
    /// <summary>
    /// AddParameters has already set the server parameter. It is set again by name here because the
    /// WHERE match depends on it. Returns the number of rows changed, so 0 means no row had that
    /// server name.
    /// </summary>
    public static int UpdateTask(SQLiteCommand command, ServerBackupTask serverBackupTask)
    {
        AddParameters(command, serverBackupTask);
        TableAttributeData serverIDTableAttribute = _dbNames[BackupTaskColumn.Server];
        CommandBuilder.GetParameter(command, serverIDTableAttribute.Name).Value = serverBackupTask.Server;
        return command.ExecuteNonQuery();
    }
    /// <summary>
    /// Reads one row at the reader's current position into a new task. Each column is looked up by
    /// its mapped name.
    /// </summary>
    public static ServerBackupTask ReadTask(SQLiteDataReader dataReader)
    {
        long sId = CommonDBHelpers.ConvertDBValue<long>(dataReader[_dbNames[BackupTaskColumn.ServerId].Name]);
        long scId = CommonDBHelpers.ConvertDBValue<long>(dataReader[_dbNames[BackupTaskColumn.ScheduleId].Name]);
        bool windows = CommonDBHelpers.ConvertDBValue<bool>(dataReader[_dbNames[BackupTaskColumn.WindowsAuthentication].Name]);
        string _server = CommonDBHelpers.ConvertDBValue<string>(dataReader[_dbNames[BackupTaskColumn.Server].Name]);
        string _login = CommonDBHelpers.ConvertDBValue<string>(dataReader[_dbNames[BackupTaskColumn.Login].Name]);
        string _pass = CommonDBHelpers.ConvertDBValue<string>(dataReader[_dbNames[BackupTaskColumn.Password].Name]);
        IBardVisualRemotePath visualRemotePath = IBardVisualRemotePath.Wrap(CommonDBHelpers.ConvertDBValue<string>(dataReader[_dbNames[BackupTaskColumn.TargetRemotePath].Name]));
        // The cast is unchecked by default, so a stored negative value wraps: -1 becomes
        // 4294967295.
        uint _incremental = (uint)CommonDBHelpers.ConvertDBValue<long>(dataReader[_dbNames[BackupTaskColumn.MaxIncrementalBackupsAmount].Name]);
        // Compression and encryption are read through their text form and long.Parse, then turned
        // into bools, rather than through ConvertDBValue as the other columns are.
        bool _compression = ConversionHelper.LongToBool(long.Parse(dataReader[_dbNames[BackupTaskColumn.Compression].Name].ToString()));
        bool _encrypted = ConversionHelper.LongToBool(long.Parse(dataReader[_dbNames[BackupTaskColumn.Encrypted].Name].ToString()));
        bool autoAdd = CommonDBHelpers.ConvertDBValue<bool>(dataReader[_dbNames[BackupTaskColumn.AutoAdd].Name]);
        long updScheduleId = CommonDBHelpers.ConvertDBValue<long>(dataReader[_dbNames[BackupTaskColumn.UpdateScheduleId].Name]);
        long updFilterId = CommonDBHelpers.ConvertDBValue<long>(dataReader[_dbNames[BackupTaskColumn.UpdateFilterId].Name]);
        uint maxBackupsAmount = (uint)CommonDBHelpers.ConvertDBValue<long>(dataReader[_dbNames[BackupTaskColumn.MaxBackupsAmount].Name]);

        AuthenticationType serverAuthenticationType = AuthenticationType.SQL;
        if (windows)
        {
            serverAuthenticationType = AuthenticationType.Windows;
        }

        // Credentials id is the one column read with an explicit null check: DBNull gives a null
        // id, and any other value is unboxed as long.
        object credentialsIDObj = dataReader[_dbNames[BackupTaskColumn.CredentialsId].Name];
        long? credentialsID = null;
        if (credentialsIDObj != DBNull.Value)
        {
            credentialsID = (long)credentialsIDObj;
        }

		ServerBackupTask serverBackupTask = new ServerBackupTask(
			sId,
			_server,
			serverAuthenticationType,
			_login,
			_pass,
            scId,
			visualRemotePath,
			_incremental,
			_compression,
			_encrypted,
            autoAdd,
            updScheduleId,
            updFilterId,
			maxBackupsAmount,
            credentialsID
			);
		return serverBackupTask;
	}
	/// <summary>
	/// Builds a select with no WHERE condition, so ExecuteQuery returns every stored task.
	/// </summary>
	public static void BuildSelectAllCommand(SQLiteCommand command)
	{
		SelectCommandBuilder selectCommand = new SelectCommandBuilder(TableName);
		selectCommand.BuildCommand(command);
    }
    public static SQLiteDataReader ExecuteQuery(SQLiteCommand command)
    {
        return command.ExecuteReader();
    }
    /// <summary>
    /// Deletes by equality on the server column, in the same way that QueryByKey selects rows.
    /// </summary>
    internal static void BuildDeleteCommand(SQLiteCommand command)
    {
        WhereConditionComponent[] serverConditionComponents = {
            new WhereConditionComponent(_dbNames[BackupTaskColumn.Server].Name, _dbNames[BackupTaskColumn.Server].DatabaseType)};
        DeleteCommandBuilder deleteCommand = new DeleteCommandBuilder(TableName);
        deleteCommand.AddWhereCondition(new WhereConditionBuilder("=", serverConditionComponents));
        deleteCommand.BuildCommand(command);
    }
    /// <summary>
    /// Returns the number of rows removed, which is 0 when no row has that server name.
    /// </summary>
    internal static int DeleteByKey(SQLiteCommand command, string server)
    {
        CommandBuilder.GetParameter(command, _dbNames[BackupTaskColumn.Server].Name).Value = server;
        return command.ExecuteNonQuery();
    }
}
