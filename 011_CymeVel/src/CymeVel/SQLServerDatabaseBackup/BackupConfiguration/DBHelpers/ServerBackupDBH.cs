/*
 * Maps backup task settings onto rows of an SQLite table and back. A static map pairs each setting
 * with its column name and database type. Every operation is split into a Prepare method and a
 * Perform method: Prepare builds a parameterized command from the map, and Perform fills its
 * parameters and runs it, so the matching Prepare call must come first on the same command.
 * Update, delete and one select find rows by server name, and insert writes the new row ID back
 * into the task. ReadSingleServerTask turns a row from either select into a task object.
 */
using CymeVel.DatabaseCommon;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Data;
using DatabaseCommonTools.CommandBuilders;
using DatabaseCommonTools;
using RalvoRix.Paths;

#pragma warning disable 1591
namespace CymeVel.SQLServerDatabaseBackup.BackupConfiguration.DBHelpers
{
    /// <summary>
    /// Class for database interaction with backup configuration objects
    /// </summary>
    internal class ServerBackupDBH
    {
        /// <summary>
        /// Keys for the column map. Several names differ from their column: UserLoginAuthorization
        /// is stored as LoginAuthorization, TargetPathOnCymeVel as CymeVelPath and Encryption as
        /// Encrypt, so take names from the map rather than the enum when writing SQL by hand.
        /// </summary>
        public enum DatabaseBackupAttribute { ID, ScheduleID, Server, UserLoginAuthorization, Login, Password, TargetPathOnCymeVel, MaxIncrementalBackupsAmount, Compression, Encryption, AutoAddDBs, UpdateScheduleId, UpdateFilterId, MaxBackupsOnServer, CredentialsId }

        /// <summary>
        /// Built once in the static constructor and only read afterwards. Every parameter name,
        /// reader column name and database type in this class comes from here, so renaming a column
        /// means changing only its entry.
        /// </summary>
        private static IDictionary<DatabaseBackupAttribute, TableAttributeData> attributes;

        /// <summary>
        /// Table that all commands target; the static constructor sets it before any method of the
        /// class can run.
        /// </summary>
        public static string TableName;

        static ServerBackupDBH()
        {
            TableName = "SQLServerBackups";
            attributes = new Dictionary<DatabaseBackupAttribute, TableAttributeData>();
            // ID is the row key; it is left out of the insert and update parameter lists and is
            // only read back.
            attributes.Add(DatabaseBackupAttribute.ID, new TableAttributeData("ID", DbType.Int64));
            attributes.Add(DatabaseBackupAttribute.ScheduleID, new TableAttributeData("ScheduleID", DbType.Int64));
            attributes.Add(DatabaseBackupAttribute.Server, new TableAttributeData("Server", DbType.String));
            attributes.Add(DatabaseBackupAttribute.UserLoginAuthorization, new TableAttributeData("LoginAuthorization", DbType.Boolean));
            attributes.Add(DatabaseBackupAttribute.Login, new TableAttributeData("Login", DbType.String));
            attributes.Add(DatabaseBackupAttribute.Password, new TableAttributeData("Password", DbType.String));
            attributes.Add(DatabaseBackupAttribute.TargetPathOnCymeVel, new TableAttributeData("CymeVelPath", DbType.String));
            attributes.Add(DatabaseBackupAttribute.MaxIncrementalBackupsAmount, new TableAttributeData("MaxIncrementalBackups", DbType.Int32));
            attributes.Add(DatabaseBackupAttribute.Compression, new TableAttributeData("Compression", DbType.Int64));
            attributes.Add(DatabaseBackupAttribute.Encryption, new TableAttributeData("Encrypt", DbType.Int64));
            attributes.Add(DatabaseBackupAttribute.AutoAddDBs, new TableAttributeData("AutoAddDBs", DbType.Boolean));
            attributes.Add(DatabaseBackupAttribute.UpdateScheduleId, new TableAttributeData("UpdateScheduleID", DbType.Int64));
            attributes.Add(DatabaseBackupAttribute.UpdateFilterId, new TableAttributeData("UpdateFilterID", DbType.Int64));
            attributes.Add(DatabaseBackupAttribute.MaxBackupsOnServer, new TableAttributeData("MaxBackupsOnServer", DbType.Int32));
            attributes.Add(DatabaseBackupAttribute.CredentialsId, new TableAttributeData("CredentialsId", DbType.Int64));
        }

