/*
 * Binds values into prepared SQLite commands over synchronized-element rows and runs them, and
 * reads such rows back into path, status and date values. Callers supply commands whose text
 * already declares the named parameters, such as @RemotePath, @ID, @OldPath, @OldPathWithEndMark
 * and @NewPath. Each Perform method returns the affected row count.
 */
using System;
using System.Data.SQLite;
using DatabaseCommonTools;
using DatabaseCommonTools.CommandBuilders;
using RalvoRix.Paths;
using JalraNia.FunctionalSubsystems.LocalDBManagement;

namespace WelvoDor.DBHelpers
{
    class FSItemDBHelper
    {
        
        /// <summary>
        /// The LIKE pattern (with ESCAPE '\\') of every path below the given one: "/a/%" does not match "/ab", and "_"
        /// and "%" in the path match only themselves.
        /// </summary>
        protected static string BelowPathPattern(IBardVisualRemotePath remotePath)
        {
            // Backslashes are doubled first, so the escapes added after them are not doubled
            // again. For example, "/a_b" becomes "/a\_b/%", which matches "/a_b/c" but not
            // "/axb/c".
            return remotePath.FullPath.Replace("\\", "\\\\").Replace("%", "\\%").Replace("_", "\\_") + "/%";
        }

        internal static int PerformDeleteElementByRemotePathCommand(SQLiteCommand deleteCommand, IBardVisualRemotePath remotePath)
        {
            deleteCommand.Parameters["@RemotePath"].Value = remotePath.FullPath;
            return deleteCommand.ExecuteNonQuery();
        }

        internal static int PerformDeleteElementByIdCommand(SQLiteCommand deleteCommand, SynchronizedElementData removedElement)
        {
            deleteCommand.Parameters["@ID"].Value = removedElement.Id;
            return deleteCommand.ExecuteNonQuery();
        }

        protected static void ReadSingleElementData(SQLiteDataReader reader, out long? id, out long? parentId, out string localPath, 
            out string remotePath, out SynchronizationStatus status, out DateTime modificationDate, 
            out LastTransferStatus lastTransferStatus)
        {
            id = (long?) reader["ID"];
            parentId = CommonDBHelpers.ConvertDBValue<long?>(reader["ParentID"]);
            localPath = (string) reader["LocalPath"];
            remotePath = (string) reader["RemotePath"];
            modificationDate = (DateTime) reader["ModificationDate"];
            // The stored value has to be unboxed as long before it is converted to the enum,
            // because unboxing must match the boxed type exactly.
            lastTransferStatus = (LastTransferStatus) (long)reader["LastTransferStatus"];

            string dbStatus = (string)reader["Status"];
            // Only "I" maps to Ignored; every other stored value becomes Synchronized.
            status = SynchronizationStatus.Synchronized;
            if (dbStatus.Equals("I"))
                status = SynchronizationStatus.Ignored;
        }

        internal static int PerformUpdateRemotePathCommand(SQLiteCommand command, IBardVisualRemotePath oldRemotePath, IBardVisualRemotePath newRemotePath)
        {
            // Moving the root prefix is refused, because its "/%" subtree pattern would cover
            // every stored row.
            if (oldRemotePath.FullPath==IBardVisualRemotePath.FullPrefix)
                throw new WrongRemotePathException(newRemotePath,"Updating remote path prefix to other path is forbidden!");
            string oldFullPathString = oldRemotePath.FullPath + '/';
            // For example, old "/a/b" gives "/a/b/%", which matches descendants like "/a/b/c" but
            // not the sibling "/a/bc"; the exact old path is bound separately as @OldPath.
            string oldFullPathStringWithEndMark = oldFullPathString + "%";
            command.Parameters["@OldPath"].Value = oldRemotePath.FullPath;
            command.Parameters["@OldPathWithEndMark"].Value = oldFullPathStringWithEndMark;
            command.Parameters["@NewPath"].Value = newRemotePath;

            return command.ExecuteNonQuery();
        }

        internal static int PerformUpdateLocalPathAndRemotePathCommand(SQLiteCommand command, IBardVisualRemotePath oldRemotePath, 
            IBardVisualRemotePath newRemotePath, IBardLocalPath oldLocalPath, IBardLocalPath newLocalPath)
        {
            if (oldRemotePath.FullPath == IBardVisualRemotePath.FullPrefix)
                throw new WrongRemotePathException(newRemotePath, "Updating remote path prefix to other path is forbidden!");
            string oldFullPathString = oldRemotePath.FullPath + '/';
            string oldFullPathStringWithEndMark = oldFullPathString + "%";
            // Binds the same remote-path parameters as the remote-only update, plus the old and
            // new local full paths, so a single statement can rewrite both paths.
            command.Parameters["@OldPath"].Value = oldRemotePath.FullPath;
            command.Parameters["@OldPathWithEndMark"].Value = oldFullPathStringWithEndMark;
            command.Parameters["@NewPath"].Value = newRemotePath;
            command.Parameters["@OldLocalPath"].Value = oldLocalPath.FullPath;
            command.Parameters["@NewLocalPath"].Value = newLocalPath.FullPath;

            return command.ExecuteNonQuery();
        }

    }
}
