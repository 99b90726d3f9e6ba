/*
 * Reads and writes the synchronization records kept in SQLite. Those records are file and folder
 * rows linked by ParentId and root-node rows that mark the top of each synchronized tree, plus
 * filters, schedules with their triggers, credentials, snapshots, working copies and tracking
 * data. Each operation hands a delegate to the base class's PerformSimpleDatabaseAction,
 * PerfromSimpleVoidDatabaseAction or transaction variants, and the static DBHelper classes
 * prepare, bind and run the SQL. Multi-step changes such as adding, moving, renaming or removing
 * elements and saving schedules enlist their commands in one transaction through
 * CreateCommandWithTransaction. Path lookups try the file table before the folder table, and the
 * throwing variants raise ElementNotFoundException where the plain lookups return null.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using RalvoRix.Paths;
using JalraNia.FunctionalSubsystems.WorkingCopies;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using DeferredSynchronizationData = JalraNia.DataElements.DeferredSynchronizationData;
using SnapshotData = JalraNia.DataElements.SnapshotData;
using WorkingCopyData = JalraNia.DataElements.WorkingCopyData;
using CredentialsData = JalraNia.DataElements.CredentialsData;
using SnapshotUsageData = JalraNia.DataElements.SnapshotUsageData;
using USNJournalTrackingData = JalraNia.DataElements.USNJournalTrackingData;
using DatabaseCommonTools;
using WelvoDor.DBHelpers;
using JalraNia.DataElements;
using System.Runtime.Serialization.Formatters.Binary;
using JalraNia.TaskScheduler;
using CymeVel.DatabaseCommon.Schedule;
using CymeVel.DatabaseCommon;
using JalraNia.FunctionalSubsystems.DatabaseBackup;
// Schedule also names 010's class in CymeVel.DatabaseCommon.Schedule: the schedules kept here are the scheduler's.
using Schedule = JalraNia.TaskScheduler.Schedule;

namespace WelvoDor
{
    partial class SQLiteActionsPerformer : SQLiteActionPerformerHelper
    {
        /// <summary>
        /// Message format for the not-found exceptions thrown by the path lookups. {0} receives the
        /// full local or remote path that matched no row; the same path text is also passed as the
        /// exception's condition.
        /// </summary>
        private const string SQLAP_NoElementWithPath = "There is no element in database under path: {0}";
        /// <summary>
        /// formatter serializes schedules and triggers in SerializeToByteArray, and the other two
        /// formatters turn the stored blobs back into objects in DeserializeToTrigger and
        /// DeserializeToSchedule. So the bytes written by InsertOrUpdateSchedule are exactly what
        /// GetTriggerById and GetSchedule decode later.
        /// </summary>
        private BinaryFormatter formatter = new BinaryFormatter();
        private BinaryFormatter triggerDeserializer = new BinaryFormatter();
        private BinaryFormatter scheduleDeserializer = new BinaryFormatter();

        /// <summary>
        /// Created in the constructor with the same connection provider and the same
        /// ScheduleDBHelper instance this class holds. GetAllSchedules simply forwards to it.
        /// </summary>
        private ScheduleActionPerformer<ScheduleData> ScheduleActionPerformer
        {
            get; set;
        }
        private ScheduleDBHelper ScheduleDBHelper
        {
            get; set;
        }
        private ScheduleTriggersDBHelper ScheduleTriggersDBHelper
        {
            get; set;
        }
        /// <summary>
        /// Shared by every filter operation below: listing, lookup by id, insert, update, delete
        /// and the default-id query. Those operations prepare their commands through this one
        /// instance.
        /// </summary>
        public FilterDBHelper FilterDBHelper
        {
            get; set;
        }

        /// <summary>
        /// The provider goes to the base class, which the database-action helpers use for their
        /// connections. ScheduleDBHelper is created before ScheduleActionPerformer because the
        /// performer receives that exact instance.
        /// </summary>
        public SQLiteActionsPerformer(ISQLiteConnectionProvider connectionProvider)
            : base(connectionProvider)
        {
            ScheduleDBHelper = new ScheduleDBHelper();
            ScheduleTriggersDBHelper = new ScheduleTriggersDBHelper();
            ScheduleActionPerformer = new ScheduleActionPerformer<ScheduleData>(connectionProvider, ScheduleDBHelper);
            FilterDBHelper = new FilterDBHelper();
        }


        /// <summary>
        /// The four existence checks differ from the Get...By... methods only in returning false
        /// instead of throwing. Each one queries a single table, so a path stored as a folder makes
        /// FileExistsInDatabase false and the reverse.
        /// </summary>
        public bool FileExistsInDatabase(IBardVisualRemotePath remotePath)
        {
            SynchronizedFileData fileData = GetFileData(remotePath);

            return fileData != null;
        }


        public bool FolderExistsInDatabase(IBardVisualRemotePath remotePath)
        {
            SynchronizedFolderData folderData = GetFolderData(remotePath);

            return folderData != null;
        }


        public bool FileExistsInDatabase(IBardLocalPath localPath)
        {
            SynchronizedFileData fileData = GetFileData(localPath);

            return fileData != null;
        }


        public bool FolderExistsInDatabase(IBardLocalPath localPath)
        {
            SynchronizedFolderData folderData = GetFolderData(localPath);

            return folderData != null;
        }


        /// <summary>
        /// Returns true as soon as the deferred-synchronization query for remotePath yields a first
        /// row; the remaining rows are not read. The result is captured in a local from inside the
        /// delegate because the void action has no return value of its own.
        /// </summary>
        public bool DefferedSynchronizationsExists(IBardVisualRemotePath remotePath)
        {
            bool retValue = false;
            // The reader and command are disposed by the using blocks before the flag is returned,
            // whether a row was found or not.
            PerfromSimpleVoidDatabaseAction(
                delegate(SQLiteConnection connection)
                {
                    using (SQLiteCommand deferredCommand = connection.CreateCommand())
                    {
                        WorkingCopyDBHelper.PrepareSelectDefferedByRemotePathCommand(deferredCommand);

                        using (SQLiteDataReader reader = WorkingCopyDBHelper.PerformSelectDefferedByRemotePathCommand(deferredCommand, remotePath))
                        {
                            if (reader.Read())
                            {
                                retValue = true;
                            }
                        }
                    }
                }
            );

            return retValue;
        }


        /// <summary>
        /// These private lookups read at most one row and return null when the query yields
        /// nothing. The public throwing wrappers, the existence checks and GetElementData are all
        /// built on them. If several rows matched, the first one the query returns would win.
        /// </summary>
        private SynchronizedFolderData GetFolderData(IBardVisualRemotePath remotePath)
        {
            return PerformSimpleDatabaseAction<SynchronizedFolderData>(
                delegate(SQLiteConnection connection)
                {
                    SynchronizedFolderData retValue = null;

                    using (SQLiteCommand folderCommand = connection.CreateCommand())
                    {
                        DirectoryDBHelper.PrepareSelectByRemotePathCommand(folderCommand);

                        using (SQLiteDataReader reader = DirectoryDBHelper.PerformSelectByRemotePathQuery(folderCommand, remotePath))
                        {
                            if (reader.Read())
                            {
                                retValue = DirectoryDBHelper.ReadSingleFolderData(reader);
                            }
                        }
                    }

                    return retValue;
                }
            );
        }


        /// <summary>
        /// Same pattern over the file table, keyed by remote path; ReadSingleFileData maps the
        /// current reader row into a SynchronizedFileData.
        /// </summary>
        private SynchronizedFileData GetFileData(IBardVisualRemotePath remotePath)
        {
            return PerformSimpleDatabaseAction<SynchronizedFileData>(
                delegate(SQLiteConnection connection)
                {
                    SynchronizedFileData retValue = null;

                    using (SQLiteCommand fileCommand = connection.CreateCommand())
                    {
                        FileDBHelper.PrepareSelectByRemotePathCommand(fileCommand);

                        using (SQLiteDataReader reader = FileDBHelper.PerformSelectByRemotePathQuery(fileCommand, remotePath))
                        {
                            if (reader.Read())
                            {
                                retValue = FileDBHelper.ReadSingleFileData(reader);
                            }
                        }
                    }

                    return retValue;
                }
            );
        }


        /// <summary>
        /// Local-path twin of the remote lookup above. It prepares the local-path select on the
        /// folder table and returns null when nothing matches.
        /// </summary>
        private SynchronizedFolderData GetFolderData(IBardLocalPath localPath)
        {
            return PerformSimpleDatabaseAction<SynchronizedFolderData>(
                delegate(SQLiteConnection con)
                {
                    SynchronizedFolderData retValue = null;

                    using (SQLiteCommand folderCommand = con.CreateCommand())
                    {
                        DirectoryDBHelper.PrepareSelectByLocalPathCommand(folderCommand);

                        using (SQLiteDataReader reader = DirectoryDBHelper.PerformSelectByLocalPathQuery(folderCommand, localPath))
                        {
                            if (reader.Read())
                            {
                                retValue = DirectoryDBHelper.ReadSingleFolderData(reader);
                            }
                        }
                    }

                    return retValue;
                }
            );
        }


        /// <summary>
        /// Local-path lookup in the file table. GetElementData(IBardLocalPath) calls it first,
        /// before falling back to the folder table.
        /// </summary>
        private SynchronizedFileData GetFileData(IBardLocalPath localPath)
        {
            return PerformSimpleDatabaseAction<SynchronizedFileData>(
                delegate(SQLiteConnection connection)
                {
                    SynchronizedFileData retValue = null;

                    using (SQLiteCommand fileCommand = connection.CreateCommand())
                    {
                        FileDBHelper.PrepareSelectByLocalPathCommand(fileCommand);

                        using (SQLiteDataReader reader = FileDBHelper.PerformSelectByLocalPathQuery(fileCommand, localPath))
                        {
                            if (reader.Read())
                            {
                                retValue = FileDBHelper.ReadSingleFileData(reader);
                            }
                        }
                    }

                    return retValue;
                }
            );
        }


        /// <summary>
        /// Files are tried before folders, so if both tables held the same local path the file row
        /// would be returned. The result is null only when neither table has a match, which costs
        /// two queries.
        /// </summary>
        private SynchronizedElementData GetElementData(IBardLocalPath localPath)
        {
            SynchronizedElementData retValue = GetFileData(localPath);

            if (retValue == null)
            {
                retValue = GetFolderData(localPath);
            }

            return retValue;
        }


        /// <summary>
        /// Remote-path counterpart with the same order: the file table first, then the folder
        /// table, and null when neither matches.
        /// </summary>
        private SynchronizedElementData GetElementData(IBardVisualRemotePath remotePath)
        {
            SynchronizedElementData retValue = GetFileData(remotePath);

            if (retValue == null)
            {
                retValue = GetFolderData(remotePath);
            }

            return retValue;
        }

        /// <summary>
        /// Finds root nodes nested under root by comparing full remote paths as strings. Every
        /// root-node row is loaded first, then filtered in memory.
        /// </summary>
        public ICollection<ISynchronizationRoot> GetSynchronizationRootChildren(IBardVisualRemotePath root)
        {
            ICollection<RootElementData> roots = GetAll<RootElementData>(
                RootNodeDBHelper.PrepareSelectAllCommand, RootNodeDBHelper.Read);

            ICollection<ISynchronizationRoot> children = new List<ISynchronizationRoot>(); ;

            string rootPath = root.FullPath;
            foreach (RootElementData rootElement in roots)
            {
                string synchronizationRootStr = rootElement.TargetRemotePath.FullPath;
                // An ordinal prefix test on the FullPath text; equal length is excluded so root
                // does not list itself. Example with root '/backup': '/backup/docs' is kept,
                // '/backup' fails the length test, and '/other' fails the prefix test.
                if ((synchronizationRootStr.Length > rootPath.Length) && rootPath == synchronizationRootStr.Substring(0, rootPath.Length))
                {
                    children.Add(rootElement);
                }
            }

            return children;
        }


        /// <summary>
        /// Loads every root-node row. The add, move, rename and remove operations below use this
        /// list to find the root that sits above a path.
        /// </summary>
        public ICollection<RootElementData> GetSynchronizationRootElements()
        {
            ICollection<RootElementData> roots = GetAll<RootElementData>(
                RootNodeDBHelper.PrepareSelectAllCommand, RootNodeDBHelper.Read);

            return roots;
        }


        /// <summary>
        /// Finds root element for given local path. If given root element does not exist, throws exception.
        /// </summary>
        /// <param name="localPath"></param>
        /// <returns></returns>
        public RootElementData GetRootNodeWithExceptionThrowing(IBardLocalPath localPath)
        {
            RootElementData rootNode = GetRootNode(localPath);

            // Tagged DBTable.RootNode so callers can tell a missing root-node row from a missing
            // file or folder row. The full path serves both as the condition and as the message
            // argument.
            ThrowElementNotFoundExceptionIfIsNull(rootNode, ElementNotFoundException.DBTable.RootNode, localPath.FullPath,
                string.Format(SQLAP_NoElementWithPath, localPath.FullPath));

            return rootNode;
        }


        public RootElementData GetRootNodeWithExceptionThrowing(IBardVisualRemotePath remotePath)
        {
            RootElementData rootNode = GetRootNode(remotePath);

            ThrowElementNotFoundExceptionIfIsNull(rootNode, ElementNotFoundException.DBTable.RootNode, remotePath.FullPath,
                string.Format(SQLAP_NoElementWithPath, remotePath.FullPath));

            return rootNode;
        }

        /// <summary>
        /// Non-throwing counterpart of GetRootNodeWithExceptionThrowing: rootNode is null exactly
        /// when false is returned.
        /// </summary>
        public bool TryToGetRootNode(IBardLocalPath localPath, out RootElementData rootNode)
        {
            rootNode = GetRootNode(localPath);

            if (rootNode == null)
                return false;

            return true;
        }

        public bool TryToGetRootNode(IBardVisualRemotePath remotePath, out RootElementData rootNode)
        {
            rootNode = GetRootNode(remotePath);

            if (rootNode == null)
                return false;

            return true;
        }

        /// <summary>
        /// Queries the root-node table by remote path and reads only the first row. It returns null
        /// when the query yields nothing, which the public methods turn into false or an exception.
        /// </summary>
        private RootElementData GetRootNode(IBardVisualRemotePath remotePath)
        {
            return PerformSimpleDatabaseAction<RootElementData>(
                delegate(SQLiteConnection connection)
                {
                    RootElementData rootNode = null;

                    using (SQLiteCommand rootNodeCommand = connection.CreateCommand())
                    {
                        RootNodeDBHelper.PrepareSelectByRemotePathCommand(rootNodeCommand);

                        using (SQLiteDataReader reader = RootNodeDBHelper.PerformSelectByRemotePathQuery(rootNodeCommand, remotePath))
                        {
                            if (reader.Read())
                            {
                                rootNode = RootNodeDBHelper.Read(reader);
                            }
                        }
                    }

                    return rootNode;
                }
            );
        }

        /// <summary>
        /// Local-path variant of the root-node lookup. FindParentRootNode relies on it, through
        /// GetRootNodeWithExceptionThrowing, to turn a top folder into its root.
        /// </summary>
        private RootElementData GetRootNode(IBardLocalPath localPath)
        {
            return PerformSimpleDatabaseAction<RootElementData>(
                delegate(SQLiteConnection connection)
                {
                    RootElementData rootNode = null;

                    using (SQLiteCommand rootNodeCommand = connection.CreateCommand())
                    {
                        RootNodeDBHelper.PrepareSelectByLocalPathCommand(rootNodeCommand);

                        using (SQLiteDataReader reader = RootNodeDBHelper.PerformSelectByLocalPathQuery(rootNodeCommand, localPath))
                        {
                            if (reader.Read())
                            {
                                rootNode = RootNodeDBHelper.Read(reader);
                            }
                        }
                    }

                    return rootNode;
                }
            );
        }

        /// <summary>
        /// Same lookup as the private GetFileData, but a missing row raises
        /// ElementNotFoundException tagged DBTable.File instead of returning null.
        /// </summary>
        public SynchronizedFileData GetFileDataByLocalPath(IBardLocalPath pathToElement)
        {
            SynchronizedFileData retValue = GetFileData(pathToElement);

            ThrowElementNotFoundExceptionIfIsNull(retValue, ElementNotFoundException.DBTable.File,
                pathToElement.FullPath, string.Format(SQLAP_NoElementWithPath, pathToElement.FullPath));

            return retValue;
        }

        public SynchronizedFileData GetFileDataByRemotePath(IBardVisualRemotePath remotePath)
        {
            SynchronizedFileData retValue = GetFileData(remotePath);

            ThrowElementNotFoundExceptionIfIsNull(retValue, ElementNotFoundException.DBTable.File,
                remotePath.FullPath, string.Format(SQLAP_NoElementWithPath, remotePath.FullPath));

            return retValue;
        }


        /// <summary>
        /// The parent must exist as a folder row: GetFolderDataByLocalPath throws if the path is
        /// missing or stored only as a file. Its Id then filters by ParentId, so only direct
        /// children come back, not the whole subtree. The cast from long? throws if the folder
        /// object carries no Id.
        /// </summary>
        public ICollection<SynchronizedFileData> GetAllFilesDataByLocalPath(IBardLocalPath pathToParentDirectory)
        {
            SynchronizedFolderData parentDirectory = GetFolderDataByLocalPath(pathToParentDirectory);

            return GetAllFilesData((long)parentDirectory.Id);
        }

        /// <summary>
        /// Remote-path variant with the same rules: the parent must be a stored folder, and only
        /// files whose ParentId equals its Id are returned.
        /// </summary>
        public ICollection<SynchronizedFileData> GetAllFilesDataByRemotePath(IBardVisualRemotePath remotePathToParentDirectory)
        {
            SynchronizedFolderData parentDirectory = GetFolderDataByRemotePath(remotePathToParentDirectory);

            return GetAllFilesData((long)parentDirectory.Id);
        }


        /// <summary>
        /// Throwing wrapper over the folder-table lookup, tagged DBTable.Folder. A path stored only
        /// as a file fails here too.
        /// </summary>
        public SynchronizedFolderData GetFolderDataByLocalPath(IBardLocalPath pathToElement)
        {
            SynchronizedFolderData retValue = GetFolderData(pathToElement);

            ThrowElementNotFoundExceptionIfIsNull(retValue, ElementNotFoundException.DBTable.Folder,
                pathToElement.FullPath, string.Format(SQLAP_NoElementWithPath, pathToElement.FullPath));

            return retValue;
        }


        public SynchronizedFolderData GetFolderDataByRemotePath(IBardVisualRemotePath remotePath)
        {
            SynchronizedFolderData retValue = GetFolderData(remotePath);

            ThrowElementNotFoundExceptionIfIsNull(retValue, ElementNotFoundException.DBTable.Folder,
                remotePath.FullPath, string.Format(SQLAP_NoElementWithPath, remotePath.FullPath));

            return retValue;
        }


        /// <summary>
        /// Direct child folders of the given folder, found by ParentId. Deeper descendants are not
        /// included.
        /// </summary>
        public ICollection<SynchronizedFolderData> GetAllFoldersDataByLocalPath(IBardLocalPath pathToParentDirectory)
        {
            SynchronizedFolderData parentDirectory = GetFolderDataByLocalPath(pathToParentDirectory);

            return GetAllFoldersData((long)parentDirectory.Id);
        }


        public ICollection<SynchronizedFolderData> GetAllFoldersDataByRemotePath(IBardVisualRemotePath remotePathToParentDirectory)
        {
            SynchronizedFolderData parentDirectory = GetFolderDataByRemotePath(remotePathToParentDirectory);

            return GetAllFoldersData((long)parentDirectory.Id);
        }


        /// <summary>
        /// Returns every folder with the given status, in the order the query returns them. The
        /// list is empty, not null, when none match.
        /// </summary>
        public ICollection<SynchronizedFolderData> GetAllFoldersByStatus(SynchronizationStatus status)
        {
            List<SynchronizedFolderData> folders = new List<SynchronizedFolderData>();

            PerfromSimpleVoidDatabaseAction(
                delegate(SQLiteConnection connection)
                {
                    using (SQLiteCommand selectCommand = connection.CreateCommand())
                    {
                        DirectoryDBHelper.PrepareSelectByStatus(selectCommand);

                        using (SQLiteDataReader reader = DirectoryDBHelper.PerformSelectByStatus(selectCommand, status))
                        {
                            while (reader.Read())
                            {
                                SynchronizedFolderData folderData = DirectoryDBHelper.ReadSingleFolderData(reader);

                                folders.Add(folderData);
                            }
                        }
                    }
                }
            );

            return folders;
        }

        /// <summary>
        /// Resolves the element first, which throws if the path is in neither table, then climbs to
        /// the element's topmost folder and returns that folder's root node.
        /// </summary>
        public RootElementData FindParentRootNodeByLocalPath(IBardLocalPath localPathToElement)
        {
            SynchronizedElementData elementData = GetElementDataByLocalPath(localPathToElement);

            return FindParentRootNode(elementData);
        }

        public RootElementData FindParentRootNodeByRemotePath(IBardVisualRemotePath remotePath)
        {
            SynchronizedElementData elementData = GetElementDataByRemotePath(remotePath);

            return FindParentRootNode(elementData);
        }

        /// <summary>
        /// Walks ParentId links upward from element until it reaches a row whose ParentId is null,
        /// then looks up the root-node row for that top row's local path.
        /// </summary>
        RootElementData FindParentRootNode(SynchronizedElementData element)
        {
            SynchronizedElementData topFolder = PerformSimpleDatabaseAction<SynchronizedElementData>(
                delegate(SQLiteConnection connection)
                {
                    SynchronizedElementData ownerOfParent = element;

                    using (SQLiteCommand command = connection.CreateCommand())
                    {
                        DirectoryDBHelper.PrepareSelectById(command);

                        // One prepared command is reused for every step of the climb, with only
                        // the id rebound. Example: a file with ParentId 5, folder 5 with ParentId
                        // 2, and folder 2 with ParentId null. The loop reads 5, then 2, and stops,
                        // returning folder 2. An element whose own ParentId is null is returned
                        // unchanged.
                        long? currentParentId = ownerOfParent.ParentId;

                        while (currentParentId != null)
                        {
                            using (SQLiteDataReader reader = DirectoryDBHelper.PerformSelectByIdQuery(command, (long)currentParentId))
                            {
                                if (reader.Read())
                                {
                                    ownerOfParent = DirectoryDBHelper.ReadSingleFolderData(reader);
                                    currentParentId = ownerOfParent.ParentId;
                                }
                                else
                                {
                                    // A ParentId that points at no folder row stops the climb with
                                    // an exception. The last folder reached is not treated as the
                                    // top.
                                    throw new ElementNotFoundException(ElementNotFoundException.DBTable.Folder, "ParentId=" + currentParentId);
                                }
                            }
                        }
                    }

                    return ownerOfParent;
                }
            );

            // The top row's LocalPath must have a root-node row; otherwise
            // GetRootNodeWithExceptionThrowing throws with DBTable.RootNode.
            return GetRootNodeWithExceptionThrowing(topFolder.LocalPath);
        }


        /// <summary>
        /// Throws with DBTable.Element when neither the file nor the folder table holds the path,
        /// so callers do not need to know the element's kind in advance.
        /// </summary>
        public SynchronizedElementData GetElementDataByLocalPath(IBardLocalPath pathToElement)
        {
            SynchronizedElementData retValue = GetElementData(pathToElement);

            ThrowElementNotFoundExceptionIfIsNull(retValue, ElementNotFoundException.DBTable.Element,
                pathToElement.FullPath, string.Format(SQLAP_NoElementWithPath, pathToElement.FullPath));

            return retValue;
        }

        /// <summary>
        /// Returns false, with element set to null, when neither table matches. Unlike
        /// GetElementDataByLocalPath, it does not throw for a missing path.
        /// </summary>
        public bool TryGetElementDataByLocalPath(IBardLocalPath pathToElement, out ISynchronizedElement element)
        {
            element = GetElementData(pathToElement);

            return element != null;
        }

        /// <summary>
        /// Remote-path form of the combined lookup: file table first, then folder table, and an
        /// exception tagged DBTable.Element when both miss.
        /// </summary>
        public SynchronizedElementData GetElementDataByRemotePath(IBardVisualRemotePath remotePath)
        {
            SynchronizedElementData retValue = GetElementData(remotePath);

            ThrowElementNotFoundExceptionIfIsNull(retValue, ElementNotFoundException.DBTable.Element,
                remotePath.FullPath, string.Format(SQLAP_NoElementWithPath, remotePath.FullPath));

            return retValue;
        }

        /// <summary>
        /// Non-throwing remote-path lookup; the out value is null exactly when false is returned.
        /// </summary>
        public bool TryGetElementDataByRemotePath(IBardVisualRemotePath remotePath, out ISynchronizedElement element)
        {
            element = GetElementData(remotePath);

            return element != null;
        }

        /// <summary>
        /// False both for a missing path and for any status other than Synchronized, so an element
        /// stored as Ignored reports false.
        /// </summary>
        public bool IsSynchronized(IBardLocalPath localPath)
        {
            SynchronizedElementData elementData = GetElementData(localPath);

            return (elementData != null && elementData.Status == SynchronizationStatus.Synchronized);
        }

        /// <summary>
        /// Remote-path form of the same test; it reads the row and compares only its Status.
        /// </summary>
        public bool IsSynchronized(IBardVisualRemotePath remotePath)
        {
            SynchronizedElementData elementData = GetElementData(remotePath);

            return (elementData != null && elementData.Status == SynchronizationStatus.Synchronized);
        }

        /// <summary>
        /// Read-modify-write: the full row is loaded by remote path (throwing if missing), one
        /// field is changed, and the whole row is rewritten through UpdateSingleElementData outside
        /// any transaction.
        /// </summary>
        public void UpdateTransferStatusByRemotePath(IBardVisualRemotePath localPath, LastTransferStatus transferStatus)
        {
            SynchronizedElementData oldData = GetElementDataByRemotePath(localPath);

            oldData.LastTransferStatus = transferStatus;

            UpdateSingleElementData(oldData);
        }

        /// <summary>
        /// Same read-modify-write pattern for the modification date, found by local path. Every
        /// other stored field is written back as it was read.
        /// </summary>
        public void UpdateModificationDateByLocalPath(IBardLocalPath localPath, DateTime date)
        {
            SynchronizedElementData oldData = GetElementDataByLocalPath(localPath);

            oldData.ModificationDate = date;

            UpdateSingleElementData(oldData);
        }

        /// <summary>
        /// Remote-path variant: load the row, change ModificationDate, rewrite the row.
        /// </summary>
        public void UpdateModificationDateByRemotePath(IBardVisualRemotePath remotePath, DateTime date)
        {
            SynchronizedElementData oldData = GetElementDataByRemotePath(remotePath);

            oldData.ModificationDate = date;

            UpdateSingleElementData(oldData);
        }


        /// <summary>
        /// Adds an element beneath an existing root. It goes ahead only when the nearest root above
        /// path accepts the new element through IsValidChildOf. With no root above, or a rejected
        /// one, it throws InvalidOperationException and writes nothing.
        /// </summary>
        public void AddToSynchronizationAsNonRoot(IBardLocalPath path, IBardVisualRemotePath remotePath, LocalElementStatus localStatus,
            bool encrypted, bool compressPackages, bool forceVSS, LastTransferStatus transferStatus, DateTime modificationTime, long? databaseId)
        {
            ICollection<RootElementData> rootNodes = GetSynchronizationRootElements();

            RootElementData parentRootNode = GetNearestRootNodeParent(rootNodes, path);

            // This RootElementData is built only for comparing positions in IsValidChildOf and
            // GetRootNodesBetween; it is not stored by this method.
            RootElementData newRootNode = new RootElementData(path, remotePath);

            long? parentId = null;

            if (parentRootNode != null && newRootNode.IsValidChildOf(parentRootNode))
            {
                LinkedList<RootElementData> foldersBetweenRootNode = RootElementData.GetRootNodesBetween(parentRootNode, newRootNode);

                // The parent root's own element row supplies the id under which the first missing
                // intermediate folder is attached. This lookup throws if the root has no element
                // row.
                SynchronizedElementData firstSynchronizedElement = GetElementDataByLocalPath(parentRootNode.LocalPath);

                // AddFoldersPath finds or creates the folders between the root and the new element
                // and returns the id of the deepest one, which becomes the new element's ParentId.
                // It runs its own transaction call, before and apart from the one that inserts the
                // element.
                parentId = AddFoldersPath(firstSynchronizedElement.Id, foldersBetweenRootNode);

                // Only the element insert runs in this transaction. encrypted, compressPackages
                // and forceVSS take no part in the non-root case.
                PerformTransactionVoidDatabaseAction(
                    delegate(SQLiteConnection connection, SQLiteTransaction transaction)
                    {
                        AddNewElement(path, remotePath, localStatus, parentId, modificationTime, databaseId, transferStatus,
                            connection, transaction);
                    }
                );
            }
            else
            {
                throw new InvalidOperationException("Non-root synchronization addition expected, root required found");
            }
        }


        /// <summary>
        /// Creates a new root: an element row with a null ParentId plus a root-node row carrying
        /// the encryption, compression, VSS, database, schedule, credentials and two-way settings.
        /// Both are written in one transaction, element first.
        /// </summary>
        public void AddToSynchronizationAsRoot(IBardLocalPath path, IBardVisualRemotePath remotePath, IFSInfo localInfo, bool encrypted,
            bool compressPackages, bool forceVSS, LastTransferStatus transferStatus, DateTime modificationTime, long? databaseId,
            long? scheduleId, int? credentialsId, bool twoWaySync)
        {
            ICollection<RootElementData> rootNodes = GetSynchronizationRootElements();

            RootElementData parentRootNode = GetNearestRootNodeParent(rootNodes, path);

            RootElementData newRootNode = new RootElementData(path, remotePath, encrypted,
                compressPackages, forceVSS, databaseId, scheduleId, credentialsId, twoWaySync);

            long? parentId = null;

            // If an existing root already contains path as a valid child, the element belongs
            // under that root, so the call is refused before anything is written.
            if (parentRootNode != null && newRootNode.IsValidChildOf(parentRootNode))
            {
                throw new InvalidOperationException("Root synchronization addition expected, non-root required found");
            }

            PerformTransactionVoidDatabaseAction(
                delegate(SQLiteConnection connection, SQLiteTransaction transaction)
                {
                    // localInfo.Status decides file versus folder in AddNewElement. Any other
                    // status throws IOException inside the transaction, before the root-node row
                    // is written.
                    AddNewElement(path, remotePath, localInfo.Status, parentId, modificationTime, databaseId, transferStatus,
                        connection, transaction);

                    InsertRootNode(newRootNode, connection, transaction);
                }
            );
        }


        /// <summary>
        /// Runs on the caller's connection and transaction, so the root-node row is part of the
        /// same transaction as the element insert in AddToSynchronizationAsRoot.
        /// </summary>
        private void InsertRootNode(RootElementData root, SQLiteConnection connection, SQLiteTransaction transaction)
        {
            using (SQLiteCommand command = CreateCommandWithTransaction(connection, transaction))
            {
                RootNodeDBHelper.PrepareInsertCommand(command);

                RootNodeDBHelper.PerformInsertCommand(command, root);
            }
        }


        /// <summary>
        /// Only an element stored as Ignored can be turned back on, and only toward the remote path
        /// it already has; a different destination is refused with WrongRemotePathException. The
        /// update is a single row rewrite, not wrapped in a transaction.
        /// </summary>
        public void TurnOnSynchronizationOnIgnoredElement(IBardLocalPath path, IBardVisualRemotePath remotePath, LastTransferStatus transferStatus,
            DateTime modificationTime)
        {
            SynchronizedElementData element = GetElementData(path);

            if (element.Status != SynchronizationStatus.Ignored)
            {
                throw new WrongStatusException(element.Status, "Element is already synchronized!");
            }

            if (!element.RemotePath.Equals(remotePath))
            {
                throw new WrongRemotePathException(remotePath, string.Format("Can't synchronize this element to '{0}'. " +
                    "Element is already synchronized with other destination path. Try to move it first", remotePath));
            }

            // Status, date and transfer status are changed on the loaded object; the path, parent
            // and id stay as stored and are written back unchanged.
            element.Status = SynchronizationStatus.Synchronized;
            element.ModificationDate = modificationTime;
            element.LastTransferStatus = transferStatus;

            UpdateSingleElementData(element);
        }


        public void RemoveFromSynchronization(IBardLocalPath localPath)
        {
            // The root-node test compares each root's LocalPath with localPath using ==. The first
            // root that passes is the one removed along with the element.
            RemoveFromSynchronization(GetElementDataByLocalPath(localPath), rootNode => rootNode.LocalPath == localPath);
        }


        /// <summary>
        /// Same removal, but the root node is picked by comparing TargetRemotePath with ==.
        /// </summary>
        public void RemoveFromSynchronization(IBardVisualRemotePath remotePath)
        {
            RemoveFromSynchronization(GetElementDataByRemotePath(remotePath), rootNode => rootNode.TargetRemotePath == remotePath);
        }


        /// <summary>
        /// Picks at most one root node, scanning in the order GetSynchronizationRootElements
        /// returns them. When none passes the test, null is passed on and the element is handled as
        /// a non-root removal.
        /// </summary>
        private void RemoveFromSynchronization(SynchronizedElementData element, Predicate<RootElementData> rootNodeRemovalTest)
        {
            ICollection<RootElementData> rootNodes = GetSynchronizationRootElements();
            RootElementData rootNodeToRemove = null;
            foreach (RootElementData rootNode in rootNodes)
            {
                if (rootNodeRemovalTest(rootNode))
                {
                    rootNodeToRemove = rootNode;
                    break;
                }
            }

            RemoveFromSynchronization(rootNodeToRemove, element);
        }


        /// <summary>
        /// Moves an element to a new remote path while keeping its local path. Ignored elements are
        /// refused. A move to the current remote path returns at once, without loading the root
        /// nodes or touching the database.
        /// </summary>
        public void MoveSynchronizedFiles(IBardLocalPath localPath, IBardVisualRemotePath newRemotePath)
        {
            SynchronizedElementData elementToMove = GetElementDataByLocalPath(localPath);

            if (elementToMove.Status == SynchronizationStatus.Ignored)
            {
                throw new WrongStatusException(elementToMove.Status, "Element has 'Ignore' status!");
            }

            if (elementToMove.RemotePath.Equals(newRemotePath))
            {
                return;
            }

            ICollection<RootElementData> rootNodes = GetSynchronizationRootElements();
            RootElementData newRootNodeData = new RootElementData(localPath, newRemotePath);

            // The parent root is searched by remote path here, since only the remote side of the
            // element changes in a move.
            RootElementData parentRootNode = RootElementData.GetParentRootElementByRemotePath(rootNodes, newRemotePath);
            long? newParentId = null;
            if (parentRootNode != null)
            {
                // A root exists above the new location but does not accept the element there, so
                // the move is refused before any folder is created.
                if (!newRootNodeData.IsValidChildOf(parentRootNode))
                {
                    throw new WrongRemotePathException(newRemotePath, "This element can not be moved to given location. It does not belong there!");
                }
                LinkedList<RootElementData> foldersBetweenRootNode = RootElementData.GetRootNodesBetween(parentRootNode, newRootNodeData);

                SynchronizedElementData firstSynchronizedElement = GetElementDataByLocalPath(parentRootNode.LocalPath);

                // Missing folders between that root and the target are created first, and the
                // deepest one's id becomes the element's new ParentId.
                newParentId = AddFoldersPath(firstSynchronizedElement.Id, foldersBetweenRootNode);

                // Cleared because the element becomes a child of the existing root. When no root
                // covers newRemotePath, the object stays set, and MoveElement then makes the
                // element a root with a null parent.
                newRootNodeData = null;
            }

            MoveElement(elementToMove, newParentId, newRemotePath, newRootNodeData);
        }


        /// <summary>
        /// Deletes the given elements by remote path and stores folderToUpdate.LastChildRemovalDate
        /// on that folder's row, all in one transaction. An empty collection still updates the
        /// date.
        /// </summary>
        public void DeleteElementsAndUpdateRemovalDate(IRemoteFolder folderToUpdate, ICollection<ISynchronizedElement> elementsToDelete)
        {
            PerformTransactionVoidDatabaseAction(
                delegate(SQLiteConnection connection, SQLiteTransaction transaction)
                {
                    using (SQLiteCommand fileDeletionCommand = CreateCommandWithTransaction(connection, transaction))
                    {
                        using (SQLiteCommand folderDeletionCommand = CreateCommandWithTransaction(connection, transaction))
                        {
                            using (SQLiteCommand removalDateUpdateCommand = CreateCommandWithTransaction(connection, transaction))
                            {
                                // Both delete commands are prepared once and rebound for each
                                // element, so the loop only binds a new remote path per item.
                                DirectoryDBHelper.PrepareDeleteFromDirectoriesByRemotePathCommand(folderDeletionCommand);
                                FileDBHelper.PrepareDeleteByRemotePathCommand(fileDeletionCommand);

                                foreach (ISynchronizedElement element in elementsToDelete)
                                {
                                    // Anything that is not an ISynchronizedFile goes to the
                                    // folder-table delete.
                                    if (element is ISynchronizedFile)
                                    {
                                        FSItemDBHelper.PerformDeleteElementByRemotePathCommand(fileDeletionCommand, element.RemotePath);
                                    }
                                    else
                                    {
                                        FSItemDBHelper.PerformDeleteElementByRemotePathCommand(folderDeletionCommand, element.RemotePath);
                                    }
                                }

                                // The date update runs after the deletions, inside the same
                                // transaction.
                                DirectoryDBHelper.PrepareUpdateLCRDByRemotePath(removalDateUpdateCommand);
                                DirectoryDBHelper.PerformUpdateLCRDByRemotePath(removalDateUpdateCommand, folderToUpdate.RemotePath,
                                    folderToUpdate.LastChildRemovalDate);
                            }
                        }
                    }
                }
            );
        }


        /// <summary>
        /// Builds the new row from the reported local status: File gives a file row, Directory
        /// gives a folder row carrying databaseId. Every new row starts as Synchronized with a null
        /// Id and, for folders, a null LastChildRemovalDate.
        /// </summary>
        private void AddNewElement(IBardLocalPath localPath, IBardVisualRemotePath remotePath, LocalElementStatus localStatus, long? parentId, DateTime modificationTime, long? databaseId,
            LastTransferStatus transferStatus, SQLiteConnection connection, SQLiteTransaction transaction)
        {
            SynchronizedElementData newElement = null;

            if (localStatus == LocalElementStatus.File)
            {
                newElement = new SynchronizedFileData(null, parentId, localPath, remotePath, SynchronizationStatus.Synchronized,
                    modificationTime, transferStatus);
            }
            else if (localStatus == LocalElementStatus.Directory)
            {
                newElement = new SynchronizedFolderData(null, parentId, localPath, remotePath, SynchronizationStatus.Synchronized,
                    modificationTime, null, databaseId, transferStatus);
            }
            else
            {
                // Any status other than File or Directory throws here, before a command is
                // created, so nothing is inserted for that element.
                throw new System.IO.IOException("Could not find element under path " + localPath);
            }

            // The insert uses the caller's connection and transaction, so it belongs to the
            // caller's transaction.
            using (SQLiteCommand insertCommand = CreateCommandWithTransaction(connection, transaction))
            {
                //No dynamic binding in extension methods - bolesne...
                if (newElement is SynchronizedFileData)
                {
                    FileDBHelper.PrepareInsertCommand(insertCommand);
                    FileDBHelper.PerformInsertCommand(insertCommand, newElement as SynchronizedFileData);
                }
                else
                {
                    DirectoryDBHelper.PrepareInsertCommand(insertCommand);
                    DirectoryDBHelper.PerformInsertCommand(insertCommand, newElement as SynchronizedFolderData);
                }
            }
        }


        /// <summary>
        /// Rewrites the element's row from every field of elementData, choosing the table by its
        /// runtime type. Callers load the current row first and change only the fields they mean to
        /// alter. It runs without a transaction.
        /// </summary>
        private void UpdateSingleElementData(SynchronizedElementData elementData)
        {
            PerfromSimpleVoidDatabaseAction(
                delegate(SQLiteConnection connection)
                {
                    using (SQLiteCommand updateCommand = connection.CreateCommand())
                    {
                        //No dynamic binding in extension methods - bolesne...
                        if (elementData is SynchronizedFileData)
                        {
                            FileDBHelper.PrepareUpdateCommand(updateCommand);
                            FileDBHelper.PerformUpdateCommand(updateCommand, elementData as SynchronizedFileData);
                        }
                        else
                        {
                            DirectoryDBHelper.PrepareUpdateCommand(updateCommand);
                            DirectoryDBHelper.PerformUpdateCommand(updateCommand, elementData as SynchronizedFolderData);
                        }
                    }
                }
            );
        }


        /// <summary>
        /// Deletes the element row, then lets ClearIgnoredParentsWithNoChild drop ignored ancestors
        /// left without children, all in one transaction. If a root-node row matched, that row is
        /// deleted too. If none matched and the cleanup deleted no rows, the element is inserted
        /// again with status Ignored.
        /// </summary>
        private void RemoveFromSynchronization(RootElementData rootElement, SynchronizedElementData elementData)
        {
            PerformTransactionVoidDatabaseAction(
                delegate(SQLiteConnection connection, SQLiteTransaction transaction)
                {
                    using (SQLiteCommand removalCommand = CreateCommandWithTransaction(connection, transaction))
                    {
                        using (SQLiteCommand insertionCommand = CreateCommandWithTransaction(connection, transaction))
                        {
                            //No dynamic binding in extension methods - bolesne...
                            if (elementData is SynchronizedFileData)
                            {
                                // The delete-by-id statement is chosen by table, but the same
                                // FSItemDBHelper call binds and runs it for either kind.
                                FileDBHelper.PrepareDeleteByIdCommand(removalCommand);
                            }
                            else
                            {
                                DirectoryDBHelper.PrepareDeleteByIdCommand(removalCommand);
                            }

                            // The element is deleted before the cleanup, so the cleanup's child
                            // queries, run in the same transaction, no longer see it as a child of
                            // its parent.
                            FSItemDBHelper.PerformDeleteElementByIdCommand(removalCommand, elementData);

                            //If parents of given element are ignored and have no childs - remove them too
                            int rowsModified = ClearIgnoredParentsWithNoChild(connection, transaction, elementData.ParentId);

                            // rowsModified counts the ancestor folders the cleanup deleted.
                            // Example: removing a file under ignored B, inside ignored A, inside a
                            // Synchronized root R deletes B and returns 1, so no Ignored copy of
                            // the file is inserted.
                            bool elementHasChilds = rowsModified > 0;

                            //check if exists root-node tag - transfer-config case
                            if (rootElement == null)
                            {
                                // Reached only for a non-root element whose removal deleted no
                                // ancestors. The same object is inserted back, differing from the
                                // loaded row only in its Status.
                                if (! elementHasChilds)
                                {
                                    elementData.Status = SynchronizationStatus.Ignored;

                                    //No dynamic binding in extension methods - bolesne...
                                    if (elementData is SynchronizedFileData)
                                    {
                                        FileDBHelper.PrepareInsertCommand(insertionCommand);
                                        FileDBHelper.PerformInsertCommand(insertionCommand, elementData as SynchronizedFileData);
                                    }
                                    else
                                    {
                                        DirectoryDBHelper.PrepareInsertCommand(insertionCommand);
                                        DirectoryDBHelper.PerformInsertCommand(insertionCommand, elementData as SynchronizedFolderData);
                                    }
                                }
                            }
                            else
                            {
                                // For a root, the element is not kept as Ignored; instead the
                                // root-node row matched by the root's local path is deleted in the
                                // same transaction.
                                RootNodeDBHelper.PrepareDeleteByLocalPathCommand(insertionCommand);
                                RootNodeDBHelper.PerformDeleteByLocalPathCommand(insertionCommand, rootElement);
                            }
                        }
                    }
                }
            );
        }


        /// <summary>
        /// Move element and change its ancestors status if necessary
        /// </summary>
        /// <param name="movedElement">Elemtnto move, must not be null</param>
        /// <param name="newParentId">Id of new parent element. If not null, new remote path must be given</param>
        /// <param name="newRemotePath">New remote path, necessary if new parent element is given</param>
        /// <param name="possibleNewRoot">Optional new root element. If is not null while newParentId exists,
        /// a new root element is inserted before moved element new remote path and new parent are updated.
        /// This makes sure that resorting order by local path allows folders to be created in proper order</param>
        private void MoveElement(SynchronizedElementData movedElement, long? newParentId, IBardVisualRemotePath newRemotePath, 
            RootElementData possibleNewRoot)
        {
            PerformTransactionVoidDatabaseAction(
                delegate(SQLiteConnection connection, SQLiteTransaction transaction)
                {
                    using (SQLiteCommand fileRemotePathUpdateCommand = CreateCommandWithTransaction(connection, transaction))
                    {
                        using (SQLiteCommand folderRemotePathUpdateCommand = CreateCommandWithTransaction(connection, transaction))
                        {
                            using (SQLiteCommand rootNodeDeletionCommand = CreateCommandWithTransaction(connection, transaction))
                            {
                                using (SQLiteCommand rootNodeInsertionCommand = CreateCommandWithTransaction(connection, transaction))
                                {
                                    using (SQLiteCommand updateCommand = CreateCommandWithTransaction(connection, transaction))
                                    {
                                        using (SQLiteCommand rootUpdateCommand = CreateCommandWithTransaction(connection, transaction))
                                        {
                                            // The element was a root and no new root is requested,
                                            // so it is moving under another root; its root-node
                                            // row, matched by local path, is deleted.
                                            if (movedElement.ParentId == null && possibleNewRoot == null)
                                            {
                                                RootNodeDBHelper.PrepareDeleteByLocalPathCommand(rootNodeDeletionCommand);
                                                RootNodeDBHelper.PerformDeleteByLocalPathCommand(rootNodeDeletionCommand, 
                                                    new RootElementData(movedElement.LocalPath, movedElement.RemotePath));
                                            }

                                            // The element row gets newParentId and newRemotePath
                                            // only when its root status changes: a former root
                                            // moving under another root, or a child becoming a
                                            // root, with newParentId then null. A root that stays
                                            // a root, or a child that stays a child, keeps its
                                            // stored ParentId, and only the remote-path rewrite
                                            // below changes it.
                                            if ((movedElement.ParentId == null && possibleNewRoot == null) ||
                                                (movedElement.ParentId != null && possibleNewRoot != null))
                                            {
                                                //No dynamic binding in extension methods - bolesne...
                                                if (movedElement is SynchronizedFileData)
                                                {
                                                    FileDBHelper.PrepareUpdateCommand(updateCommand);

                                                    FileDBHelper.PerformUpdateCommand(updateCommand,
                                                        new SynchronizedFileData(movedElement.Id,
                                                        newParentId, movedElement.LocalPath, newRemotePath, movedElement.Status,
                                                        movedElement.ModificationDate, movedElement.LastTransferStatus));
                                                }
                                                else
                                                {
                                                    SynchronizedFolderData currentData = movedElement as SynchronizedFolderData;

                                                    DirectoryDBHelper.PrepareUpdateCommand(updateCommand);

                                                    //here TObject is a folder, what cares?
                                                    DirectoryDBHelper.PerformUpdateCommand(updateCommand,
                                                        new SynchronizedFolderData(movedElement.Id, 
                                                        newParentId, movedElement.LocalPath, newRemotePath, movedElement.Status,
                                                        movedElement.ModificationDate, currentData.LastChildRemovalDate, 
                                                        currentData.DatabaseId, movedElement.LastTransferStatus));
                                                }
                                            }

                                            //Clean up the old path - only ignored parents are cleaned
                                            ClearIgnoredParentsWithNoChild(connection, transaction, movedElement.ParentId);

                                            // The cleanup call just before this used the element's
                                            // old ParentId after the row may have been re-pointed,
                                            // so the former branch no longer counts the moved
                                            // element. The old remote path is then replaced by the
                                            // new one in the file, folder and root-node tables, in
                                            // every row the helpers match on the old path.
                                            FileDBHelper.PrepareUpdateRemotePathCommand(fileRemotePathUpdateCommand);

                                            DirectoryDBHelper.PrepareUpdateRemotePathCommand(folderRemotePathUpdateCommand);

                                            FSItemDBHelper.PerformUpdateRemotePathCommand(fileRemotePathUpdateCommand, movedElement.RemotePath, newRemotePath);

                                            FSItemDBHelper.PerformUpdateRemotePathCommand(folderRemotePathUpdateCommand, movedElement.RemotePath, newRemotePath);

                                            RootNodeDBHelper.PrepareUpdateRemotePathCommand(rootUpdateCommand);

                                            RootNodeDBHelper.PerformUpdateRemotePathCommand(rootUpdateCommand, movedElement.RemotePath, newRemotePath);

                                            // The new root-node row is written last, and only for
                                            // an element that had a parent. A root that stays a
                                            // root already had its row's remote path rewritten
                                            // just above.
                                            if (possibleNewRoot != null)
                                            {
                                                if (movedElement.ParentId != null)
                                                {
                                                    RootNodeDBHelper.PrepareInsertCommand(rootNodeInsertionCommand);

                                                    RootNodeDBHelper.PerformInsertCommand(rootNodeInsertionCommand, possibleNewRoot);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            );
        }


        /// <summary>
        /// Walks up from parenId, deleting ignored folders that have no other children, and returns
        /// how many rows it deleted. All four commands are enlisted in the caller's transaction, so
        /// the child queries see rows the caller has already deleted in that transaction.
        /// </summary>
        private int ClearIgnoredParentsWithNoChild(SQLiteConnection connection, SQLiteTransaction transaction, long? parenId)
        {
            int rowsModifed = 0;

            using (SQLiteCommand fileParentSelectCommand = CreateCommandWithTransaction(connection, transaction))
            {
                using (SQLiteCommand directoryParentSelectCommand = CreateCommandWithTransaction(connection, transaction))
                {
                    using (SQLiteCommand deleteCommand = CreateCommandWithTransaction(connection, transaction))
                    {                        
                        using (SQLiteCommand parentCommand = CreateCommandWithTransaction(connection, transaction))
                        {
                            FileDBHelper.PrepareSelectByParentIdCommand(fileParentSelectCommand);
                            DirectoryDBHelper.PrepareSelectByParentIdCommand(directoryParentSelectCommand);
                            DirectoryDBHelper.PrepareDeleteByIdCommand(deleteCommand);
                            DirectoryDBHelper.PrepareSelectById(parentCommand);

                            // checkedParent is the folder reached in the previous pass. It is left
                            // out when counting its own parent's children, and it is deleted only
                            // once that parent turns out to be Ignored.
                            SynchronizedFolderData checkedParent = null;

                            while (parenId != null)
                            {
                                bool parentHasChild = false;

                                if (! parentHasChild)
                                {
                                    using (SQLiteDataReader reader = 
                                        FileDBHelper.PerformSelectByParentIdQuery(fileParentSelectCommand, (long)parenId))
                                    {
                                        while (reader.Read())
                                        {
                                            SynchronizedFileData childFile = FileDBHelper.ReadSingleFileData(reader);

                                            //If child directory is being deleted from database - not a valid part-of-branch element
                                            if (checkedParent == null || childFile.Id != checkedParent.Id)
                                            {
                                                //Findt least one item in branch - means that parent of last processed folder has atleast one 
                                                //synchronized element under it
                                                parentHasChild = true;
                                                break;
                                            }
                                        }
                                    }
                                }

                                // Folder children are queried only when no qualifying file child
                                // was found, so a single file under the parent is enough to stop
                                // the walk.
                                if (!parentHasChild)
                                {
                                    using (SQLiteDataReader reader =
                                        DirectoryDBHelper.PerformSelectByParentIdQuery(directoryParentSelectCommand, (long)parenId))
                                    {
                                        while (reader.Read())
                                        {
                                            SynchronizedFolderData childDirectory = DirectoryDBHelper.ReadSingleFolderData(reader);

                                            //If child directory is being deleted from database - not a valid part-of-branch element
                                            if (checkedParent == null || childDirectory.Id != checkedParent.Id)
                                            {
                                                //Findt least one item in branch - means that parent of last processed folder has atleast one 
                                                //synchronized element under it
                                                parentHasChild = true;
                                                break;
                                            }
                                        }
                                    }
                                }


                                // The folder at parenId is loaded to read its status and its own
                                // ParentId for the next pass.
                                SynchronizedFolderData checkedParentParent = null;



                                using (SQLiteDataReader reader = 
                                    DirectoryDBHelper.PerformSelectByIdQuery(parentCommand, (long)parenId))
                                {
                                    if (reader.Read())
                                    {
                                        checkedParentParent = DirectoryDBHelper.ReadSingleFolderData(reader);
                                    }
                                }

                                // The walk continues only while the folder just loaded is Ignored
                                // and has no other child. Example: Synchronized R, ignored A under
                                // R, ignored B under A, nothing left under B. Pass 1 at B: B
                                // becomes checkedParent, move to A. Pass 2 at A: B is deleted
                                // (count 1), A becomes checkedParent, move to R. Pass 3 at R: R is
                                // not Ignored, so A stays and 1 is returned.
                                parenId = null;
                                if (checkedParentParent.Status == SynchronizationStatus.Ignored)
                                {
                                    //If there is no other child than last-check folder, remove it from database
                                    if (checkedParent != null)
                                    {
                                        // The folder removed here is the one from the previous
                                        // pass, not the one just loaded. So a folder goes only
                                        // after its own parent proves Ignored, and a top folder
                                        // with a null ParentId is never removed by this walk.
                                        FSItemDBHelper.PerformDeleteElementByIdCommand(deleteCommand, checkedParent);
                                        rowsModifed++;
                                    }

                                    //Parent-Parent has no childs and Its status is Ignored - permission to remove also Parent-Parent
                                    //The removal will be performed in next loop iteration (if code reaches it)
                                    if (! parentHasChild)
                                    {
                                        // The loaded folder becomes the next candidate, and its
                                        // ParentId restarts the loop; a null ParentId ends it.
                                        checkedParent = checkedParentParent;
                                        parenId = checkedParentParent.ParentId;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return rowsModifed;
        }


        /// <summary>
        /// Map existing root nodes location to folders which do not really exist yet.
        /// This method is called on Add new root node (create folders prepared in other root node).
        /// Foldres created
        /// 
        /// </summary>
        /// <param name="firstParentId">Parent id for the first folder (not created one). This folder should exists</param>
        /// <param name="foldersBetweenRootNode">Must contain folders from closest one to last one (already synchronized parent)
        /// Moreovoer collection should be ordered by local path</param>
        /// <returns></returns>
        private long? AddFoldersPath(long? firstParentId, LinkedList<RootElementData> foldersBetweenRootNode)
        {
            // Searches backwards from the deepest entry for a folder that already has a row, so
            // creation can resume below it. Example: entries /r/a, /r/a/b, /r/a/b/c, with only
            // /r/a stored as id 7 and status Ignored. The search stops at /r/a; /r/a/b is inserted
            // under 7 and /r/a/b/c under the new id, both Ignored, and the last new id is
            // returned.
            LinkedListNode<RootElementData> node = foldersBetweenRootNode.Last;
            // Created folders inherit the status of the deepest existing one; when none exists
            // they start as Synchronized.
            SynchronizationStatus statusForAllFolders = SynchronizationStatus.Synchronized;
            SynchronizedElementData firstCreatedElement = null;

            //Search exisiting folders in database starting from last one processed (the most tail one)
            while (node != null)
            {
                SynchronizedElementData folderData = GetFolderData(node.Value.LocalPath);

                if (folderData != null)
                {
                    firstCreatedElement = folderData;
                    break;
                }

                node = node.Previous;
            }

            // When the deepest entry already exists, its id is returned and nothing is inserted.
            // With an empty list, both searches find no node and firstParentId comes back
            // unchanged.
            long? lastInsertedElementId = firstParentId;
            if (node != null)
            {
                //Previous != null
                lastInsertedElementId = firstCreatedElement.Id;
                statusForAllFolders = firstCreatedElement.Status;
                node = node.Next;
            }
            else
            {
                //Every element requires creation
                node = foldersBetweenRootNode.First;
            }

            // The existence checks above ran outside this transaction; only the inserts share it.
            // Each insert takes the previous insert's id as its ParentId, which chains the folders
            // in list order.
            return PerformTrasactionDatabaseAction<long?>(delegate(SQLiteConnection connection, SQLiteTransaction transaction)
                {
                    using (SQLiteCommand insertCommand = CreateCommandWithTransaction(connection, transaction))
                    {
                        DirectoryDBHelper.PrepareInsertCommand(insertCommand);

                        //Element is not found, create empty one
                        while (node != null)
                        {
                            RootElementData folderRootElement = node.Value;

                            node = node.Next;

                            // A created folder has DateTime.MinValue as its modification date,
                            // null LastChildRemovalDate and DatabaseId, and
                            // LastTransferStatus.Unknown.
                            var record = new SynchronizedFolderData(null, lastInsertedElementId, folderRootElement.LocalPath,
                                folderRootElement.TargetRemotePath, statusForAllFolders, DateTime.MinValue, null, null,
                                LastTransferStatus.Unknown);

                            // The cast to long throws if the helper returns no id, which ends the
                            // transaction delegate with an exception.
                            lastInsertedElementId = (long)DirectoryDBHelper.PerformInsertCommand(insertCommand, record);
                        }
                    }

                    return lastInsertedElementId;
                }
            );
        }


        /// <summary>
        /// Finds parent root element
        /// </summary>
        /// <param name="rootNodes"></param>
        /// <param name="localPath"></param>
        /// <returns></returns>
        private RootElementData GetNearestRootNodeParent(ICollection<RootElementData> rootNodes, IBardLocalPath localPath)
        {
            // FilterParentRootElementsByLocalPath narrows the list to roots above localPath. The
            // loop then keeps the deepest of them, and returns null when there are none.
            ICollection<RootElementData> parentRootElements = RootElementData.FilterParentRootElementsByLocalPath(rootNodes, localPath);

            RootElementData lastParentItem = null;

            foreach (RootElementData rootElement in parentRootElements)
            {
                // The current pick is replaced only when it is reported as an ancestor of the
                // candidate. If IsAncestorOf reports /d as an ancestor of /d/x, then for /d/x/y
                // the candidates /d and /d/x give /d/x in either order.
                if (lastParentItem == null || lastParentItem.LocalPath.IsAncestorOf(rootElement.LocalPath))
                {
                    lastParentItem = rootElement;
                }
            }

            return lastParentItem;
        }


        /// <summary>
        /// Reads the files whose ParentId equals parentId into a new list; an empty list means the
        /// folder has no file children.
        /// </summary>
        private ICollection<SynchronizedFileData> GetAllFilesData(long parentId)
        {
            List<SynchronizedFileData> filesData = new List<SynchronizedFileData>();

            PerfromSimpleVoidDatabaseAction(
                delegate(SQLiteConnection connection)
                {
                    using (SQLiteCommand fileSelectCommand = connection.CreateCommand())
                    {
                        FileDBHelper.PrepareSelectByParentIdCommand(fileSelectCommand);

                        using (SQLiteDataReader reader = FileDBHelper.PerformSelectByParentIdQuery(fileSelectCommand, parentId))
                        {
                            while (reader.Read())
                            {
                                SynchronizedFileData fileData = FileDBHelper.ReadSingleFileData(reader);

                                filesData.Add(fileData);
                            }
                        }
                    }
                }
            );

            return filesData;
        }

        /// <summary>
        /// Same child query over the folder table; only direct subfolders of parentId are returned.
        /// </summary>
        private ICollection<SynchronizedFolderData> GetAllFoldersData(long parentId)
        {
            List<SynchronizedFolderData> directoriesData = new List<SynchronizedFolderData>();

            PerfromSimpleVoidDatabaseAction(
                delegate(SQLiteConnection connection)
                {
                    using (SQLiteCommand fileSelectCommand = connection.CreateCommand())
                    {
                        DirectoryDBHelper.PrepareSelectByParentIdCommand(fileSelectCommand);

                        using (SQLiteDataReader reader = DirectoryDBHelper.PerformSelectByParentIdQuery(fileSelectCommand, parentId))
                        {
                            while (reader.Read())
                            {
                                SynchronizedFolderData folderData = DirectoryDBHelper.ReadSingleFolderData(reader);

                                directoriesData.Add(folderData);
                            }
                        }
                    }
                }
            );

            return directoriesData;
        }


        /// <summary>
        /// The single not-found rule used by the throwing lookups: a null result becomes
        /// ElementNotFoundException carrying the table tag, the condition text and the message.
        /// </summary>
        private void ThrowElementNotFoundExceptionIfIsNull(object elementData, ElementNotFoundException.DBTable table, string condition,
            string exceptionMessage)
        {
            if (elementData == null)
            {
                throw new ElementNotFoundException(table, condition, exceptionMessage);
            }
        }


        /// <summary>
        /// Setting Transaction enlists the command in the caller's transaction. That is why every
        /// statement of a multi-step change is created here rather than by
        /// connection.CreateCommand().
        /// </summary>
        private SQLiteCommand CreateCommandWithTransaction(SQLiteConnection connection, SQLiteTransaction transaction)
        {
            SQLiteCommand command = connection.CreateCommand();
            command.Transaction = transaction;

            return command;
        }
        #region Filter part
        internal ProfiledItemsCollection<FilterData> GetAllFilters()
        {
            // Copies every filter row into a ProfiledItemsCollection, in the order the query
            // returns them.
            var dataList = GetAll<FilterData>(FilterDBHelper.PrepareSelectAll, FilterDBHelper.Read);
            var retList = new ProfiledItemsCollection<FilterData>();
            retList.AddRange(dataList);
            return retList;
        }
        #endregion

        #region Schedule part

        /// <summary>
        /// Forwards to the ScheduleActionPerformer built in the constructor, which shares this
        /// class's connection provider and ScheduleDBHelper.
        /// </summary>
        internal ProfiledItemsCollection<ScheduleData> GetAllSchedules()
        {
            return ScheduleActionPerformer.GetAllSchedules();
        }
        #endregion

        #region Filters
        /// <summary>
        /// Return filter by id.
        /// <remarks>It can only return single filter per id, since in the current version it is impossible to distinguish between file and folder filters</remarks>
        /// </summary>
        /// <param name="filterId"></param>
        /// <returns></returns>
        private FilterData GetFilter(long filterId)
        {
            FilterData filterData = PerformSimpleDatabaseAction<FilterData>(
                delegate(SQLiteConnection connection)
                {
                    FilterData retValue = null;

                    using (SQLiteCommand filterCommand = connection.CreateCommand())
                    {
                        FilterDBHelper.PrepareSelectById(filterCommand);

                        using (SQLiteDataReader reader = FilterDBHelper.PerformSelectByIdQuery(filterCommand, filterId))
                        {
                            if (reader.Read())
                            {
                                retValue = FilterDBHelper.Read(reader);
                            }
                        }
                    }

                    return retValue;
                }
            );

            // Unlike the private path lookups, a missing filter throws here, tagged DBTable.Filter
            // with the id in the condition, so the public wrappers never return null.
            ThrowElementNotFoundExceptionIfIsNull(filterData, ElementNotFoundException.DBTable.Filter,
                String.Format("ID: {0}", filterId), "Couldn't find filter connected to root node");

            return filterData;
        }


        //PersistantLayer
        internal FilterData GetFilter(ISynchronizationRoot rootNode)
        {
            // The id comes from the root's FilterID, and the same not-found exception applies if
            // no filter row has it.
            return this.GetFilter(rootNode.FilterID);
        }


        //PersistantLayer
        internal FilterData GetFilter(IDatabaseServerTask rootNode)
        {
            // Database tasks keep their filter id in UpdateFilterId; the lookup and exception
            // rules are the same as for roots.
            return this.GetFilter(rootNode.UpdateFilterId);
        }
        #endregion

        #region Filters
        internal void AddFilter(FilterData filterData)
        {
            long? id = PerformSimpleDatabaseAction<long?>(
                delegate(SQLiteConnection connection)
                {
                    using (SQLiteCommand filterCommand = connection.CreateCommand())
                    {
                        FilterDBHelper.PrepareInsertCommand(filterCommand);
                        return FilterDBHelper.PerformInsertCommand(filterCommand, filterData);
                    }
                }
            );

            // The inserted row's id is written into filterData.ProfileId, so the caller's object
            // can be used for later updates and deletes. A null id makes the cast throw.
            filterData.ProfileId = (long)id;
        }

        /// <summary>
        /// Deletes the filter and, in the same transaction, points every root node that used it at
        /// the default filter, so no root keeps the deleted id.
        /// </summary>
        internal void DeleteSingleFilter(FilterData filterToDelete)
        {
            PerformTransactionVoidDatabaseAction(
                delegate(SQLiteConnection connection, SQLiteTransaction transaction)
                {
                    using (SQLiteCommand deleteCommand = CreateCommandWithTransaction(connection, transaction))
                    {
                        using (SQLiteCommand selectCommand = CreateCommandWithTransaction(connection, transaction))
                        {
                            using (SQLiteCommand updateCommand = CreateCommandWithTransaction(connection, transaction))
                            {
                                FilterDBHelper.PrepareDeleteById(deleteCommand);
                                
                                FilterDBHelper.PerformDeleteProfiledItemById(deleteCommand, filterToDelete);

                                RootNodeDBHelper.PrepareSelectWhereFilterHasId(selectCommand);
                                RootNodeDBHelper.PrepareUpdateFilterCommand(updateCommand);
                                // The root nodes are selected by the deleted ProfileId after the
                                // filter row is gone; the root rows still carry that id, so they
                                // are found.
                                var reader = RootNodeDBHelper.PerformSelectWhereFilterHasId(selectCommand, 
                                    filterToDelete.ProfileId);
                                if(reader.Read())
                                {
                                    do
                                    {
                                        // The default is the single filter with IsDefaultProfile,
                                        // and SingleOrDefault throws if more than one is marked.
                                        // GetAllFilters runs its own query for each root node
                                        // found, and each root is updated by its LocalPath.
                                        var rootNodeWithDeletedFilter = RootNodeDBHelper.Read(reader);
                                        //Root nodes uses default filter (no_filter) with unknown file type
                                        RootNodeDBHelper.PerformUpdateFilterCommand(updateCommand,
                                            rootNodeWithDeletedFilter.LocalPath,
                                            this.GetAllFilters().Where(f => f.IsDefaultProfile)
                                            .SingleOrDefault().ProfileId);
                                    } while (reader.Read()); //moves on to the next row while any remain
                                }
                            }      
                        }
                    }
                }
            );
        }

        #endregion

        #region Schedules
        internal void DeleteSingleSchedule(ScheduleData scheduleToDelete)
        {
            PerformTransactionVoidDatabaseAction(
                delegate(SQLiteConnection connection, SQLiteTransaction transaction)
                {
                    using (SQLiteCommand deleteCommand = CreateCommandWithTransaction(connection, transaction))
                    {
                        using (SQLiteCommand selectCommand = CreateCommandWithTransaction(connection, transaction))
                        {
                            using (SQLiteCommand updateCommand = CreateCommandWithTransaction(connection, transaction))
                            {
                                // Removes only the schedule row by its profile id. DeleteSchedule
                                // below additionally removes the triggers and reassigns roots and
                                // database backups.
                                ScheduleDBHelper.PrepareDeleteById(deleteCommand);

                                ScheduleDBHelper.PerformDeleteProfiledItemById(deleteCommand, scheduleToDelete);
                            }
                        }
                    }
                }
            );
        }
       
        #endregion
        /// <summary>
        /// Each delete-by-id method prepares its table's statement and binds only the object's Id
        /// through CommonDBHelpers.PerformDeleteByID; no other field of the object is used.
        /// </summary>
        internal void DeleteSingleWorkingCopy(WorkingCopyData workingCopy)
        {
            PerfromSimpleVoidDatabaseAction(
                delegate(SQLiteConnection connection)
                {
                    using (SQLiteCommand deleteCommand = connection.CreateCommand())
                    {
                        WorkingCopyDBHelper.PrepareDeleteWorkingCopyById(deleteCommand);

                        CommonDBHelpers.PerformDeleteByID(deleteCommand, workingCopy.Id);
                    }
                }
            );
        }

        internal void DeleteSnapshotUsage(SnapshotUsageData snapshotUsage)
        {
            PerfromSimpleVoidDatabaseAction(
                delegate(SQLiteConnection connection)
                {
                    using (SQLiteCommand deleteCommand = connection.CreateCommand())
                    {
                        WorkingCopyDBHelper.PrepareDeleteSnapshotUsageById(deleteCommand);

                        CommonDBHelpers.PerformDeleteByID(deleteCommand, snapshotUsage.Id);
                    }
                }
            );
        }

        internal void DeleteDeferredSynchronization(DeferredSynchronizationData deferredData)
        {
            PerfromSimpleVoidDatabaseAction(
                delegate(SQLiteConnection connection)
                {
                    using (SQLiteCommand deleteCommand = connection.CreateCommand())
                    {
                        WorkingCopyDBHelper.PrepareDeleteDeferredSynchronizationDataById(deleteCommand);

                        CommonDBHelpers.PerformDeleteByID(deleteCommand, deferredData.Id);
                    }
                }
            );
        }

        /// <summary>
        /// Rewrites the stored working copy from the object in one statement, without a
        /// transaction.
        /// </summary>
        internal void UpdateWorkingCopy(WorkingCopyData workingCopy)
        {
            PerfromSimpleVoidDatabaseAction(
                delegate(SQLiteConnection connection)
                {
                    using (SQLiteCommand deleteCommand = connection.CreateCommand())
                    {
                        WorkingCopyDBHelper.PrepareUpdateWorkingCopy(deleteCommand);

                        WorkingCopyDBHelper.PerformUpdateWorkingCopy(deleteCommand, workingCopy);
                    }
                }
            );
        }


        /// <summary>
        /// Single-statement update of the tracking record from trackingData, outside any
        /// transaction.
        /// </summary>
        internal void UpdateUSNTrackingData(USNJournalTrackingData trackingData)
        {
            PerfromSimpleVoidDatabaseAction(
                delegate(SQLiteConnection connection)
                {
                    using (SQLiteCommand deleteCommand = connection.CreateCommand())
                    {
                        WorkingCopyDBHelper.PrepareUpdateUSNTrackingData(deleteCommand);

                        WorkingCopyDBHelper.PerformUpdateUSNTrackingData(deleteCommand, trackingData);
                    }
                }
            );
        }

        internal void DeleteSingleSnapshot(SnapshotData snapshot)
        {
            PerfromSimpleVoidDatabaseAction(
                delegate(SQLiteConnection connection)
                {
                    using (SQLiteCommand deleteCommand = connection.CreateCommand())
                    {
                        WorkingCopyDBHelper.PrepareDeleteSnapshotById(deleteCommand);

                        CommonDBHelpers.PerformDeleteByID(deleteCommand, snapshot.Id);
                    }
                }
            );
        }

        /// <summary>
        /// No table-specific helper is used for this delete; the generic delete-by-id statement is
        /// pointed at the Credentials table by name.
        /// </summary>
        internal void DeleteCredentials(CredentialsData credentialsData)
        {
            PerfromSimpleVoidDatabaseAction(
                delegate(SQLiteConnection connection)
                {
                    using (SQLiteCommand deleteCommand = connection.CreateCommand())
                    {
                        CommonDBHelpers.PrepareDeleteByID(deleteCommand, "Credentials");

                        CommonDBHelpers.PerformDeleteByID(deleteCommand, credentialsData.Id);
                    }
                }
            );
        }

        /// <summary>
        /// Merges failed files and failed folders into one list, files first. Each table is read by
        /// its own GetAll call.
        /// </summary>
        internal ICollection<ISynchronizedElement> GetAllFailedElements()
        {
            ICollection<SynchronizedFileData> files =
                GetAll<SynchronizedFileData>(FileDBHelper.PrepareSelectAllFailedFiles, FileDBHelper.ReadSingleFileData);

            ICollection<SynchronizedFolderData> folders =
                GetAll<SynchronizedFolderData>(DirectoryDBHelper.PrepareSelectAllFailedDirectories, DirectoryDBHelper.ReadSingleFolderData);

            List<ISynchronizedElement> failedElements = new List<ISynchronizedElement>();

            foreach (SynchronizedFileData file in files)
            {
                failedElements.Add(file);
            }

            foreach (SynchronizedFolderData folder in folders)
            {
                failedElements.Add(folder);
            }

            return failedElements;
        }


        internal ICollection<SnapshotData> GetAllSnapshots()
        {
            // Each GetAll wrapper pairs a table's select-all preparer with its row reader and
            // returns one object per row read.
            ICollection<SnapshotData> snapshots = GetAll<SnapshotData>(WorkingCopyDBHelper.PrepareSelectAllSnapshots,
                WorkingCopyDBHelper.ReadSnapshotData);

            return snapshots;
        }


        internal ICollection<WorkingCopyData> GetAllWorkingCopies()
        {
            ICollection<WorkingCopyData> workingCopies = GetAll<WorkingCopyData>(WorkingCopyDBHelper.PrepareSelectAllWorkingCopies,
                WorkingCopyDBHelper.ReadWorkingCopy);

            return workingCopies;
        }


        internal ICollection<SnapshotUsageData> GetAllSnapshotUsages()
        {
            ICollection<SnapshotUsageData> usages = GetAll<SnapshotUsageData>(WorkingCopyDBHelper.PrepareSelectAllSnapshotUsages,
                WorkingCopyDBHelper.ReadSnapshotUsageData);

            return usages;
        }


        internal ICollection<USNJournalTrackingData> GetAllUSNTrackingData()
        {
            ICollection<USNJournalTrackingData> usnTrackings = GetAll<USNJournalTrackingData>(WorkingCopyDBHelper.PrepareSelectAllUSNTrackingData,
                WorkingCopyDBHelper.ReadUSNJournalTrackingData);

            return usnTrackings;
        }


        internal ICollection<DeferredSynchronizationData> GetAllDeferredSynchronizations()
        {
            ICollection<DeferredSynchronizationData> dataSet = GetAll<DeferredSynchronizationData>(WorkingCopyDBHelper.PrepareSelectAllDeferredSynchronizations,
                WorkingCopyDBHelper.ReadDeferredSynchronizationData);

            return dataSet;
        }


        internal void AddSnapshot(SnapshotData snapshotData)
        {
            long? id = PerformSimpleDatabaseAction<long?>(
                delegate(SQLiteConnection connection)
                {
                    using (SQLiteCommand filterCommand = connection.CreateCommand())
                    {
                        WorkingCopyDBHelper.PrepareInsertSnapshot(filterCommand);
                        return WorkingCopyDBHelper.PerformInsertSnapshot(filterCommand, snapshotData);
                    }
                }
            );

            // The new id is written back into the caller's object; a null id makes the conversion
            // throw.
            snapshotData.Id = (long)(int)id;
        }


        internal void AddWorkingCopy(WorkingCopyData workingCopy)
        {
            long? id = PerformSimpleDatabaseAction<long?>(
                delegate(SQLiteConnection connection)
                {
                    using (SQLiteCommand filterCommand = connection.CreateCommand())
                    {
                        WorkingCopyDBHelper.PrepareInsertWorkingCopy(filterCommand);
                        return WorkingCopyDBHelper.PerformInsertWorkingCopy(filterCommand, workingCopy);
                    }
                }
            );

            // As with snapshots, the inserted row's id is copied into workingCopy.Id so later
            // updates and deletes can address it.
            workingCopy.Id = (long)(int)id;
        }


        internal void AddSnapshotUsage(SnapshotUsageData snapshotUsage)
        {
            long? id = PerformSimpleDatabaseAction<long?>(
                delegate(SQLiteConnection connection)
                {
                    using (SQLiteCommand filterCommand = connection.CreateCommand())
                    {
                        WorkingCopyDBHelper.PrepareInsertSnapshotUsage(filterCommand);
                        return WorkingCopyDBHelper.PerformInsertSnapshotUsage(filterCommand, snapshotUsage);
                    }
                }
            );

            // The new row id is stored on the object; a null id throws at the cast.
            snapshotUsage.Id = (long)id;
        }


        internal void AddDeferredSynchronization(DeferredSynchronizationData deferredData)
        {
            long? id = PerformSimpleDatabaseAction<long?>(
                delegate(SQLiteConnection connection)
                {
                    using (SQLiteCommand filterCommand = connection.CreateCommand())
                    {
                        WorkingCopyDBHelper.PrepareInsertDeferredSynchronization(filterCommand);
                        return WorkingCopyDBHelper.PerformInsertDeferredSynchronization(filterCommand, deferredData);
                    }
                }
            );

            // The returned id is written into deferredData.Id, which DeleteDeferredSynchronization
            // later uses to address the row.
            deferredData.Id = (long)id;
        }

        internal void AddUSNTrackingData(USNJournalTrackingData trackingData)
        {
            long? id = PerformSimpleDatabaseAction<long?>(
                delegate(SQLiteConnection connection)
                {
                    using (SQLiteCommand usnTrackingInsertCommand = connection.CreateCommand())
                    {
                        WorkingCopyDBHelper.PrepareInsertTracedUSNJorunalData(usnTrackingInsertCommand);
                        return WorkingCopyDBHelper.PerformInsertTrackedUSN(usnTrackingInsertCommand, trackingData);
                    }
                }
            );

            // The id is copied into trackingData.Id, which UpdateUSNTrackingData and
            // DeleteUSNTrackingData rely on.
            trackingData.Id = (long)id;
        }


        internal void DeleteUSNTrackingData(USNJournalTrackingData trackingData)
        {
            PerfromSimpleVoidDatabaseAction(
                delegate(SQLiteConnection connection)
                {
                    using (SQLiteCommand deleteCommand = connection.CreateCommand())
                    {
                        WorkingCopyDBHelper.PrepareDeleteUSNTrackingData(deleteCommand);

                        CommonDBHelpers.PerformDeleteByID(deleteCommand, trackingData.Id);
                    }
                }
            );
        }

        /// <summary>
        /// Rewrites the filter row from filterToSave in one statement, outside any transaction.
        /// </summary>
        internal void UpdateFilter(FilterData filterToSave)
        {
            PerfromSimpleVoidDatabaseAction(
                delegate (SQLiteConnection connection)
                {
                    using (SQLiteCommand command = connection.CreateCommand())
                    {
                        FilterDBHelper.PrepareUpdateCommand(command);

                        FilterDBHelper.PerformUpdateCommand(command, filterToSave);
                    }
                }
            );
        }

        internal void SetSchedule(ISynchronizationRoot item, long scheduleID)
        {
            PerfromSimpleVoidDatabaseAction(
                delegate (SQLiteConnection connection)
                {
                    using (SQLiteCommand command = connection.CreateCommand())
                    {
                        // The root node is matched by LocalPath, whereas SetCompression,
                        // UpdateForceVSS and the id updates further down match by
                        // TargetRemotePath.
                        RootNodeDBHelper.PrepareUpdateScheduleCommand(command);

                        RootNodeDBHelper.PerformUpdateScheduleCommand(command, item.LocalPath, scheduleID);
                    }
                }
            );
        }

        internal void SetFilter(ISynchronizationRoot item, long filterID)
        {
            PerfromSimpleVoidDatabaseAction(
                delegate (SQLiteConnection connection)
                {
                    using (SQLiteCommand command = connection.CreateCommand())
                    {
                        // Same LocalPath matching as SetSchedule. DeleteSingleFilter uses this
                        // same statement to fall back to the default filter.
                        RootNodeDBHelper.PrepareUpdateFilterCommand(command);

                        RootNodeDBHelper.PerformUpdateFilterCommand(command, item.LocalPath, filterID);
                    }
                }
            );
        }

        internal long? GetDefaultIdForFilters()
        {
            return PerformSimpleDatabaseAction<long>(
                delegate (SQLiteConnection connection)
                {
                    long id;
                    using (SQLiteCommand command = connection.CreateCommand())
                    {
                        // The helper's result is cast to long, which throws when it returns null.
                        // So the nullable return value of this method is never null.
                        id = (long)FilterDBHelper.PerformSelectDefaultId(command);
                    }
                    return id;
                }
            );
        }

   internal void UpdateDatabaseId(IBardLocalPath localPath, long? dbId)
        {
            var element = this.GetElementDataByLocalPath(localPath);

            // Only folder rows carry a DatabaseId (AddNewElement gives it only to folders), so a
            // file path returns without change. A missing path still throws from the lookup above.
            if (!(element is SynchronizedFolderData))
                return;
            
            this.UpdateDatabaseId(element as SynchronizedFolderData, dbId);
        }

        internal void UpdateDatabaseId(IBardVisualRemotePath remotePath, long? dbId)
        {
            var element = this.GetElementDataByRemotePath(remotePath);

            if (!(element is SynchronizedFolderData))
                return;

            this.UpdateDatabaseId(element as SynchronizedFolderData, dbId);
        }

        /// <summary>
        /// Writes only the DatabaseId attribute, addressed by the folder's row id, leaving every
        /// other column as stored; the cast throws if the folder object has no Id.
        /// </summary>
        private void UpdateDatabaseId(SynchronizedFolderData folderData, long? dbId)
        {
            PerfromSimpleVoidDatabaseAction(
                delegate(SQLiteConnection connection)
                {
                    using (SQLiteCommand updateCommand = connection.CreateCommand())
                    {
                        DirectoryDBHelper.PrepareUpdateAttributeCommand(updateCommand, DirectoryDBHelper.Attributes.DatabaseId);
                        DirectoryDBHelper.PerformUpdateAttributeCommand(updateCommand, DirectoryDBHelper.Attributes.DatabaseId, 
                            (Int64)folderData.Id, dbId);
                    }
                }
            );
        }

        /// <summary>
        /// Changes both the local and the remote path of an element. Ignored elements are refused,
        /// and when both paths already equal the new ones (compared with ==) nothing is written.
        /// </summary>
        internal void RenameSynchronizedElement(IBardVisualRemotePath oldRemotePath, IBardVisualRemotePath newRemotePath, IBardLocalPath newLocalPath)
        {
            SynchronizedElementData element = GetElementDataByRemotePath(oldRemotePath);

            if (element.Status == SynchronizationStatus.Ignored)
            {
                throw new WrongStatusException(element.Status, "Element has 'Ignore' status!");
            }

            if(element.RemotePath == newRemotePath && element.LocalPath == newLocalPath)
            {
                return;
            }

            ICollection<RootElementData> rootNodes = GetSynchronizationRootElements();

            RootElementData newRootNodeData = new RootElementData(newLocalPath, newRemotePath);

            // As in MoveSynchronizedFiles, a root covering newRemotePath makes the element its
            // child, after the missing folders in between are created. Otherwise newRootNodeData
            // stays set, and the private overload treats the element as a root.
            RootElementData parentRootNode = RootElementData.GetParentRootElementByRemotePath(rootNodes, newRemotePath);
            long? newParentId = null;

            if (parentRootNode != null)
            {
                if (!newRootNodeData.IsValidChildOf(parentRootNode))
                {
                    throw new WrongRemotePathException(newRemotePath, "This element can not be moved to given location. It does not belong there!");
                }
                LinkedList<RootElementData> foldersBetweenRootNode = RootElementData.GetRootNodesBetween(parentRootNode, newRootNodeData);

                SynchronizedElementData firstSynchronizedElement = GetElementDataByLocalPath(parentRootNode.LocalPath);

                newParentId = AddFoldersPath(firstSynchronizedElement.Id, foldersBetweenRootNode);

                newRootNodeData = null;
            }

            RenameSynchronizedElement(element, newLocalPath, newRemotePath, newParentId, newRootNodeData);
        }


        /// <summary>
        /// Unlike MoveElement, this always rewrites the element row with newParentId and both new
        /// paths. It then cleans the old branch, rewrites matching rows in the file and folder
        /// tables, and finally inserts a root-node row when a child became a root.
        /// </summary>
        private void RenameSynchronizedElement(SynchronizedElementData renamedElement, IBardLocalPath newLocalPath,
            IBardVisualRemotePath newRemotePath, long? newParentId, RootElementData possibleNewRoot)
        {
            PerformTransactionVoidDatabaseAction(
                delegate(SQLiteConnection connection, SQLiteTransaction transaction)
                {
                    using (SQLiteCommand fileUpdateCommand = CreateCommandWithTransaction(connection, transaction))
                    {
                        using (SQLiteCommand folderUpdateCommand = CreateCommandWithTransaction(connection, transaction))
                        {
                            using (SQLiteCommand rootNodeUpdateCommand = CreateCommandWithTransaction(connection, transaction))
                            {
                                using (SQLiteCommand rootNodeInsertionCommand = CreateCommandWithTransaction(connection, transaction))
                                {
                                    using (SQLiteCommand updateCommand = CreateCommandWithTransaction(connection, transaction))
                                    {
                                        // A renamed root keeps its record (schedule, filter and
                                        // every other setting); only its local and remote paths
                                        // are rewritten, as MoveElement rewrites a moved root's.
                                        if (renamedElement.ParentId == null && possibleNewRoot != null)
                                        {
                                            RootNodeDBHelper.PrepareUpdateLocalPathAndRemotePathCommand(rootNodeUpdateCommand);
                                            FSItemDBHelper.PerformUpdateLocalPathAndRemotePathCommand(rootNodeUpdateCommand, renamedElement.RemotePath,
                                                newRemotePath, renamedElement.LocalPath, newLocalPath);
                                        }

                                        //No dynamic binding in extension methods - bolesne...
                                        if (renamedElement is SynchronizedFileData)
                                        {
                                            FileDBHelper.PrepareUpdateCommand(updateCommand);

                                            FileDBHelper.PerformUpdateCommand(updateCommand,
                                                new SynchronizedFileData(renamedElement.Id,
                                                newParentId, newLocalPath, newRemotePath, renamedElement.Status,
                                                renamedElement.ModificationDate, renamedElement.LastTransferStatus));
                                        }
                                        else
                                        {
                                            SynchronizedFolderData currentData = renamedElement as SynchronizedFolderData;

                                            DirectoryDBHelper.PrepareUpdateCommand(updateCommand);

                                            //here TObject is a folder, what cares?
                                            DirectoryDBHelper.PerformUpdateCommand(updateCommand,
                                                new SynchronizedFolderData(renamedElement.Id,
                                                newParentId, newLocalPath, newRemotePath, renamedElement.Status,
                                                renamedElement.ModificationDate, currentData.LastChildRemovalDate,
                                                currentData.DatabaseId, renamedElement.LastTransferStatus));
                                        }

                                        // Runs with the old ParentId after the row was re-pointed,
                                        // so the renamed element no longer counts as a child of
                                        // its former folder.
                                        ClearIgnoredParentsWithNoChild(connection, transaction, renamedElement.ParentId);

                                        FileDBHelper.PrepareUpdateLocalPathAndRemotePathCommand(fileUpdateCommand);

                                        DirectoryDBHelper.PrepareUpdateLocalPathAndRemotePathCommand(folderUpdateCommand);

                                        // Both rewrites receive the old and new values of both
                                        // paths. Which rows they match is decided by
                                        // FSItemDBHelper and the prepared statements.
                                        FSItemDBHelper.PerformUpdateLocalPathAndRemotePathCommand(fileUpdateCommand, renamedElement.RemotePath,
                                            newRemotePath, renamedElement.LocalPath, newLocalPath);

                                        FSItemDBHelper.PerformUpdateLocalPathAndRemotePathCommand(folderUpdateCommand, renamedElement.RemotePath,
                                            newRemotePath, renamedElement.LocalPath, newLocalPath);

                                        // A root being renamed had its root-node row rewritten at
                                        // the start of the transaction, so only a former child
                                        // gets a fresh root-node row.
                                        if (possibleNewRoot != null && renamedElement.ParentId != null)
                                        {
                                            RootNodeDBHelper.PrepareInsertCommand(rootNodeInsertionCommand);

                                            RootNodeDBHelper.PerformInsertCommand(rootNodeInsertionCommand, possibleNewRoot);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            );
        }

        /// <summary>
        /// Replaces oldRemotePath with newRemotePath in the root-node, file and folder tables in
        /// one transaction. No element is loaded or checked, and local paths and parent links are
        /// left as stored.
        /// </summary>
        internal void RenameUnsynchronizedElement(IBardVisualRemotePath oldRemotePath, IBardVisualRemotePath newRemotePath)
        {
            PerformTransactionVoidDatabaseAction(
                delegate(SQLiteConnection connection, SQLiteTransaction transaction)
                {
                    using (SQLiteCommand rootNodeUpdateCommand = CreateCommandWithTransaction(connection, transaction))
                    {
                        using (SQLiteCommand fileRemotePathUpdateCommand = CreateCommandWithTransaction(connection, transaction))
                        {
                            using (SQLiteCommand folderRemotePathUpdateCommand = CreateCommandWithTransaction(connection, transaction))
                            {
                                RootNodeDBHelper.PrepareUpdateRemotePathCommand(rootNodeUpdateCommand);

                                FileDBHelper.PrepareUpdateRemotePathCommand(fileRemotePathUpdateCommand);

                                DirectoryDBHelper.PrepareUpdateRemotePathCommand(folderRemotePathUpdateCommand);

                                RootNodeDBHelper.PerformUpdateRemotePathCommand(rootNodeUpdateCommand, oldRemotePath, newRemotePath);

                                FSItemDBHelper.PerformUpdateRemotePathCommand(fileRemotePathUpdateCommand, oldRemotePath, newRemotePath);

                                FSItemDBHelper.PerformUpdateRemotePathCommand(folderRemotePathUpdateCommand, oldRemotePath, newRemotePath);
                            }
                        }
                    }
                }
            );
        }


        /// <summary>
        /// True only for a stored element whose status is Ignored; a missing path gives false.
        /// </summary>
        internal bool IsIgnored(IBardLocalPath localPath)
        {
            SynchronizedElementData elementData = GetElementData(localPath);

            return (elementData != null && elementData.Status == SynchronizationStatus.Ignored);
        }



        internal void SetMinimalModificationDateForElementAndChildren(IBardVisualRemotePath remotePath)
        {
            PerformTransactionVoidDatabaseAction(
                delegate(SQLiteConnection connection, SQLiteTransaction transaction)
                {
                    using (SQLiteCommand fileUpdateCommand = CreateCommandWithTransaction(connection, transaction))
                    {
                        using (SQLiteCommand folderUpdateCommand = CreateCommandWithTransaction(connection, transaction))
                        {
                            // The lookup throws ElementNotFoundException for an unknown remotePath
                            // before either update runs. It uses its own database action rather
                            // than this transaction's commands, and its result is not used
                            // otherwise.
                            SynchronizedElementData elementData = GetElementDataByRemotePath(remotePath);
                            FileDBHelper.PrepareUpdateModificationDateByRemotePathCommand(fileUpdateCommand);
                            // Files are updated before folders, both matched by remotePath, in the
                            // same transaction.
                            FileDBHelper.PerformUpdateModificationDateByRemotePathCommand(fileUpdateCommand, remotePath);
                            DirectoryDBHelper.PrepareUpdateModificationDateByRemotePathCommand(folderUpdateCommand);
                            DirectoryDBHelper.PerformUpdateModificationDateByRemotePathCommand(folderUpdateCommand, remotePath);
                        }
                    }
                }
            );
        }

        /// <summary>
        /// Same three remote-path rewrites as RenameUnsynchronizedElement, run in the order files,
        /// folders, root nodes. Nothing is looked up or validated first.
        /// </summary>
        internal void UpdateSubtreeRemotePaths(IBardVisualRemotePath remotePath, IBardVisualRemotePath newPath)
        {
            PerformTransactionVoidDatabaseAction(
                delegate(SQLiteConnection connection, SQLiteTransaction transaction)
                {
                    using (SQLiteCommand fileUpdateCommand = CreateCommandWithTransaction(connection, transaction))
                    {
                        using (SQLiteCommand folderUpdateCommand = CreateCommandWithTransaction(connection, transaction))
                        {
                            using (SQLiteCommand rootUpdateCommand = CreateCommandWithTransaction(connection, transaction))
                            {
                                FileDBHelper.PrepareUpdateRemotePathCommand(fileUpdateCommand);
                                FSItemDBHelper.PerformUpdateRemotePathCommand(fileUpdateCommand, remotePath, newPath);
                                DirectoryDBHelper.PrepareUpdateRemotePathCommand(folderUpdateCommand);
                                FSItemDBHelper.PerformUpdateRemotePathCommand(folderUpdateCommand, remotePath, newPath);
                                RootNodeDBHelper.PrepareUpdateRemotePathCommand(rootUpdateCommand);
                                RootNodeDBHelper.PerformUpdateRemotePathCommand(rootUpdateCommand, remotePath, newPath);
                            }
                        }
                    }
                }
            );
        }

        /// <summary>
        /// Collects matches from the file table and then from the folder table through the
        /// remote-path 'like' queries, so files come first in the result. Which rows count as below
        /// remotePath, and whether remotePath itself is included, is decided by those helpers.
        /// </summary>
        internal ICollection<SynchronizedElementData> GetAllElementBelow(IBardVisualRemotePath remotePath)
        {
            List<SynchronizedElementData> elementsData = new List<SynchronizedElementData>();

            PerfromSimpleVoidDatabaseAction(
                delegate (SQLiteConnection connection)
                {
                    using (SQLiteCommand fileSelectCommand = connection.CreateCommand())
                    {
                        using (SQLiteCommand folderSelectCommand = connection.CreateCommand())
                        {
                            FileDBHelper.PrepareSelectLikeRemotePathCommand(fileSelectCommand);

                            using (SQLiteDataReader reader = FileDBHelper.PerformSelectLikeRemotePathQuery(fileSelectCommand, remotePath))
                            {
                                while (reader.Read())
                                {
                                    SynchronizedFileData fileData = FileDBHelper.ReadSingleFileData(reader);

                                    elementsData.Add(fileData);
                                }
                            }

                            DirectoryDBHelper.PrepareSelectLikeRemotePathCommand(folderSelectCommand);

                            using (SQLiteDataReader reader = DirectoryDBHelper.PerformSelectLikeRemotePathQuery(folderSelectCommand, remotePath))
                            {
                                while (reader.Read())
                                {
                                    SynchronizedFolderData fileData = DirectoryDBHelper.ReadSingleFolderData(reader);

                                    elementsData.Add(fileData);
                                }
                            }
                        }
                    }
                }
            );

            return elementsData;
        }


        /// <summary>
        /// Root-level settings here are matched by TargetRemotePath, and each is a single update
        /// outside any transaction.
        /// </summary>
        internal void SetCompression(ISynchronizationRoot task, bool compression)
        {
            PerfromSimpleVoidDatabaseAction(
                delegate (SQLiteConnection connection)
                {
                    using (SQLiteCommand command = connection.CreateCommand())
                    {
                        RootNodeDBHelper.PrepareUpdateCompressionByRemotePathCommand(command);

                        RootNodeDBHelper.PerformUpdateCompressionByRemotePathCommand(command, task.TargetRemotePath, compression);
                    }
                }
            );
        }

        /// <summary>
        /// Updates the VSS flag on the root-node row with root's TargetRemotePath.
        /// </summary>
        internal void UpdateForceVSS(ISynchronizationRoot root, bool forceVSS)
        {
            PerfromSimpleVoidDatabaseAction(
                delegate (SQLiteConnection connection)
                {
                    using (SQLiteCommand command = connection.CreateCommand())
                    {
                        RootNodeDBHelper.PrepareUpdateForceVSSCommand(command);

                        RootNodeDBHelper.PerformUpdateForceVSSCommand(command, root.TargetRemotePath, forceVSS);
                    }
                }
            );
        }


        /// <summary>
        /// Stores databaseID, possibly null, on the root-node row matched by TargetRemotePath.
        /// </summary>
        internal void UpdateTaskDatabaseId(ISynchronizationRoot root, long? databaseID)
        {
            PerfromSimpleVoidDatabaseAction(
                delegate (SQLiteConnection connection)
                {
                    using (SQLiteCommand command = connection.CreateCommand())
                    {
                        RootNodeDBHelper.PrepareUpdateDatabaseIDCommand(command);

                        RootNodeDBHelper.PerformUpdateDatabaseIDCommand(command, root.TargetRemotePath, databaseID);
                    }
                }
            );
        }

       

        /// <summary>
        /// Stores the credentials id, possibly null, on the root-node row matched by
        /// TargetRemotePath.
        /// </summary>
        internal void UpdateCredentialsId(ISynchronizationRoot root, int? credentialsID)
        {
            PerfromSimpleVoidDatabaseAction(
                delegate (SQLiteConnection connection)
                {
                    using (SQLiteCommand command = connection.CreateCommand())
                    {
                        RootNodeDBHelper.PrepareUpdateRootNodesCredentialsId(command);

                        RootNodeDBHelper.PerformUpdateRootNodesCredentialsId(command, root.TargetRemotePath, credentialsID);
                    }
                }
            );
        }

        /// <summary>
        /// Saves a schedule and replaces its triggers in one transaction. A schedule without an Id
        /// is first matched by Name, so saving a new object under an existing name updates that row
        /// instead of adding a second one.
        /// </summary>
        internal void InsertOrUpdateSchedule(Schedule schedule)
        {
            PerformTransactionVoidDatabaseAction(
                delegate (SQLiteConnection connection, SQLiteTransaction transaction)
                {
                    using (SQLiteCommand triggerRemoveCommand = CreateCommandWithTransaction(connection, transaction))
                    {
                        using (SQLiteCommand scheduleInsertCommand = CreateCommandWithTransaction(connection, transaction))
                        {
                            using (SQLiteCommand triggerInsertCommand = CreateCommandWithTransaction(connection, transaction))
                            {
                                using (SQLiteCommand scheduleSelectCommand = CreateCommandWithTransaction(connection, transaction))
                                {
                                    using (SQLiteCommand namesUpdate = CreateCommandWithTransaction(connection, transaction))
                                    {
                                        if (schedule.Id == null)
                                        {
                                            ScheduleNamesDBHelper.PrepareSelectIdByNameCommand(scheduleSelectCommand);
                                            schedule.Id = ScheduleNamesDBHelper.PerformSelectIdByNameCommand(scheduleSelectCommand, schedule.Name);
                                        }
                                        // An existing schedule loses all its trigger rows before
                                        // they are inserted again below, so every trigger receives
                                        // a new Id on each save.
                                        if (schedule.Id != null)
                                        {
                                            ScheduleTriggersDBHelper.PrepareDeleteByScheduleId(triggerRemoveCommand);
                                            ScheduleTriggersDBHelper.PerformDeleteByScheduleId(triggerRemoveCommand, (long)schedule.Id);
                                            ScheduleNamesDBHelper.PrepareUpdateCommand(namesUpdate);
                                            ScheduleNamesDBHelper.PerformUpdateCommand(namesUpdate, schedule.Name, (long)schedule.Id, SerializeToByteArray(schedule));
                                        }
                                        else
                                        {
                                            // A new schedule is inserted with an empty blob, and
                                            // its serialized form is written afterwards by an
                                            // update. The stored bytes are therefore produced
                                            // after schedule.Id has been set from the insert.
                                            ScheduleNamesDBHelper.PrepareInsertCommand(scheduleInsertCommand);
                                            schedule.Id = ScheduleNamesDBHelper.PerformInsertCommand(scheduleInsertCommand, schedule.Name,
                                                (char)schedule.Type, new byte[] { });
                                            ScheduleNamesDBHelper.PrepareUpdateCommand(namesUpdate);
                                            ScheduleNamesDBHelper.PerformUpdateCommand(namesUpdate, schedule.Name, (long)schedule.Id, SerializeToByteArray(schedule));
                                        }

                                        ScheduleTriggersDBHelper.PrepareInsertCommand(triggerInsertCommand);

                                        // Each trigger is serialized separately and stored with
                                        // the schedule id, and its Id is taken from the insert
                                        // result. An empty Triggers collection leaves the schedule
                                        // with no trigger rows.
                                        foreach (Trigger trigger in schedule.Triggers)
                                        {
                                            trigger.Id = (long)ScheduleTriggersDBHelper.PerformInsertCommand(triggerInsertCommand,
                                                (long)schedule.Id, SerializeToByteArray(trigger));
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            );
        }

        /// <summary>
        /// Returns the bytes of the BinaryFormatter output. MemoryStream.ToArray still works after
        /// Close, so the stream can be closed before the array is read.
        /// </summary>
        private byte[] SerializeToByteArray(Object item)
        {
            using (MemoryStream memStream = new MemoryStream())
            {
                formatter.Serialize(memStream, item);
                memStream.Close();
                return memStream.ToArray();
            }
        }

        /// <summary>
        /// Reads all descriptors before the transaction to find the default File and
        /// DatabaseBackupDefault schedules. First throws if either is missing, and nothing is
        /// deleted then.
        /// </summary>
        internal void DeleteSchedule(long scheduleId)
        {
            // NotProfile descriptors are dropped first, and the first File entry and the first
            // DatabaseBackupDefault entry among the rest become the replacements.
            var descriptors = this.GetSchedulesDescriptors().Where(sd => sd.Type != ScheduleType.NotProfile);
            long defaultFilesId = descriptors.Where(sd => sd.Type == ScheduleType.File).First().ProfileId;
            long defaultDbsId = descriptors.Where(sd => sd.Type == ScheduleType.DatabaseBackupDefault).First().ProfileId;
            PerformTransactionVoidDatabaseAction(
                delegate (SQLiteConnection connection, SQLiteTransaction transaction)
                {
                    using (SQLiteCommand triggerRemoveCommand = CreateCommandWithTransaction(connection, transaction))
                    {
                        using (SQLiteCommand scheduleRemoveCommand = CreateCommandWithTransaction(connection, transaction))
                        {
                            using (SQLiteCommand rootNodesUpdate = CreateCommandWithTransaction(connection, transaction))
                            {
                                using (SQLiteCommand databasesUpdate = CreateCommandWithTransaction(connection, transaction))
                                {
                                    // Inside one transaction: the triggers go first, then the
                                    // schedule row, then every root node using scheduleId moves to
                                    // the default files schedule and every database backup moves
                                    // to the default database schedule.
                                    ScheduleTriggersDBHelper.PrepareDeleteByScheduleId(triggerRemoveCommand);
                                    ScheduleTriggersDBHelper.PerformDeleteByScheduleId(triggerRemoveCommand, scheduleId);
                                    ScheduleNamesDBHelper.PrepareDeleteCommand(scheduleRemoveCommand);
                                    ScheduleNamesDBHelper.PerformDeleteCommand(scheduleRemoveCommand, scheduleId);
                                    RootNodeDBHelper.PrepareUpdateRootNodesScheduleIDCommand(rootNodesUpdate);
                                    RootNodeDBHelper.PerformUpdateRootNodesScheduleIDCommand(rootNodesUpdate, scheduleId, defaultFilesId);
                                    DatabaseBackupsScheduleDBHelper.PrepareUpdateRootNodesScheduleIDCommand(databasesUpdate);
                                    DatabaseBackupsScheduleDBHelper.PerformUpdateRootNodesScheduleIDCommand(databasesUpdate, scheduleId, defaultDbsId);
                                }
                            }
                        }
                    }
                }
            );
        }

        /// <summary>
        /// Returns whatever id the helper finds as the default for the given type code, which may
        /// be null.
        /// </summary>
        private long? GetDefaultScheduleByType(char type)
        {
            return PerformSimpleDatabaseAction<long?>(delegate (SQLiteConnection connection)
            {
                using (var command = connection.CreateCommand())
                {
                    ScheduleNamesDBHelper.PrepareSelectByDefaultCommand(command);
                    long? defaultScheduleId = ScheduleNamesDBHelper.PerformSelectByDefaultCommand(command, type);
                    return defaultScheduleId;
                }
            });
        }

        internal long? GetDefaultScheduleDatabasesId()
        {
            return GetDefaultScheduleByType('D');
        }

        internal long? GetDefaultScheduleFilesId()
        {
            return GetDefaultScheduleByType('F');
        }

        internal string GetScheduleName(long scheduleId)
        {
            return PerformSimpleDatabaseAction<string>(delegate (SQLiteConnection connection)
            {
                using (var command = connection.CreateCommand())
                {
                    ScheduleNamesDBHelper.PrepareSelectByIdCommand(command);
                    return ScheduleNamesDBHelper.PerformSelectNameByScheduleIdCommand(command, scheduleId);
                }
            });
        }

        /// <summary>
        /// Column 1 of the trigger row holds the schedule id. An unknown trigger id throws
        /// DBScheduleNotFoundException carrying the trigger id.
        /// </summary>
        internal long GetScheduleIdByTriggerId(long triggerId)
        {
            return PerformSimpleDatabaseAction<long>(delegate (SQLiteConnection connection)
            {
                using (var command = connection.CreateCommand())
                {
                    ScheduleTriggersDBHelper.PrepareSelectByTriggerId(command);
                    var reader = ScheduleTriggersDBHelper.PerformSelectByTriggerIdQuery(command, triggerId);
                    if (reader.Read())
                    {
                        return reader.GetInt64(1);
                    }
                    throw new DBScheduleNotFoundException(triggerId);
                }
            });
        }

        /// <summary>
        /// Collects column 0 of every trigger row for the schedule; an unknown schedule, or one
        /// without triggers, gives an empty array.
        /// </summary>
        internal long[] GetTriggerIdsForSchedule(long scheduleId)
        {
            return PerformSimpleDatabaseAction<long[]>(delegate (SQLiteConnection connection)
            {
                List<long> triggerIds = new List<long>();
                using (var command = connection.CreateCommand())
                {
                    ScheduleTriggersDBHelper.PrepareSelectTriggerIdsByScheduleId(command);
                    var reader = ScheduleTriggersDBHelper.PerformSelectTriggerIdsByScheduleId(command, scheduleId);
                    while (reader.Read())
                    {
                        triggerIds.Add(reader.GetInt64(0));
                    }
                }
                return triggerIds.ToArray();
            });
        }

        /// <summary>
        /// Deletes a single trigger row by its id; the schedule row that owns it is left as stored.
        /// </summary>
        internal void DeleteTrigger(long triggerId)
        {
            PerfromSimpleVoidDatabaseAction(delegate (SQLiteConnection connection)
            {
                using (var command = connection.CreateCommand())
                {
                    ScheduleTriggersDBHelper.PrepareDeleteByTriggerId(command);
                    ScheduleTriggersDBHelper.PerformDeleteByTriggerId(command, triggerId);
                }
            });
        }

        internal IScheduleDescriptor[] GetSchedulesDescriptors()
        {
            return PerformSimpleDatabaseAction<IScheduleDescriptor[]>(delegate (SQLiteConnection connection)
            {
                using (var command = connection.CreateCommand())
                {
                    ScheduleNamesDBHelper.PrepareSelectSchedulesDescriptorsCommand(command);
                    return ScheduleNamesDBHelper.PerformSelectSchedulesDescriptorsCommand(command);
                }
            });
        }

        /// <summary>
        /// True when the trigger query yields any row; the stored blob is neither read nor
        /// deserialized.
        /// </summary>
        internal bool TriggerExists(long triggerId)
        {
            return PerformSimpleDatabaseAction<bool>(delegate (SQLiteConnection connection)
                {
                    using (var command = connection.CreateCommand())
                    {
                        this.ScheduleTriggersDBHelper.PrepareSelectByTriggerId(command);
                        using (var reader = this.ScheduleTriggersDBHelper.PerformSelectByTriggerIdQuery(command, triggerId))
                        {
                            if (reader.Read())
                            {
                                return true;
                            }
                            return false;
                        }
                    }
                }
            );
        }

        internal IScheduleDescriptor GetScheduleDescriptor(long scheduleId)
        {
            return PerformSimpleDatabaseAction<IScheduleDescriptor>(delegate (SQLiteConnection connection)
            {
                using (var command = connection.CreateCommand())
                {
                    ScheduleNamesDBHelper.PrepareSelectScheduleDescriptorByIdCommand(command);
                    return ScheduleNamesDBHelper.PerformSelectScheduleDescriptorByIdCommand(command, scheduleId);
                }
            });
        }

        /// <summary>
        /// Column 2 holds the serialized trigger. The same DBTriggerNotFoundException is thrown
        /// whether the row is missing or the blob does not deserialize to a Trigger.
        /// </summary>
        internal Trigger GetTriggerById(long triggerId)
        {
            return PerformSimpleDatabaseAction<Trigger>(delegate (SQLiteConnection connection)
            {
                using (var command = connection.CreateCommand())
                {
                    ScheduleTriggersDBHelper.PrepareSelectByTriggerId(command);
                    using (var reader = ScheduleTriggersDBHelper.PerformSelectByTriggerIdQuery(command, triggerId))
                    {
                        if (reader.Read())
                        {
                            byte[] serializedTrigger = reader.GetValue(2) as byte[];
                            Trigger trigger = DeserializeToTrigger(serializedTrigger);
                            if (trigger != null)
                            {
                                // The Id is taken from the requested triggerId rather than trusted
                                // from the blob, so the returned object is addressable by that id.
                                trigger.Id = triggerId;
                                return trigger;
                            }
                            else
                            {
                                throw new DBTriggerNotFoundException(triggerId);
                            }
                        }
                    }
                    throw new DBTriggerNotFoundException(triggerId);
                }
            });
        }

        /// <summary>
        /// The 'as' cast returns null for an object of another type, which callers turn into a
        /// not-found exception. A null blob makes the MemoryStream constructor throw
        /// ArgumentNullException.
        /// </summary>
        private Trigger DeserializeToTrigger(Byte[] memObject)
        {
            using (MemoryStream memStream = new MemoryStream(memObject))
            {
                return triggerDeserializer.Deserialize(memStream) as Trigger;
            }
        }

        /// <summary>
        /// Column 1 of the schedule row holds the blob written by InsertOrUpdateSchedule. A missing
        /// row and a blob that is not a Schedule both raise DBScheduleNotFoundException, and the
        /// returned object gets scheduleId as its Id.
        /// </summary>
        internal Schedule GetSchedule(long scheduleId)
        {
            return PerformSimpleDatabaseAction<Schedule>(delegate (SQLiteConnection connection)
            {
                using (var command = connection.CreateCommand())
                {
                    ScheduleNamesDBHelper.PrepareSelectByIdCommand(command);
                    using (var reader = ScheduleNamesDBHelper.PerformSelectByScheduleIdCommand(command, scheduleId))
                    {
                        if (reader.Read())
                        {
                            byte[] serializedSchedule = reader.GetValue(1) as byte[];
                            Schedule schedule = DeserializeToSchedule(serializedSchedule);
                            if (schedule != null)
                            {
                                schedule.Id = scheduleId;
                                return schedule;
                            }
                            else
                            {
                                throw new DBScheduleNotFoundException(scheduleId);
                            }
                        }
                        throw new DBScheduleNotFoundException(scheduleId);
                    }
                }
            });
        }

        /// <summary>
        /// Mirror of DeserializeToTrigger, using its own formatter; a payload of another type
        /// yields null.
        /// </summary>
        private Schedule DeserializeToSchedule(Byte[] serializedObject)
        {
            using (MemoryStream memStream = new MemoryStream(serializedObject))
            {
                return scheduleDeserializer.Deserialize(memStream) as Schedule;
            }
        }

        /// <summary>
        /// Reads every credentials row through CredentialsDBHelper, one object per row.
        /// </summary>
        internal ICollection<CredentialsData> GetAllCredentials()
        {
            ICollection<CredentialsData> credentialsCollection = GetAll<CredentialsData>(CredentialsDBHelper.PrepareSelectAllCredentialsData,
                CredentialsDBHelper.ReadCredentialsData);

            return credentialsCollection;
        }

        /// <summary>
        /// The new id is copied into data only when the helper returns one. The same object is
        /// returned either way, so a null id leaves data.Id as it was.
        /// </summary>
        internal CredentialsData InsertCredentials(CredentialsData data)
        {
            return PerformSimpleDatabaseAction<CredentialsData>(delegate (SQLiteConnection connection)
            {
                using (var command = connection.CreateCommand())
                {
                    CredentialsDBHelper.PrepareInsertCredentialsData(command);
                    var id = CredentialsDBHelper.PerformInsertCredentialsData(command, data);
                    if (id != null)
                    {
                        data.Id = (long)id;
                    }
                    return data;
                }
            });
        }

        /// <summary>
        /// Rewrites the credentials row from data in one statement, outside any transaction.
        /// </summary>
        internal void UpdateCredentials(CredentialsData data)
        {
            PerfromSimpleVoidDatabaseAction(delegate (SQLiteConnection connection)
            {
                using (var command = connection.CreateCommand())
                {
                    CredentialsDBHelper.PrepareUpdateCredentialsData(command);
                    CredentialsDBHelper.PerformUpdateCredentialsData(command, data);
                }
            });
        }
    }
}
