/*
 * Maps a fixed set of backup-task attributes to the SQLite column names and DbTypes of the
 * DatabaseBackups table. It uses that mapping to build, fill and run parameterized commands on the
 * table, and to turn result rows back into DatabaseBackupTask objects. Almost every operation
 * comes as a pair: a Prepare method writes the command text and declares named parameters through
 * the command builders, and a Perform method puts values into those same parameters and executes.
 * The Prepare call must come first, and a prepared command can then be performed again and again
 * with new values. Insert and full update share SetParameters, which fills every column except the
 * id. Select methods return an open SQLiteDataReader whose rows the two Read methods convert field
 * by field.
 */
namespace WelvoDor.DBHelpers {
    using DatabaseCommonTools;
    using DatabaseCommonTools.CommandBuilders;
    using CymeVel.DatabaseCommon;
    using CymeVel.SQLServerDatabaseBackup.BackupConfiguration;
    using RalvoRix.Paths;
    using JalraNia.FunctionalSubsystems.DatabaseBackup.Interfaces;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SQLite;
    
    
    /// <summary>
    /// Класс, в котором хранится вся информация о сопоставлениях <see cref="DatabaseBackupAttribute"/>
    /// имени таблицы в базе данных CymeVel и её типу.
    /// </summary>
    public static class DatabaseBackupDBH  {
        /// <summary>
        /// The attributes a backup task is persisted with. Each member is a key of the column
        /// dictionary below, and the column name does not always match the member name:
        /// UserLoginAuthorization maps to "useLoginAuthorization" and
        /// IncrementalBackupsAmountSinceLastFull to "iBackupsAmountSinceLastFull".
        /// </summary>
        public enum DatabaseBackupAttribute {
            ID,
            ScheduleID,
            Server,
            UserLoginAuthorization,
            Login,
            Password,
            DatabaseName,
            TargetPathOnCymeVel,
            TemporaryLocalPath,
            ForceFullBackup,
            LastBackupTime,
            IncrementalBackupsAmountSinceLastFull,
            MaxIncrementalBackupsAmount,
            BackupInfoIdOnServer,
            Compression,
            LastBackupStartTime,
            Encryption,
            CredentialsId
        }
        
        /// <summary>
        /// Filled once by the static constructor and only read afterwards. Every command and reader
        /// lookup goes through it, so an attribute missing here makes the indexer throw
        /// KeyNotFoundException at the first command that needs it.
        /// </summary>
        private static readonly IDictionary<DatabaseBackupAttribute, TableAttributeData> _databaseBackupAttributesTitlesDic;

        /// <summary>
        /// Используется в запросах в SQLite базе
        /// </summary>
        public static string TableName;

        /// <summary>
        /// Runs before any member of the class is first used, so the table name and all eighteen
        /// column entries exist before any Prepare, Perform or Read method is called.
        /// </summary>
        static DatabaseBackupDBH()
        {
            // The hand-written SQL for the compression and credentials-flag updates names the
            // DatabaseBackups table literally, so changing this value alone does not redirect
            // those two statements. The schedule-id statement does concatenate this field.
            TableName = "DatabaseBackups";

            // Dictionary.Add throws on a duplicate key, so each attribute can be registered only
            // once here.
            _databaseBackupAttributesTitlesDic = new Dictionary<DatabaseBackupAttribute, TableAttributeData>();
            _databaseBackupAttributesTitlesDic.Add(DatabaseBackupAttribute.ID, new TableAttributeData("id", DbType.Int64));
            _databaseBackupAttributesTitlesDic.Add(DatabaseBackupAttribute.ScheduleID, new TableAttributeData("scheduleId", DbType.Int64));
            _databaseBackupAttributesTitlesDic.Add(DatabaseBackupAttribute.Server, new TableAttributeData("server", DbType.String));
            _databaseBackupAttributesTitlesDic.Add(DatabaseBackupAttribute.UserLoginAuthorization, new TableAttributeData("useLoginAuthorization", DbType.Boolean));
            _databaseBackupAttributesTitlesDic.Add(DatabaseBackupAttribute.Login, new TableAttributeData("login", DbType.String));
            _databaseBackupAttributesTitlesDic.Add(DatabaseBackupAttribute.Password, new TableAttributeData("password", DbType.String));
            _databaseBackupAttributesTitlesDic.Add(DatabaseBackupAttribute.DatabaseName, new TableAttributeData("dbName", DbType.String));
            _databaseBackupAttributesTitlesDic.Add(DatabaseBackupAttribute.TargetPathOnCymeVel, new TableAttributeData("targetPath", DbType.String));
            _databaseBackupAttributesTitlesDic.Add(DatabaseBackupAttribute.TemporaryLocalPath, new TableAttributeData("temporaryLocalPath", DbType.String));
            _databaseBackupAttributesTitlesDic.Add(DatabaseBackupAttribute.ForceFullBackup, new TableAttributeData("forceFullBackup", DbType.Boolean));
            _databaseBackupAttributesTitlesDic.Add(DatabaseBackupAttribute.LastBackupTime, new TableAttributeData("lastBackupTime", DbType.DateTime));
            _databaseBackupAttributesTitlesDic.Add(DatabaseBackupAttribute.IncrementalBackupsAmountSinceLastFull, new TableAttributeData("iBackupsAmountSinceLastFull", DbType.Int32));
            _databaseBackupAttributesTitlesDic.Add(DatabaseBackupAttribute.MaxIncrementalBackupsAmount, new TableAttributeData("maxIBackupsAmount", DbType.Int32));
            _databaseBackupAttributesTitlesDic.Add(DatabaseBackupAttribute.BackupInfoIdOnServer, new TableAttributeData("backupInfoIdOnServer", DbType.Int64));
            // Compression and Encryption are declared as Int64 columns although they hold flags;
            // the readers turn them back into bool through ConversionHelper.LongToBool.
            _databaseBackupAttributesTitlesDic.Add(DatabaseBackupAttribute.Compression, new TableAttributeData("compression", DbType.Int64));
            _databaseBackupAttributesTitlesDic.Add(DatabaseBackupAttribute.LastBackupStartTime, new TableAttributeData("lastBackupStartTime", DbType.DateTime));
            _databaseBackupAttributesTitlesDic.Add(DatabaseBackupAttribute.Encryption, new TableAttributeData("encryption", DbType.Int64));
            _databaseBackupAttributesTitlesDic.Add(DatabaseBackupAttribute.CredentialsId, new TableAttributeData("credentialsId", DbType.Int64));
        }
        
