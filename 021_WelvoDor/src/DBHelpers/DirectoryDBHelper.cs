/*
 * Builds and runs the SQLite commands that read and write rows of the `Directories` table.
 * Commands use a two-step pattern: a Prepare method sets the SQL text and declares typed
 * parameters once, then the matching Perform method fills in values from path objects or a
 * SynchronizedFolderData and executes. A caller can therefore reuse one prepared command for many
 * executions, but must pair each Perform with the Prepare that declared its parameters. The
 * Attributes enum, the Attribs table and GetAttributeData together let a single column be updated
 * by ID. ReadSingleFolderData turns a reader row from any of the SELECT queries back into a
 * SynchronizedFolderData.
 */
namespace WelvoDor.DBHelpers
{
    using System.Data;
    using System.Data.SQLite;
    using JalraNia.FunctionalSubsystems.LocalDBManagement;
    using RalvoRix.Paths;
    using DatabaseCommonTools.CommandBuilders;
    using DatabaseCommonTools;

    /// <summary>
    /// Stateless helper; every member is static and works only on the command or reader it is
    /// given, so the caller owns command lifetime, connection and transactions.
    /// </summary>
    internal class DirectoryDBHelper : FSItemDBHelper
    {
        /// <summary>
        /// Columns of `Directories` that PrepareUpdateAttributeCommand and
        /// PerformUpdateAttributeCommand can target. Adding a column means adding a member here, an
        /// entry in Attribs and a case in GetAttributeData.
        /// </summary>
        public enum Attributes
        {
            ID,
            ParentId,
            LocalPath,
            RemotePath,
            Status,
            LastChildRemovalDate,
            ModificationDate,
            DatabaseId,
            LastTransferStatus
        }

        /// <summary>
        /// Pairs a column name, used both in the SQL text and as the parameter name, with the
        /// DbType its parameter is declared with.
        /// </summary>
        private class AttributeData
        {
            public readonly string Name;
            public readonly DbType DatabaseType;

            public AttributeData(string name, DbType databaseType)
            {
                this.Name = name;
                this.DatabaseType = databaseType;
            }
        }

        /// <summary>
        /// One shared, read-only AttributeData per column, so GetAttributeData hands back the same
        /// instances on every call.
        /// </summary>
        private static class Attribs
        {
            public static readonly AttributeData ID = new AttributeData("ID", DbType.Int64);
            public static readonly AttributeData ParentId = new AttributeData("ParentId", DbType.Int64);
            public static readonly AttributeData LocalPath = new AttributeData("LocalPath", DbType.String);
            public static readonly AttributeData RemotePath = new AttributeData("RemotePath", DbType.String);
            public static readonly AttributeData Status = new AttributeData("Status", DbType.String);
            public static readonly AttributeData LastChildRemovalDate = new AttributeData("LastChildRemovalDate", DbType.DateTime);
            public static readonly AttributeData ModificationDate = new AttributeData("ModificationDate", DbType.DateTime);
            public static readonly AttributeData DatabaseId = new AttributeData("DatabaseId", DbType.Int64);
            public static readonly AttributeData LastTransferStatus = new AttributeData("LastTransferStatus", DbType.Int32);
        }

        #region attribute metadata access

        /// <summary>
        /// Maps an Attributes value to its column metadata. Because the SQL column name in
        /// PrepareUpdateAttributeCommand comes only from this table, no caller-supplied text
        /// reaches the statement.
        /// </summary>
        private static AttributeData GetAttributeData(Attributes attr)
        {
            switch (attr)
            {
                case Attributes.ID:
                    return Attribs.ID;
                case Attributes.DatabaseId:
                    return Attribs.DatabaseId;
                case Attributes.LastChildRemovalDate:
                    return Attribs.LastChildRemovalDate;
                case Attributes.LocalPath:
                    return Attribs.LocalPath;
                case Attributes.ModificationDate:
                    return Attribs.ModificationDate;
                case Attributes.ParentId:
                    return Attribs.ParentId;
                case Attributes.RemotePath:
                    return Attribs.RemotePath;
                case Attributes.Status:
                    return Attribs.Status;
                case Attributes.LastTransferStatus:
                    return Attribs.LastTransferStatus;
                // Reached only by values outside the declared members, for example an int cast to
                // Attributes.
                default:
                    throw new System.ArgumentException("Unknown Attribute");
            }
        }


        #endregion

        #region select by local path query

        internal static void PrepareSelectByLocalPathCommand(SQLiteCommand cmd)
        {
            var sql = "SELECT * FROM `Directories` WHERE `LocalPath` = @LocalPath";
            cmd.CommandText = sql;
            cmd.Parameters.Add("@LocalPath", DbType.String);
        }

