/*
 * Reads and writes rows of the `RootNodes` table. Each row holds local and remote paths,
 * encryption, compression, ForceVSS and two-way settings, plus optional schedule, filter, database
 * and credentials ids. Read turns a result row into a RootElementData, and the other members come
 * in Prepare/Perform pairs. Prepare sets the SQL text and declares typed parameters on a command
 * once, and Perform fills them by name and executes. A Perform call therefore needs its own
 * Prepare to have run on the same command first. Schedule and filter updates and the delete find a
 * row by LocalPath, most other updates find it by RemotePath, and the schedule reassignment finds
 * rows by the old schedule id.
 */
using System;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using System.Data.SQLite;
using DatabaseCommonTools;
using DatabaseCommonTools.CommandBuilders;
using RalvoRix.Paths;
using CymeVel.DatabaseCommon;

namespace WelvoDor.DBHelpers
{
    /// <summary>
    /// Holds only static helpers. It does not derive from FSItemDBHelper, so root rows are read
    /// only by this class's own Read method.
    /// </summary>
    class RootNodeDBHelper
    {
        #region Read

        /// <summary>
        /// Maps the reader's current row into RootElementData, so the reader must already be
        /// positioned on a row. Columns read with plain casts (LocalPath, RemotePath, Encrypt,
        /// Compress, ForceVSS, TwoWaySync, IdFilter) throw InvalidCastException when NULL or of
        /// another type. Only the three ids parsed below may be NULL.
        /// </summary>
        internal static RootElementData Read(SQLiteDataReader reader)
        {
            var localPath = (string)reader["LocalPath"];
            var remotePath = (string) reader["RemotePath"];
           
            // Encrypt is kept as the raw long and passed on unconverted, whereas Compress and
            // ForceVSS become bool through LongToBool.
            var encrypted = (long)reader["Encrypt"];
            var compression = ConversionHelper.LongToBool((long) reader["Compress"]);
            var forceVSS = ConversionHelper.LongToBool((long)reader["ForceVSS"]);

            // A NULL column arrives as DBNull rather than null, so the null check alone does not
            // catch it. Its text form does not parse as a number, so TryParse fails and the id
            // stays null. A stored integer 7 instead gives the text "7" and then the value 7.
            var scheduleDbValue = reader["IdSchedule"];
            long? scheduleID = null;
            long scheduleIdTemp;
            if (scheduleDbValue != null && long.TryParse(scheduleDbValue.ToString(), out scheduleIdTemp))
            {
                scheduleID = scheduleIdTemp;
            }

            var databaseIDdbValue = reader["DatabaseID"];
            long? databaseID = null; 
            long databaseIDTemp;
            if (databaseIDdbValue != null && long.TryParse(databaseIDdbValue.ToString(), out databaseIDTemp))
            {
                databaseID = databaseIDTemp;
            }

            var credentialsIdDbValue = reader["CredentialsId"];
            int? credentialsId = null;
            int credentialsIdTemp;
            // Parsed as int, so a stored value above int.MaxValue also leaves credentialsId null
            // instead of overflowing.
            if (credentialsIdDbValue != null && int.TryParse(credentialsIdDbValue.ToString(), out credentialsIdTemp))
            {
                credentialsId = credentialsIdTemp;
            }

            // Read with a bool cast, unlike Compress and ForceVSS, which are cast to long and then
            // converted.
            bool twoWaySync = (bool)reader["TwoWaySync"];

            var rootData = new RootElementData(IBardLocalPath.Wrap(localPath), IBardVisualRemotePath.Wrap(remotePath),
                encrypted, compression, forceVSS, databaseID, scheduleID, credentialsId, twoWaySync);
            // FilterID is not among the constructor arguments used here, so it is assigned
            // afterwards.
            rootData.FilterID = (long) reader["IdFilter"];
            return rootData;
        }
        #endregion

        #region Insert

        internal static void PrepareInsertCommand(SQLiteCommand insertRootNodeCommand)
        {
            // PerformInsertCommand sets each column by its '@'-prefixed name, so the column list
            // here and the assignments there must stay in step.
            var commandBuilder = new InsertCommandBuilder("RootNodes");
            commandBuilder.AddParameter("LocalPath", System.Data.DbType.String);
            commandBuilder.AddParameter("RemotePath", System.Data.DbType.String);
            commandBuilder.AddParameter("IdSchedule", System.Data.DbType.Int64);
            commandBuilder.AddParameter("IdFilter", System.Data.DbType.String);
            commandBuilder.AddParameter("Encrypt", System.Data.DbType.String);
            commandBuilder.AddParameter("Compress", System.Data.DbType.Boolean);
            commandBuilder.AddParameter("ForceVSS", System.Data.DbType.Boolean);
            commandBuilder.AddParameter("DatabaseID", System.Data.DbType.Int64);
            commandBuilder.AddParameter("CredentialsId", System.Data.DbType.Int32);
            commandBuilder.AddParameter("TwoWaySync", System.Data.DbType.Boolean);

            commandBuilder.BuildCommand(insertRootNodeCommand);
        }

