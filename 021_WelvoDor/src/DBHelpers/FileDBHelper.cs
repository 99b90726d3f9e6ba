/*
 * Builds and runs the SQLite statements for the `Files` table. They insert, update and delete file
 * rows, rewrite their paths after a move, select them by path or parent, and turn a result row
 * into a SynchronizedFileData. Most operations are split into a Prepare method and a Perform
 * method. Prepare sets the SQL text and declares typed parameters once. Perform fills those
 * parameters by their '@' names and executes, so one command object can be prepared once and
 * reused for many rows. A Perform call therefore needs a command that its matching Prepare has
 * already filled. The select methods hand back open readers for the caller to walk, usually with
 * ReadSingleFileData for each row.
 */
using System;
using System.Linq;
using DatabaseCommonTools;
using System.Data.SQLite;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using RalvoRix.Paths;
using RalvoRix;
using DatabaseCommonTools.CommandBuilders;

namespace WelvoDor.DBHelpers
{
    /// <summary>
    /// Holds only static helpers. It takes the columns shared by all element tables from
    /// FSItemDBHelper.ReadSingleElementData and reads only the file-specific ones itself.
    /// </summary>
    class FileDBHelper : FSItemDBHelper
    {
        internal static void PrepareDeleteByRemotePathCommand(SQLiteCommand deleteCommand)
        {
            // Enable recursive triggers to allow trigger chain for deleting entries in MetadataChanges table
            deleteCommand.CommandText = "PRAGMA recursive_triggers = 1; "
                                      + "DELETE FROM `Files` WHERE `RemotePath` = @RemotePath ";

            deleteCommand.Parameters.Add("@RemotePath", System.Data.DbType.String);
        }

        /// <summary>
        /// Works like the remote-path delete but is keyed on the integer primary key, which is why
        /// the parameter is declared Int64.
        /// </summary>
        internal static void PrepareDeleteByIdCommand(SQLiteCommand deleteCommand)
        {
            // Enable recursive triggers to allow trigger chain for deleting entries in MetadataChanges table
            deleteCommand.CommandText = "PRAGMA recursive_triggers = 1; "
                                      + "DELETE FROM `Files` WHERE `ID` = @ID ";

            deleteCommand.Parameters.Add("@ID", System.Data.DbType.Int64);
        }    

        /// <summary>
        /// Prepares command for insertion of new file
        /// </summary>
        /// <remarks>
        /// command with parameters are produced.
        /// </remarks>
        internal static void PrepareInsertCommand(SQLiteCommand insertFileCommand)
        {
            // The builder receives the table and the column list. PerformInsertCommand then sets
            // each value by the column name with '@' in front, so any column added here needs a
            // matching assignment there.
            var commandBuilder = new InsertCommandBuilder("Files");
            commandBuilder.AddParameter("LastTransferStatus", System.Data.DbType.Int32);
            commandBuilder.AddParameter("ParentId", System.Data.DbType.Int64);
            commandBuilder.AddParameter("LocalPath", System.Data.DbType.String);
            commandBuilder.AddParameter("RemotePath", System.Data.DbType.String);
            commandBuilder.AddParameter("Status", System.Data.DbType.String);
            commandBuilder.AddParameter("ModificationDate", System.Data.DbType.DateTime);
            commandBuilder.BuildCommand(insertFileCommand);
        }