        /// <summary>
        /// Matches on the full local path string exactly, so at most the rows stored with that
        /// precise text are returned.
        /// </summary>
        internal static SQLiteDataReader PerformSelectByLocalPathQuery(SQLiteCommand cmd, CymeVelLocalPath pathToElement)
        {
            cmd.Parameters["@LocalPath"].Value = pathToElement.FullPath;
            return cmd.ExecuteReader();
        }

        #endregion

        #region select by remote path queries

        internal static void PrepareSelectByRemotePathCommand(SQLiteCommand cmd)
        {
            var sql = @"SELECT * FROM `Directories` WHERE `RemotePath` = @RemotePath";
            cmd.CommandText = sql;
            cmd.Parameters.Add("@RemotePath", DbType.String);
        }

        internal static void PrepareSelectLikeRemotePathCommand(SQLiteCommand cmd)
        {
        }

        internal static SQLiteDataReader PerformSelectByRemotePathQuery(SQLiteCommand cmd, CymeVelVisualRemotePath remotePath)
        {
            cmd.Parameters["@RemotePath"].Value = remotePath.FullPath;
            return cmd.ExecuteReader();
        }

        /// <summary>
        /// Unlike the other Perform methods this one sets its own SQL text, so it can be given a
        /// fresh command or one it has already used.
        /// </summary>
        internal static SQLiteDataReader PerformSelectLikeRemotePathQuery(SQLiteCommand cmd, CymeVelVisualRemotePath remotePath)
        {
            var sql = "SELECT * FROM `Directories` WHERE `RemotePath` LIKE @RemotePathPattern";
            // The ESCAPE '\\' clause makes a backslash in the pattern escape the next character,
            // so wildcard characters escaped by the pattern builder are matched literally.
            cmd.CommandText = sql + " ESCAPE '\\' OR `RemotePath` = @Path";
            // Parameters are added only on the first call; later calls on the same command reuse
            // them instead of adding duplicates.
            if (!cmd.Parameters.Contains("@RemotePathPattern"))
            {
                cmd.Parameters.Add("@RemotePathPattern", DbType.String);
                cmd.Parameters.Add("@Path", DbType.String);
            }
            // The folder itself and every path below it are returned.
            cmd.Parameters["@RemotePathPattern"].Value = BelowPathPattern(remotePath);
            cmd.Parameters["@Path"].Value = remotePath.FullPath;
            return cmd.ExecuteReader();
        }

        #endregion

        #region select by parent id query

        internal static void PrepareSelectByParentIdCommand(SQLiteCommand command)
        {
            // SQLite compares column names without regard to case, so `ParentID` here refers to
            // the ParentId column.
            var sql = "SELECT * FROM `Directories` WHERE `ParentID` = @ParentId";
            command.CommandText = sql;
            command.Parameters.Add("@ParentId", DbType.Int64);
        }

        /// <summary>
        /// Returns the directories whose ParentId equals the given value, one level down only.
        /// </summary>
        internal static SQLiteDataReader PerformSelectByParentIdQuery(SQLiteCommand command, long parentId)
        {
            command.Parameters["@ParentId"].Value = parentId;
            return command.ExecuteReader();
        }

        #endregion

        #region select by local id query

        /// <summary>
        /// Prepares a lookup on the primary key, so a run returns at most one row.
        /// </summary>
        internal static void PrepareSelectById(SQLiteCommand command)
        {
            var sql = "SELECT * FROM `Directories` WHERE `ID` = @Id";
            command.CommandText = sql;
            command.Parameters.Add("@Id", DbType.Int64);
        }

        internal static SQLiteDataReader PerformSelectByIdQuery(SQLiteCommand command, long Id)
        {
            command.Parameters["@Id"].Value = Id;
            return command.ExecuteReader();
        }

        #endregion

        #region select by status query

        internal static void PrepareSelectByStatus(SQLiteCommand command)
        {
            var sql = "SELECT * FROM `Directories` WHERE `Status` = @Status";
            command.CommandText = sql;
            command.Parameters.Add("@Status", DbType.String);
        }

        /// <summary>
        /// The status enum is stored as text, so it goes through the same GetStatusString
        /// conversion used by insert and update; a mismatch there would make this query find
        /// nothing.
        /// </summary>
        internal static SQLiteDataReader PerformSelectByStatus(SQLiteCommand command, SynchronizationStatus status)
        {
            command.Parameters["@Status"].Value = SynchronizedElementData.GetStatusString(status);
            return command.ExecuteReader();
        }

        #endregion

        #region update paths query