        /// <summary>
        /// Finds the command parameter by the attribute's column name, so it only works on a
        /// command that a Prepare method has already given that parameter.
        /// </summary>
        private static void SetParameterValue(SQLiteCommand command, DatabaseBackupAttribute attribute, object value)
        {
            CommandBuilder.GetParameter(command, attributes[attribute].Name).Value = value;
        }

        private static void SetAllParametersExceptID(SQLiteCommand command, ServerBackupTask task)
        {
            // Login and Password are written as null whatever the task holds, so both insert and
            // update clear these columns.
            SetParameterValue(command, DatabaseBackupAttribute.Login, null);
            SetParameterValue(command, DatabaseBackupAttribute.Password, null);

            SetParameterValue(command, DatabaseBackupAttribute.ScheduleID, task.ScheduleId);
            SetParameterValue(command, DatabaseBackupAttribute.Server, task.Server);
            // The authentication type is stored as a flag that is true only for User;
            // ReadSingleServerTask maps false back to Windows.
            SetParameterValue(command, DatabaseBackupAttribute.UserLoginAuthorization, task.AuthenticationType == JalraNia.FunctionalSubsystems.DatabaseBackup.Interfaces.AuthenticationType.User);
            // Only the full path string is stored, and ReadSingleServerTask wraps it into a path
            // object again.
            SetParameterValue(command, DatabaseBackupAttribute.TargetPathOnCymeVel, task.TargetRemotePath.FullPath);

            SetParameterValue(command, DatabaseBackupAttribute.UserLoginAuthorization, task.AuthenticationType == JalraNia.FunctionalSubsystems.DatabaseBackup.Interfaces.AuthenticationType.User);

            SetParameterValue(command, DatabaseBackupAttribute.MaxIncrementalBackupsAmount, task.MaxIncrementalBackupsAmount);
            SetParameterValue(command, DatabaseBackupAttribute.Compression, task.Compression);
            SetParameterValue(command, DatabaseBackupAttribute.Encryption, task.Encrypted);
            SetParameterValue(command, DatabaseBackupAttribute.AutoAddDBs, task.AutoAddDBs);
            SetParameterValue(command, DatabaseBackupAttribute.UpdateScheduleId, task.UpdateScheduleId);
            SetParameterValue(command, DatabaseBackupAttribute.UpdateFilterId, task.UpdateFilterId);
            SetParameterValue(command, DatabaseBackupAttribute.MaxBackupsOnServer, task.MaxBackupsOnServer);
            SetParameterValue(command, DatabaseBackupAttribute.CredentialsId, task.CredentialsId);
        }

        #region Insert
        /// <summary>
        /// Builds an insert with one parameter per mapped column except ID, leaving ID for the
        /// database to assign.
        /// </summary>
        public static void PrepareInsertCommand(SQLiteCommand command)
        {
            InsertCommandBuilder insertCommand = new InsertCommandBuilder(TableName);

            foreach (DatabaseBackupAttribute attribute in attributes.Keys)
            {
                if (attribute == DatabaseBackupAttribute.ID) continue;
                TableAttributeData attributeData = attributes[attribute];
                insertCommand.AddParameter(attributeData.Name, attributeData.DatabaseType);
            }

            insertCommand.BuildCommand(command);
        }

        /// <summary>
        /// Runs a command built by PrepareInsertCommand and stores the returned ID in the task.
        /// </summary>
        public static void PerformInsertCommand(SQLiteCommand command, ServerBackupTask task)
        {
            SetAllParametersExceptID(command, task);
            // The scalar result is taken as the new row ID. A null result counts as a failed
            // insert and is raised as SQLiteException, and any result that is not a boxed long
            // fails the cast. On success the ID is narrowed to int for the task.
            long? lastId = (long?)command.ExecuteScalar();
            if (lastId.HasValue)
            {
                task.BackupTaskId = (int)lastId.Value;
            }
            else
                throw new SQLiteException("Error during insert operation");
        } 
        #endregion