        /// <summary>
        /// Sets the value of the parameter named after the attribute's column. That parameter must
        /// already exist on the command, which means the matching Prepare method has run.
        /// </summary>
        private static void SetParameter(SQLiteCommand command, DatabaseBackupAttribute attribute, object value) {
            CommandBuilder.GetParameter(command, _databaseBackupAttributesTitlesDic[attribute].Name).Value = value;
        }
        
        /// <summary>
        /// Fills every column parameter of the insert and full-update commands except ID, which is
        /// 17 of the 18 attributes. Both commands must have been prepared with exactly that set of
        /// columns.
        /// </summary>
        private static void SetParameters(SQLiteCommand command, DatabaseBackupTask task) {
            SetParameter(command, DatabaseBackupAttribute.DatabaseName, task.DatabaseName);
            // Login and Password are always written as null. An insert or full update therefore
            // never stores the task's login or password, and a full update clears whatever those
            // columns held.
            SetParameter(command, DatabaseBackupAttribute.Login, null);
            SetParameter(command, DatabaseBackupAttribute.Password, null);
            SetParameter(command, DatabaseBackupAttribute.ScheduleID, task.ScheduleId);
            SetParameter(command, DatabaseBackupAttribute.Server, task.Server);
            // Only the FullPath string of the target path is stored; the readers wrap it back with
            // CymeVelVisualRemotePath.Wrap.
            SetParameter(command, DatabaseBackupAttribute.TargetPathOnCymeVel, task.TargetRemotePath.FullPath);
            SetParameter(command, DatabaseBackupAttribute.TemporaryLocalPath, task.TemporaryLocalPath);
            // The stored boolean is true only for Windows authentication. The readers map true
            // back to WindowsAuthentication and false to SQLServerAuthentication, so the round
            // trip is exact for these two types.
            SetParameter(command, DatabaseBackupAttribute.UserLoginAuthorization, task.AuthenticationType == AuthenticationType.WindowsAuthentication);
            SetParameter(command, DatabaseBackupAttribute.LastBackupTime, task.LastBackupTime);
            SetParameter(command, DatabaseBackupAttribute.ForceFullBackup, task.ForceFullBackup);
            SetParameter(command, DatabaseBackupAttribute.IncrementalBackupsAmountSinceLastFull, task.IncrementalBackupsAmountSinceLastFull);
            SetParameter(command, DatabaseBackupAttribute.MaxIncrementalBackupsAmount, task.MaxIncrementalBackupsAmount);
            SetParameter(command, DatabaseBackupAttribute.BackupInfoIdOnServer, task.BackupInfoIdOnServer);
            SetParameter(command, DatabaseBackupAttribute.Compression, task.Compression);
            SetParameter(command, DatabaseBackupAttribute.LastBackupStartTime, task.LastBackupStartTime);
            SetParameter(command, DatabaseBackupAttribute.Encryption, task.Encrypted);
            SetParameter(command, DatabaseBackupAttribute.CredentialsId, task.CredentialsId);
        }
        
