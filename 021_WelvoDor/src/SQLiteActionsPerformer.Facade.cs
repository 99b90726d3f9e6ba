using System;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using JalraNia.DataElements;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using RalvoRix.Paths;
using WelvoDor.DBHelpers;

namespace WelvoDor
{
    /// <summary>
    /// The operations of ISynchronizationDatabase that the raw SQL layer lacked (they stood in the
    /// Entity Framework layer): revision and hash sum of an element, a folder by its remote id,
    /// deleting an element, moving rows to another local path, the default filter.
    /// </summary>
    partial class SQLiteActionsPerformer
    {
        internal SynchronizedFolderData GetFolderByRemoteId(long remoteId)
        {
            return PerformSimpleDatabaseAction<SynchronizedFolderData>(
                delegate(SQLiteConnection connection)
                {
                    using (SQLiteCommand command = connection.CreateCommand())
                    {
                        command.CommandText = "SELECT * FROM `Directories` WHERE `DatabaseId` = @DatabaseId LIMIT 1";
                        command.Parameters.Add("@DatabaseId", DbType.Int64).Value = remoteId;

                        using (SQLiteDataReader reader = command.ExecuteReader())
                        {
                            return reader.Read() ? DirectoryDBHelper.ReadSingleFolderData(reader) : null;
                        }
                    }
                }
            );
        }

        /// <summary>
        /// The file under the path, else the folder; nothing when neither is stored.
        /// </summary>
        internal void UpdateRevision(IBardLocalPath localPath, long revision)
        {
            UpdateElementValue("LocalPath", localPath.FullPath, "Revision", DbType.Int64, revision, true);
        }

        internal void UpdateRevision(IBardVisualRemotePath remotePath, long revision)
        {
            UpdateElementValue("RemotePath", remotePath.FullPath, "Revision", DbType.Int64, revision, true);
        }

        /// <summary>
        /// Files only; nothing when the file is not stored.
        /// </summary>
        internal void UpdateHashsum(IBardLocalPath localPath, string hashsum)
        {
            UpdateElementValue("LocalPath", localPath.FullPath, "HashSum", DbType.String, hashsum, false);
        }

        private void UpdateElementValue(string pathColumn, string path, string valueColumn, DbType valueType, object value,
            bool folderToo)
        {
            PerfromSimpleVoidDatabaseAction(
                delegate(SQLiteConnection connection)
                {
                    using (SQLiteCommand command = connection.CreateCommand())
                    {
                        command.CommandText = string.Format("UPDATE `Files` SET `{0}` = @Value WHERE `{1}` = @Path", valueColumn, pathColumn);
                        command.Parameters.Add("@Value", valueType).Value = value;
                        command.Parameters.Add("@Path", DbType.String).Value = path;

                        if (command.ExecuteNonQuery() == 0 && folderToo)
                        {
                            command.CommandText = string.Format("UPDATE `Directories` SET `{0}` = @Value WHERE `{1}` = @Path", valueColumn, pathColumn);
                            command.ExecuteNonQuery();
                        }
                    }
                }
            );
        }

        /// <summary>
        /// A folder is deleted (with what lies under it) only when all its children are ignored;
        /// otherwise InvalidOperationException. With no folder under the path the file is deleted;
        /// with neither, nothing happens.
        /// </summary>
        internal void DeleteElement(IBardLocalPath localPath)
        {
            DeleteElement(GetFolderData(localPath), () => GetFileData(localPath), localPath);
        }

        internal void DeleteElement(IBardVisualRemotePath remotePath)
        {
            DeleteElement(GetFolderData(remotePath), () => GetFileData(remotePath), remotePath);
        }

        private void DeleteElement(SynchronizedFolderData folder, Func<SynchronizedFileData> getFile, IBardPath path)
        {
            SynchronizedElementData element = folder;
            if (folder != null)
            {
                long id = (long)folder.Id;
                if (GetAllFilesData(id).Any(e => e.Status != SynchronizationStatus.Ignored) ||
                    GetAllFoldersData(id).Any(e => e.Status != SynchronizationStatus.Ignored))
                {
                    throw new InvalidOperationException(string.Format("Folder under path '{0}' is not empty!", path));
                }
            }
            else
            {
                element = getFile();
                if (element == null)
                {
                    return;
                }
            }

            PerfromSimpleVoidDatabaseAction(
                delegate(SQLiteConnection connection)
                {
                    using (SQLiteCommand command = connection.CreateCommand())
                    {
                        if (folder != null)
                        {
                            DirectoryDBHelper.PrepareDeleteByIdCommand(command);
                        }
                        else
                        {
                            FileDBHelper.PrepareDeleteByIdCommand(command);
                        }
                        FSItemDBHelper.PerformDeleteElementByIdCommand(command, element);
                    }
                }
            );
        }

        /// <summary>
        /// Rows stored under the old local path (roots, folders, files) get the new one.
        /// </summary>
        internal void Reconnect(string oldFilePath, string newFilePath)
        {
            PerformTransactionVoidDatabaseAction(
                delegate(SQLiteConnection connection, SQLiteTransaction transaction)
                {
                    foreach (string table in new[] { "RootNodes", "Directories", "Files" })
                    {
                        using (SQLiteCommand command = CreateCommandWithTransaction(connection, transaction))
                        {
                            command.CommandText = string.Format("UPDATE `{0}` SET `LocalPath` = @NewPath WHERE `LocalPath` = @OldPath", table);
                            command.Parameters.Add("@NewPath", DbType.String).Value = newFilePath;
                            command.Parameters.Add("@OldPath", DbType.String).Value = oldFilePath;
                            command.ExecuteNonQuery();
                        }
                    }
                }
            );
        }

        internal FilterData GetDefaultFilter()
        {
            return GetFilter((long)GetDefaultIdForFilters());
        }
    }
}