        #region Select by server name
        /// <summary>
        /// Selects whole rows filtered on the Server column only, so every row with that server
        /// name is returned.
        /// </summary>
        public static void PrepareSelectByServerNameCommand(SQLiteCommand command)
        {
            SelectCommandBuilder selectCommand = new SelectCommandBuilder(TableName);
            TableAttributeData serverNameAttribute = attributes[DatabaseBackupAttribute.Server];
            selectCommand.AddWhereCondition(new WhereConditionBuilder("{0}", new WhereConditionComponent(serverNameAttribute.Name, serverNameAttribute.DatabaseType)));
            selectCommand.BuildCommand(command);
        }

        /// <summary>
        /// Returns an open reader that the caller should dispose after reading rows with
        /// ReadSingleServerTask. A server with no stored task gives a reader with no rows.
        /// </summary>
        public static SQLiteDataReader PerformSelectByServerNameCommand(SQLiteCommand command, string serverName)
        {
            CommandBuilder.GetParameter(command, attributes[DatabaseBackupAttribute.Server].Name).Value = serverName;
            SQLiteDataReader reader = command.ExecuteReader();
            return reader;
        } 
        #endregion

        #region Update
        /// <summary>
        /// Sets every mapped column except ID and picks the row by the Server column, so a task's
        /// server name acts as its key for updates.
        /// </summary>
        public static void PrepareUpdateCommand(SQLiteCommand command)
        {
            UpdateCommandBuilder updateCommand = new UpdateCommandBuilder(TableName);

            foreach (DatabaseBackupAttribute attribute in attributes.Keys)
            {
                if (attribute == DatabaseBackupAttribute.ID) continue;

                TableAttributeData attributeData = attributes[attribute];
                updateCommand.AddParameter(attributeData.Name, attributeData.DatabaseType);
            }

            {
                TableAttributeData serverNameAttribute = attributes[DatabaseBackupAttribute.Server];
                updateCommand.AddWhereCondition(new WhereConditionBuilder("{0}", new WhereConditionComponent(serverNameAttribute.Name, serverNameAttribute.DatabaseType)));
            }

            updateCommand.BuildCommand(command);
        }

        public static int PerformUpdateCommand(SQLiteCommand command, ServerBackupTask task)
        {
            SetAllParametersExceptID(command, task);

            {
                TableAttributeData serverNameAttribute = attributes[DatabaseBackupAttribute.Server];
                // This value and the Server value set above both use the Server column name and
                // task.Server. The row is therefore found by the task's own server name, and that
                // name is not changed. The returned count is 0 when no row has that server.
                CommandBuilder.GetParameter(command, serverNameAttribute.Name).Value = task.Server;
            }

            return command.ExecuteNonQuery();
        } 
        #endregion

