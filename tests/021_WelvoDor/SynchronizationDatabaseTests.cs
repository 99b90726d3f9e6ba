using System;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using CymeVel.DatabaseCommon;
using DatabaseCommonTools;
using JalraNia.DataElements;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.FunctionalSubsystems.WorkingCopies;
using JalraNia.RemoteCommunication;
using JalraNia.TaskScheduler;
using RalvoRix.Paths;
using WelvoDor;
using Xunit;

namespace Tests.SynchronizationDatabase
{
    /// <summary>
    /// The local synchronization database through its facade, on a temporary file. Local paths are
    /// FTP paths: drive-letter paths are not rooted under Mono on Linux.
    /// </summary>
    public class SynchronizationDatabaseTests : IDisposable
    {
        private readonly string _path = Path.Combine(Path.GetTempPath(), "synch-" + Guid.NewGuid().ToString("N") + ".dat");
        private LocalDatabaseCreationHandle _handle;
        private SQLiteSynchronizationDatabase _db;

        private static readonly IBardLocalPath RootLocal = IBardLocalPath.Wrap("ftp://host/data");
        private static readonly IBardVisualRemotePath RootRemote = IBardVisualRemotePath.Wrap("galraRix://?udir/backup");

        public SynchronizationDatabaseTests()
        {
            _db = Open(0);
        }

        public void Dispose()
        {
            _db.Dispose();
            File.Delete(_path);
        }

        private SQLiteSynchronizationDatabase Open(int predictedVersion)
        {
            _handle = new LocalDatabaseCreationHandle(new LockableDatabase(), _path, predictedVersion);
            return new SQLiteSynchronizationDatabase(_handle, new SQLiteConnectionProvider(_path), "S-1-5-21-1");
        }

        private static IBardLocalPath Local(string relative) => IBardLocalPath.Wrap("ftp://host/data/" + relative);
        private static IBardVisualRemotePath Remote(string relative) => IBardVisualRemotePath.Wrap("galraRix://?udir/backup/" + relative);

        private sealed class FSInfo : IFSInfo
        {
            public FSInfo(IBardLocalPath path, LocalElementStatus status) { LocalPath = path; Status = status; }
            public IBardLocalPath LocalPath { get; }
            public string Name => LocalPath.GetFileName();
            public FileAttributes Attributes => FileAttributes.Normal;
            public LocalElementStatus Status { get; }
            public DateTime LastWriteTime => DateTime.MinValue;
            public DateTime LastAccessTime => DateTime.MinValue;
            public DateTime CreationTime => DateTime.MinValue;
            public long Length => 0;
            public void Refresh() { }
        }

        private void AddRoot(long? scheduleId = null, int? credentialsId = null)
        {
            _db.AddToSynchronizationAsRoot(RootLocal, RootRemote, new FSInfo(RootLocal, LocalElementStatus.Directory),
                new RemoteFileDescription(true, true, false), true, LastTransferStatus.Synchronized, new DateTime(2020, 1, 2),
                null, scheduleId, credentialsId, true);
        }

        private void AddFile(string relative)
        {
            _db.AddToSynchronizationAsNonRoot(Local(relative), Remote(relative), LocalElementStatus.File,
                LastTransferStatus.Synchronized, new DateTime(2020, 1, 3), null);
        }

        [Fact]
        public void NewDatabaseIsCreatedAtTheCurrentVersionAndKeptWhenReopened()
        {
            Assert.True(_handle.CreatedFromBegining);
            Assert.Equal(SQLiteSynchronizationDatabase.CurrentDatabaseVersion, _handle.PreparedDatabaseVersion);
            Assert.Equal(1, _db.GetDefaultFilter().Id);
            AddRoot();

            _db.Dispose();
            _db = Open(_handle.PreparedDatabaseVersion);

            Assert.False(_handle.CreatedFromBegining);
            Assert.Equal(SQLiteSynchronizationDatabase.CurrentDatabaseVersion, _handle.PreparedDatabaseVersion);
            Assert.True(_db.FolderExistsInDatabase(RootLocal));
        }