        internal static long? PerformInsertCommand(SQLiteCommand insertRootNodeCommand, RootElementData rootElement)
        {
            insertRootNodeCommand.Parameters["@LocalPath"].Value = rootElement.LocalPath.FullPath;
            insertRootNodeCommand.Parameters["@RemotePath"].Value = rootElement.TargetRemotePath.FullPath;
            // ScheduleID, DatabaseID and CredentialsId are nullable; Read maps NULL columns back
            // to null ids.
            insertRootNodeCommand.Parameters["@IdSchedule"].Value = rootElement.ScheduleID;
            insertRootNodeCommand.Parameters["@IdFilter"].Value = rootElement.FilterID;
            // Encrypted is bound as given, and Read later takes the column back as a long.
            insertRootNodeCommand.Parameters["@Encrypt"].Value = rootElement.Encrypted;
            insertRootNodeCommand.Parameters["@Compress"].Value = rootElement.Compression;
            insertRootNodeCommand.Parameters["@ForceVSS"].Value = rootElement.ForceVSS;
            insertRootNodeCommand.Parameters["@DatabaseID"].Value = rootElement.DatabaseID;
            insertRootNodeCommand.Parameters["@CredentialsId"].Value = rootElement.CredentialsId;
            insertRootNodeCommand.Parameters["@TwoWaySync"].Value = rootElement.TwoWaySync;


            // The result is null or a boxed long from the built insert; any other type throws
            // InvalidCastException.
            var newId = (long?)insertRootNodeCommand.ExecuteScalar();
            return newId;
        }
        #endregion

        #region Update

        internal static void PrepareUpdateByIdCommand(SQLiteCommand updateRootnodeCommand, string field)
        {
            // field is spliced into the SQL as both the column name and the parameter name. It
            // must therefore be a RootNodes column, and the matching Perform must set '@' + field.
            // The row is found by exact LocalPath.
            updateRootnodeCommand.CommandText = "UPDATE `RootNodes` SET `" + field + "`=@" + field + " WHERE `LocalPath`=@LocalPath ";

            // The value is declared Int64 whichever column is chosen; both callers pass id
            // columns.
            updateRootnodeCommand.Parameters.Add("@" + field, System.Data.DbType.Int64);
            updateRootnodeCommand.Parameters.Add("@LocalPath", System.Data.DbType.String);
        }

        #region UpdateSchedule

        internal static void PrepareUpdateScheduleCommand(SQLiteCommand updateRootnodeCommand)
        {
            // Produces UPDATE `RootNodes` SET `IdSchedule`=@IdSchedule WHERE
            // `LocalPath`=@LocalPath.
            PrepareUpdateByIdCommand(updateRootnodeCommand, "IdSchedule");
        }

        internal static int PerformUpdateScheduleCommand(SQLiteCommand updateRootnodeCommand, IBardLocalPath localPath, long scheduleId)
        {
            updateRootnodeCommand.Parameters["@IdSchedule"].Value = scheduleId;
            updateRootnodeCommand.Parameters["@LocalPath"].Value = localPath.FullPath;

            // This is the count of rows whose LocalPath matched, and 0 means no root has that
            // path.
            var updatedCount = updateRootnodeCommand.ExecuteNonQuery();

            return updatedCount;
        }
        #endregion

        #region UpdateFilter

        internal static void PrepareUpdateFilterCommand(SQLiteCommand updateRootnodeCommand)
        {
            // Produces the same statement for `IdFilter`, so PerformUpdateFilterCommand sets
            // @IdFilter.
            PrepareUpdateByIdCommand(updateRootnodeCommand, "IdFilter");
        }

        internal static int PerformUpdateFilterCommand(SQLiteCommand updateRootnodeCommand, IBardLocalPath localPath, long filterId)
        {
            updateRootnodeCommand.Parameters["@IdFilter"].Value = filterId;
            updateRootnodeCommand.Parameters["@LocalPath"].Value = localPath.FullPath;

            // This is the count of rows whose LocalPath matched, and 0 means no root has that
            // path.
            var updatedCount = updateRootnodeCommand.ExecuteNonQuery();

            return updatedCount;
        }
        #endregion
        #endregion