        /// <summary>
        /// Builds a task from the reader's current row, looking up each column by the name held in
        /// the dictionary. The reader must already be positioned on a row, after Read returned
        /// true, and must contain all eighteen columns.
        /// </summary>
        public static DatabaseBackupTask ReadSingleBackupTask(SQLiteDataReader reader) {
            // ConvertDBValue turns each raw reader value into the requested type. Because the
            // dictionary supplies every column name, a renamed column only needs changing in the
            // static constructor.
            long id = CommonDBHelpers.ConvertDBValue<Int64>(reader[_databaseBackupAttributesTitlesDic[DatabaseBackupAttribute.ID].Name]);
            long scheduleId = CommonDBHelpers.ConvertDBValue<Int64>(reader[_databaseBackupAttributesTitlesDic[DatabaseBackupAttribute.ScheduleID].Name]);
            bool userLoginAuthorization = CommonDBHelpers.ConvertDBValue<bool>(reader[_databaseBackupAttributesTitlesDic[DatabaseBackupAttribute.UserLoginAuthorization].Name]);
            string server = CommonDBHelpers.ConvertDBValue<string>(reader[_databaseBackupAttributesTitlesDic[DatabaseBackupAttribute.Server].Name]);
            string login = CommonDBHelpers.ConvertDBValue<string>(reader[_databaseBackupAttributesTitlesDic[DatabaseBackupAttribute.Login].Name]);
            string password = CommonDBHelpers.ConvertDBValue<string>(reader[_databaseBackupAttributesTitlesDic[DatabaseBackupAttribute.Password].Name]);
            string databaseName = CommonDBHelpers.ConvertDBValue<string>(reader[_databaseBackupAttributesTitlesDic[DatabaseBackupAttribute.DatabaseName].Name]);
            string temporaryLocalPath = CommonDBHelpers.ConvertDBValue<string>(reader[_databaseBackupAttributesTitlesDic[DatabaseBackupAttribute.TemporaryLocalPath].Name]);
            string targetPath = CommonDBHelpers.ConvertDBValue<string>(reader[_databaseBackupAttributesTitlesDic[DatabaseBackupAttribute.TargetPathOnCymeVel].Name]);
            bool forceFullBackup = CommonDBHelpers.ConvertDBValue<bool>(reader[_databaseBackupAttributesTitlesDic[DatabaseBackupAttribute.ForceFullBackup].Name]);
            DateTime? lastBackupTime = CommonDBHelpers.ConvertDBValue<DateTime?>(reader[_databaseBackupAttributesTitlesDic[DatabaseBackupAttribute.LastBackupTime].Name]);
            DateTime? lastBackupStartTime = CommonDBHelpers.ConvertDBValue<DateTime?>(reader[_databaseBackupAttributesTitlesDic[DatabaseBackupAttribute.LastBackupStartTime].Name]);
            // Both counters are read as Int64 and then narrowed to uint for the task.
            uint maxIncrementBackupsAmount = (uint)CommonDBHelpers.ConvertDBValue<Int64>(reader[_databaseBackupAttributesTitlesDic[DatabaseBackupAttribute.MaxIncrementalBackupsAmount].Name]);
            uint incrementalBackupsAmountSinceLastFull = (uint)CommonDBHelpers.ConvertDBValue<Int64>(reader[_databaseBackupAttributesTitlesDic[DatabaseBackupAttribute.IncrementalBackupsAmountSinceLastFull].Name]);
            long idOnServer = CommonDBHelpers.ConvertDBValue<Int64>(reader[_databaseBackupAttributesTitlesDic[DatabaseBackupAttribute.BackupInfoIdOnServer].Name]);
            // Compression and Encryption are not read through ConvertDBValue. Their text form is
            // parsed as Int64 and then turned into bool by LongToBool.
            bool compression = ConversionHelper.LongToBool(Int64.Parse(reader[_databaseBackupAttributesTitlesDic[DatabaseBackupAttribute.Compression].Name].ToString()));
            bool encryption = ConversionHelper.LongToBool(Int64.Parse(reader[_databaseBackupAttributesTitlesDic[DatabaseBackupAttribute.Encryption].Name].ToString()));
            // Defaults to SQL Server authentication and switches to Windows authentication only
            // when the stored flag is true.
            AuthenticationType authType = AuthenticationType.SQLServerAuthentication;
            if (userLoginAuthorization) {
                authType = AuthenticationType.WindowsAuthentication;
            }

            // CredentialsId may be NULL. A DBNull value leaves credentialId null; any other value
            // is unboxed directly as long, which requires the reader to return it as a 64-bit
            // integer.
            object tmp = reader[_databaseBackupAttributesTitlesDic[DatabaseBackupAttribute.CredentialsId].Name];
            long? credentialId = null;
            if(tmp != DBNull.Value) {
                credentialId = (long)tmp;
            }
            CommonDBHelpers.ConvertDBValue<Int64>(reader[_databaseBackupAttributesTitlesDic[DatabaseBackupAttribute.ID].Name]);

            // Argument order matters here: lastBackupStartTime comes before lastBackupTime, the
            // reverse of the order in which they were read.
            DatabaseBackupTask result = new DatabaseBackupTask(
                id,
                server,
                databaseName,
                authType,
                login,
                password,
                scheduleId,
                CymeVelVisualRemotePath.Wrap(targetPath),
                temporaryLocalPath,
                lastBackupStartTime,
                lastBackupTime,
                forceFullBackup,
                maxIncrementBackupsAmount,
                idOnServer,
                compression,
                encryption,
                credentialId);
            // The incremental counter is not a constructor argument, so it is assigned to the
            // built task afterwards; without this step the stored count would not reach the task.
            result.IncrementalBackupsAmountSinceLastFull = incrementalBackupsAmountSinceLastFull;
            return result;
        }
        /// <summary>
        /// Uses the same mapping as ReadSingleBackupTask but never touches the Encryption or
        /// CredentialsId columns, so it also works on rows that lack them. The returned task always
        /// has encryption false and no credentials id.
        /// </summary>
        internal static DatabaseBackupTask ReadBackupTaskWithoutCredentials(SQLiteDataReader reader) {
            long id = CommonDBHelpers.ConvertDBValue<Int64>(reader[_databaseBackupAttributesTitlesDic[DatabaseBackupAttribute.ID].Name]);
            long scheduleId = CommonDBHelpers.ConvertDBValue<Int64>(reader[_databaseBackupAttributesTitlesDic[DatabaseBackupAttribute.ScheduleID].Name]);
            bool userLoginAuthorization = CommonDBHelpers.ConvertDBValue<bool>(reader[_databaseBackupAttributesTitlesDic[DatabaseBackupAttribute.UserLoginAuthorization].Name]);
            string server = CommonDBHelpers.ConvertDBValue<string>(reader[_databaseBackupAttributesTitlesDic[DatabaseBackupAttribute.Server].Name]);
            string login = CommonDBHelpers.ConvertDBValue<string>(reader[_databaseBackupAttributesTitlesDic[DatabaseBackupAttribute.Login].Name]);
            string password = CommonDBHelpers.ConvertDBValue<string>(reader[_databaseBackupAttributesTitlesDic[DatabaseBackupAttribute.Password].Name]);
            string databaseName = CommonDBHelpers.ConvertDBValue<string>(reader[_databaseBackupAttributesTitlesDic[DatabaseBackupAttribute.DatabaseName].Name]);
            string temporaryLocalPath = CommonDBHelpers.ConvertDBValue<string>(reader[_databaseBackupAttributesTitlesDic[DatabaseBackupAttribute.TemporaryLocalPath].Name]);
            string targetPath = CommonDBHelpers.ConvertDBValue<string>(reader[_databaseBackupAttributesTitlesDic[DatabaseBackupAttribute.TargetPathOnCymeVel].Name]);
            bool forceFullBackup = CommonDBHelpers.ConvertDBValue<bool>(reader[_databaseBackupAttributesTitlesDic[DatabaseBackupAttribute.ForceFullBackup].Name]);
            DateTime? lastBackupTime = CommonDBHelpers.ConvertDBValue<DateTime?>(reader[_databaseBackupAttributesTitlesDic[DatabaseBackupAttribute.LastBackupTime].Name]);
            DateTime? lastBackupStartTime = CommonDBHelpers.ConvertDBValue<DateTime?>(reader[_databaseBackupAttributesTitlesDic[DatabaseBackupAttribute.LastBackupStartTime].Name]);
            uint maxIncrementBackupsAmount = (uint)CommonDBHelpers.ConvertDBValue<Int64>(reader[_databaseBackupAttributesTitlesDic[DatabaseBackupAttribute.MaxIncrementalBackupsAmount].Name]);
            uint incrementalBackupsAmountSinceLastFull = (uint)CommonDBHelpers.ConvertDBValue<Int64>(reader[_databaseBackupAttributesTitlesDic[DatabaseBackupAttribute.IncrementalBackupsAmountSinceLastFull].Name]);
            long idOnServer = CommonDBHelpers.ConvertDBValue<Int64>(reader[_databaseBackupAttributesTitlesDic[DatabaseBackupAttribute.BackupInfoIdOnServer].Name]);
            bool compression = ConversionHelper.LongToBool(Int64.Parse(reader[_databaseBackupAttributesTitlesDic[DatabaseBackupAttribute.Compression].Name].ToString()));
            AuthenticationType authType = AuthenticationType.SQLServerAuthentication;
            if (userLoginAuthorization) {
                authType = AuthenticationType.WindowsAuthentication;
            }

            // The last two arguments are fixed as encryption false and credentials id null,
            // whatever the row holds.
            DatabaseBackupTask result = new DatabaseBackupTask(
                id,
                server,
                databaseName,
                authType,
                login,
                password,
                scheduleId,
                CymeVelVisualRemotePath.Wrap(targetPath),
                temporaryLocalPath,
                lastBackupStartTime,
                lastBackupTime,
                forceFullBackup,
                maxIncrementBackupsAmount,
                idOnServer,
                compression,
                false,
                null);
            // As in ReadSingleBackupTask, the stored incremental counter is assigned after
            // construction.
            result.IncrementalBackupsAmountSinceLastFull = incrementalBackupsAmountSinceLastFull;
            return result;
        }