        [Fact]
        public void RootIsStoredWithItsFilterScheduleAndCredentials()
        {
            var credentials = new CredentialsData(new byte[] { 1, 2, 3 });
            _db.InsertCredentials(credentials, null);
            var schedule = Schedule.GetDefaultFilesSchedule();
            _db.AddOrUpdateSchedule(schedule, null);
            var filter = _db.CreateNewFilter("documents");
            filter.FilterType = FilterType.Deny;
            filter.ExtensionFilter = "tmp";
            _db.UpdateFilter(filter);

            AddRoot(schedule.Id, (int)credentials.Id);
            _db.SetFilter(_db.GetRootNode(RootLocal), filter.Id);

            ISynchronizationRoot root = _db.GetRootNode(RootRemote);
            Assert.Equal(RootLocal, root.LocalPath);
            Assert.Equal(schedule.Id, root.ScheduleID);
            Assert.Equal(filter.Id, root.FilterID);
            Assert.Equal((int)credentials.Id, root.CredentialsId);
            Assert.True(root.ForceVSS && root.Compression && root.TwoWaySync);
            Assert.Equal(1, root.Encrypted);
            Assert.Single(_db.GetTwoWaySynchronizationTasks());

            var storedFilter = (FilterData)_db.GetFilter(root);
            Assert.Equal("documents", storedFilter.Name);
            Assert.Equal(FilterType.Deny, storedFilter.FilterType);
            Assert.Equal("tmp", storedFilter.ExtensionFilter);
            Assert.False(storedFilter.IsDefaultProfile);

            Schedule storedSchedule = _db.GetSchedule((long)schedule.Id);
            Assert.Equal(schedule.Name, storedSchedule.Name);
            Assert.Equal(ScheduleType.FileBackupDefault, _db.GetScheduleDescriptor((long)schedule.Id).Type);
            long triggerId = Assert.Single(_db.GetTriggerIdsForSchedule((long)schedule.Id));
            Assert.Equal(schedule.Id, _db.GetScheduleIdByTriggerId(triggerId));
        }

        /// <summary>
        /// Deleting a schedule moves the file backup tasks on it to the default file schedule and
        /// the database backup tasks on it to the default database schedule.
        /// </summary>
        [Fact]
        public void DeletingAScheduleMovesItsTasksToTheDefaultScheduleOfTheirKind()
        {
            Schedule files = Schedule.GetDefaultFilesSchedule();
            Schedule databases = Schedule.GetDefaultDBSchedule();
            var nightly = new Schedule { Name = "Nightly", Type = ScheduleType.Normal };
            foreach (Schedule schedule in new[] { files, databases, nightly })
                _db.AddOrUpdateSchedule(schedule, null);
            AddRoot(nightly.Id);
            using (var connection = new SQLiteConnection("Data Source=" + _path))
            using (var command = new SQLiteCommand("INSERT INTO DatabaseBackups (scheduleId, server, dbName) VALUES (@id, 'SQL01', 'sales')", connection))
            {
                connection.Open();
                command.Parameters.AddWithValue("@id", nightly.Id);
                command.ExecuteNonQuery();

                _db.DeleteSchedule((long)nightly.Id, null);

                command.CommandText = "SELECT scheduleId FROM DatabaseBackups";
                Assert.Equal(databases.Id, (long)command.ExecuteScalar());
            }
            Assert.Equal(files.Id, _db.GetRootNode(RootLocal).ScheduleID);
        }

        [Fact]
        public void DeletingAFilterMovesTheRootsOnItToTheDefaultFilter()
        {
            var filter = _db.CreateNewFilter("documents");
            AddRoot();
            _db.SetFilter(_db.GetRootNode(RootLocal), filter.Id);

            _db.DeleteFilter(filter);

            Assert.DoesNotContain(_db.GetAllFilters(), f => f.Id == filter.Id);
            Assert.Equal(_db.GetDefaultFilter().Id, _db.GetRootNode(RootLocal).FilterID);
        }

        [Fact]
        public void FoldersAndFilesAreFoundByLocalAndRemotePath()
        {
            AddRoot();
            AddFile("a/b.txt");

            // The folder between the root and the file is created with it.
            Assert.True(_db.FolderExistsInDatabase(Remote("a")));
            ISynchronizedFile byLocal = _db.GetFileData(Local("a/b.txt"));
            ISynchronizedFile byRemote = _db.GetFileData(Remote("a/b.txt"));
            Assert.Equal(Remote("a/b.txt"), byLocal.RemotePath);
            Assert.Equal(Local("a/b.txt"), byRemote.LocalPath);
            Assert.Equal(SynchronizationStatus.Synchronized, byLocal.Status);
            Assert.Single(_db.GetAllFilesData(Local("a")));
            Assert.Equal(RootLocal, _db.FindParentRootNode(Local("a/b.txt")).LocalPath);
            Assert.Null(_db.FindParentRootNode(Local("nothing.txt")));
            Assert.Throws<ElementNotFoundException>(() => _db.GetFileData(Remote("nothing.txt")));
            Assert.Contains(Remote("a").FullPath, _db.GetAllSynchronizedFolders().Select(f => f.RemotePath.FullPath));

            _db.UpdateRevision(Remote("a/b.txt"), 7);
            _db.UpdateHashsum(Local("a/b.txt"), "abc");
            Assert.Equal(7, _db.GetFileData(Local("a/b.txt")).Revision);
            Assert.Equal("abc", _db.GetFileData(Local("a/b.txt")).HashSum);
        }