        #region Select

        internal static void PrepareSelectAllCommand(SQLiteCommand command)
        {
            // Selects every RootNodes row; PerformSelectQuery runs it without parameters.
            CommonDBHelpers.PrepareSelectAll(command, "RootNodes");
        }

        internal static SQLiteDataReader PerformSelectQuery(SQLiteCommand command)
        {
            // The open reader goes to the caller, who turns each row into RootElementData with
            // Read and then disposes the reader.
            var reader = CommonDBHelpers.PerformSelectParameterlessQuery(command);
            return reader;
        }
        #endregion

        #region SelectByLocalPath

        internal static void PrepareSelectByLocalPathCommand(SQLiteCommand command)
        {
            // Matches LocalPath exactly and is paired with PerformSelectByLocalPathQuery.
            var commandText = @"SELECT * FROM `RootNodes` WHERE `LocalPath` = @LocalPath ";
            command.CommandText = commandText;

            command.Parameters.Add("@LocalPath", System.Data.DbType.String);
        }

        internal static SQLiteDataReader PerformSelectByLocalPathQuery(SQLiteCommand command, IBardLocalPath localPath)
        {
            command.Parameters["@LocalPath"].Value = localPath.FullPath;
            // The reader is returned unread; the caller reads and disposes it.
            var reader = command.ExecuteReader();
            return reader;
        }
        #endregion

        internal static void PrepareSelectByRemotePathCommand(SQLiteCommand command)
        {
            // Matches RemotePath exactly and is paired with PerformSelectByRemotePathQuery.
            var commandText = @"SELECT * FROM `RootNodes` WHERE `RemotePath` = @RemotePath ";
            command.CommandText = commandText;

            command.Parameters.Add("@RemotePath", System.Data.DbType.String);
        }

        internal static SQLiteDataReader PerformSelectByRemotePathQuery(SQLiteCommand command, IBardVisualRemotePath remotePath)
        {
            command.Parameters["@RemotePath"].Value = remotePath.FullPath;
            var reader = command.ExecuteReader();
            return reader;
        }



        internal static void PrepareSelectWhereFilterHasId(SQLiteCommand selectRootsCommand)
        {
            var commandText = "SELECT * FROM `RootNodes` WHERE `IdFilter` = @IdFilter ";
            selectRootsCommand.CommandText = commandText;
            selectRootsCommand.Parameters.Add("@IdFilter", System.Data.DbType.String);
        }

        /// <summary>
        /// Returns an open reader over every root whose IdFilter equals filterID; it may yield no
        /// rows.
        /// </summary>
        internal static SQLiteDataReader PerformSelectWhereFilterHasId(SQLiteCommand selectRootsCommand, long filterID)
        {
            selectRootsCommand.Parameters["@IdFilter"].Value = filterID;
            var reader = selectRootsCommand.ExecuteReader();
            return reader;
        }
        internal static void PrepareSelectWhereScheduleHasId(SQLiteCommand selectRootsCommand)
        {
            var commandText = "SELECT * FROM `RootNodes` WHERE `IdSchedule` = @IdSchedule ";
            selectRootsCommand.CommandText = commandText;
            selectRootsCommand.Parameters.Add("@IdSchedule", System.Data.DbType.String);
        }

        /// <summary>
        /// Returns an open reader over every root whose IdSchedule equals scheduleId; it may yield
        /// no rows.
        /// </summary>
        internal static SQLiteDataReader PerformSelectWhereScheduleHasId(SQLiteCommand selectRootsCommand, long scheduleId)
        {
            selectRootsCommand.Parameters["@IdSchedule"].Value = scheduleId;
            var reader = selectRootsCommand.ExecuteReader();
            return reader;
        }

        #region Delete

        internal static void PrepareDeleteByLocalPathCommand(SQLiteCommand deleteCommand)
        {
            // Enable recursive triggers to allow trigger chain for deleting entries in MetadataChanges table
            deleteCommand.CommandText = "PRAGMA recursive_triggers = 1; " 
                                      + "DELETE FROM `RootNodes` WHERE `LocalPath` = @LocalPath ";


            deleteCommand.Parameters.Add("@LocalPath", System.Data.DbType.String);
        }