        /// <summary>
        /// Подготавливает команду DatabaseBackup в базе данных SQlite, фотовую к выполнению
        /// <see cref="PerformInsertCommand(SQLiteCommand,DatabaseBackupTask)"/>.
        /// </summary>
        /// <param name="command">
        /// SQLiteCommand
        /// </param>
        public static void PrepareInsertCommand(SQLiteCommand command) {
            //переменная
            DatabaseBackupAttribute attribute;

            //логика формирования команды
            InsertCommandBuilder commandBuilder = new InsertCommandBuilder(TableName);

            // Every mapped column except ID becomes an insert parameter, which leaves the id to
            // the database. SetParameters later fills exactly these columns.
            foreach (DatabaseBackupAttribute i in _databaseBackupAttributesTitlesDic.Keys) {
                attribute = i;
                
                //excluded parameters
                if (attribute == DatabaseBackupAttribute.ID) {
                    continue;
                }
                
                //included parameters
                TableAttributeData value = _databaseBackupAttributesTitlesDic[attribute];
                // Each parameter is declared with the column's DbType from the dictionary; for
                // example, lastBackupTime is declared as DateTime and compression as Int64.
                commandBuilder.AddParameter(value.Name, value.DatabaseType);
            }

            // Writes the generated text and parameters into the caller's command, which can then
            // be reused for many PerformInsertCommand calls.
            commandBuilder.BuildCommand(command);
        }

        /// <summary>
        /// Выполянет команду DatabaseBackup в базе данных SQlite, предварительно подгтовленную 
        /// <see cref="PrepareInsertCommand(SQLiteCommand)"/>.
        /// </summary>
        /// <param name="command">
        /// SQLiteCommand
        /// </param>
        /// <param name="task">
        /// Информация, сохраняемая в базе
        /// </param>
        public static void PerformInsertCommand(SQLiteCommand command, DatabaseBackupTask task) {
            // The command must have been prepared by PrepareInsertCommand. SetParameters then
            // fills all 17 non-id columns from the task.
            SetParameters(command, task);
            // The first column of the first result row is taken as the new row's id, so the
            // prepared insert has to return it. A null result means no id came back.
            long? taskId = (long?)command.ExecuteScalar();
            if (taskId.HasValue) {
                // The id is narrowed to int before it is stored on the task.
                task.SetBackupTaskId((int)taskId.Value);
            } else {
                // A missing id is reported as an SQLiteException, so the caller sees a failed
                // insert instead of receiving a task without an id.
                throw new SQLiteException("ID for DatabaseBackupTask cannot be null!");
            }
        }

