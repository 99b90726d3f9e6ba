/*
 * Keeps the local synchronization database: synchronized files and folders, the root nodes they
 * hang from, filters, schedules with their triggers, USN journal tracking rows, working copies,
 * credentials, snapshots and their usages, deferred synchronizations and file hashsums. Nearly
 * every operation locks the shared entity context, and because C# locks are reentrant the public
 * methods can call the locked helpers freely. Most writes end with Save, while the Add and Update
 * helpers that don't save leave that to their caller. Single elements are found by exact full-path
 * equality through PathCheck expressions, and whole subtrees by remote-path prefix queries. The
 * nested Paths class checks that a new element's local and remote names match under its nearest
 * root and lists the folders in between, which AddFolders then creates. Schedules and triggers are
 * stored as binary-serialized blobs, and each row's id is put back onto the object after it is
 * read.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.EntityClient;
using System.Data.Objects.DataClasses;
using System.Linq;
using RalvoRix.Utils;
using JalraNia.DataElements;
using JalraNia.FunctionalSubsystems.Common;
using JalraNia.FunctionalSubsystems.DatabaseBackup;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.FunctionalSubsystems.WorkingCopies;
using JalraNia.RemoteCommunication;
using JalraNia.TaskScheduler;

using RalvoRix.Paths;
using System.IO;

using System.Runtime.Serialization.Formatters.Binary;
using WelvoDor;

namespace WelvoDor
{
    /// <summary>
    /// Class directly manipulating the database.
    /// </summary>
    internal class EntityActionsPerformer
    {
        #region Querying

        /// <summary>
        /// Generalization for querying various <see cref="DBFile"/> objects using different paths.
        /// </summary>
        /// <remarks><see cref="DBFile.LocalPath"/> is compared to <paramref name="localPath"/> because they are Windows paths.</remarks>
        /// <param name="localPath">The path to compare.</param>
        /// <returns>LINQ expression defining <see cref="DBFile"/> identified by given path.</returns>
        private static class PathCheck
        {
            /// <summary>
            /// Returns an expression tree, not a delegate, so Entity Framework turns the comparison
            /// into the store query. The captured path's FullPath is read when the query runs.
            /// Matching is exact string equality, so a stored LocalPath must have exactly the text
            /// FullPath yields for the element to be found.
            /// </summary>
            public static System.Linq.Expressions.Expression<Func<DBFile, bool>> File(IBardLocalPath localPath)
            {
                return x => x.LocalPath == localPath.FullPath;
            }

            /// <summary>
            /// Same as the local variant, but it compares the stored RemotePath column, so one
            /// DBFile row can be found from either side of the synchronization.
            /// </summary>
            public static System.Linq.Expressions.Expression<Func<DBFile, bool>> File(IBardVisualRemotePath remotePath)
            {
                return x => x.RemotePath == remotePath.FullPath;
            }

            /// <summary>
            /// Chooses the overload by runtime type: a local path is matched on LocalPath, and
            /// every other path is cast to IBardVisualRemotePath. That cast throws
            /// InvalidCastException for a path that is neither. GetFile and GetFolder take
            /// IBardPath and depend on this choice.
            /// </summary>
            public static System.Linq.Expressions.Expression<Func<DBFile, bool>> File(IBardPath path)
            {
                if(path is IBardLocalPath)
                {
                    return File((IBardLocalPath) path);
                }
                return File((IBardVisualRemotePath) path);
            }


            /// <summary>
            /// Directory counterparts of the file expressions, built over DBDirectory rows with the
            /// same exact-match rule on LocalPath or RemotePath.
            /// </summary>
            public static System.Linq.Expressions.Expression<Func<DBDirectory, bool>> Directory(IBardLocalPath localPath)
            {
                return x => x.LocalPath == localPath.FullPath;
            }

            public static System.Linq.Expressions.Expression<Func<DBDirectory, bool>> Directory(IBardVisualRemotePath remotePath)
            {
                return x => x.RemotePath == remotePath.FullPath;
            }

            /// <summary>
            /// Dispatches like File(IBardPath): a local path is compared with LocalPath, and
            /// anything else is cast to a remote path and compared with RemotePath.
            /// </summary>
            public static System.Linq.Expressions.Expression<Func<DBDirectory, bool>> Directory(IBardPath path)
            {
                if(path is IBardLocalPath)
                {
                    return Directory((IBardLocalPath) path);
                }
                return Directory((IBardVisualRemotePath) path);
            }
        }

        #endregion

        #region Private fields

        /// <summary>
        /// Format for the ElementNotFoundException message. The {0} slot receives the path's
        /// FullPath in ThrowNotFoundForPathIfIsNull.
        /// </summary>
        private const string NoElementWithPathMsg = "There is no element in database under path: {0}";

        /// <summary>
        /// The one entity context behind every query and save. It is also the lock object, so a
        /// whole operation, including the Save it ends with, runs without another thread's context
        /// work interleaving. Entities it returns stay tracked by it, and later property changes on
        /// them are written by the next Save.
        /// </summary>
        private SynchEntities _synchEntities;

        /// <summary>
        /// Separate formatter instances: _scheduleDeserializer reads schedule blobs, _formatter
        /// writes both schedule and trigger blobs in SerializeToByteArray, and _triggerDeserializer
        /// reads trigger blobs in DeserializeToTrigger.
        /// </summary>
        private readonly BinaryFormatter _scheduleDeserializer = new BinaryFormatter();
        private readonly BinaryFormatter _formatter = new BinaryFormatter();
        private BinaryFormatter _triggerDeserializer = new BinaryFormatter();
        /// <summary>
        /// Passed into every RootNode created by AddToSynchronizationAsRoot. The roots built in
        /// RenameElement and MoveElement don't receive it.
        /// </summary>
        private readonly string _userSid;
        /// <summary>
        /// Used only by InsertCredentials, which opens a second context on this connection.
        /// </summary>
        private readonly EntityConnection _entityConnection;

        /// <summary>
        /// Pairs a local path with its remote counterpart. It lets the code test whether an element
        /// lies under a root on both sides at once and list the folders between them.
        /// </summary>
        private class Paths
        {
            public IBardLocalPath LocalPath { get; private set; }
            public IBardVisualRemotePath RemotePath { get; private set; }

            public Paths(IBardLocalPath localPath, IBardVisualRemotePath remotePath)
            {
                LocalPath = localPath;
                RemotePath = remotePath;
            }

            /// <summary>
            /// True only when the ancestor contains this pair on both sides and every local name
            /// below the ancestor equals the remote name at the same depth. Example: ancestor local
            /// elements [C:, A] with remote [r, B], and child local [C:, A, x, y] with remote [r,
            /// B, x, y]. Both indexes start at 2, and x equals x and y equals y, so the result is
            /// true. A remote tail of x, z gives false. A null ancestor gives false.
            /// </summary>
            public bool IsValidChildOf(Paths ancestor)
            {
                if(ancestor == null)
                {
                    return false;
                }
                if(!ancestor.LocalPath.IsAncestorOf(LocalPath))
                {
                    return false;
                }
                if(!ancestor.RemotePath.IsAncestorOf(RemotePath))
                {
                    return false;
                }
                // The two indexes start at different offsets because the ancestor's local and
                // remote paths can have different depths. They advance together from there, and
                // the loop runs until the local elements run out.
                var localIndex = ancestor.LocalPath.PathElements.Length;
                var remoteIndex = ancestor.RemotePath.PathElements.Length;
                while(localIndex < LocalPath.PathElements.Length)
                {
                    if(LocalPath.PathElements[localIndex] != RemotePath.PathElements[remoteIndex])
                    {
                        return false;
                    }
                    ++localIndex;
                    ++remoteIndex;
                }
                return true;
            }

            /// <summary>
            /// Lists the folders strictly between ancestor and descendant, nearest to the ancestor
            /// first, and leaves out the descendant itself. Example: if the ancestor's remote path
            /// splits into 2 segments and the descendant's into 5, i runs over 2 and 3, which gives
            /// two entries. It throws ArgumentException when IsValidChildOf fails, so the segment
            /// names below are known to match on both sides.
            /// </summary>
            public static LinkedList<Paths> FoldersBetween(Paths ancestor, Paths descendant)
            {
                if(!descendant.IsValidChildOf(ancestor))
                {
                    throw new ArgumentException("Given elements are not in valid parent-child relation");
                }
                var descPath = descendant.RemotePath.Split();
                var ancPath = ancestor.RemotePath.Split();
                var localPath = ancestor.LocalPath;
                var remotePath = ancestor.RemotePath;
                var result = new LinkedList<Paths>();
                for(int i = ancPath.Length; i < descPath.Length - 1; ++i)
                {
                    // The local path is extended with the remote segment name. IsValidChildOf has
                    // already required the local and remote names below the ancestor to be equal.
                    localPath = localPath.Combine(descPath[i]);
                    remotePath = remotePath.Combine(descPath[i]);
                    result.AddLast(new Paths(localPath, remotePath));
                }
                return result;
            }

            /// <summary>
            /// Chooses the deepest root whose local path contains the given path. Among nested
            /// candidates, a later root replaces the current choice only when it lies inside it. So
            /// [outer, inner] ends at inner, and [inner, outer] keeps inner. It returns null when
            /// no root contains the path, and otherwise the root's local path with its
            /// TargetRemotePath.
            /// </summary>
            public static Paths GetNearestRootNodePaths(IEnumerable<ISynchronizationRoot> rootNodes, IBardLocalPath localPath)
            {
                var roots = rootNodes.Where(r => r.LocalPath.IsAncestorOf(localPath));
                ISynchronizationRoot previousRoot = null;
                foreach(var r in roots)
                {
                    if((previousRoot == null) || previousRoot.LocalPath.IsAncestorOf(r.LocalPath))
                    {
                        previousRoot = r;
                    }
                }
                return previousRoot == null ? null : new Paths(previousRoot.LocalPath, previousRoot.TargetRemotePath);
            }

            /// <summary>
            /// Matches on the remote side. It throws when more than one root's remote path is an
            /// ancestor of the given path, and returns null when none is. Rename and move use this
            /// to decide whether the destination lies under an existing root.
            /// </summary>
            public static Paths GetAncestorRootNodePaths(IEnumerable<ISynchronizationRoot> rootNodes, IBardVisualRemotePath remotePath)
            {
                var parentRootNodes = rootNodes.Where(r => r.TargetRemotePath.IsAncestorOf(remotePath)).ToList();
                if(parentRootNodes.Count > 1)
                {
                    throw new Exception("Many parent root nodes found!");
                }
                var parent = parentRootNodes.FirstOrDefault();
                return parent == null ? null : new Paths(parent.LocalPath, parent.TargetRemotePath);
            }
        }

        #endregion

        /// <summary>
        /// Create a new action performer.
        /// </summary>
        /// <param name="synchEntities">Entity container to operate on</param>
        /// <param name="userSid">SID of user to add database elements for.</param>
        public EntityActionsPerformer(SynchEntities synchEntities, string userSid, EntityConnection connection)
        {
            // Only stores its arguments and runs no query. The context passed in becomes both the
            // data source and the lock for this instance.
            _synchEntities = synchEntities;
            _userSid = userSid;
            _entityConnection = connection;
        }

        /// <summary>
        /// Save changes.
        /// The name is Save and not SaveChanges because there is already a method with this
        /// signature generated for the entity container and overloading it causes problems.
        /// </summary>
        private void Save()
        {
            // SaveChanges writes every pending change on the shared context, including changes
            // made earlier by other methods of this instance, not only the caller's own edits.
            lock(_synchEntities)
            {
                _synchEntities.SaveChanges();
            }
        }

        /// <summary>
        /// A null entity returns before anything is saved. This lets the Delete* wrappers pass
        /// FirstOrDefault results straight in, so an id with no row is a no-op. A real delete is
        /// saved at once.
        /// </summary>
        private void Delete(object entity)
        {
            lock(_synchEntities)
            {
                if(entity == null)
                {
                    return;
                }
                _synchEntities.DeleteObject(entity);
                Save();
            }
        }

        /// <summary>
        /// Loads a reference only when it isn't loaded yet and has an EntityKey. A reference with
        /// no key points at no row, so loading it would find nothing.
        /// </summary>
        private void Load<T>(EntityReference<T> reference)
            where T : class, IEntityWithRelationships
        {
            if(!reference.IsLoaded && (reference.EntityKey != null))
            {
                reference.Load();
            }
        }

        /// <summary>
        /// Loads a related collection once. Calling it again after it is loaded does nothing, so
        /// callers can call it before every use.
        /// </summary>
        private void Load<T>(EntityCollection<T> collection)
            where T : class, IEntityWithRelationships
        {
            if(!collection.IsLoaded)
            {
                collection.Load();
            }
        }

        /// <summary>
        /// Disposes the context's connection first and then the context. Nothing locks here, so it
        /// must not run while another thread is still using this instance.
        /// </summary>
        internal void Dispose()
        {
            _synchEntities.Connection.Dispose();
            _synchEntities.Dispose();
        }

        #region Querying data

        #region Getting root nodes

        /// <summary>
        /// Builds the RootNode from the remote description's encryption and compression flags and
        /// the other settings, then queues it on the context. It doesn't save;
        /// AddToSynchronizationAsRoot saves it together with the root's element row.
        /// </summary>
        private void AddRoot(IBardLocalPath localPath, IBardVisualRemotePath remotePath, RemoteFileDescription remoteFileDescription, bool forceVSS, long? databaseId,
                             long? scheduleId, int? credentialsId, bool twoWaySync, string userSid)
        {
            var root = new RootNode(localPath, remotePath, remoteFileDescription.IsEncrypted,
                                    remoteFileDescription.CompressPackages, forceVSS, databaseId, twoWaySync, userSid);
            lock(_synchEntities)
            {
                root.ScheduleID = scheduleId;
                // When no credential row has this id, the root's Credential stays null.
                root.Credential = _synchEntities.Credentials.FirstOrDefault(c => c.ID == credentialsId);
                _synchEntities.AddToRootNodes(root);
            }
        }

        /// <summary>
        /// The predicate is a Func, so Enumerable.Where runs: every RootNodes row is fetched and
        /// filtered in memory. Each selected root then has its credential reference loaded when it
        /// has a key, so callers can read Credential without touching the context again.
        /// </summary>
        private ICollection<ISynchronizationRoot> GetRoots(Func<RootNode, bool> expr)
        {
            Func<RootNode, ISynchronizationRoot> getRoot = (r) =>
                {
                    if(r.CredentialReference.EntityKey != null)
                    {
                        r.CredentialReference.Load();
                    }
                    return r;
                };
            lock(_synchEntities)
            {
                // ToList runs the query and the credential loads inside the lock. A lazy sequence
                // would do that work later, when the caller enumerates it outside the lock.
                return _synchEntities.RootNodes.Where(expr).Select(getRoot).ToList();
            }
        }

        /// <summary>
        /// Uses an Entity SQL filter with a parameter on the LocalPath column and returns the first
        /// match, or null. The result is the tracked RootNode itself, so callers can assign its
        /// properties and Save.
        /// </summary>
        private RootNode GetRootForReferenceUpdate(IBardLocalPath localPath)
        {
            lock(_synchEntities)
            {
                return (_synchEntities.RootNodes.Where("it.LocalPath = @path", new System.Data.Objects.ObjectParameter("path", localPath.FullPath)).ToList()).FirstOrDefault();
            }
        }

        /// <summary>
        /// Remote counterpart of the lookup above, matching the RemotePath column exactly.
        /// </summary>
        private RootNode GetRootForReferenceUpdate(IBardVisualRemotePath remotePath)
        {
            lock(_synchEntities)
            {
                return (_synchEntities.RootNodes.Where("it.RemotePath = @path", new System.Data.Objects.ObjectParameter("path", remotePath.FullPath)).ToList()).FirstOrDefault();
            }
        }

        /// <summary>
        /// Returns the tracked RootNode typed as the interface. The setters below therefore change
        /// the same object that Save writes.
        /// </summary>
        private ISynchronizationRoot GetRoot(IBardVisualRemotePath remotePath)
        {
            return GetRootForReferenceUpdate(remotePath);
        }

        private ISynchronizationRoot GetRoot(IBardLocalPath localPath)
        {
            return GetRootForReferenceUpdate(localPath);
        }

        /// <summary>
        /// Like GetRoot, but a missing root raises ElementNotFoundException tagged with the
        /// RootNodes table and the path's full text.
        /// </summary>
        public ISynchronizationRoot GetRootNodeWithExceptionThrowing(IBardLocalPath localPath)
        {
            var rootEntity = GetRoot(localPath);
            ThrowNotFoundForPathIfIsNull(rootEntity, ElementNotFoundException.DBTable.RootNodes, localPath);
            return rootEntity;
        }

        public ISynchronizationRoot GetRootNodeWithExceptionThrowing(IBardVisualRemotePath remotePath)
        {
            var rootEntity = GetRoot(remotePath);
            ThrowNotFoundForPathIfIsNull(rootEntity, ElementNotFoundException.DBTable.RootNodes, remotePath);
            return rootEntity;
        }
        #endregion

        /// <summary>
        /// Returns the tracked root, or false with a null out value when no root row has exactly
        /// this local path.
        /// </summary>
        public bool TryToGetRootNode(IBardLocalPath localPath, out ISynchronizationRoot rootNode)
        {
            rootNode = GetRoot(localPath);
            return rootNode != null;
        }

        public bool TryToGetRootNode(IBardVisualRemotePath remotePath, out ISynchronizationRoot rootNode)
        {
            rootNode = GetRoot(remotePath);
            return rootNode != null;
        }

        /// <summary>
        /// Looks up the stored root by its target remote path, so the root must already be in the
        /// database. The flag is saved at once. SetFilter and SetSchedule look up by local path
        /// instead.
        /// </summary>
        internal void UpdateForceVSS(ISynchronizationRoot root, bool forceVSS)
        {
            GetRoot(root.TargetRemotePath).ForceVSS = forceVSS;
            Save();
        }

        internal void SetCompression(ISynchronizationRoot root, bool compression)
        {
            GetRoot(root.TargetRemotePath).Compression = compression;
            Save();
        }

        internal void SetFilter(ISynchronizationRoot root, long filterID)
        {
            GetRoot(root.LocalPath).FilterID = filterID;
            Save();
        }

        internal void UpdateTaskDatabaseId(ISynchronizationRoot root, long? databaseID)
        {
            GetRoot(root.TargetRemotePath).DatabaseID = databaseID;
            Save();
        }

        /// <summary>
        /// A null id clears the root's credential. Any other id is looked up, and an id with no
        /// matching row also leaves Credential null.
        /// </summary>
        internal void UpdateCredentialsId(ISynchronizationRoot root, int? credentialsID)
        {
            lock(_synchEntities)
            {
                Credential credentials = null;
                if(credentialsID != null)
                {
                    credentials = _synchEntities.Credentials.FirstOrDefault(c => c.ID == credentialsID);
                }
                GetRootForReferenceUpdate(root.TargetRemotePath).Credential = credentials;
                Save();
            }
        }

        /// <summary>
        /// Replaces the root's schedule id and saves. No check is made that a schedule with this id
        /// exists.
        /// </summary>
        internal void SetSchedule(ISynchronizationRoot root, long scheduleId)
        {
            lock(_synchEntities)
            {
                GetRoot(root.LocalPath).ScheduleID = scheduleId;
                Save();
            }
        }

        #region Retrieving synchronization root's children

        /// <summary>
        /// Filtered in memory by raw string prefix: the stored remote path must be longer than the
        /// given path and begin with its text. The length test keeps the root itself out. Example:
        /// for "/r/a", "/r/a/b" is returned and "/r/a" is not.
        /// </summary>
        public ICollection<ISynchronizationRoot> GetSynchronizationRootChildren(IBardVisualRemotePath root)
        {
            return GetRoots(rootNode => rootNode.RemotePath.Length > root.FullPath.Length &&
                                        root.FullPath == rootNode.RemotePath.Substring(0, root.FullPath.Length));
        }
        #endregion

        #region Retrieving all root nodes

        /// <returns>All ROOT elements that exists in the database. The retrieved elements
        /// are not loaded with the child relationships.</returns>
        public ICollection<ISynchronizationRoot> GetSynchronizationRootElements()
        {
            // The always-true predicate returns every root row, each with its credential loaded.
            return GetRoots(r => true);
        }

        /// <summary>
        /// Roots whose TwoWaySync flag is false, meaning roots created with twoWaySync set to false
        /// in AddRoot.
        /// </summary>
        public ICollection<ISynchronizationRoot> GetBackupRootElements()
        {
            return GetRoots(r => !r.TwoWaySync);
        }

        public ICollection<ISynchronizationRoot> GetTwoWaySynchronizationRootElements()
        {
            return GetRoots(r => r.TwoWaySync);
        }
        #endregion

        #region Checking if elements are in the database

        /// <summary>
        /// Checks if a file with given path exists in the database.
        /// </summary>
        /// <param name="path">Path to the file to check.</param>
        /// <returns><c>true</c> if there is a file in the database with given remote path, <c>false</c> otherwise.</returns>
        public bool FileExistsInDatabase(IBardVisualRemotePath path)
        {
            // Any sends a single existence test to the store, using the expression built by
            // PathCheck.
            lock(_synchEntities)
            {
                return _synchEntities.DBFiles.Any(PathCheck.File(path));
            }
        }

        /// <summary>
        /// Checks if a folder with given path exists in the database.
        /// </summary>
        /// <param name="path">Path to the folder to check.</param>
        /// <returns><c>true</c> if there is a folder in the database with given remote path, <c>false</c> otherwise.</returns>
        public bool FolderExistsInDatabase(IBardVisualRemotePath path)
        {
            lock(_synchEntities)
            {
                return _synchEntities.DBDirectories.Any(PathCheck.Directory(path));
            }
        }


        /// <summary>
        /// Checks if a file with given path exists in the database.
        /// </summary>
        /// <param name="path">Path to the file to check.</param>
        /// <returns><c>true</c> if there is a file in the database with given local path, <c>false</c> otherwise.</returns>
        public bool FileExistsInDatabase(IBardLocalPath path)
        {
            // Count is compared with zero, which gives the same answer as Any for the remote
            // overload.
            lock(_synchEntities)
            {
                return _synchEntities.DBFiles.Count(PathCheck.File(path)) != 0;
            }
        }

        /// <summary>
        /// Checks if a folder with given path exists in the database.
        /// </summary>
        /// <param name="path">Path to the folder to check.</param>
        /// <returns><c>true</c> if there is a folder in the database with given local path, <c>false</c> otherwise.</returns>
        public bool FolderExistsInDatabase(IBardLocalPath path)
        {
            lock(_synchEntities)
            {
                return _synchEntities.DBDirectories.Count(PathCheck.Directory(path)) != 0;
            }
        }

        #endregion

        #region Getting elements data by their paths

        /// <summary>
        /// Returns the tracked file row, or null. The IBardPath overload of PathCheck.File decides
        /// whether LocalPath or RemotePath is compared.
        /// </summary>
        private DBFile GetFile(IBardPath path)
        {
            lock(_synchEntities)
            {
                return _synchEntities.DBFiles.FirstOrDefault(PathCheck.File(path));
            }
        }

        private DBDirectory GetFolder(IBardPath path)
        {
            lock(_synchEntities)
            {
                return _synchEntities.DBDirectories.FirstOrDefault(PathCheck.Directory(path));
            }
        }

        /// <summary>
        /// Files are checked before folders, so if a file and a folder shared a path, the file
        /// would win. Null means neither table has the path.
        /// </summary>
        private IMutableSynchronizedElement GetElement(IBardPath path)
        {
            IMutableSynchronizedElement elem = GetFile(path);
            if(elem == null)
            {
                elem = GetFolder(path);
            }
            return elem;
        }

        /// <summary>
        /// The predicate is a Func, so every DBFile row is filtered in memory. Each kept file then
        /// loads its DirectoryReference. The Where and Select are deferred, so this work happens
        /// only when the sequence is enumerated, and that happens inside LoadFiles' lock.
        /// </summary>
        private IEnumerable<DBFile> LoadFilesRaw(Func<DBFile, bool> predicate)
        {
            Func<DBFile, DBFile> loadFile = file =>
                                                {
                                                    if(file.DirectoryReference != null)
                                                    {
                                                        file.DirectoryReference.Load();
                                                    }
                                                    return file;
                                                };
            lock(_synchEntities)
            {
                return _synchEntities.DBFiles.Where(predicate).Select(loadFile);
            }
        }

        /// <summary>
        /// ToList forces the deferred query from LoadFilesRaw while this lock is held. The casts
        /// give callers the read-only interface.
        /// </summary>
        private ICollection<ISynchronizedFile> LoadFiles(Func<DBFile, bool> predicate)
        {
            lock(_synchEntities)
            {
                return LoadFilesRaw(predicate).Cast<ISynchronizedFile>().ToList();
            }
        }

        /// <summary>
        /// Folder version of LoadFilesRaw. The filter runs in memory and each kept folder loads its
        /// Directory1Reference when enumerated.
        /// </summary>
        private IEnumerable<DBDirectory> LoadFoldersRaw(Func<DBDirectory, bool> expr)
        {
            Func<DBDirectory, DBDirectory> loadFolder = d =>
                                                            {
                                                                if(d.Directory1Reference != null)
                                                                {
                                                                    d.Directory1Reference.Load();
                                                                }
                                                                return d;
                                                            };
            lock(_synchEntities)
            {
                return _synchEntities.DBDirectories.Where(expr).Select(loadFolder);
            }
        }

        /// <summary>
        /// Materializes the deferred folder query inside the lock and exposes the rows as
        /// ISynchronizedFolder.
        /// </summary>
        private ICollection<ISynchronizedFolder> LoadFolders(Func<DBDirectory, bool> expr)
        {
            lock(_synchEntities)
            {
                return LoadFoldersRaw(expr).Cast<ISynchronizedFolder>().ToList();
            }
        }

        /// <summary>
        /// Any null element raises ElementNotFoundException with the table tag, the path's full
        /// text and the formatted message. The Get...WithExceptionThrowing and Get...Data methods
        /// all rely on this.
        /// </summary>
        private void ThrowNotFoundForPathIfIsNull(object elementData, ElementNotFoundException.DBTable table, IBardPath path)
        {
            if(elementData == null)
            {
                throw new ElementNotFoundException(table, path.FullPath, String.Format(NoElementWithPathMsg, path.FullPath));
            }
        }

        /// <summary>
        /// Get file data.
        /// </summary>
        /// <param name="pathToElement">Path to element with 'Status' of 'Synchronized'.</param>
        /// <returns>File element with given path.</returns>
        /// <exception cref="ElementNotFoundException">If element not found.</exception>
        public ISynchronizedFile GetFileDataByLocalPath(IBardLocalPath pathToElement)
        {
            var fileEntity = GetFile(pathToElement);
            ThrowNotFoundForPathIfIsNull(fileEntity, ElementNotFoundException.DBTable.Files, pathToElement);
            return fileEntity;
        }

        /// <summary>
        /// Get file data.
        /// </summary>
        /// <param name="remotePath">Remote path to element with 'Status' of 'Synchronized'.</param>
        /// <returns>File element with given path.</returns>
        /// <exception cref="ElementNotFoundException">If element not found.</exception>
        public ISynchronizedFile GetFileDataByRemotePath(IBardVisualRemotePath remotePath)
        {
            var fileEntity = GetFile(remotePath);
            ThrowNotFoundForPathIfIsNull(fileEntity, ElementNotFoundException.DBTable.Files, remotePath);
            return fileEntity;
        }

        /// <summary>
        /// Returns the files whose Directory row has exactly this local path. Only direct children
        /// are included, not files deeper in the tree, and a path with no such folder gives an
        /// empty list.
        /// </summary>
        public ICollection<ISynchronizedFile> GetAllFilesDataByLocalPath(IBardLocalPath pathToParentDirectory)
        {
            lock(_synchEntities)
            {
                return LoadFiles(f => (f.Directory != null) && (f.Directory.LocalPath == pathToParentDirectory.FullPath));
            }
        }

        public ICollection<ISynchronizedFile> GetAllFilesDataByRemotePath(IBardVisualRemotePath remotePathToParentDirectory)
        {
            lock(_synchEntities)
            {
                return LoadFiles(f => (f.Directory != null) && (f.Directory.RemotePath == remotePathToParentDirectory.FullPath));
            }
        }

        /// <summary>
        /// Returns direct child folders, meaning folders whose Directory1 row has exactly the given
        /// local path.
        /// </summary>
        public ICollection<ISynchronizedFolder> GetAllFoldersDataByLocalPath(IBardLocalPath pathToParentDirectory)
        {
            lock(_synchEntities)
            {
                return LoadFolders(d => (d.Directory1 != null) && (d.Directory1.LocalPath == pathToParentDirectory.FullPath));
            }
        }

        public ICollection<ISynchronizedFolder> GetAllFoldersDataByRemotePath(IBardVisualRemotePath remotePathToParentDirectory)
        {
            lock(_synchEntities)
            {
                return LoadFolders(d => (d.Directory1 != null) && (d.Directory1.RemotePath == remotePathToParentDirectory.FullPath));
            }
        }

        /// <summary>
        /// Each folder's stored Status is converted with TranslateStatus before the comparison.
        /// Because that runs in memory, every folder row is read.
        /// </summary>
        public ICollection<ISynchronizedFolder> GetAllFoldersByStatus(SynchronizationStatus status)
        {
            lock(_synchEntities)
            {
                return LoadFolders(d => d.Status.TranslateStatus() == status);
            }
        }

        /// <summary>
        /// Returns the file, or else the folder, with this local path. When neither exists the
        /// method returns false instead of throwing.
        /// </summary>
        public bool TryGetElementDataByLocalPath(IBardLocalPath localPath, out ISynchronizedElement element)
        {
            element = GetElement(localPath);
            return element != null;
        }

        public bool TryGetElementDataByRemotePath(IBardVisualRemotePath remotePath, out ISynchronizedElement element)
        {
            element = GetElement(remotePath);
            return element != null;
        }

        public ISynchronizedFolder GetFolderDataByLocalPath(IBardLocalPath pathToElement)
        {
            var folderEntity = GetFolder(pathToElement);
            ThrowNotFoundForPathIfIsNull(folderEntity, ElementNotFoundException.DBTable.Folders, pathToElement);
            return folderEntity;
        }

        public ISynchronizedFolder GetFolderDataByRemotePath(IBardVisualRemotePath remotePath)
        {
            var folderEntity = GetFolder(remotePath);
            ThrowNotFoundForPathIfIsNull(folderEntity, ElementNotFoundException.DBTable.Folders, remotePath);
            return folderEntity;
        }

        /// <summary>
        /// Matches the folder's DatabaseID column and returns null when no folder matches, unlike
        /// the path getters, which throw.
        /// </summary>
        public ISynchronizedFolder GetFolderByRemoteId(long remoteId)
        {
            lock(_synchEntities)
            {
                return _synchEntities.DBDirectories.FirstOrDefault(d => d.DatabaseID == remoteId);
            }
        }

        /// <summary>
        /// Throws ElementNotFoundException tagged DBTable.IBardPath when neither a file nor a
        /// folder has this local path.
        /// </summary>
        public IMutableSynchronizedElement GetElementDataByLocalPath(IBardLocalPath localPath)
        {
            var elementEntity = GetElement(localPath);
            ThrowNotFoundForPathIfIsNull(elementEntity, ElementNotFoundException.DBTable.IBardPath, localPath);
            return elementEntity;
        }

        public IMutableSynchronizedElement GetElementDataByRemotePath(IBardVisualRemotePath remotePath)
        {
            var elementEntity = GetElement(remotePath);
            ThrowNotFoundForPathIfIsNull(elementEntity, ElementNotFoundException.DBTable.IBardPath, remotePath);
            return elementEntity;
        }

        /// <summary>
        /// The element is looked up and must exist, otherwise ElementNotFoundException is thrown
        /// before anything is saved. Only its ModificationDate changes.
        /// </summary>
        public void UpdateModificationDateByLocalPath(IBardLocalPath localPath, DateTime date)
        {
            lock(_synchEntities)
            {
                GetElementDataByLocalPath(localPath).ModificationDate = date;
                Save();
            }
        }

        public void UpdateModificationDateByRemotePath(IBardVisualRemotePath remotePath, DateTime date)
        {
            lock(_synchEntities)
            {
                GetElementDataByRemotePath(remotePath).ModificationDate = date;
                Save();
            }
        }

        /// <summary>
        /// Resets ModificationDate to DateTime.MinValue on the element and everything under it, and
        /// saves everything at once.
        /// </summary>
        internal void SetMinimalModificationDateForElementAndChildren(IBardVisualRemotePath remotePath)
        {
            lock(_synchEntities)
            {
                // The result is discarded. The call is there so that an unknown path throws
                // ElementNotFoundException before any row is changed.
                GetElementDataByRemotePath(remotePath);

                // The subtree queries match the exact path or the path followed by a slash. For
                // "/r/a", this covers "/r/a" and "/r/a/b.txt" but not "/r/ab".
                foreach(var f in GetSubtreeFiles(remotePath))
                {
                    f.ModificationDate = DateTime.MinValue;
                }
                foreach(var d in GetSubtreeDirs(remotePath))
                {
                    d.ModificationDate = DateTime.MinValue;
                }
                Save();
            }
        }

        /// <summary>
        /// Files come before folders in the result. Each side is a store query comparing
        /// LastTransferStatus with the numeric value of Failure.
        /// </summary>
        internal ICollection<ISynchronizedElement> GetAllFailedElements()
        {
            lock(_synchEntities)
            {
                var result = new List<ISynchronizedElement>();

                var failedFiles = _synchEntities.DBFiles.Where(x => x.LastTransferStatus == (long) LastTransferStatus.Failure);
                var failedDirs = _synchEntities.DBDirectories.Where(x => x.LastTransferStatus == (long) LastTransferStatus.Failure);

                foreach(var f in failedFiles)
                {
                    result.Add(f);
                }

                foreach(var d in failedDirs)
                {
                    result.Add(d);
                }

                return result;
            }
        }

        /// <summary>
        /// Files and then folders whose remote path is the given path or lies below it. The given
        /// element itself is included when it exists.
        /// </summary>
        internal ICollection<ISynchronizedElement> GetAllElementBelow(IBardVisualRemotePath remotePath)
        {
            lock(_synchEntities)
            {
                var result = new List<ISynchronizedElement>();

                foreach(var f in GetSubtreeFiles(remotePath))
                {
                    result.Add(f);
                }

                foreach(var d in GetSubtreeDirs(remotePath))
                {
                    result.Add(d);
                }

                return result;
            }
        }
        #endregion

        #region Getting synchronization roots

        /// <summary>
        /// Finds the siblingRoot node (if any) that contains the given element (the element is on the disk inside the node directory).
        /// </summary>
        /// <param name="localPath">Path to local element to search parentRootData for.</param>
        /// <returns>Nearest parent rootData node.</returns>
        public ISynchronizationRoot FindParentRootNodeByLocalPath(IBardLocalPath localPath)
        {
            return FindAncestorRootNode(localPath);
        }

        /// <summary>
        /// Finds the siblingRoot node (if any) that contains the given remote element (the element is on the disk inside the node directory).
        /// </summary>
        /// <param name="remotePath">Path to remote element to search parentRootData for.</param>
        /// <returns>Nearest remote parent rootData node.</returns>
        public ISynchronizationRoot FindParentRootNodeByRemotePath(IBardVisualRemotePath remotePath)
        {
            return FindAncestorRootNode(remotePath);
        }

        /// <summary>
        /// If the path is a file with no Directory, the file itself is a root and is looked up
        /// under its own local path. A file inside a folder starts the upward walk from that
        /// folder. A path that is not a file is treated as a folder.
        /// </summary>
        private ISynchronizationRoot FindAncestorRootNode(IBardPath path)
        {
            DBFile file;
            lock(_synchEntities)
            {
                file = GetFile(path);
                if(file == null)
                {
                    return FindAncestorRootNodeDirectory(path);
                }
                // A null Directory marks a file added as a root with no parent.
                // AddToSynchronizationAsRoot creates such rows.
                if(file.Directory == null)
                {
                    return GetRootNodeWithExceptionThrowing(((ISynchronizedElement) file).LocalPath);
                }
                return FindAncestorRootNodeDirectory(((ISynchronizedElement) file.Directory).LocalPath);
            }
        }

        /// <summary>
        /// Starts from the folder at the path, follows Directory1 links until one is null, and
        /// returns the root registered under that top folder's local path. Both a missing start
        /// folder and a missing root row throw ElementNotFoundException.
        /// </summary>
        private ISynchronizationRoot FindAncestorRootNodeDirectory(IBardPath path)
        {
            lock(_synchEntities)
            {
                var parentData = GetFolder(path);
                ThrowNotFoundForPathIfIsNull(parentData, ElementNotFoundException.DBTable.IBardPath, path);

                // Each step moves to the Directory1 row of the current folder. The loop stops at
                // the folder that has none, which AddToSynchronizationAsRoot stores without a
                // parent.
                while(parentData.Directory1 != null)
                {
                    parentData = parentData.Directory1;
                }

                return GetRootNodeWithExceptionThrowing(((ISynchronizedElement) parentData).LocalPath);
            }
        }

        #endregion

        #region Checking synchronization status

        /// <summary>
        /// Checks if element with given path is marked as synchronized.
        /// </summary>
        /// <param name="localPath">Path to element to check.</param>
        /// <returns>
        /// <b>true</b> if element exist and is synchronized<br></br>
        /// <b>false</b> if element either doesn't exist in database
        /// or doesn't have 'synchronized' status.
        /// </returns>
        public bool IsSynchronized(IBardLocalPath localPath)
        {
            // Returns false, not an exception, when the element is missing.
            var elementEntity = GetElement(localPath);
            return (elementEntity != null) && (elementEntity.Status == SynchronizationStatus.Synchronized);
        }

        /// <summary>
        /// Checks if element with given path is marked as synchronized.
        /// </summary>
        /// <param name="remotePath">Path to element to check.</param>
        /// <returns>
        /// <b>true</b> if element exist and is synchronized<br></br>
        /// <b>false</b> if element either doesn't exist in database
        /// or doesn't have 'synchronized' status.
        /// </returns>
        public bool IsSynchronized(IBardVisualRemotePath remotePath)
        {
            var elementEntity = GetElement(remotePath);
            return (elementEntity != null) && (elementEntity.Status == SynchronizationStatus.Synchronized);
        }

        /// <summary>
        /// Checks if element with given path is marked as ignored.
        /// </summary>
        /// <param name="localPath">Path to element to check.</param>
        /// <returns>
        /// <b>true</b> if element exist and is ignored<br></br>
        /// <b>false</b> if element either doesn't exist in database
        /// or doesn't have 'ignored' status.
        /// </returns>
        public bool IsIgnored(IBardLocalPath localPath)
        {
            var elementEntity = GetElement(localPath);
            return (elementEntity != null) && (elementEntity.Status == SynchronizationStatus.Ignored);
        }
        #endregion

        #region Updating last transfer status

        /// <summary>
        /// Updates last successful transfer status of element identified by given path.
        /// </summary>
        /// <param name="remotePath">Remote path to element which will be updated.</param>
        /// <param name="transferStatus">New transfer status.</param>
        /// <exception cref="ElementNotFoundException">If there is no such element in database.</exception>
        public void UpdateTransferStatusByRemotePath(IBardVisualRemotePath remotePath, LastTransferStatus transferStatus)
        {
            // The element must exist, otherwise ElementNotFoundException is thrown before anything
            // is saved.
            lock(_synchEntities)
            {
                GetElementDataByRemotePath(remotePath).LastTransferStatus = transferStatus;
                Save();
            }
        }
        #endregion

        /// <summary>
        /// Looks up the element first, so a missing path throws even though files are then ignored.
        /// </summary>
        internal void UpdateDatabaseId(IBardLocalPath localPath, long? dbId)
        {
            UpdateDatabaseId(GetElementDataByLocalPath(localPath), dbId);
        }

        internal void UpdateDatabaseId(IBardVisualRemotePath remotePath, long? dbId)
        {
            UpdateDatabaseId(GetElementDataByRemotePath(remotePath), dbId);
        }

        /// <summary>
        /// Only folders carry a database id. A file, or a null id, returns without saving, so
        /// passing null never clears an id already stored.
        /// </summary>
        private void UpdateDatabaseId(IMutableSynchronizedElement elementData, long? dbId)
        {
            lock(_synchEntities)
            {
                var folder = elementData as IMutableSynchronizedFolder;
                if((folder == null) || (dbId == null))
                {
                    return;
                }
                folder.DatabaseId = dbId;
                Save();
            }
        }

        /// <summary>
        /// An unknown path is ignored without an error. Otherwise the file or folder gets the new
        /// revision and is saved.
        /// </summary>
        public void UpdateRevision(IBardPath path, long revision)
        {
            lock(_synchEntities)
            {
                IMutableSynchronizedElement elem = GetElement(path);
                if(elem == null)
                {
                    return;
                }
                elem.Revision = revision;
                Save();
            }
        }
        #endregion

        #region Modifying data

        #region Adding elements

        /// <summary>
        /// Rows created here start as Synchronized with revision 0. Only folders keep databaseId. A
        /// local status that is neither File nor Directory raises IOException with the local path.
        /// Nothing is saved here.
        /// </summary>
        private void AddNewElement(IBardLocalPath localPath, IBardVisualRemotePath remotePath, LocalElementStatus localStatus, DBDirectory parent,
                                   DateTime modificationTime, long? databaseId, LastTransferStatus transferStatus)
        {
            if(localStatus == LocalElementStatus.File)
            {
                AddFile(parent, localPath, remotePath, modificationTime, transferStatus, SynchronizationStatus.Synchronized, 0);
            }
            else if(localStatus == LocalElementStatus.Directory)
            {
                AddFolder(parent, localPath, remotePath, modificationTime, transferStatus, SynchronizationStatus.Synchronized, 0, databaseId);
            }
            else
            {
                throw new IOException("Could not find element under path " + localPath);
            }
        }

        /// <summary>
        /// Anything that isn't a file is cast to a folder. RemoveFromSynchronization uses this to
        /// put a copy of a deleted element back under its old parent.
        /// </summary>
        private void AddElement(IMutableSynchronizedElement elem, DBDirectory parent)
        {
            if(elem is IMutableSynchronizedFile)
            {
                AddFile((IMutableSynchronizedFile) elem, parent);
            }
            else
            {
                AddFolder((IMutableSynchronizedFolder) elem, parent);
            }
        }

        private DBDirectory AddFolder(IMutableSynchronizedFolder elem, DBDirectory parent)
        {
            return AddFolder(parent, elem.LocalPath, elem.RemotePath, elem.ModificationDate, elem.LastTransferStatus,
                             elem.Status, elem.Revision, elem.DatabaseId);
        }

        /// <summary>
        /// The row is filled in, including its Parent, before it is queued on the context, and it
        /// is returned so AddFolders can chain the next folder beneath it. It is not saved here.
        /// </summary>
        private DBDirectory AddFolder(DBDirectory parent, IBardLocalPath localPath, IBardVisualRemotePath remotePath, DateTime modificationDate,
                                      LastTransferStatus lastTransferStatus, SynchronizationStatus status, long revision, long? databaseID)
        {
            var dir = new DBDirectory();
            UpdateDirectory(dir, parent, localPath, remotePath, modificationDate, lastTransferStatus, status, revision, databaseID);
            lock(_synchEntities)
            {
                _synchEntities.AddToDBDirectories(dir);
                return dir;
            }
        }

        private void AddFile(ISynchronizedFile elem, DBDirectory parent)
        {
            AddFile(parent, elem.LocalPath, elem.RemotePath, elem.ModificationDate, elem.LastTransferStatus, elem.Status, elem.Revision);
        }

        /// <summary>
        /// Builds and queues a file row with the given fields. Saving is left to the caller.
        /// </summary>
        private void AddFile(DBDirectory parent,
                             IBardLocalPath localPath, IBardVisualRemotePath remotePath, DateTime modificationDate,
                             LastTransferStatus lastTransferStatus, SynchronizationStatus status, long revision)
        {
            var file = new DBFile();
            UpdateElement(file, parent, localPath, remotePath, modificationDate, lastTransferStatus, status, revision);
            lock(_synchEntities)
            {
                _synchEntities.AddToDBFiles(file);
            }
        }
        #endregion

        #region Deleting elements

        /// <summary>
        /// A folder is removed only if none of its children has a status other than Ignored, so a
        /// folder that holds only ignored children can be deleted. A path that is neither a folder
        /// nor a file reaches Delete(null) and does nothing.
        /// </summary>
        public void DeleteElement(IBardPath path)
        {
            lock(_synchEntities)
            {
                IMutableSynchronizedFolder pathAsFolder = GetFolder(path);
                if(pathAsFolder != null)
                {
                    if(pathAsFolder.Children.Any(e => e.Status != SynchronizationStatus.Ignored))
                    {
                        throw new InvalidOperationException(string.Format("Folder under path '{0}' is not empty!", path));
                    }
                    Delete(pathAsFolder);
                }
                else
                {
                    Delete(GetFile(path));
                }
            }
        }
        #endregion

        #region Updating elements

        #region General

        /// <summary>
        /// Copies every shared field, including Parent. New rows and rename targets therefore get a
        /// complete state in one call.
        /// </summary>
        private void UpdateElement(IMutableSynchronizedElement elem, DBDirectory parent, IBardLocalPath localPath, IBardVisualRemotePath remotePath,
                                   DateTime modificationDate, LastTransferStatus lastTransferStatus, SynchronizationStatus status, long revision)
        {
            elem.LocalPath = localPath;
            elem.RemotePath = remotePath;
            elem.ModificationDate = modificationDate;
            elem.LastTransferStatus = lastTransferStatus;
            elem.Status = status;
            elem.Revision = revision;
            elem.Parent = parent;
        }

        /// <summary>
        /// Adds the folder-only DatabaseId on top of UpdateElement.
        /// </summary>
        private void UpdateDirectory(IMutableSynchronizedFolder elem, DBDirectory parent, IBardLocalPath localPath, IBardVisualRemotePath remotePath,
                                     DateTime modificationDate, LastTransferStatus lastTransferStatus, SynchronizationStatus status, long revision,
                                     long? databaseID)
        {
            UpdateElement(elem, parent, localPath, remotePath, modificationDate, lastTransferStatus, status, revision);
            elem.DatabaseId = databaseID;
        }
        #endregion

        #region Filters

        /// <summary>
        /// Gets the filter data defined by given ID
        /// </summary>
        /// <param name="filterId">Filter identification</param>
        /// <returns>Found filter</returns>
        /// <exception cref="ElementNotFoundException">If there is no such filter</exception>
        private FilterData GetFilter(long filterId)
        {
            // The lookup and the missing-row check both happen under the lock. The Filter row is
            // then returned typed as FilterData.
            Filter filter;
            lock(_synchEntities)
            {
                filter = _synchEntities.Filters.FirstOrDefault(f => f.ID == filterId);

                if(filter == null)
                {
                    throw new ElementNotFoundException(ElementNotFoundException.DBTable.FiltersWorker, String.Format("ID: {0}", filterId), "Couldn't find filter connected to root node");
                }
            }
            return filter;
        }

        /// <summary>
        /// Gets the filter data for a given rootNode.
        /// </summary>
        /// <param name="rootNode"> RootNode object, the method will gather filter associated with this object</param>
        /// <returns>Found Filter object</returns>
        /// <exception cref="ElementNotFoundException">If there is no such filter</exception>
        internal FilterData GetFilter(ISynchronizationRoot rootNode)
        {
            return GetFilter(rootNode.FilterID);
        }

        /// <summary>
        /// Gets the filter data for a given task object.
        /// </summary>
        /// <param name="rootNode">Task object, the method will gather filter associated with this object</param>
        /// <returns>FilterData object</returns>
        internal FilterData GetFilter(IDatabaseServerTask rootNode)
        {
            return GetFilter(rootNode.UpdateFilterId);
        }

        /// <summary>
        /// The matching row is found by the data's ProfileId. An unknown id returns without saving.
        /// </summary>
        internal void UpdateFilter(FilterData filterToSave)
        {
            lock(_synchEntities)
            {
                var filter = _synchEntities.Filters.FirstOrDefault(f => f.ID == filterToSave.ProfileId);
                if(filter == null)
                {
                    return;
                }
                filter.Update(filterToSave);
                Save();
            }
        }

        /// <summary>
        /// Returns an ID of a default filter (which is in the DB with ID minimal in the table, after ordering) or null
        /// if there are no schedules in the DB.
        /// </summary>
        /// <returns>
        /// Nullable long type - default filter ID or null if there are no filters in the DB.
        /// </returns>
        internal long? GetDefaultIdForFilters()
        {
            lock(_synchEntities)
            {
                // Runs Any and then Min as two store queries. The explicit nullable cast lets the
                // conditional return null for an empty table.
                return _synchEntities.Filters.Any() ? (long?) _synchEntities.Filters.Min(filter => filter.ID) : null;
            }
        }

        /// <summary>
        /// Returns all filters from the local database converted to FilterData objects.
        /// </summary>
        /// <returns>Collection of filters.</returns>
        internal ProfiledItemsCollection<FilterData> GetAllFilters()
        {
            // Each Filter row is added to the collection as FilterData, in the order the table
            // enumerates.
            lock(_synchEntities)
            {
                var result = new ProfiledItemsCollection<FilterData>();

                foreach(var f in _synchEntities.Filters)
                {
                    result.Add(f);
                }

                return result;
            }
        }

        /// <summary>
        /// The entity's generated ID is read after Save and copied back into the caller's
        /// FilterData, so later updates and deletes can find the row.
        /// </summary>
        internal void AddFilter(FilterData filterData)
        {
            lock(_synchEntities)
            {
                var filter = new Filter();
                filter.Update(filterData);
                _synchEntities.AddToFilters(filter);
                Save();
                filterData.ProfileId = filter.ID;
            }
        }

        internal void DeleteSingleFilter(FilterData filterToDelete)
        {
            lock(_synchEntities)
            {
                var id = filterToDelete.ProfileId;
                // Find all root nodes having reference to filter to delete and set references to default ID
                var rootNodes = _synchEntities.RootNodes.Where(r => r.IdFilter == id);
                foreach(var r in rootNodes)
                {
                    r.IdFilter = (long) Filter.DefaultID;
                }
                // The root reassignment above is saved even when no filter with this id exists.
                var filterToRemove = _synchEntities.Filters.FirstOrDefault(f => f.ID == id);
                if(filterToRemove != null)
                {
                    _synchEntities.DeleteObject(filterToRemove);
                }
                Save();
            }
        }
        #endregion

        #region Schedules

        #region Default schedules ids

        /// <summary>
        /// Returns the id of the first ScheduleNames row whose Default column equals the given
        /// code, or null when no row does.
        /// </summary>
        private long? GetDefaultScheduleByType(string type)
        {
            lock(_synchEntities)
            {
                var schedule = _synchEntities.ScheduleNames.FirstOrDefault(s => s.Default == type);
                return (schedule == null) ? (long?) null : schedule.ScheduleId;
            }
        }

        internal long? GetDefaultScheduleDatabasesId()
        {
            return GetDefaultScheduleByType("D");
        }

        internal long? GetDefaultScheduleFilesId()
        {
            return GetDefaultScheduleByType("F");
        }

        /// <summary>
        /// A missing schedule raises a plain Exception instead of DBScheduleNotFoundException.
        /// </summary>
        internal string GetScheduleName(long scheduleId)
        {
            lock(_synchEntities)
            {
                var schedule = _synchEntities.ScheduleNames.FirstOrDefault(s => s.ScheduleId == scheduleId);
                if(schedule == null)
                {
                    throw new Exception("Schedule not found");
                }
                return schedule.Name;
            }
        }
        #endregion

        #region Schedules descriptors

        /// <summary>
        /// Default must be exactly one character, otherwise char.Parse throws FormatException. That
        /// character is cast to ScheduleType, which reverses the char cast InsertOrUpdateSchedule
        /// uses when it writes Default.
        /// </summary>
        private IScheduleDescriptor CreateScheduleDescriptor(ScheduleName schedule)
        {
            long scheduleId = schedule.ScheduleId;
            string name = schedule.Name;
            ScheduleType scheduleType = (ScheduleType) char.Parse(schedule.Default);

            return new ScheduleDescriptor(scheduleId, scheduleType, name);
        }

        /// <summary>
        /// The array is sized from a first Count query and filled by a second enumeration. Both run
        /// under the lock.
        /// </summary>
        internal IScheduleDescriptor[] GetSchedulesDescriptors()
        {
            lock(_synchEntities)
            {
                var descriptorsCount = _synchEntities.ScheduleNames.Count();
                var descriptors = new IScheduleDescriptor[descriptorsCount];
                int i = 0;
                foreach(var schedule in _synchEntities.ScheduleNames)
                {
                    descriptors[i++] = CreateScheduleDescriptor(schedule);
                }

                return descriptors;
            }
        }

        internal IScheduleDescriptor GetScheduleDescriptor(long scheduleId)
        {
            lock(_synchEntities)
            {
                var schedule = _synchEntities.ScheduleNames.FirstOrDefault(s => s.ScheduleId == scheduleId);
                if(schedule == null)
                {
                    throw new DBScheduleNotFoundException(scheduleId);
                }
                return CreateScheduleDescriptor(schedule);
            }
        }
        #endregion

        #region Schedule

        /// <summary>
        /// A missing row, or a blob that doesn't deserialize to a Schedule, raises
        /// DBScheduleNotFoundException. The Id is set from the row because a new schedule's blob is
        /// written before its id exists.
        /// </summary>
        internal JalraNia.TaskScheduler.Schedule GetSchedule(long scheduleId)
        {
            lock(_synchEntities)
            {
                var schedule = _synchEntities.ScheduleNames.FirstOrDefault(s => s.ScheduleId == scheduleId);
                if(schedule != null)
                {
                    var result = DeserializeToSchedule(schedule.SerializedSchedule);
                    if(result != null)
                    {
                        result.Id = scheduleId;
                        return result;
                    }
                }
                throw new DBScheduleNotFoundException(scheduleId);
            }
        }

        /// <summary>
        /// The `as` cast gives null instead of an exception when the stored object is another type.
        /// GetSchedule turns that null into a not-found error.
        /// </summary>
        private JalraNia.TaskScheduler.Schedule DeserializeToSchedule(byte[] serializedObject)
        {
            using(var stream = new MemoryStream(serializedObject))
            {
                return _scheduleDeserializer.Deserialize(stream) as JalraNia.TaskScheduler.Schedule;
            }
        }

        /// <summary>
        /// MemoryStream.ToArray still returns the written bytes after Close, so closing before
        /// copying is harmless.
        /// </summary>
        private byte[] SerializeToByteArray(object item)
        {
            using(var stream = new MemoryStream())
            {
                _formatter.Serialize(stream, item);
                stream.Close();
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Saves one schedule and replaces all of its triggers. An edit deletes the old trigger
        /// rows and inserts new ones, so trigger ids change on every save.
        /// </summary>
        internal void InsertOrUpdateSchedule(JalraNia.TaskScheduler.Schedule schedule)
        {
            lock(_synchEntities)
            {
                // A schedule without an id but with the name of a stored schedule becomes an edit
                // of that schedule, so names don't repeat through this path.
                if(schedule.Id == null)
                {
                    //check if schedule name is in database
                    var scheduleInDatabase = _synchEntities.ScheduleNames.FirstOrDefault(s => s.Name == schedule.Name);
                    if(scheduleInDatabase != null)
                    {
                        //Edit schedule
                        schedule.Id = scheduleInDatabase.ScheduleId;
                    }
                }

                ScheduleName scheduleEntity;
                // For an edit the blob is serialized with the id already set. The Default column
                // keeps its old value, so an edit never changes the type.
                if(schedule.Id != null)
                {
                    scheduleEntity = _synchEntities.ScheduleNames.FirstOrDefault(s => s.ScheduleId == schedule.Id);
                    if(scheduleEntity == null)
                    {
                        throw new Exception("Schedule not found");
                    }
                    // The triggers must be loaded before they are deleted. ToArray copies them
                    // because DeleteObject removes each one from the collection being looped over.
                    Load(scheduleEntity.ScheduleTriggers);
                    //Delete schedule's triggers. They can be changed
                    foreach(var trigger in scheduleEntity.ScheduleTriggers.ToArray())
                    {
                        _synchEntities.DeleteObject(trigger);
                    }

                    //Update edited schedule
                    scheduleEntity.Name = schedule.Name;
                    scheduleEntity.SerializedSchedule = SerializeToByteArray(schedule);
                }
                else
                {
                    //As new schedule
                    scheduleEntity = new ScheduleName
                                          {
                                              Name = schedule.Name,
                                              Default = ((char) schedule.Type).ToString(),
                                              SerializedSchedule = SerializeToByteArray(schedule)
                                          };
                    // Saved at once so the generated ScheduleId exists. The new trigger rows need
                    // it, and so does the caller's object. The blob was serialized before this
                    // point and so holds no id.
                    _synchEntities.AddToScheduleNames(scheduleEntity);
                    Save();
                    schedule.Id = scheduleEntity.ScheduleId;
                }

                //Add new triggers
                foreach(var trig in schedule.Triggers)
                {
                    // Each trigger is saved on its own so its TriggerId can be copied back to the
                    // trigger object. The trigger blob is written before that id is set, which
                    // GetTriggerById makes up for.
                    var newTrigger = new ScheduleTrigger
                                         {
                                             Schedule = scheduleEntity,
                                             SerializedTrigger = SerializeToByteArray(trig)
                                         };
                    _synchEntities.AddToScheduleTriggers(newTrigger);
                    Save();
                    trig.Id = newTrigger.TriggerId;
                }

                // Commits the edit case even when the schedule has no triggers.
                Save();
            }
        }

        /// <summary>
        /// An unknown id does nothing. Otherwise every reference is moved to a default schedule
        /// before the row is deleted, so no root or backup keeps pointing at a removed schedule.
        /// </summary>
        internal void DeleteSchedule(long scheduleId)
        {
            lock(_synchEntities)
            {
                var scheduleToDelete = _synchEntities.ScheduleNames.FirstOrDefault(sch => sch.ScheduleId == scheduleId);
                if(scheduleToDelete == null)
                {
                    return;
                }
                // The default schedules are the rows whose Default column is "F" (roots) and "D"
                // (SQL Server backups).
                var files = _synchEntities.ScheduleNames.FirstOrDefault(s => s.Default == "F");
                var databases = _synchEntities.ScheduleNames.FirstOrDefault(s => s.Default == "D");
                Load(scheduleToDelete.SQLServerBackups);
                Load(scheduleToDelete.SQLServerBackups1);
                // Every root row is read and checked in memory, and roots using the deleted
                // schedule are moved to the "F" default.
                foreach(var r in _synchEntities.RootNodes)
                {
                    if((r.ScheduleID == scheduleId) && (r.ScheduleID != null))
                    {
                        r.ScheduleID = files.ScheduleId;
                    }
                }
                // Both backup collections are copied with ToArray because reassigning Schedule or
                // Schedule1 takes the backup out of the collection being looped over.
                foreach(var t in scheduleToDelete.SQLServerBackups.ToArray())
                {
                    // ReSharper disable ImplicitlyCapturedClosure
                    t.Schedule = databases;
                    // ReSharper restore ImplicitlyCapturedClosure
                }
                foreach(var t in scheduleToDelete.SQLServerBackups1.ToArray())
                {
                    // ReSharper disable ImplicitlyCapturedClosure
                    t.Schedule1 = databases;
                    // ReSharper restore ImplicitlyCapturedClosure
                }
                // All reassignments and the delete are written by a single Save.
                _synchEntities.DeleteObject(scheduleToDelete);
                Save();
            }
        }

        /// <summary>
        /// Reads the separate Schedules table. Each row becomes a ScheduleData whose fields are
        /// filled from its ScheduleTable bytes by ScheduleToByteArrayConverter.
        /// </summary>
        internal ProfiledItemsCollection<ScheduleData> GetAllSchedules()
        {
            lock(_synchEntities)
            {
                var result = new ProfiledItemsCollection<ScheduleData>();
                foreach(var s in _synchEntities.Schedules)
                {
                    ScheduleData scheduleInstance = new ScheduleData(s.ID) { Name = s.Name, IsNamedProfile = s.IsNamed };
                    var table = s.ScheduleTable;
                    ScheduleToByteArrayConverter.FromArray(table, scheduleInstance);
                    result.Add(scheduleInstance);
                }
                return result;
            }
        }

        /// <summary>
        /// Matches the Schedules row by ProfileId. An unknown id reaches Delete(null) and is
        /// ignored.
        /// </summary>
        internal void DeleteSingleSchedule(ScheduleData scheduleToDelete)
        {
            lock(_synchEntities)
            {
                Delete(_synchEntities.Schedules.FirstOrDefault(x => x.ID == scheduleToDelete.ProfileId));
            }
        }
        #endregion
        #endregion

        #region Synchronization triggers

        /// <summary>
        /// The exception carries the trigger id even though its type names a schedule. The schedule
        /// reference is loaded before it is read so Schedule isn't null.
        /// </summary>
        internal long GetScheduleIdByTriggerId(long triggerId)
        {
            lock(_synchEntities)
            {
                var schedTrig = _synchEntities.ScheduleTriggers.FirstOrDefault(t => t.TriggerId == triggerId);
                if(schedTrig == null)
                {
                    throw new DBScheduleNotFoundException(triggerId);
                }
                Load(schedTrig.ScheduleReference);
                return schedTrig.Schedule.ScheduleId;
            }
        }

        internal bool TriggerExists(long triggerId)
        {
            lock(_synchEntities)
            {
                var schedTrigger = _synchEntities.ScheduleTriggers.FirstOrDefault(t => t.TriggerId == triggerId);
                return (schedTrigger != null);
            }
        }

        /// <summary>
        /// An unknown trigger id is ignored. A found trigger is deleted and saved at once.
        /// </summary>
        internal void DeleteTrigger(long triggerId)
        {
            lock(_synchEntities)
            {
                Delete(_synchEntities.ScheduleTriggers.FirstOrDefault(t => t.TriggerId == triggerId));
            }
        }

        /// <summary>
        /// Returns an array of IDs of triggers for a given schedule
        /// </summary>
        /// <param name="scheduleId">ID of schedule, for which triggers will be searched</param>
        /// <returns>An array of IDs of these triggers, may have length of zero</returns>
        internal long[] GetTriggerIdsForSchedule(long scheduleId)
        {
            // An unknown schedule gives an empty array. Otherwise the trigger collection is loaded
            // and its ids are copied into an array sized from its count.
            lock(_synchEntities)
            {
                var schedule = _synchEntities.ScheduleNames.FirstOrDefault(s => s.ScheduleId == scheduleId);
                if(schedule == null)
                {
                    return new long[0];
                }
                Load(schedule.ScheduleTriggers);
                var triggersCount = schedule.ScheduleTriggers.Count;
                var result = new long[triggersCount];
                int currItem = 0;
                foreach(var t in schedule.ScheduleTriggers)
                {
                    result[currItem++] = t.TriggerId;
                }
                return result;
            }
        }

        /// <summary>
        /// Returns a synchronization trigger of given ID.
        /// </summary>
        /// <param name="triggerId">ID of trigger, which should be returned</param>
        /// <returns>Synchronization trigger with given ID.</returns>
        /// <exception cref="DBTriggerNotFoundException">When trigger was not found</exception>
        internal Trigger GetTriggerById(long triggerId)
        {
            // The TriggerId is put onto the deserialized trigger because its blob was written
            // before that id was generated. A missing row or a blob that doesn't deserialize to a
            // Trigger raises DBTriggerNotFoundException.
            lock(_synchEntities)
            {
                var trigger = _synchEntities.ScheduleTriggers.FirstOrDefault(t => t.TriggerId == triggerId);
                if(trigger != null)
                {
                    var result = DeserializeToTrigger(trigger.SerializedTrigger);
                    if(result != null)
                    {
                        result.Id = triggerId;
                        return result;
                    }
                }
                throw new DBTriggerNotFoundException(triggerId);
            }
        }

        /// <summary>
        /// Gives null when the blob holds another type.
        /// </summary>
        private Trigger DeserializeToTrigger(byte[] memObject)
        {
            using(var stream = new MemoryStream(memObject))
            {
                return _triggerDeserializer.Deserialize(stream) as Trigger;
            }
        }
        #endregion

        #region Recursive operations

        #region changing remote paths

        /// <summary>
        /// Returns the root rows at the path or below it. The appended slash keeps "/r/ab" out when
        /// the path is "/r/a". The query is deferred and runs when ReplaceSubtreeRemotePaths
        /// enumerates it under the caller's lock.
        /// </summary>
        private IEnumerable<RootNode> GetSubtreeRoots(IBardVisualRemotePath remotePath)
        {
            var remotePathLike = remotePath.FullPath + '/';
            lock(_synchEntities)
            {
                return _synchEntities.RootNodes.Where(x => (x.RemotePath == remotePath.FullPath) || x.RemotePath.StartsWith(remotePathLike));
            }
        }

        /// <summary>
        /// Takes no lock of its own, so callers hold it. In Entity SQL the LIKE pattern is the
        /// path, a slash and the % wildcard, so the match is the path itself or anything under it.
        /// ToList materializes the rows so callers can change their paths while looping.
        /// </summary>
        private IEnumerable<DBFile> GetSubtreeFiles(IBardVisualRemotePath remotePath)
        {
            return _synchEntities.DBFiles.Where("it.RemotePath = @path or it.RemotePath like @pathLike",
                                                new System.Data.Objects.ObjectParameter("path", remotePath.FullPath),
                                                new System.Data.Objects.ObjectParameter("pathLike", remotePath.FullPath + "/%"))
                .ToList();
        }

        /// <summary>
        /// Folder version of the subtree query, with the same exact-or-slash-prefix LIKE match,
        /// materialized for the same reason.
        /// </summary>
        private IEnumerable<DBDirectory> GetSubtreeDirs(IBardVisualRemotePath remotePath)
        {
            return _synchEntities.DBDirectories.Where("it.RemotePath = @path or it.RemotePath like @pathLike",
                                                      new System.Data.Objects.ObjectParameter("path", remotePath.FullPath),
                                                      new System.Data.Objects.ObjectParameter("pathLike", remotePath.FullPath + "/%"))
                .ToList();
        }
        #endregion

        #region Removing from synchronization

        /// <summary>
        /// The element and a root row are both looked up by the same local path. The root lookup
        /// gives null unless the element is itself a root.
        /// </summary>
        public void RemoveFromSynchronization(IBardLocalPath localPath)
        {
            RemoveFromSynchronization(GetElementDataByLocalPath(localPath), GetRoot(localPath));
        }

        public void RemoveFromSynchronization(IBardVisualRemotePath remotePath)
        {
            RemoveFromSynchronization(GetElementDataByRemotePath(remotePath), GetRoot(remotePath));
        }

        /// <summary>
        /// Marks the element Ignored and deletes its row, then removes empty ignored ancestors. A
        /// root loses its RootNode row. A non-root is added back as a new row with the Ignored
        /// status, but only when no ancestor folder was cleared.
        /// </summary>
        private void RemoveFromSynchronization(IMutableSynchronizedElement element, ISynchronizationRoot rootElement)
        {
            lock(_synchEntities)
            {
                var parent = element.Parent;
                element.Status = SynchronizationStatus.Ignored;

                // The parent was captured before this line because it is needed after the delete,
                // both for clearing empty ancestors and as the new row's parent.
                _synchEntities.DeleteObject(element);

                // If element has no ignored parent - add it to the restore list.
                // It is because ignored elements are perceived as non existent.
                var directoriesCleared = ClearIgnoredParentsWithNoChild(parent);
                // A null root means the element lives under a root. The count from
                // ClearIgnoredParentsWithNoChild decides whether its ignored copy is added back.
                if(rootElement == null)
                {
                    if(directoriesCleared == 0)
                    {
                        AddElement(element, parent);
                    }
                }
                else
                {
                    _synchEntities.DeleteObject(rootElement);
                }
                Save();
            }
        }
        #endregion

        #region Clearing ignored parents
        /// <summary>
        /// Walks upward from the given folder and deletes each folder that has no children and is
        /// Ignored. It stops at the first folder that has children, isn't ignored, or is null.
        /// Example: an empty ignored folder under another ignored folder with no other children
        /// gives 2. A synchronized parent ends the walk with 0.
        /// </summary>
        private int ClearIgnoredParentsWithNoChild(IMutableSynchronizedFolder dir)
        {
            lock(_synchEntities)
            {
                int count = 0;
                while((dir != null) && (!dir.Children.Any()) && (dir.Status == SynchronizationStatus.Ignored))
                {
                    var parent = dir.Parent;
                    _synchEntities.DeleteObject(dir);
                    ++count;
                    dir = parent;
                }
                return count;
            }
        }
        #endregion

        #region addToSynchronization

        /// <summary>
        /// Refuses when the new pair lies validly inside an existing root, because such a path has
        /// to be added as a non-root. Otherwise it stores the element without a parent, adds its
        /// RootNode owned by _userSid, and saves both in one Save.
        /// </summary>
        public void AddToSynchronizationAsRoot(IBardLocalPath path, IBardVisualRemotePath remotePath, LocalElementStatus localStatus,
                                               RemoteFileDescription remoteFileDescription, bool forceVSS,
                                               LastTransferStatus transferStatus, DateTime modificationTime, long? databaseId,
                                               long? scheduleId, int? credentialsId, bool twoWaySync)
        {
            lock(_synchEntities)
            {
                var rootPaths = Paths.GetNearestRootNodePaths(GetSynchronizationRootElements(), path);
                var newElemPaths = new Paths(path, remotePath);
                if((rootPaths != null) && (newElemPaths.IsValidChildOf(rootPaths)))
                {
                    throw new InvalidOperationException("Root synchronization addition expected, non-root required found");
                }
                // A null parent makes this element a top of its tree, where
                // FindAncestorRootNodeDirectory stops walking.
                AddNewElement(path, remotePath, localStatus, null, modificationTime, databaseId, transferStatus);
                AddRoot(path, remotePath, remoteFileDescription, forceVSS, databaseId, scheduleId, credentialsId, twoWaySync, _userSid);
                Save();
            }
        }

        /// <summary>
        /// Needs a nearest root that contains the pair with matching names, otherwise it throws.
        /// The folders between the root and the new element are created as needed, and the element
        /// is then added under the deepest one.
        /// </summary>
        public void AddToSynchronizationAsNonRoot(IBardLocalPath path, IBardVisualRemotePath remotePath, LocalElementStatus localStatus,
                                                  LastTransferStatus transferStatus, DateTime modificationTime, long? databaseId)
        {
            lock(_synchEntities)
            {
                var rootPaths = Paths.GetNearestRootNodePaths(GetSynchronizationRootElements(), path);
                var newElemPaths = new Paths(path, remotePath);
                if((rootPaths == null) || (!newElemPaths.IsValidChildOf(rootPaths)))
                {
                    throw new InvalidOperationException("Non-root synchronization addition expected, root required found");
                }
                var foldersBetweenRootNode = Paths.FoldersBetween(rootPaths, newElemPaths);
                // The root's own folder row, found by the root's local path, becomes the parent of
                // the first folder AddFolders creates.
                var rootParent = GetFolder(rootPaths.LocalPath);
                var newElemParent = AddFolders(rootParent, foldersBetweenRootNode);
                // This first Save stores the new folders before the element row that refers to
                // them is added.
                Save();
                AddNewElement(path, remotePath, localStatus, newElemParent, modificationTime, databaseId, transferStatus);
                Save();
            }
        }

        /// <summary>
        /// Rewrites the remote path of every file, folder and root row at or under the old path,
        /// and saves them together.
        /// </summary>
        internal void UpdateSubtreeRemotePaths(IBardVisualRemotePath oldRemotePath, IBardVisualRemotePath newRemotePath)
        {
            lock(_synchEntities)
            {
                ReplaceSubtreeRemotePaths(oldRemotePath, newRemotePath);
                Save();
            }
        }

        internal void RenameUnsynchronizedElement(IBardVisualRemotePath oldRemotePath, IBardVisualRemotePath newRemotePath)
        {
            lock(_synchEntities)
            {
                ReplaceSubtreeRemotePaths(oldRemotePath, newRemotePath);
                Save();
            }
        }

        /// <summary>
        /// Refuses ignored elements and does nothing when both paths are unchanged. If the new
        /// remote path falls under a root, the name chain is checked and any missing folders are
        /// created for the new parent. Otherwise nonRootPaths is kept, and RenameElement makes the
        /// element a root at the new location.
        /// </summary>
        internal void RenameSynchronizedElement(IBardVisualRemotePath oldRemotePath, IBardVisualRemotePath newRemotePath, IBardLocalPath newLocalPath)
        {
            lock(_synchEntities)
            {
                var oldElement = GetElementDataByRemotePath(oldRemotePath);
                if(oldElement.Status == SynchronizationStatus.Ignored)
                {
                    throw new WrongStatusException(oldElement.Status, "Element has 'Ignore' status!");
                }

                if(oldElement.RemotePath.Equals(newRemotePath) && oldElement.LocalPath.Equals(newLocalPath))
                {
                    return;
                }

                // More than one root above the destination throws. With no root above it, the
                // element is left without a parent and becomes a root.
                var rootPaths = Paths.GetAncestorRootNodePaths(GetSynchronizationRootElements(), newRemotePath);
                var nonRootPaths = new Paths(newLocalPath, newRemotePath);
                DBDirectory allElementsParent = null;
                if(rootPaths != null)
                {
                    if(!nonRootPaths.IsValidChildOf(rootPaths))
                    {
                        throw new WrongRemotePathException(newRemotePath, "This element can not be moved to given location. It does not belong there!");
                    }
                    var foldersBetweenRootNode = Paths.FoldersBetween(rootPaths, nonRootPaths);
                    var rootParent = GetFolder(rootPaths.LocalPath);
                    allElementsParent = AddFolders(rootParent, foldersBetweenRootNode);
                    // Setting this to null tells RenameElement that no new RootNode is needed
                    // because the element now has a parent.
                    nonRootPaths = null;
                }
                RenameElement(oldElement, allElementsParent, newRemotePath, newLocalPath, nonRootPaths);

                Save();
            }
        }

        /// <summary>
        /// newRootPaths is non-null only when the element will be a root after the rename. An
        /// element that was already a root then loses its old RootNode row before the new one is
        /// added.
        /// </summary>
        private void RenameElement(IMutableSynchronizedElement element, DBDirectory parent,
                                     IBardVisualRemotePath newRemotePath, IBardLocalPath newLocalPath,
                                     Paths newRootPaths)
        {
            if(element.Parent == null && newRootPaths != null)
            {
                var root = GetRoot(element.LocalPath);
                if(root != null)
                {
                    _synchEntities.DeleteObject(root);
                }
            }
            // The old values are read before the element is overwritten, because the subtree
            // rewrite and the ancestor cleanup still need them.
            var oldRemotePath = element.RemotePath;
            var oldParent = element.Parent;
            var oldLocalPath = element.LocalPath;
            element.Parent = parent;
            element.LocalPath = newLocalPath;
            element.RemotePath = newRemotePath;

            // The old parent may now be an empty ignored folder, and
            // ClearIgnoredParentsWithNoChild removes it and any such ancestors.
            ClearIgnoredParentsWithNoChild(oldParent);
            // Descendants get the new remote prefix and their local text rewritten. For example,
            // old local "C:\a" and new "C:\b" turn "C:\a\f.txt" into "C:\b\f.txt".
            ReplaceSubtreeRemoteAndLocalPaths(oldRemotePath, newRemotePath, oldLocalPath, newLocalPath);

            // The new RootNode is given only its two paths.
            if(newRootPaths != null)
            {
                var rootNode = new RootNode { RemotePath = newRootPaths.RemotePath.FullPath, LocalPath = newRootPaths.LocalPath.FullPath };
                _synchEntities.AddToRootNodes(rootNode);
            }
        }

        //Move only synchonized
        public void MoveSynchronizedFiles(IBardLocalPath localPath, IBardVisualRemotePath newRemotePath)
        {
            // Changes only the remote side, keeping the local path. Refuses ignored elements and
            // returns early when the remote path is unchanged. Otherwise it does the same root
            // lookup, name-chain check and folder creation as RenameSynchronizedElement, then
            // calls MoveElement.
            lock(_synchEntities)
            {
                var element = GetElementDataByLocalPath(localPath);
                if(element.Status == SynchronizationStatus.Ignored)
                {
                    throw new WrongStatusException(element.Status, "Element has 'Ignore' status!");
                }
                if(element.RemotePath.Equals(newRemotePath))
                {
                    return;
                }

                // Several roots above the destination throw. No root above it leaves nonRootPaths
                // set, which marks the element as a new root.
                var rootPaths = Paths.GetAncestorRootNodePaths(GetSynchronizationRootElements(), newRemotePath);
                var nonRootPaths = new Paths(localPath, newRemotePath);
                DBDirectory allElementsParent = null;
                if(rootPaths != null)
                {
                    if(!nonRootPaths.IsValidChildOf(rootPaths))
                    {
                        throw new WrongRemotePathException(newRemotePath, "This element can not be moved to given location. It does not belong there!");
                    }
                    var foldersBetweenRootNode = Paths.FoldersBetween(rootPaths, nonRootPaths);
                    var rootParent = GetFolder(rootPaths.LocalPath);
                    allElementsParent = AddFolders(rootParent, foldersBetweenRootNode);
                    nonRootPaths = null;
                }
                MoveElement(element, allElementsParent, newRemotePath, nonRootPaths);

                Save();
            }
        }

        /// <summary>
        /// A root that moves under another root loses its RootNode row. A non-root that moves out
        /// of every root gains a new RootNode built from the given pair.
        /// </summary>
        private void MoveElement(IMutableSynchronizedElement element, DBDirectory parent, IBardVisualRemotePath newRemotePath, Paths newRootPaths)
        {
            if(element.Parent == null && newRootPaths == null)
            {
                var root = GetRoot(element.LocalPath);
                if(root != null)
                {
                    _synchEntities.DeleteObject(root);
                }
            }

            var oldRemotePath = element.RemotePath;
            var oldParent = element.Parent;
            // Parent and RemotePath are assigned here in exactly two cases: a root moving under a
            // root, and a non-root becoming a root.
            if(((element.Parent == null) && (newRootPaths == null)) || ((element.Parent != null) && (newRootPaths != null)))
            {
                element.Parent = parent;
                element.RemotePath = newRemotePath;
            }

            ClearIgnoredParentsWithNoChild(oldParent);
            ReplaceSubtreeRemotePaths(oldRemotePath, newRemotePath);

            // The new RootNode is created only when the element had a parent, which means it was
            // not already a root.
            if((newRootPaths != null) && (oldParent != null))
            {
                var rootNode = new RootNode { RemotePath = newRootPaths.RemotePath.FullPath, LocalPath = newRootPaths.LocalPath.FullPath };
                _synchEntities.AddToRootNodes(rootNode);
            }
        }

        private void ReplaceSubtreeRemotePaths(IBardVisualRemotePath oldRemotePath, IBardVisualRemotePath newRemotePath)
        {
            // The shared remote prefix is every remote path's common ancestor, so rewriting it
            // would rename the whole database. Only the leading old path text is swapped. For
            // example, with old "/a" and new "/b", "/a/x/a" becomes "/b/x/a".
            if(oldRemotePath.FullPath == IBardVisualRemotePath.FullPrefix)
            {
                throw new WrongRemotePathException(newRemotePath, "Updating remote path prefix to other path is forbidden!");
            }
            // Files, folders and root rows are all rewritten here without a save. Callers save the
            // result together.
            var oldPath = oldRemotePath.FullPath;
            var newPath = newRemotePath.FullPath;
            foreach(var file in GetSubtreeFiles(oldRemotePath))
            {
                file.RemotePath = newPath + file.RemotePath.Substring(oldPath.Length);
            }
            foreach(var dir in GetSubtreeDirs(oldRemotePath))
            {
                dir.RemotePath = newPath + dir.RemotePath.Substring(oldPath.Length);
            }
            // Root rows are matched with GetSubtreeRoots, which uses a slash-terminated StartsWith
            // test instead of the LIKE pattern. The results are the same.
            foreach(var root in GetSubtreeRoots(oldRemotePath))
            {
                root.RemotePath = newPath + root.RemotePath.Substring(oldPath.Length);
            }
        }

        /// <summary>
        /// Rewrites both paths for files and folders under the old remote path. Unlike
        /// ReplaceSubtreeRemotePaths it leaves root rows alone; RenameElement handles the renamed
        /// element's root itself.
        /// </summary>
        private void ReplaceSubtreeRemoteAndLocalPaths(IBardVisualRemotePath oldRemotePath, IBardVisualRemotePath newRemotePath,
                                                       IBardLocalPath oldLocalPath, IBardLocalPath newLocalPath)
        {
            if(oldRemotePath.FullPath == IBardVisualRemotePath.FullPrefix)
            {
                throw new WrongRemotePathException(newRemotePath, "Updating remote path prefix to other path is forbidden!");
            }
            var oldPath = oldRemotePath.FullPath;
            var newPath = newRemotePath.FullPath;

            foreach(var file in GetSubtreeFiles(oldRemotePath))
            {
                file.RemotePath = newPath + file.RemotePath.Substring(oldPath.Length);
                // The local path is rewritten with string.Replace of the old local text, while the
                // remote side swaps only the leading prefix by length.
                file.LocalPath = file.LocalPath.Replace(oldLocalPath.FullPath, newLocalPath.FullPath);
            }

            foreach(var dir in GetSubtreeDirs(oldRemotePath))
            {
                dir.RemotePath = newPath + dir.RemotePath.Substring(oldPath.Length);
                dir.LocalPath = dir.LocalPath.Replace(oldLocalPath.FullPath, newLocalPath.FullPath);
            }
        }
        #endregion

        #region addToSynchronizationIgnoredElement
        /// <summary>
        /// Turns an Ignored element back to Synchronized, keeping its row and parent. It throws
        /// when the element isn't ignored, and when its stored remote path differs from the
        /// requested one, so a moved destination has to go through a move first.
        /// </summary>
        public void TurnOnSynchronizationOnIgnoredElement(IBardLocalPath path, IBardVisualRemotePath remotePath,
                                                          LastTransferStatus transferStatus, DateTime modificationTime)
        {
            lock(_synchEntities)
            {
                var elem = GetElement(path);
                if(elem.Status != SynchronizationStatus.Ignored)
                {
                    throw new WrongStatusException(elem.Status, "Element is already synchronized!");
                }
                if(!elem.RemotePath.Equals(remotePath))
                {
                    throw new WrongRemotePathException(remotePath,
                                                       $"Can't synchronize this element to '{remotePath}'. Element is already synchronized with other destination path. Try to move it first");
                }
                elem.Status = SynchronizationStatus.Synchronized;
                elem.ModificationDate = modificationTime;
                elem.LastTransferStatus = transferStatus;
                Save();
            }
        }
        #endregion

        /// <summary>
        /// Returns the parent for the new element: the deepest listed folder, or firstParent when
        /// the list is empty. Folders already stored are reused, and only the ones below the
        /// deepest existing folder are created.
        /// </summary>
        private DBDirectory AddFolders(DBDirectory firstParent, LinkedList<Paths> foldersBetweenRootNode)
        {
            lock(_synchEntities)
            {
                var status = SynchronizationStatus.Synchronized;
                DBDirectory resultParent = null;
                // The list is searched from its deepest entry back toward the root for a folder
                // that already has a row.
                var curr = foldersBetweenRootNode.Last;
                for(; curr != null; curr = curr.Previous)
                {
                    var folder = GetFolder(curr.Value.LocalPath);
                    if(folder != null)
                    {
                        resultParent = folder;
                        break;
                    }
                }
                // Nothing is stored, so the chain starts at the root's folder and new folders get
                // Synchronized status.
                if(curr == null)
                {
                    resultParent = firstParent;
                    curr = foldersBetweenRootNode.First;
                }
                else
                {
                    // New folders under an existing one inherit its status. Example: with [x, x/y,
                    // x/y/z] where x/y exists and is Ignored, only x/y/z is created, as Ignored
                    // under x/y, and it is returned.
                    status = ((IMutableSynchronizedElement) resultParent).Status;
                    curr = curr.Next;
                }

                // Each created folder has MinValue as its date, NotTransferredYet, revision 0 and
                // no database id, and becomes the parent of the next one.
                while(curr != null)
                {
                    var dir = curr.Value;
                    resultParent = AddFolder(resultParent, dir.LocalPath, dir.RemotePath, DateTime.MinValue,
                                             LastTransferStatus.NotTransferredYet, status, 0, null);
                    curr = curr.Next;
                }
                return resultParent;
            }
        }
        #endregion
        #endregion
        #endregion

        #region USNJournalTracking

        /// <summary>
        /// Builds one data object per tracked journal row, turning the stored root text back into a
        /// remote path with Wrap.
        /// </summary>
        internal ICollection<USNJournalTrackingData> GetAllUSNTrackingData()
        {
            lock(_synchEntities)
            {
                var results = new List<USNJournalTrackingData>();

                foreach(var rec in _synchEntities.TrackedUSNJournals)
                {
                    long ID = rec.ID;
                    // The journal id is stored in a signed column. In an unchecked context the
                    // casts both ways keep the bits, so 18446744073709551615 is stored as -1 and
                    // read back unchanged.
                    ulong journalID = (ulong) rec.JournalId;
                    long nextUSNRecord = rec.NextUSNRecord;
                    IBardVisualRemotePath root = IBardVisualRemotePath.Wrap(rec.SynchronizationRoot);

                    results.Add(new USNJournalTrackingData(ID, root, journalID, nextUSNRecord));
                }
                return results;
            }
        }

        /// <summary>
        /// Saves the new row and copies its generated ID back into the caller's object, which later
        /// updates and deletes match on.
        /// </summary>
        internal void AddUSNTrackingData(USNJournalTrackingData trackingData)
        {
            lock(_synchEntities)
            {
                var trackedUSN = new TrackedUSNJournal {
                    SynchronizationRoot = trackingData.SynchronizationRoot.FullPath,
                    JournalId = (long) trackingData.JournalID,
                    NextUSNRecord = trackingData.NextUSNRecord
                };
                _synchEntities.AddToTrackedUSNJournals(trackedUSN);
                Save();

                trackingData.Id = trackedUSN.ID;
            }
        }

        /// <summary>
        /// Only JournalId and NextUSNRecord change, never the root path. An unknown ID returns
        /// without saving.
        /// </summary>
        internal void UpdateUSNTrackingData(USNJournalTrackingData trackingData)
        {
            lock(_synchEntities)
            {
                var trackedUSN = _synchEntities.TrackedUSNJournals.FirstOrDefault(x => x.ID == trackingData.Id);
                if(trackedUSN == null)
                {
                    return;
                }

                trackedUSN.JournalId = (long) trackingData.JournalID;
                trackedUSN.NextUSNRecord = trackingData.NextUSNRecord;

                Save();
            }
        }

        internal void DeleteUSNTrackingData(USNJournalTrackingData trackingData)
        {
            lock(_synchEntities)
            {
                Delete(_synchEntities.TrackedUSNJournals.FirstOrDefault(x => x.ID == trackingData.Id));
            }
        }

        #endregion

        #region WorkingCopies
        /// <summary>
        /// GUIDs are stored as byte arrays and rebuilt with the Guid byte-array constructor, which
        /// needs exactly 16 bytes.
        /// </summary>
        internal ICollection<WorkingCopyData> GetAllWorkingCopies()
        {
            lock(_synchEntities)
            {
                var workingCopies = new List<WorkingCopyData>();

                foreach(var rec in _synchEntities.WorkingCopies)
                {
                    long ID = rec.ID;
                    // Reverses ToByteArray as written by AddWorkingCopy, so the GUID round-trips
                    // exactly.
                    Guid guid = new Guid(rec.CopyGuid);
                    byte[] hashsum = rec.CopyHashsum;
                    string originalPath = rec.OriginalPath;
                    Guid underlyingSnapshot = new Guid(rec.UnderlyingSnapshot);
                    DateTime creationTime = rec.CreationTime;
                    Guid transferGroup = new Guid(rec.TransferGroup);

                    workingCopies.Add(new WorkingCopyData(ID, guid, hashsum, originalPath, underlyingSnapshot, creationTime, transferGroup));
                }
                return workingCopies;
            }
        }

        /// <summary>
        /// Every GUID field is stored with ToByteArray, and the generated ID is copied back after
        /// Save.
        /// </summary>
        internal void AddWorkingCopy(WorkingCopyData workingCopy)
        {
            lock(_synchEntities)
            {
                var ntfsCopy = new WorkingCopy {
                    CopyGuid = workingCopy.WorkingCopyGuid.ToByteArray(),
                    CopyHashsum = workingCopy.CopyHashSum,
                    OriginalPath = workingCopy.OriginalPath,
                    UnderlyingSnapshot = workingCopy.UnderlyingSnapshot.ToByteArray(),
                    CreationTime = workingCopy.CreationTime,
                    TransferGroup = workingCopy.TransferGroup.ToByteArray()
                };
                _synchEntities.AddToWorkingCopies(ntfsCopy);
                Save();

                workingCopy.Id = ntfsCopy.ID;
            }
        }

        /// <summary>
        /// Only the hashsum is updated. The other stored fields stay as first written, and an
        /// unknown ID is ignored.
        /// </summary>
        internal void UpdateWorkingCopy(WorkingCopyData workingCopy)
        {
            lock(_synchEntities)
            {
                var workingCopyToUpdate = _synchEntities.WorkingCopies.FirstOrDefault(x => x.ID == workingCopy.Id);
                if(workingCopyToUpdate == null)
                {
                    return;
                }

                workingCopyToUpdate.CopyHashsum = workingCopy.CopyHashSum;

                Save();
            }
        }

        internal void DeleteSingleWorkingCopy(WorkingCopyData workingCopy)
        {
            lock(_synchEntities)
            {
                Delete(_synchEntities.WorkingCopies.FirstOrDefault(x => x.ID == workingCopy.Id));
            }
        }
        #endregion

        #region credentials

        /// <summary>
        /// Each row's raw credential bytes are passed through unchanged with its ID.
        /// </summary>
        internal ICollection<CredentialsData> GetAllCredentials()
        {
            lock(_synchEntities)
            {
                var result = new List<CredentialsData>();

                foreach(var t in _synchEntities.Credentials)
                {
                    long ID = t.ID;
                    byte[] bytes = t.Credentials;

                    result.Add(new CredentialsData(ID, bytes));
                }

                return result;
            }
        }

        internal CredentialsData InsertCredentials(CredentialsData data)
        {
            lock(_synchEntities)
            {
                var newRecord = new Credential {
                    Credentials = data.Credentials
                };

                // The insert runs on a fresh context created on the same connection. Entities
                // loaded earlier stay attached to the shared context, which is also the lock
                // object taken above.
                var insertContext = new SynchEntities(_entityConnection);
                insertContext.AddToCredentials(newRecord);
                insertContext.SaveChanges();

                // The ID is read after SaveChanges on the second context, which fills in the key
                // of the inserted row.
                data.Id = newRecord.ID;

                return data;
            }
        }

        internal void UpdateCredentials(CredentialsData data)
        {
            lock(_synchEntities)
            {
                // The update goes through the shared context, which is also the lock object taken
                // above, so its cached entities see the new value.
                var record = _synchEntities.Credentials.FirstOrDefault(x => x.ID == data.Id);
                // A missing ID returns without saving.
                if(record == null)
                {
                    return;
                }

                record.Credentials = data.Credentials;

                Save();
            }
        }

        /// <summary>
        /// An unknown ID reaches Delete(null) and is ignored.
        /// </summary>
        internal void DeleteCredentials(CredentialsData credentialsData)
        {
            lock(_synchEntities)
            {
                Delete(_synchEntities.Credentials.FirstOrDefault(c => c.ID == credentialsData.Id));
            }
        }
        #endregion

        #region snapshot

        /// <summary>
        /// Each snapshot's stored bytes are turned back into its GUID, and its creation time is
        /// returned with it.
        /// </summary>
        internal ICollection<SnapshotData> GetAllSnapshots()
        {
            lock(_synchEntities)
            {
                var result = new List<SnapshotData>();

                foreach(var s in _synchEntities.Snapshots)
                {
                    long ID = s.ID;
                    Guid guid = new Guid(s.SnapshotGuid);
                    DateTime creationTime = s.CreationTime;

                    result.Add(new SnapshotData(ID, guid, creationTime));
                }

                return result;
            }
        }

        /// <summary>
        /// The generated ID is copied back into the caller's data after Save.
        /// </summary>
        internal void AddSnapshot(SnapshotData snapshotData)
        {
            lock(_synchEntities)
            {
                var snapshot = new Snapshot {
                    SnapshotGuid = snapshotData.SnapshotGuid.ToByteArray(),
                    CreationTime = snapshotData.CreationTime
                };
                _synchEntities.AddToSnapshots(snapshot);
                this.Save();

                snapshotData.Id = snapshot.ID;
            }
        }

        internal void DeleteSingleSnapshot(SnapshotData snapshot)
        {
            lock(_synchEntities)
            {
                Delete(_synchEntities.Snapshots.FirstOrDefault(x => x.ID == snapshot.Id));
            }
        }
        #endregion

        #region snapshot_usages

        /// <summary>
        /// Every usage's snapshot reference is loaded first, because s.Snapshot is read right
        /// after.
        /// </summary>
        internal ICollection<SnapshotUsageData> GetAllSnapshotUsages()
        {
            lock(_synchEntities)
            {
                var result = new List<SnapshotUsageData>();

                foreach(var s in _synchEntities.SnapshotUsages)
                {
                    Load(s.SnapshotReference);

                    long ID = s.ID;
                    long snapshotID = s.Snapshot.ID;
                    Guid guid = new Guid(s.TransferGroupGuid);

                    result.Add(new SnapshotUsageData(ID, snapshotID, guid));
                }

                return result;
            }
        }

        /// <summary>
        /// The snapshot is looked up by id. An id with no snapshot leaves the usage's Snapshot
        /// null.
        /// </summary>
        internal void AddSnapshotUsage(SnapshotUsageData snapshotUsage)
        {
            lock(_synchEntities)
            {
                var usage = new SnapshotUsage {
                    TransferGroupGuid = snapshotUsage.TransferGroupGuid.ToByteArray(),
                    Snapshot = _synchEntities.Snapshots.FirstOrDefault(s => s.ID == snapshotUsage.SnapshotId)
                };
                _synchEntities.AddToSnapshotUsages(usage);
                this.Save();

                snapshotUsage.Id = usage.ID;
            }
        }

        internal void DeleteSnapshotUsage(SnapshotUsageData snapshotUsage)
        {
            lock(_synchEntities)
            {
                Delete(_synchEntities.SnapshotUsages.FirstOrDefault(x => x.ID == snapshotUsage.Id));
            }
        }

        #endregion

        #region Deferred synchronization

        /// <summary>
        /// Each stored remote path text is wrapped back into a path object together with its row
        /// ID.
        /// </summary>
        internal ICollection<DeferredSynchronizationData> GetAllDeferredSynchronizations()
        {
            lock(_synchEntities)
            {
                var result = new List<DeferredSynchronizationData>();

                foreach(var s in _synchEntities.DeferredSynchronizations)
                {
                    long ID = s.ID;
                    IBardVisualRemotePath path = IBardVisualRemotePath.Wrap(s.RemotePath);

                    result.Add(new DeferredSynchronizationData(ID, path));
                }

                return result;
            }
        }

        internal void DeleteDeferredSynchronization(DeferredSynchronizationData deferredData)
        {
            lock(_synchEntities)
            {
                Delete(_synchEntities.DeferredSynchronizations.FirstOrDefault(x => x.ID == deferredData.Id));
            }
        }

        /// <summary>
        /// Exact string match on the remote path, answered by one Any query to the store.
        /// </summary>
        public bool DefferedSynchronizationsExists(IBardVisualRemotePath remotePath)
        {
            lock(_synchEntities)
            {
                return _synchEntities.DeferredSynchronizations.Any(d => d.RemotePath == remotePath.FullPath);
            }
        }
        #endregion

        #region Hashsum

        /// <summary>
        /// Only file rows carry a hashsum. A path that is not a stored file is ignored without
        /// saving.
        /// </summary>
        public void UpdateHashsum(IBardPath path, string hashsum)
        {
            lock(_synchEntities)
            {
                var file = GetFile(path);
                if(file == null)
                {
                    return;
                }
                file.HashSum = hashsum;
                Save();
            }
        }
        #endregion
    }
}