        /// <summary>
        /// Insert new file in database.
        /// </summary>
        /// <param name="insertFileCommand">Command for insert of new file</param>
        /// <param name="fileData">Data of the file to insert</param>
        /// <returns>New element information</returns>
        /// <remarks>
        /// insertFileCommand must be formed by PrepareInsertCommand. 
        /// This is mandetory because this function is expected to be in hot path during introduction of many file events.
        /// Preparing SQL command wtih parameters once improves performance of database operations.
        /// </remarks>
        internal static long? PerformInsertCommand(SQLiteCommand insertFileCommand, SynchronizedFileData fileData)
        {
            // The enum is stored as its integer value, which is the form
            // PrepareSelectAllFailedFiles compares against.
            insertFileCommand.Parameters["@LastTransferStatus"].Value = (int)fileData.LastTransferStatus;
            insertFileCommand.Parameters["@ParentId"].Value = fileData.ParentId;
            insertFileCommand.Parameters["@LocalPath"].Value = fileData.LocalPath.FullPath;
            insertFileCommand.Parameters["@RemotePath"].Value = fileData.RemotePath.FullPath;
            // Status is stored as text through the shared converter rather than as a number.
            insertFileCommand.Parameters["@Status"].Value = SynchronizedElementData.GetStatusString(fileData.Status);
            insertFileCommand.Parameters["@ModificationDate"].Value = fileData.ModificationDate;
            // The cast accepts a null result or a boxed long; any other scalar type throws
            // InvalidCastException.
            return (long?)insertFileCommand.ExecuteScalar();
        }

        internal static void PrepareUpdateCommand(SQLiteCommand updateFileCommand)
        {
            // Every column except ID is overwritten from the data object, so the caller must pass
            // a fully filled SynchronizedFileData, not only the changed fields. Revision and
            // HashSum are not written by this statement.
            updateFileCommand.CommandText = "UPDATE `Files` SET `ParentId`=@ParentId, `LocalPath`=@LocalPath, " +
                " `RemotePath`=@RemotePath, `Status`=@Status, `ModificationDate`=@ModificationDate, `LastTransferStatus`=@LastTransferStatus " +
                " WHERE `ID`=@ID ";

            updateFileCommand.Parameters.Add("@LastTransferStatus", System.Data.DbType.Int32);
            updateFileCommand.Parameters.Add("@ParentId", System.Data.DbType.Int64);
            updateFileCommand.Parameters.Add("@LocalPath", System.Data.DbType.String);
            updateFileCommand.Parameters.Add("@RemotePath", System.Data.DbType.String);
            updateFileCommand.Parameters.Add("@Status", System.Data.DbType.String);
            updateFileCommand.Parameters.Add("@ModificationDate", System.Data.DbType.DateTime);
            updateFileCommand.Parameters.Add("@ID", System.Data.DbType.Int64);
        }

        internal static int PerformUpdateCommand(SQLiteCommand updateFileCommand, SynchronizedFileData fileData)
        {
            updateFileCommand.Parameters["@LastTransferStatus"].Value = (int)fileData.LastTransferStatus;
            updateFileCommand.Parameters["@ParentId"].Value = fileData.ParentId;
            updateFileCommand.Parameters["@LocalPath"].Value = fileData.LocalPath.FullPath;
            updateFileCommand.Parameters["@RemotePath"].Value = fileData.RemotePath.FullPath;
            updateFileCommand.Parameters["@Status"].Value = SynchronizedElementData.GetStatusString(fileData.Status);
            updateFileCommand.Parameters["@ModificationDate"].Value = fileData.ModificationDate;
            // Id selects the row. If Id is null, nothing matches, because `ID` = NULL is never
            // true in SQL, and the method returns 0.
            updateFileCommand.Parameters["@ID"].Value = fileData.Id;

            // Returns the number of changed rows: 1 when a row with that ID exists, 0 when none
            // does.
            return updateFileCommand.ExecuteNonQuery();
        }

        internal static void PrepareUpdateRemotePathCommand(SQLiteCommand command)
        {
            // Only the leading @OldPath prefix is swapped for @NewPath; the rest of the path,
            // including any later repeat of the old segment, is kept as it is.
            command.CommandText = "UPDATE `Files` SET `RemotePath` = @NewPath || substr(`RemotePath`, length(@OldPath) + 1) " +
                                  " WHERE `RemotePath` LIKE @OldPathWithEndMark OR `RemotePath` = @OldPath ";

            // The caller sets all three values. OldPathWithEndMark is the LIKE pattern that picks
            // rows below the old path, and the = @OldPath branch picks the row for the path
            // itself.
            command.Parameters.Add("@OldPath", System.Data.DbType.String);
            command.Parameters.Add("@NewPath", System.Data.DbType.String);
            command.Parameters.Add("@OldPathWithEndMark", System.Data.DbType.String);
        }