        internal static void PrepareUpdateRemotePathCommand(SQLiteCommand command)
        {
            // The WHERE clause picks the renamed folder itself (exact match) plus every row
            // matching @OldPathWithEndMark, which the caller supplies as a LIKE pattern. Example:
            // '/A/B/C' with old '/A/B' and new '/A/X' gives '/A/X/C'; only the leading prefix changes.
            command.CommandText = "UPDATE `Directories` SET `RemotePath` = @NewPath || substr(`RemotePath`, length(@OldPath) + 1) " +
                " WHERE `RemotePath` LIKE @OldPathWithEndMark OR `RemotePath` = @OldPath ";
            // All three parameters are set by the caller. SQLite's substr is 1-based, so with
            // @OldPath '/A/B' (length 4) substr('/A/B/C', 5) yields '/C', which is appended to
            // @NewPath.
            command.Parameters.Add("@OldPath", DbType.String);
            command.Parameters.Add("@NewPath", DbType.String);
            command.Parameters.Add("@OldPathWithEndMark", DbType.String);
        }

        /// <summary>
        /// Same remote-path prefix rewrite as PrepareUpdateRemotePathCommand, with the local path
        /// of each matched row rewritten as well.
        /// </summary>
        internal static void PrepareUpdateLocalPathAndRemotePathCommand(SQLiteCommand command)
        {
            // SQLite's replace() swaps every occurrence of @OldLocalPath inside LocalPath, not
            // only a leading one, while the remote path is rebuilt by prefix length.
            command.CommandText = "UPDATE `Directories` SET `RemotePath` = @NewPath || substr(`RemotePath`, length(@OldPath) + 1), " +
                " `LocalPath` = Replace(`LocalPath`, @OldLocalPath, @NewLocalPath) " +
                " WHERE `RemotePath` LIKE @OldPathWithEndMark OR `RemotePath` = @OldPath ";

            command.Parameters.Add("@OldPath", DbType.String);
            command.Parameters.Add("@NewPath", DbType.String);
            command.Parameters.Add("@OldPathWithEndMark", DbType.String);
            command.Parameters.Add("@OldLocalPath", DbType.String);
            command.Parameters.Add("@NewLocalPath", DbType.String);
        }

        #endregion

        #region insert queries

        /// <summary>
        /// ID is left out, so SQLite assigns it for the new row. The parameter names declared here
        /// are the ones PerformInsertCommand fills by name.
        /// </summary>
        internal static void PrepareInsertCommand(SQLiteCommand insertDirectoryCommand)
        {
            var cb = new InsertCommandBuilder("Directories");
            cb.AddParameter("ParentId", DbType.Int64);
            cb.AddParameter("LocalPath", DbType.String);
            cb.AddParameter("RemotePath", DbType.String);
            cb.AddParameter("Status", DbType.String);
            cb.AddParameter("LastChildRemovalDate", DbType.DateTime);
            cb.AddParameter("ModificationDate", DbType.DateTime);
            cb.AddParameter("DatabaseId", DbType.Int64);
            cb.AddParameter("LastTransferStatus", DbType.Int32);
            cb.BuildCommand(insertDirectoryCommand);
        }

        /// <summary>
        /// Copies every stored field of folderData into the prepared parameters, converting the
        /// paths to their full strings and the status to text.
        /// </summary>
        internal static long? PerformInsertCommand(SQLiteCommand insertDirectoryCommand, SynchronizedFolderData folderData)
        {
            insertDirectoryCommand.Parameters["@ParentId"].Value = folderData.ParentId;
            insertDirectoryCommand.Parameters["@LocalPath"].Value = folderData.LocalPath.FullPath;
            insertDirectoryCommand.Parameters["@RemotePath"].Value = folderData.RemotePath.FullPath;
            insertDirectoryCommand.Parameters["@Status"].Value = SynchronizedElementData.GetStatusString(folderData.Status);
            insertDirectoryCommand.Parameters["@LastChildRemovalDate"].Value = folderData.LastChildRemovalDate;
            insertDirectoryCommand.Parameters["@ModificationDate"].Value = folderData.ModificationDate;
            insertDirectoryCommand.Parameters["@DatabaseId"].Value = folderData.DatabaseId;
            insertDirectoryCommand.Parameters["@LastTransferStatus"].Value = folderData.LastTransferStatus;
            // ExecuteScalar returns the first column of the first row the built command produces,
            // or null if there is none; unboxing to long? works only for null or a boxed long and
            // throws on any other type.
            object result = insertDirectoryCommand.ExecuteScalar();
            return (long?)result;
        }

        #endregion

        #region delete from directories queries