        /// <summary>
        /// Подготавливает команду DatabaseBackup в базе данных SQlite к выполнению 
        /// <see cref="PerformUpdateCommand(SQLiteCommand,DatabaseBackupTask)"/>.
        /// </summary>
        /// <param name="command">
        /// SQLiteCommand
        /// </param>
        public static void PrepareUpdateCommand(SQLiteCommand command) {

            //переменная
            DatabaseBackupAttribute attribute;

            //логика формирования команды
            UpdateCommandBuilder commandBuilder = new UpdateCommandBuilder(TableName);
            // Uses the same column set as the insert, each column becoming a SET item. ID is kept
            // out so that it serves only as the row selector.
            foreach (DatabaseBackupAttribute i in _databaseBackupAttributesTitlesDic.Keys) {
                attribute = i;

                //excluded parameters
                if (attribute == DatabaseBackupAttribute.ID) {
                    continue;
                }

                //included parameters
                TableAttributeData value = _databaseBackupAttributesTitlesDic[attribute];
                commandBuilder.AddParameter(value.Name, value.DatabaseType);
            }

            // The id column's name and type come from the same dictionary entry that
            // PerformUpdateCommand later uses to find the WHERE parameter.
            TableAttributeData whereParameterData = _databaseBackupAttributesTitlesDic[DatabaseBackupAttribute.ID];
            // Builds WHERE id = parameter as a single condition joined with AND;
            // PerformUpdateCommand fills it from task.BackupTaskId.
            commandBuilder.AddWhereCondition(new WhereConditionBuilder("AND", new WhereConditionComponent[] { new WhereConditionComponent(whereParameterData.Name, whereParameterData.DatabaseType) }));

            commandBuilder.BuildCommand(command);
        }

        /// <summary>
        /// Выполянет команду DatabaseBackup в базе данных SQlite, предварительно подгтовленную
        /// <see cref="PrepareUpdateCommand(SQLiteCommand)"/>.
        /// </summary>
        /// <param name="command">
        /// SQLiteCommand
        /// </param>
        /// <param name="task">
        /// Информация, сохраняемая в базе
        /// </param>
        public static int PerformUpdateCommand(SQLiteCommand command, DatabaseBackupTask task) {
            // All non-id columns are overwritten, including Login and Password, which
            // SetParameters sets to null.
            SetParameters(command, task);

            TableAttributeData whereParameterData = _databaseBackupAttributesTitlesDic[DatabaseBackupAttribute.ID];
            // The id parameter picks the row, so a task whose id matches no row updates nothing.
            CommandBuilder.GetParameter(command, whereParameterData.Name).Value = task.BackupTaskId;


            // Returns the number of changed rows: 1 when one row has that id, 0 when none does.
            return command.ExecuteNonQuery();
        }

        /// <summary>
        /// Builds a narrow update that touches only lastBackupTime, forceFullBackup and the
        /// incremental counter of the row with the given id. The other stored settings, including
        /// login and password, stay unchanged.
        /// </summary>
        internal static void PrepareUpdateLastBackupCommand(SQLiteCommand command)  {
            UpdateCommandBuilder commandBuilder = new UpdateCommandBuilder(TableName);
            TableAttributeData lastBackupTime = _databaseBackupAttributesTitlesDic[DatabaseBackupAttribute.LastBackupTime];
            TableAttributeData forceFullBackup = _databaseBackupAttributesTitlesDic[DatabaseBackupAttribute.ForceFullBackup];
            TableAttributeData incrementalBackupsAmountSinceLastFull = _databaseBackupAttributesTitlesDic[DatabaseBackupAttribute.IncrementalBackupsAmountSinceLastFull];
            TableAttributeData whereParameterData = _databaseBackupAttributesTitlesDic[DatabaseBackupAttribute.ID];

            // The parameters are declared with the same names and DbTypes the full update uses, so
            // PerformUpdateLastBackupCommand can address them by column name.
            commandBuilder.AddParameter(lastBackupTime.Name, lastBackupTime.DatabaseType);
            commandBuilder.AddParameter(forceFullBackup.Name, forceFullBackup.DatabaseType);
            commandBuilder.AddParameter(incrementalBackupsAmountSinceLastFull.Name, incrementalBackupsAmountSinceLastFull.DatabaseType);

            // Uses the same id selector as the full update.
            commandBuilder.AddWhereCondition(new WhereConditionBuilder("AND", new WhereConditionComponent[] { new WhereConditionComponent(whereParameterData.Name, whereParameterData.DatabaseType) }));

            commandBuilder.BuildCommand(command);
        }
        /// <summary>
        /// Fills the three columns declared by PrepareUpdateLastBackupCommand, plus the id, from
        /// the task. Returns the changed-row count, which is 0 when no row has the task's id.
        /// </summary>
        internal static int PerformUpdateLastBackupCommand(SQLiteCommand command, DatabaseBackupTask task) {
            TableAttributeData lastBackupTime = _databaseBackupAttributesTitlesDic[DatabaseBackupAttribute.LastBackupTime];
            TableAttributeData forceFullBackup = _databaseBackupAttributesTitlesDic[DatabaseBackupAttribute.ForceFullBackup];
            TableAttributeData incrementalBackupsAmountSinceLastFull = _databaseBackupAttributesTitlesDic[DatabaseBackupAttribute.IncrementalBackupsAmountSinceLastFull];
            TableAttributeData whereParameterData = _databaseBackupAttributesTitlesDic[DatabaseBackupAttribute.ID];

            CommandBuilder.GetParameter(command, lastBackupTime.Name).Value = task.LastBackupTime;
            CommandBuilder.GetParameter(command, forceFullBackup.Name).Value = task.ForceFullBackup;
            CommandBuilder.GetParameter(command, incrementalBackupsAmountSinceLastFull.Name).Value = task.IncrementalBackupsAmountSinceLastFull;
            CommandBuilder.GetParameter(command, whereParameterData.Name).Value = task.BackupTaskId;

            return command.ExecuteNonQuery();
        }