        internal static void PrepareUpdateLocalPathAndRemotePathCommand(SQLiteCommand command)
        {
            command.CommandText = "UPDATE `Files` SET `RemotePath` = @NewPath || substr(`RemotePath`, length(@OldPath) + 1), `LocalPath` = Replace(`LocalPath`, @OldLocalPath, @NewLocalPath) " +
                                  " WHERE `RemotePath` LIKE @OldPathWithEndMark OR `RemotePath` = @OldPath ";

            command.Parameters.Add("@OldPath", System.Data.DbType.String);
            command.Parameters.Add("@NewPath", System.Data.DbType.String);
            command.Parameters.Add("@OldPathWithEndMark", System.Data.DbType.String);
            command.Parameters.Add("@OldLocalPath", System.Data.DbType.String);
            command.Parameters.Add("@NewLocalPath", System.Data.DbType.String);
        }

        /// <summary>
        /// Matches LocalPath exactly; PerformSelectByLocalPathQuery supplies the value.
        /// </summary>
        internal static void PrepareSelectByLocalPathCommand(SQLiteCommand cmd)
        {
            var commandText = string.Format("SELECT * FROM `Files` WHERE `LocalPath` = @LocalPath");
            cmd.CommandText = commandText;
            cmd.Parameters.Add("@LocalPath", System.Data.DbType.String);
        }

        internal static SQLiteDataReader PerformSelectByLocalPathQuery(SQLiteCommand cmd,
            IBardLocalPath pathToElement)
        {
            cmd.Parameters["@LocalPath"].Value = pathToElement.FullPath;
            // The reader comes back open and unread; the caller must read and dispose it.
            var cmdReader = cmd.ExecuteReader();
            return cmdReader;
        }

        /// <summary>
        /// Matches RemotePath exactly and is paired with PerformSelectByRemotePathQuery.
        /// </summary>
        internal static void PrepareSelectByRemotePathCommand(SQLiteCommand cmd)
        {
            var commandText = string.Format("SELECT * FROM `Files` WHERE `RemotePath` = @RemotePath");
            cmd.CommandText = commandText;
            cmd.Parameters.Add("@RemotePath", System.Data.DbType.String);
        }

        internal static void PrepareSelectLikeRemotePathCommand(SQLiteCommand cmd)
        {
        }

        internal static SQLiteDataReader PerformSelectByRemotePathQuery(SQLiteCommand cmd, 
            IBardVisualRemotePath remotePath)
        {
            // Only the path text is bound, so the command can be rerun for each new path without
            // being prepared again.
            cmd.Parameters["@RemotePath"].Value = remotePath.FullPath;
            var cmdReader = cmd.ExecuteReader();
            return cmdReader;
        }

        internal static SQLiteDataReader PerformSelectLikeRemotePathQuery(SQLiteCommand cmd, 
            IBardVisualRemotePath remotePath)
        {
            // Unlike the other selects, this one sets its SQL text on every call and adds its two
            // parameters only the first time. That lets a fresh command be passed straight in and
            // then reused without adding duplicate parameters.
            var commandText = "SELECT * FROM `Files` WHERE `RemotePath` LIKE @RemotePath";
            // In the SQL, ESCAPE takes a single backslash (the C# literal doubles it), so a
            // backslash in the pattern makes the next % or _ literal. The OR branch matches the
            // element's own path exactly.
            cmd.CommandText = commandText + " ESCAPE '\\' OR `RemotePath` = @Path";
            if (!cmd.Parameters.Contains("@RemotePath"))
            {
                cmd.Parameters.Add("@RemotePath", System.Data.DbType.String);
                cmd.Parameters.Add("@Path", System.Data.DbType.String);
            }
            // The element itself and what lies below it; SQLite LIKE ignores ASCII case by default.
            cmd.Parameters["@RemotePath"].Value = BelowPathPattern(remotePath);
            cmd.Parameters["@Path"].Value = remotePath.FullPath;
            var cmdReader = cmd.ExecuteReader();
            return cmdReader;
        }
    