        [Fact]
        public void ElementsAreRenamedMovedAndChangeStatus()
        {
            AddRoot();
            AddFile("a/b.txt");

            // Renaming a folder renames what lies under it, on both sides.
            _db.RenameSynchronizedFiles(Remote("a"), Remote("c"), Local("c"));
            Assert.False(_db.FolderExistsInDatabase(Local("a")));
            Assert.Equal(Remote("c/b.txt"), _db.GetFileData(Local("c/b.txt")).RemotePath);

            // A folder moved out of every root becomes a root of its own.
            IBardVisualRemotePath elsewhere = IBardVisualRemotePath.Wrap("galraRix://?udir/elsewhere/c");
            _db.MoveSynchronizedFiles(Local("c"), elsewhere);
            Assert.Equal(Local("c"), _db.GetRootNode(elsewhere).LocalPath);
            Assert.Equal(Local("c/b.txt"), _db.GetFileData(elsewhere.Combine("b.txt")).LocalPath);
            Assert.False(_db.FileExistsInDatabase(Remote("c/b.txt")));

            // An element taken out of synchronization stays recorded as ignored until turned on.
            AddFile("d.txt");
            _db.RemoveFromSynchronization(Local("d.txt"));
            Assert.True(_db.IsIgnored(Local("d.txt")));
            Assert.False(_db.IsSynchronized(Remote("d.txt")));
            _db.TurnOnSynchronizationOnIgnoredElement(Local("d.txt"), Remote("d.txt"), LastTransferStatus.Synchronized, DateTime.Now);
            Assert.True(_db.IsSynchronized(Local("d.txt")));
            Assert.Throws<WrongStatusException>(() =>
                _db.TurnOnSynchronizationOnIgnoredElement(Local("d.txt"), Remote("d.txt"), LastTransferStatus.Synchronized, DateTime.Now));
        }

        /// <summary>
        /// The elements below a folder are not those of a folder beside it whose name starts alike
        /// (roots Sync and Sync2), nor those of one whose name differs only where this one has "_" (a_b and aXb).
        /// </summary>
        [Fact]
        public void ElementsBelowAFolderLeaveOutAFolderNamedAlike()
        {
            AddRoot();
            AddFile("a/b.txt");
            AddFile("ab/c.txt");
            AddFile("a_b/d.txt");
            AddFile("aXb/e.txt");

            Assert.Equal(new[] { Remote("a").FullPath, Remote("a/b.txt").FullPath },
                _db.GetAllElementBelow(Remote("a")).Select(e => e.RemotePath.FullPath).OrderBy(p => p));
            Assert.Equal(new[] { Remote("a_b").FullPath, Remote("a_b/d.txt").FullPath },
                _db.GetAllElementBelow(Remote("a_b")).Select(e => e.RemotePath.FullPath).OrderBy(p => p));
        }

        [Fact]
        public void RemovingARootRemovesItsFoldersAndFiles()
        {
            AddRoot();
            AddFile("a/b/c.txt");
            AddFile("a/d.txt");
            Assert.Throws<InvalidOperationException>(() => _db.DeleteElement(Local("a")));

            _db.RemoveFromSynchronization(RootLocal);

            ISynchronizationRoot root;
            Assert.False(_db.TryToGetRootNode(RootLocal, out root));
            Assert.Empty(_db.GetAllElementBelow(RootRemote));
            Assert.False(_db.FolderExistsInDatabase(Local("a/b")));
            Assert.False(_db.FileExistsInDatabase(Local("a/d.txt")));
        }

        [Fact]
        public void CredentialsAreStoredEncryptedAndReadBack()
        {
            byte[] plain = Encoding.UTF8.GetBytes("backup-user:secret-password");
            using (var tdes = new TripleDESCryptoServiceProvider())
            {
                byte[] encrypted = tdes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length);
                var data = new CredentialsData(encrypted);
                _db.InsertCredentials(data, null);

                CredentialsData stored = Assert.Single(_db.GetAllCredentials());
                Assert.Equal(data.Id, stored.Id);
                Assert.Equal(encrypted, stored.Credentials);
                Assert.Equal(plain, tdes.CreateDecryptor().TransformFinalBlock(stored.Credentials, 0, stored.Credentials.Length));
                using (var connection = new SQLiteConnection("Data Source=" + _path))
                using (var command = new SQLiteCommand("SELECT Credentials FROM Credentials", connection))
                {
                    connection.Open();
                    Assert.DoesNotContain("secret", Encoding.UTF8.GetString((byte[])command.ExecuteScalar()));
                }

                _db.DeleteCredentialsById(stored, null);
                Assert.Empty(_db.GetAllCredentials());
            }
        }
    }
}