        /// <summary>
        /// Builds an update that rewrites scheduleId itself, so the column appears twice: once as
        /// the SET parameter and once in the WHERE condition with the "_new" suffix. The suffix
        /// keeps the two parameter names distinct.
        /// </summary>
        internal static void PrepareUpdateByScheduleIdCommand(SQLiteCommand command) 
        {
            TableAttributeData scheduleIdValue = _databaseBackupAttributesTitlesDic[DatabaseBackupAttribute.ScheduleID];
            UpdateCommandBuilder commandBuilder = new UpdateCommandBuilder(TableName);
            commandBuilder.AddParameter(scheduleIdValue.Name, scheduleIdValue.DatabaseType);
            commandBuilder.AddWhereCondition(new WhereConditionBuilder("AND", new WhereConditionComponent[] { new WhereConditionComponent(scheduleIdValue.Name, scheduleIdValue.DatabaseType, WhereConditionComponent.ComparsionType.EQUALS, "_new") }));
            commandBuilder.BuildCommand(command);

        }

        /// <summary>
        /// value is the schedule id to look for and newValue is the one to write. The suffixed
        /// "_new" parameter is the WHERE side, so it receives the old value. For example, value 5
        /// and newValue 9 move every row with scheduleId 5 to 9 and return how many rows moved.
        /// </summary>
        internal static int PerformUpdateByScheduleIdCommand(SQLiteCommand command, Int64 value, Int64 newValue) {
            TableAttributeData scheduleIdValue = _databaseBackupAttributesTitlesDic[DatabaseBackupAttribute.ScheduleID];
            CommandBuilder.GetParameter(command, scheduleIdValue.Name).Value = newValue;
            CommandBuilder.GetParameter(command, scheduleIdValue.Name, "_new").Value = value;
            return command.ExecuteNonQuery();
        }

        /// <summary>
        /// Подготавливает команду DatabaseBackup в базе данных SQlite  к выполнению 
        /// <see cref="PerformSelectAllCommand(SQLiteCommand)"/>.
        /// </summary>
        /// <param name="command">
        /// SQLiteCommand
        /// </param>
        public static void PrepareSelectAllCommand(SQLiteCommand command) {
            // Selects with only the condition backupInfoIdOnServer IS NOT NULL, so rows without a
            // server id are left out of "all".
            SelectCommandBuilder commandBuilder = new SelectCommandBuilder(TableName);
            commandBuilder
                .AddWhereCondition(new WhereConditionBuilder("AND", new WhereConditionComponent[] { CreateNotNullsWhereCondition() }));
            commandBuilder.BuildCommand(command);
        }

        /// <summary>
        /// Выполняет команду DatabaseBackup в базе данных SQlite, предварительно подгтовленную
        /// <see cref="PrepareSelectAllCommand(SQLiteCommand)"/>.
        /// </summary>
        /// <param name="command">
        /// SQLiteCommand
        /// </param>
        /// <returns>
        /// SQLiteDataReader
        /// </returns>
        public static SQLiteDataReader PerformSelectAllCommand(SQLiteCommand command) {
            // Takes no parameters. The returned reader stays open and belongs to the caller, who
            // reads its rows and disposes it.
            return command.ExecuteReader();
        }

        /// <summary>
        /// Подготавливает команду DatabaseBackup в базе данных SQlite к выполнению
        /// <see cref="PerformSelectByServerNameCommand(SQLiteCommand,string)"/>.
        /// </summary>
        /// <param name="command">
        /// SQLiteCommand
        /// </param>
        public static void PrepareSelectByServerNameCommand(SQLiteCommand command) {
            // Matches server equal to the parameter and, joined by AND, a non-null
            // backupInfoIdOnServer, so tasks without a server id are not returned.
            SelectCommandBuilder commandBuilder = new SelectCommandBuilder(TableName);
            TableAttributeData value = _databaseBackupAttributesTitlesDic[DatabaseBackupAttribute.Server];
            commandBuilder
                .AddWhereCondition(new WhereConditionBuilder("AND", new WhereConditionComponent[] { new WhereConditionComponent(value.Name, value.DatabaseType), CreateNotNullsWhereCondition() }));
            commandBuilder.BuildCommand(command);
        }

        /// <summary>
        /// Подготавливает команду DatabaseBackup в базе данных SQlite к выполнению
        /// <see cref="PerformSelectByServerNameAndDBNameCommand(SQLiteCommand,string,string)"/>.
        /// </summary>
        /// <param name="command">
        /// SQLiteCommand
        /// </param>
        public static void PrepareSelectByServerNameAndDBNameCommand(SQLiteCommand command) {
            SelectCommandBuilder commandBuilder = new SelectCommandBuilder(TableName);
            TableAttributeData value = _databaseBackupAttributesTitlesDic[DatabaseBackupAttribute.Server];
            TableAttributeData value2 = _databaseBackupAttributesTitlesDic[DatabaseBackupAttribute.DatabaseName];
            // Unlike the server-only select, this adds no IS NOT NULL condition, so rows without a
            // server id are returned too.
            commandBuilder
                .AddWhereCondition(new WhereConditionBuilder("AND", new WhereConditionComponent[] { new WhereConditionComponent(value.Name, value.DatabaseType), new WhereConditionComponent(value2.Name, value2.DatabaseType) }));
            commandBuilder.BuildCommand(command);
        }