        internal static void PrepareSelectByParentIdCommand(SQLiteCommand command)
        {
            // SQLite matches column names without regard to case, so `ParentID` here refers to the
            // same column that insert and update write as ParentId.
            var commandText = string.Format("SELECT * FROM `Files` WHERE `ParentID` = @ParentId");
            command.CommandText = commandText;
            command.Parameters.Add("@ParentId", System.Data.DbType.Int64);
        }

        internal static SQLiteDataReader PerformSelectByParentIdQuery(SQLiteCommand command, long parentId)
        {
            // Returns the direct children of one parent id; rows whose ParentId is NULL are never
            // matched by =.
            command.Parameters["@ParentId"].Value = parentId;
            var reader = command.ExecuteReader();
            return reader;
        }

        /// <summary>
        /// Builds a SynchronizedFileData from the reader's current row. The caller must already
        /// have moved the reader onto a row with Read().
        /// </summary>
        internal static SynchronizedFileData ReadSingleFileData(SQLiteDataReader reader) 
        {
            long? id;
            string localPath;
            string remotePath;
            SynchronizationStatus status;
            DateTime modificationDate;
            long? parentId;
            LastTransferStatus lastTransferStatus;

            // The base helper fills the seven shared values through out parameters, and only
            // Revision and HashSum are read below.
            FSItemDBHelper.ReadSingleElementData(reader, out id, out parentId, out localPath, out remotePath,
                out status, out modificationDate, out lastTransferStatus);

            var fileData = new SynchronizedFileData(id, parentId, IBardLocalPath.Wrap(localPath),
                IBardVisualRemotePath.Wrap(remotePath), status, modificationDate, lastTransferStatus);
            // This is a direct cast, so a NULL Revision comes back as DBNull and throws
            // InvalidCastException. The column must therefore hold an integer in every row read
            // this way.
            fileData.Revision = (long)reader["Revision"];
            // HashSum goes through the shared converter rather than a plain cast.
            fileData.HashSum = CommonDBHelpers.ConvertDBValue<string>(reader["HashSum"]);

            return fileData;
        }

        internal static void PrepareUpdateModificationDateByRemotePathCommand(SQLiteCommand command)
        {
            // Matches by LIKE prefix. Perform appends % to the path, so the path itself and every
            // row whose RemotePath starts with it are updated, with ASCII case ignored.
            command.CommandText = "UPDATE `Files` SET `ModificationDate`=@ModificationDate WHERE `RemotePath` "
                + "LIKE @RemotePath";

            command.Parameters.Add("@ModificationDate", System.Data.DbType.DateTime);
            command.Parameters.Add("@RemotePath", System.Data.DbType.String);
        }

        internal static void PerformUpdateModificationDateByRemotePathCommand(SQLiteCommand updateFilesCommand,
            IBardVisualRemotePath remotePath)
        {
            // DateTime.MinValue is written to every matched row. The affected count is not
            // returned, so the caller cannot tell whether anything matched.
            updateFilesCommand.Parameters["@ModificationDate"].Value = System.DateTime.MinValue;
            updateFilesCommand.Parameters["@RemotePath"].Value = remotePath.FullPath + "%";
            updateFilesCommand.ExecuteNonQuery();
        }

        internal static void PrepareSelectAllFailedFiles(SQLiteCommand command)
        {
            // Compares against the integer form of LastTransferStatus that the insert and update
            // commands store. The command has no parameters and can be executed as built.
            command.CommandText = "SELECT * FROM `Files` WHERE LastTransferStatus = 1";
        }
    }
}