        internal static int PerformDeleteByLocalPathCommand(SQLiteCommand deleteCommand, RootElementData rootElement)
        {
            // Only the root's LocalPath is used; the rest of rootElement does not affect which row
            // is deleted.
            deleteCommand.Parameters["@LocalPath"].Value = rootElement.LocalPath.FullPath;

            // some changes may have been lost in the process of deleting 
            // (reflected in ModelUpdateInfo and Metadata)
            // it is considered ok because users are expected to synchronize before deleting (and fully synced filesystem should not have
            // entries in these tables)
            var deletedRows = deleteCommand.ExecuteNonQuery();

            // Returns the count reported for the DELETE, where 0 means no root had that LocalPath.
            return deletedRows;
        }
        #endregion

        #region UpdateRemotePath

        internal static void PrepareUpdateRemotePathCommand(SQLiteCommand command)
        {
            // Rewrites the path as @NewPath followed by the part of RemotePath after its first
            // length(@OldPath) characters. For example, with old '/a' and new '/b', the row '/a/x'
            // gives '/b' || substr('/a/x', 3) = '/b/x', and the row '/a' itself gives '/b'.
            command.CommandText = "UPDATE `RootNodes` SET `RemotePath` = @NewPath || substr(`RemotePath`, length(@OldPath) + 1) " +
                                  " WHERE `RemotePath` LIKE @OldPathWithEndMark OR `RemotePath` = @OldPath ";

            command.Parameters.Add("@OldPath", System.Data.DbType.String);
            command.Parameters.Add("@NewPath", System.Data.DbType.String);
            command.Parameters.Add("@OldPathWithEndMark", System.Data.DbType.String);
        }

        internal static int PerformUpdateRemotePathCommand(SQLiteCommand command, IBardVisualRemotePath oldRemotePath, IBardVisualRemotePath newRemotePath)
        {
            // Renaming the bare remote prefix is refused with WrongRemotePathException before any
            // parameter is set or any SQL runs.
            if (oldRemotePath.FullPath == IBardVisualRemotePath.FullPrefix)
            {
                throw new WrongRemotePathException(newRemotePath, "Updating remote path prefix to other path is forbidden!");
            }

            // The pattern puts '/' before '%', so old '/a' matches '/a/x' but not '/ab'. The exact
            // row '/a' comes from the = @OldPath branch instead.
            var oldRemotePathWithEnd = (oldRemotePath.FullPath + '/') + '%';
            command.Parameters["@OldPath"].Value = oldRemotePath.FullPath;
            command.Parameters["@OldPathWithEndMark"].Value = oldRemotePathWithEnd;
            command.Parameters["@NewPath"].Value = newRemotePath;

            // Returns the number of root rows rewritten, including the one equal to the old path.
            var updatedRows = command.ExecuteNonQuery();

            return updatedRows;
        }
        #endregion

        #region UpdateLocalPathAndRemotePath

        internal static void PrepareUpdateLocalPathAndRemotePathCommand(SQLiteCommand command)
        {
            // As Directories' command: rows chosen by remote path, both paths rewritten together.
            command.CommandText = "UPDATE `RootNodes` SET `RemotePath` = @NewPath || substr(`RemotePath`, length(@OldPath) + 1), " +
                " `LocalPath` = Replace(`LocalPath`, @OldLocalPath, @NewLocalPath) " +
                " WHERE `RemotePath` LIKE @OldPathWithEndMark OR `RemotePath` = @OldPath ";

            // LocalPath uses replace(), which swaps every occurrence of @OldLocalPath, while
            // RemotePath swaps only its leading part. The caller sets all five values.
            command.Parameters.Add("@OldPath", System.Data.DbType.String);
            command.Parameters.Add("@NewPath", System.Data.DbType.String);
            command.Parameters.Add("@OldPathWithEndMark", System.Data.DbType.String);
            command.Parameters.Add("@OldLocalPath", System.Data.DbType.String);
            command.Parameters.Add("@NewLocalPath", System.Data.DbType.String);
        }
        #endregion

        #region UpdateCompression

        internal static void PrepareUpdateCompressionByRemotePathCommand(SQLiteCommand command)
        {
            // Matches RemotePath exactly, so it changes at most the roots stored under that exact
            // path.
            command.CommandText = "UPDATE `RootNodes` SET `Compress`=@Compress WHERE `RemotePath`=@RemotePath ";

            command.Parameters.Add("@Compress", System.Data.DbType.Boolean);
            command.Parameters.Add("@RemotePath", System.Data.DbType.String);
        }