        /// <summary>
        /// Подготавливает команду DatabaseBackup в базе данных SQlite к выполнению
        /// <see cref="PerformSelectByIdOnServerCommand(SQLiteCommand,long)"/>.
        /// </summary>
        /// <param name="command">
        /// SQLiteCommand
        /// </param>
        public static void PrepareSelectByIdOnServerCommand(SQLiteCommand command) {
            // Uses equality on backupInfoIdOnServer. Since an SQL comparison with NULL is never
            // true, only rows that have a server id can match.
            SelectCommandBuilder commandBuilder = new SelectCommandBuilder(TableName);
            TableAttributeData idOnServerValue = _databaseBackupAttributesTitlesDic[DatabaseBackupAttribute.BackupInfoIdOnServer];
            commandBuilder
                .AddWhereCondition(new WhereConditionBuilder("AND", new WhereConditionComponent[] { new WhereConditionComponent(idOnServerValue.Name, idOnServerValue.DatabaseType) }));
            commandBuilder.BuildCommand(command);
        }



        /// <summary>
        /// Builds a condition component from plain text rather than from a parameter, giving
        /// "(backupInfoIdOnServer IS NOT NULL)". It therefore needs no value in the Perform
        /// methods.
        /// </summary>
        private static WhereConditionComponent CreateNotNullsWhereCondition() {
            TableAttributeData idOnServerValue = _databaseBackupAttributesTitlesDic[DatabaseBackupAttribute.BackupInfoIdOnServer];
            return new WhereConditionComponent(string.Format("({0} IS NOT NULL)", idOnServerValue.Name));
        }

        /// <summary>
        /// Выполняет команду DatabaseBackup в базе данных SQlite, предварительно подгтовленную
        /// <see cref="PrepareSelectByServerNameCommand(SQLiteCommand)"/>.
        /// </summary>
        /// <param name="command">
        /// SQLiteCommand
        /// </param>
        /// /// <param name="serverName">
        /// Имя сервера
        /// </param>
        /// <returns>
        /// SQLiteDataReader
        /// </returns>
        public static SQLiteDataReader PerformSelectByServerNameCommand(SQLiteCommand command, string serverName) {
            // Only the server parameter is set, because the IS NOT NULL part has no parameter.
            CommandBuilder.GetParameter(command, _databaseBackupAttributesTitlesDic[DatabaseBackupAttribute.Server].Name).Value = serverName;
            return command.ExecuteReader();
        }

        /// <summary>
        /// Выполняет команду DatabaseBackup в базе данных SQlite, предварительно подгтовленную
        /// <see cref="PrepareSelectByServerNameAndDBNameCommand(SQLiteCommand)"/>.
        /// </summary>
        /// <param name="serverName">
        /// Имя сервера
        /// </param>
        /// <param name="dbName">
        /// Имя базы данных
        /// </param>
        /// <returns>
        /// SQLiteDataReader
        /// </returns>
        public static SQLiteDataReader PerformSelectByServerNameAndDBNameCommand(SQLiteCommand command, string serverName, string dbName) {
            // Both parameters must be set before execution; the reader yields every row that
            // matches both server and database name.
            CommandBuilder.GetParameter(command, _databaseBackupAttributesTitlesDic[DatabaseBackupAttribute.Server].Name).Value = serverName;
            CommandBuilder.GetParameter(command, _databaseBackupAttributesTitlesDic[DatabaseBackupAttribute.DatabaseName].Name).Value = dbName;
            return command.ExecuteReader();
        }

        
        /// <summary>
        /// Выполняет команду DatabaseBackup в базе данных SQlite, предварительно подгтовленную
        /// <see cref="PrepareSelectByIdOnServerCommand(SQLiteCommand)"/>.
        /// </summary>
        /// <param name="command">
        /// SQLiteCommand
        /// </param>
        /// /// <param name="idOnServer">
        /// Идентификатор на сервере
        /// </param>
        /// <returns>
        /// SQLiteDataReader
        /// </returns>
        public static SQLiteDataReader PerformSelectByIdOnServerCommand(SQLiteCommand command, Int64 idOnServer) {
            // Fills the single equality parameter. The reader may hold any number of rows,
            // including none.
            CommandBuilder.GetParameter(command, _databaseBackupAttributesTitlesDic[DatabaseBackupAttribute.BackupInfoIdOnServer].Name).Value = idOnServer;
            return command.ExecuteReader();
        }


        /// <summary>
        /// Подготавливает команду SelectBackupTaskById
        /// <see cref="PerformSelectByIdCommand(SQLiteCommand,long)"/>.
        /// </summary>
        /// <param name="command">
        /// SQLiteCommand
        /// </param>
        public static void PrepareSelectByIdCommand(SQLiteCommand command) {
            // Selects by the local id column, the same selector that the update and delete
            // commands use.
            SelectCommandBuilder commandBuilder = new SelectCommandBuilder(TableName);
            TableAttributeData idValue = _databaseBackupAttributesTitlesDic[DatabaseBackupAttribute.ID];
            commandBuilder
                .AddWhereCondition(new WhereConditionBuilder("AND", new WhereConditionComponent[] { new WhereConditionComponent(idValue.Name, idValue.DatabaseType) }));
            commandBuilder.BuildCommand(command);
        }

        /// <summary>
        /// Выполняет команду DatbaseBackup в базе данных SQlite, предварительно подгтовленную
        ///  <see cref="PrepareSelectByIdCommand(SQLiteCommand)"/>.
        /// </summary>
        /// <param name="command">
        /// SQLiteCommand
        /// </param>
        /// <param name="id">
        /// ID
        /// </param>
        /// <returns>
        /// SQLiteDataReader
        /// </returns>
        public static SQLiteDataReader PerformSelectByIdCommand(SQLiteCommand command, long id) {
            // For an id that no row has, the reader simply yields no rows.
            CommandBuilder.GetParameter(command, _databaseBackupAttributesTitlesDic[DatabaseBackupAttribute.ID].Name).Value = id;
            return command.ExecuteReader();
        }
        