        /// <summary>
        /// Deletes the single row with the given primary key.
        /// </summary>
        internal static void PrepareDeleteByIdCommand(SQLiteCommand deleteCommand)
        {
            deleteCommand.CommandText = "PRAGMA recursive_triggers = 1; DELETE FROM `Directories` WHERE `ID` = @ID ";
            deleteCommand.Parameters.Add("@ID", DbType.Int64);
        }

        internal static void PrepareDeleteFromDirectoriesByRemotePathCommand(SQLiteCommand deleteCommand)
        {
            deleteCommand.CommandText = "PRAGMA recursive_triggers = 1; DELETE FROM `Directories` WHERE `RemotePath` = @RemotePath ";
            deleteCommand.Parameters.Add("@RemotePath", DbType.String);
        }

        #endregion

        #region update folder queries

        /// <summary>
        /// Overwrites every column except ID with values from a SynchronizedFolderData, selecting
        /// the row by ID.
        /// </summary>
        internal static void PrepareUpdateCommand(SQLiteCommand updateDirectoryCommand)
        {
            updateDirectoryCommand.CommandText = "UPDATE `Directories` SET `ParentId`=@ParentId, `LocalPath`=@LocalPath, "
                + " `RemotePath`=@RemotePath, `Status`=@Status, `ModificationDate`=@ModificationDate, `LastChildRemovalDate`=@LastChildRemovalDate, `DatabaseID`=@DatabaseId, `LastTransferStatus`=@LastTransferStatus "
                + " WHERE `ID`=@ID ";
            updateDirectoryCommand.Parameters.Add("@ParentId", DbType.Int64);
            updateDirectoryCommand.Parameters.Add("@LocalPath", DbType.String);
            updateDirectoryCommand.Parameters.Add("@RemotePath", DbType.String);
            updateDirectoryCommand.Parameters.Add("@Status", DbType.String);
            updateDirectoryCommand.Parameters.Add("@LastChildRemovalDate", DbType.DateTime);
            updateDirectoryCommand.Parameters.Add("@ModificationDate", DbType.DateTime);
            updateDirectoryCommand.Parameters.Add("@DatabaseId", DbType.Int64);
            updateDirectoryCommand.Parameters.Add("@LastTransferStatus", DbType.Int32);
            updateDirectoryCommand.Parameters.Add("@ID", DbType.Int64);
        }

        /// <summary>
        /// Returns the number of rows changed: 1 when a row with folderData.Id exists, 0 when none
        /// does.
        /// </summary>
        internal static int PerformUpdateCommand(SQLiteCommand updateDirectoryCommand, SynchronizedFolderData folderData)
        {
            updateDirectoryCommand.Parameters["@ParentId"].Value = folderData.ParentId;
            updateDirectoryCommand.Parameters["@LocalPath"].Value = folderData.LocalPath.FullPath;
            updateDirectoryCommand.Parameters["@RemotePath"].Value = folderData.RemotePath.FullPath;
            updateDirectoryCommand.Parameters["@Status"].Value = SynchronizedElementData.GetStatusString(folderData.Status);
            updateDirectoryCommand.Parameters["@LastChildRemovalDate"].Value = folderData.LastChildRemovalDate;
            updateDirectoryCommand.Parameters["@ModificationDate"].Value = folderData.ModificationDate;
            updateDirectoryCommand.Parameters["@ID"].Value = folderData.Id;
            updateDirectoryCommand.Parameters["@DatabaseId"].Value = folderData.DatabaseId;
            updateDirectoryCommand.Parameters["@LastTransferStatus"].Value = folderData.LastTransferStatus;

            return updateDirectoryCommand.ExecuteNonQuery();
        }

        internal static void PrepareUpdateAttributeCommand(SQLiteCommand updateCommand, Attributes attribute)
        {
            AttributeData attributeData = GetAttributeData(attribute);
            updateCommand.CommandText = string.Format("UPDATE `Directories` SET `{0}`=@{0} WHERE `ID`=@ID ", attributeData.Name);
            updateCommand.Parameters.Add("@" + attributeData.Name, attributeData.DatabaseType);
            updateCommand.Parameters.Add("@ID", DbType.Int64);
        }

        /// <summary>
        /// The attribute must be the same one the command was prepared with, because the parameter
        /// is found by the column name derived from it; value is assigned as given, without
        /// conversion.
        /// </summary>
        internal static int PerformUpdateAttributeCommand(SQLiteCommand updateCommand, Attributes attribute, long id, object value)
        {
            var attributeData = GetAttributeData(attribute);
            updateCommand.Parameters["@ID"].Value = id;
            updateCommand.Parameters["@" + attributeData.Name].Value = value;
            return updateCommand.ExecuteNonQuery();
        }