        /// <summary>
        /// Reads the reader's current row, so the caller must have called Read first. Columns are
        /// found by name, so the select must return every mapped column.
        /// </summary>
        public static ServerBackupTask ReadSingleServerTask(SQLiteDataReader reader)
        {
            {
                long taskId = CommonDBHelpers.ConvertDBValue<long>(reader[attributes[DatabaseBackupAttribute.ID].Name]);
                long scheduleId = CommonDBHelpers.ConvertDBValue<long>(reader[attributes[DatabaseBackupAttribute.ScheduleID].Name]);
                bool useUserAuthentication = CommonDBHelpers.ConvertDBValue<bool>(reader[attributes[DatabaseBackupAttribute.UserLoginAuthorization].Name]);
                string targetServer = CommonDBHelpers.ConvertDBValue<string>(reader[attributes[DatabaseBackupAttribute.Server].Name]);
                string userName = CommonDBHelpers.ConvertDBValue<string>(reader[attributes[DatabaseBackupAttribute.Login].Name]);
                string userPassword = CommonDBHelpers.ConvertDBValue<string>(reader[attributes[DatabaseBackupAttribute.Password].Name]);
                CymeVelVisualRemotePath targetPath = CymeVelVisualRemotePath.Wrap(CommonDBHelpers.ConvertDBValue<string>(reader[attributes[DatabaseBackupAttribute.TargetPathOnCymeVel].Name]));
                // Both counts are read as long and cast to uint.
                uint maxIncrementalBackupsAmount = (uint)CommonDBHelpers.ConvertDBValue<long>(reader[attributes[DatabaseBackupAttribute.MaxIncrementalBackupsAmount].Name]);
                // Compression and Encryption are parsed from their text form and converted through
                // LongToBool. A NULL in either column becomes an empty string and makes long.Parse
                // throw.
                bool compression = ConversionHelper.LongToBool(long.Parse(reader[attributes[DatabaseBackupAttribute.Compression].Name].ToString()));
                bool encryption = ConversionHelper.LongToBool(long.Parse(reader[attributes[DatabaseBackupAttribute.Encryption].Name].ToString()));
                bool autoAdd = CommonDBHelpers.ConvertDBValue<bool>(reader[attributes[DatabaseBackupAttribute.AutoAddDBs].Name]);
                long updateScheduleId = CommonDBHelpers.ConvertDBValue<long>(reader[attributes[DatabaseBackupAttribute.UpdateScheduleId].Name]);
                long updateFilterId = CommonDBHelpers.ConvertDBValue<long>(reader[attributes[DatabaseBackupAttribute.UpdateFilterId].Name]);
                uint maxBackupsOnServer = (uint)CommonDBHelpers.ConvertDBValue<long>(reader[attributes[DatabaseBackupAttribute.MaxBackupsOnServer].Name]);
                // For example, LoginAuthorization stored as true gives User, and false gives
                // Windows.
                JalraNia.FunctionalSubsystems.DatabaseBackup.Interfaces.AuthenticationType authenticationType = JalraNia.FunctionalSubsystems.DatabaseBackup.Interfaces.AuthenticationType.Windows;
                if (useUserAuthentication)
                    authenticationType = JalraNia.FunctionalSubsystems.DatabaseBackup.Interfaces.AuthenticationType.User;
                // CredentialsId is the only column read with an explicit null check. DBNull gives
                // a null ID, and any other value must be a boxed long for the unboxing cast to
                // succeed.
                object credentialsIdObject = reader[attributes[DatabaseBackupAttribute.CredentialsId].Name];
                long? credentialsId = null;
                if (credentialsIdObject != DBNull.Value)
                    credentialsId = (long)credentialsIdObject;
                ServerBackupTask task = new ServerBackupTask(taskId, targetServer, authenticationType, userName, userPassword, scheduleId, targetPath, maxIncrementalBackupsAmount, compression, encryption, autoAdd, updateScheduleId, updateFilterId, maxBackupsOnServer, credentialsId);
                return task;
            }
        }

        #region Select all servers
        /// <summary>
        /// Builds a select with no filter, so it returns every stored task.
        /// </summary>
        public static void PrepareSelectAllServersCommand(SQLiteCommand command)
        {
            SelectCommandBuilder selectCommand = new SelectCommandBuilder(TableName);
            selectCommand.BuildCommand(command);
        }

        /// <summary>
        /// The caller owns the returned reader, reads each row with ReadSingleServerTask and should
        /// dispose it afterwards.
        /// </summary>
        public static SQLiteDataReader PerformSelectAllServersCommand(SQLiteCommand command)
        {
            return command.ExecuteReader();
        } 
        #endregion

        /// <summary>
        /// Deletes by server name only, so all rows that share that name are removed together.
        /// </summary>
        internal static void PrepareDeleteCommand(SQLiteCommand cmd)
        {
            DeleteCommandBuilder deleteCommand = new DeleteCommandBuilder(TableName);
            TableAttributeData serverNameAttribute = attributes[DatabaseBackupAttribute.Server];
            deleteCommand.AddWhereCondition(new WhereConditionBuilder("{0}", new WhereConditionComponent(serverNameAttribute.Name, serverNameAttribute.DatabaseType)));
            deleteCommand.BuildCommand(cmd);
        }

        /// <summary>
        /// Returns the number of deleted rows, which is 0 when the server has no stored task.
        /// </summary>
        internal static int PerformDeleteCommand(SQLiteCommand command, string server)
        {
            CommandBuilder.GetParameter(command, attributes[DatabaseBackupAttribute.Server].Name).Value = server;
            return command.ExecuteNonQuery();
        }
    }
}