        internal static int PerformUpdateCompressionByRemotePathCommand(SQLiteCommand command, IBardVisualRemotePath remotePath, bool compression)
        {
            // The bool is stored as a long through BoolToLong, which matches how Read converts it
            // back with LongToBool.
            command.Parameters["@Compress"].Value = ConversionHelper.BoolToLong(compression);
            command.Parameters["@RemotePath"].Value = remotePath.FullPath;

            // Returns the count of updated rows, where 0 means no root had that remote path.
            var updatedRows = command.ExecuteNonQuery();

            return updatedRows;
        }
        #endregion

        #region UpdateForceVSS

        internal static void PrepareUpdateForceVSSCommand(SQLiteCommand command)
        {
            // Matches RemotePath exactly, like the compression update.
            command.CommandText = "UPDATE `RootNodes` SET `ForceVSS`=@ForceVSS WHERE `RemotePath`=@RemotePath ";

            command.Parameters.Add("@ForceVSS", System.Data.DbType.Boolean);
            command.Parameters.Add("@RemotePath", System.Data.DbType.String);
        }

        internal static int PerformUpdateForceVSSCommand(SQLiteCommand command, IBardVisualRemotePath remotePath, bool forceVSS)
        {
            // Stored as a long through BoolToLong, for the same round trip through LongToBool in
            // Read.
            command.Parameters["@ForceVSS"].Value = ConversionHelper.BoolToLong(forceVSS);
            command.Parameters["@RemotePath"].Value = remotePath.FullPath;

            var updatedRows = command.ExecuteNonQuery();

            return updatedRows;
        }
        #endregion

        #region UpdateDatabaseId

        internal static void PrepareUpdateDatabaseIDCommand(SQLiteCommand command)
        {
            // Matches RemotePath exactly; the new value replaces whatever DatabaseID the root
            // held.
            command.CommandText = "UPDATE `RootNodes` SET `DatabaseID`=@DatabaseID WHERE `RemotePath`=@RemotePath ";

            command.Parameters.Add("@DatabaseID", System.Data.DbType.Int64);
            command.Parameters.Add("@RemotePath", System.Data.DbType.String);
        }

        internal static int PerformUpdateDatabaseIDCommand(SQLiteCommand command, IBardVisualRemotePath remotePath, long? databaseID)
        {
            // A null databaseID is allowed, and Read maps a NULL column back to a null id.
            command.Parameters["@DatabaseID"].Value = databaseID;
            command.Parameters["@RemotePath"].Value = remotePath.FullPath;

            var updatedRows = command.ExecuteNonQuery();

            return updatedRows;
        }
        #endregion

        #region UpdateScheduleID

        internal static void PrepareUpdateRootNodesScheduleIDCommand(SQLiteCommand command)
        {
            // Moves every root from one schedule id to another in a single statement, matching on
            // the old id rather than on a path.
            command.CommandText = "UPDATE `RootNodes` SET `IdSchedule`=@ScheduleId WHERE `IdSchedule`=@ScheduleIdOld ";

            command.Parameters.Add("@ScheduleId", System.Data.DbType.Int64);
            command.Parameters.Add("@ScheduleIdOld", System.Data.DbType.Int64);
        }

        internal static void PerformUpdateRootNodesScheduleIDCommand(SQLiteCommand command, long databaseIDOld, long databaseID)
        {
            // Here databaseID is the new schedule id and databaseIDOld is the one being replaced.
            // The affected count is discarded, so no match is not reported.
            command.Parameters["@ScheduleId"].Value = databaseID;
            command.Parameters["@ScheduleIdOld"].Value = databaseIDOld;

            command.ExecuteNonQuery();
        }
        #endregion

        #region UpdateCredentialsID

        internal static void PrepareUpdateRootNodesCredentialsId(SQLiteCommand command)
        {
            // Matches RemotePath exactly and sets the credentials id of that root.
            command.CommandText = "UPDATE `RootNodes` SET `CredentialsId`=@CredentialsID WHERE `RemotePath` = @RemotePath ";

            command.Parameters.Add("@CredentialsID", System.Data.DbType.Int32);
            command.Parameters.Add("@RemotePath", System.Data.DbType.String);
        }

        internal static void PerformUpdateRootNodesCredentialsId(SQLiteCommand command, IBardVisualRemotePath remotePath, int? credentialsId)
        {
            // credentialsId may be null. Read parses the column as int and maps NULL back to null.
            // The affected count is discarded.
            command.Parameters["@CredentialsID"].Value = credentialsId;
            command.Parameters["@RemotePath"].Value = remotePath.FullPath;

            command.ExecuteNonQuery();
        }
        #endregion

    }
}