        /// <summary>
        /// Changes only LastChildRemovalDate, choosing rows by exact remote path rather than by ID.
        /// </summary>
        internal static void PrepareUpdateLCRDByRemotePath(SQLiteCommand updateDirectoryCommand)
        {
            updateDirectoryCommand.CommandText = "UPDATE `Directories` SET `LastChildRemovalDate`=@LastChildRemovalDate " +
                " WHERE `RemotePath`=@RemotePath ";
            updateDirectoryCommand.Parameters.Add("@RemotePath", DbType.String);
            updateDirectoryCommand.Parameters.Add("@LastChildRemovalDate", DbType.DateTime);
        }

        /// <summary>
        /// Returns how many rows had that exact remote path, so 0 means no directory is stored
        /// under it.
        /// </summary>
        internal static int PerformUpdateLCRDByRemotePath(SQLiteCommand updateDirectoryCommand, CymeVelVisualRemotePath remotePath, System.DateTime? lcrd)
        {
            updateDirectoryCommand.Parameters["@RemotePath"].Value = remotePath.FullPath;
            updateDirectoryCommand.Parameters["@LastChildRemovalDate"].Value = lcrd;
            return updateDirectoryCommand.ExecuteNonQuery();
        }

        #endregion

        #region read folder data

        /// <summary>
        /// Reads the current row of a reader produced by one of the SELECT * queries above; the
        /// caller must have advanced the reader to a row before calling.
        /// </summary>
        internal static SynchronizedFolderData ReadSingleFolderData(SQLiteDataReader reader)
        {
            string localPath, remotePath;
            long? id, parentId;
            SynchronizationStatus status;
            System.DateTime modificationDate;
            LastTransferStatus lastTransferStatus;
            // Columns shared with other item kinds are read by the base helper's
            // ReadSingleElementData; only the folder-specific columns are read below.
            ReadSingleElementData(reader, out id, out parentId, out localPath, out remotePath, out status, out modificationDate, out lastTransferStatus);

            // These two columns may be NULL in the table, hence the nullable target types passed
            // to ConvertDBValue.
            System.DateTime? lastChildRemovalDate = reader["LastChildRemovalDate"].ConvertDBValue<System.DateTime?>();
            long? databaseId = reader["DatabaseID"].ConvertDBValue<long?>();

            var folderData = new SynchronizedFolderData(id, parentId, CymeVelLocalPath.Wrap(localPath), CymeVelVisualRemotePath.Wrap(remotePath), status, modificationDate, lastChildRemovalDate, databaseId, lastTransferStatus);
            // Revision is read with a direct cast, so the column must be present in the result and
            // hold a non-null integer, otherwise the cast throws InvalidCastException.
            folderData.Revision = (long)reader["Revision"];
            return folderData;
        }

        #endregion

        #region update modification date

        /// <summary>
        /// Uses LIKE so that the caller-built pattern in
        /// PerformUpdateModificationDateByRemotePathCommand can cover a whole subtree in one
        /// statement.
        /// </summary>
        internal static void PrepareUpdateModificationDateByRemotePathCommand(SQLiteCommand command)
        {
            command.CommandText = "UPDATE `Directories` SET `ModificationDate`=@ModificationDate " +
                " WHERE `RemotePath` LIKE @RemotePath";
            command.Parameters.Add("@ModificationDate", DbType.DateTime);
            command.Parameters.Add("@RemotePath", DbType.String);
        }
        internal static void PerformUpdateModificationDateByRemotePathCommand(SQLiteCommand updateFoldersCommand, CymeVelVisualRemotePath remotePath)
        {
            // Every matched row gets DateTime.MinValue as its modification date rather than the
            // current time.
            updateFoldersCommand.Parameters["@ModificationDate"].Value = System.DateTime.MinValue;
            // Appending '%' turns the full path into a prefix pattern, so '/A' matches '/A' itself
            // and '/A/B', '/A/B/C' and so on below it.
            updateFoldersCommand.Parameters["@RemotePath"].Value = remotePath.FullPath + "%";
            updateFoldersCommand.ExecuteNonQuery();
        }

        #endregion

        #region select all failed directories

        /// <summary>
        /// Declares no parameters, so the command can be executed right after this call and
        /// repeated without setting any values.
        /// </summary>
        internal static void PrepareSelectAllFailedDirectories(SQLiteCommand command)
        {
            var sql = "SELECT * FROM `Directories` WHERE LastTransferStatus = 1";
            command.CommandText = sql;
        }
        #endregion
    }
}