        /// <summary>
        /// Builds a delete of the row whose id column equals the parameter that
        /// PerformDeleteByIdCommand fills.
        /// </summary>
        internal static void PrepareDeleteByIdCommand(SQLiteCommand command)
        {
            TableAttributeData idValue = _databaseBackupAttributesTitlesDic[DatabaseBackupAttribute.ID];
            DeleteCommandBuilder commandBuilder = new DeleteCommandBuilder(TableName);
            commandBuilder
                .AddWhereCondition(new WhereConditionBuilder("AND", new WhereConditionComponent[] { new WhereConditionComponent(idValue.Name, idValue.DatabaseType) }));
            commandBuilder.BuildCommand(command);
        }

        internal static int PerformDeleteByIdCommand(SQLiteCommand command, long id)
        {
            CommandBuilder.GetParameter(command, _databaseBackupAttributesTitlesDic[DatabaseBackupAttribute.ID].Name).Value = id;
            // Returns the deleted-row count, which is 0 when the id is absent.
            return command.ExecuteNonQuery();
        }

        /// <summary>
        /// Writes the SQL by hand instead of using a builder. It updates the compression flag for
        /// all rows matched by target path, database name and server, and declares the parameters
        /// that PerformUpdateRootNodeFlagCommand fills by name.
        /// </summary>
        internal static void PrepareUpdateRootNodeFlagCommand(SQLiteCommand command)
        {
            command.CommandText = "UPDATE DatabaseBackups SET compression = @compression WHERE targetPath = @server AND dbName = @dbName AND server = @login";

            SQLiteParameter param = command.Parameters.Add("@compression", DbType.Boolean);
            command.Parameters.Add("@server", DbType.String);
            command.Parameters.Add("@dbName", DbType.String);
            command.Parameters.Add("@login", DbType.String);
        }

        internal static int PerformUpdateRootNodeFlagCommand(SQLiteCommand command, CymeVelVisualRemotePath targetPath, string dbName, string login, bool compression)
        {
            // The flag is stored as an integer through BoolToLong, the form the readers turn back
            // into bool with LongToBool.
            command.Parameters["@compression"].Value = ConversionHelper.BoolToLong(compression);
            // @server receives the target path's FullPath and is matched against the targetPath
            // column; @login receives the task's server name (the callers pass the task's Server)
            // and is matched against the server column.
            command.Parameters["@server"].Value = targetPath.FullPath;
            command.Parameters["@dbName"].Value = dbName;
            command.Parameters["@login"].Value = login;
            // Every row with that target path, database name and server gets the new value, and
            // the count of those rows is returned.
            return command.ExecuteNonQuery();
        }


        /// <summary>
        /// Подготавливает команду DatabaseBackup в базе данных SQlite к выполнению 
        /// <see cref="PerformUpdateRootNodesScheduleIDCommand(SQLiteCommand,long,long)"/>.
        /// </summary>
        /// <param name="command">
        /// SQLiteCommand
        /// </param>
        public static void PrepareUpdateRootNodesScheduleIDCommand(SQLiteCommand command)
        {
            // Built by concatenating TableName. SQLite compares column names case-insensitively,
            // so scheduleID in the WHERE clause is the same scheduleId column, and the two
            // parameters keep the SET and WHERE values apart.
            command.CommandText = "UPDATE " + TableName + " SET scheduleId = @databaseID WHERE scheduleID = @databaseIDOld;";

            // Both parameters are declared as Int64, matching the scheduleId type in the
            // dictionary.
            SQLiteParameter param = command.Parameters.Add("@databaseID", DbType.Int64);
            param = command.Parameters.Add("@databaseIDOld", DbType.Int64);
        }

        /// <summary>
        /// Has the same effect as PerformUpdateByScheduleIdCommand, taking the old id first and the
        /// new id second, but it discards the changed-row count.
        /// </summary>
        public static void PerformUpdateRootNodesScheduleIDCommand(SQLiteCommand command, long databaseIDOld, long databaseID)
        {
            command.Parameters["@databaseID"].Value = databaseID;
            command.Parameters["@databaseIDOld"].Value = databaseIDOld;
            command.ExecuteNonQuery();
        }

        /// <summary>
        /// Sets the hasCredentials column, which is not among the dictionary's attributes, for the
        /// rows that match target path, database name and server.
        /// </summary>
        internal static void PrepareUpdateRootNodeAltFlagCommand(SQLiteCommand command)
        {
            command.CommandText = "UPDATE DatabaseBackups SET hasCredentials = @value WHERE targetPath = @server AND dbName = @dbName AND server = @login";

            SQLiteParameter param = command.Parameters.Add("@value", DbType.Boolean);
            command.Parameters.Add("@server", DbType.String);
            command.Parameters.Add("@dbName", DbType.String);
            command.Parameters.Add("@login", DbType.String);
        }

        /// <summary>
        /// Returns the number of rows whose hasCredentials value was set; the flag is stored as an
        /// integer through BoolToLong, like the compression flag.
        /// </summary>
        internal static int PerformUpdateRootNodeAltFlagCommand(SQLiteCommand command, CymeVelVisualRemotePath targetPath, string dbName, string login, bool hasCredentials)
        {
            // Same parameter scheme as the compression update: @server receives the target path's
            // FullPath, matched against targetPath, and @login the server name, matched against
            // server.
            command.Parameters["@value"].Value = ConversionHelper.BoolToLong(hasCredentials);
            command.Parameters["@server"].Value = targetPath.FullPath;
            command.Parameters["@dbName"].Value = dbName;
            command.Parameters["@login"].Value = login;
            return command.ExecuteNonQuery();
        }
    }
}
