using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading;
using CFS;
using CFS.Facades;
using JalraNia.FunctionalSubsystems;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.FunctionalSubsystems.Crypt;
using JalraNia.FunctionalSubsystems.Exceptions;
using JalraNia.RemoteCommunication;
using RalvoRix.Paths;
using Utils;
using Xunit;

namespace Tests.CFS
{
    /// <summary>
    /// The cache of the remote tree over a data provider that serves a small tree from memory:
    /// the user's root (id 1) holds the folder "docs" (id 10), which holds the file "a.txt" (id 11).
    /// </summary>
    public class CachedFileSystemTests : IDisposable
    {
        // The cache numbers its nodes from 5 on: the user's root comes first.
        private static readonly InternalPath UserRoot = new InternalPath(new ulong[] { 5 });

        private readonly FakeProvider _server = new FakeProvider();
        private readonly FileSystemHandlesManager _manager;
        private readonly CachedFileSystem _cache;

        public CachedFileSystemTests()
        {
            _server.Add(new FakeFile(1, 0, "home", true));
            _server.Add(new FakeFile(2, 0, "recycle", true));
            _server.Add(new FakeFile(10, 1, "docs", true));
            _server.Add(new FakeFile(11, 10, "a.txt", false));
            _cache = new CachedFileSystem(_server.Provider, new UserContext());
            _manager = new FileSystemHandlesManager(_cache, new UserContext());
        }

        public void Dispose()
        {
            _manager.Terminate();
        }

        [Fact]
        public void ContentsComeFromTheServerOnceThenFromTheCacheUntilRefreshedOrObsolete()
        {
            IDirectory first = _cache.GetFolderContents(UserRoot);
            IDirectory second = _cache.GetFolderContents(UserRoot);

            Assert.Equal(new[] { "docs" }, first.Subdirectories.Select(d => d.Name).ToArray());
            Assert.Equal(new[] { "docs" }, second.Subdirectories.Select(d => d.Name).ToArray());
            Assert.Equal(1, _server.ListingsOf(1));

            // A request from the higher-level logic is never served from the cache.
            using (IFileSystemHandle handle = _manager.ObtainHandle(UserRoot))
            {
                handle.Refresh(RefreshPriority.BecauseOfHighLevelRequest);
                Assert.Equal(2, _server.ListingsOf(1));
                handle.GetContents();
            }
            Assert.Equal(2, _server.ListingsOf(1));

            // A folder marked obsolete is read again once the reader's refresh period (5 s) is over.
            _cache.MarkAsObsolete(UserRoot);
            Thread.Sleep(TimeSpan.FromSeconds(6));
            _cache.GetFolderContents(UserRoot);
            Assert.Equal(3, _server.ListingsOf(1));
        }

        [Fact]
        public void RefreshThatFindsAChangedFolderRaisesFolderRefreshed()
        {
            var changed = new List<InternalPath>();
            var raised = new ManualResetEvent(false);
            _cache.FolderRefreshed += (sender, args) =>
            {
                lock (changed)
                {
                    changed.AddRange(args.FoldersChanged);
                }
                raised.Set();
            };

            // A refreshed folder queues its subfolders; "docs" is new, so its refresh changes it.
            IDirectory root = _cache.GetFolderContents(UserRoot);
            ulong docs = root.Subdirectories.Single().InternalId;

            Assert.True(raised.WaitOne(TimeSpan.FromSeconds(20)), "FolderRefreshed was not raised");
            lock (changed)
            {
                Assert.Contains(new InternalPath(UserRoot, docs), changed);
            }
            Assert.Equal(new[] { "a.txt" }, _cache.GetFolderContents(new InternalPath(UserRoot, docs)).Files.Select(f => f.Name).ToArray());
        }

        [Fact]
        public void HandleKeepsItsNodeReferencedUntilClosed()
        {
            ulong docs = _cache.GetFolderContents(UserRoot).Subdirectories.Single().InternalId;
            var path = new InternalPath(UserRoot, docs);

            IFileSystemHandle first = _manager.ObtainHandle(path);
            IFileSystemHandle second = _manager.ObtainHandle(path);
            Assert.Equal(new[] { 2, 2 }, _manager.Tester.GetReferenceAmountList(path));
            Assert.Equal("a.txt", first.GetContents().Files.Single().Name);

            first.Close();
            first.Dispose();  // a handle is released once, however often it is closed
            Assert.Equal(new[] { 1, 1 }, _manager.Tester.GetReferenceAmountList(path));
            Assert.Equal("a.txt", second.GetContents().Files.Single().Name);

            second.Close();
            Assert.Equal(new[] { 0, 0 }, _manager.Tester.GetReferenceAmountList(path));
        }

        [Fact]
        public void RemotePathsAndInternalPathsMapBothWays()
        {
            IBardVisualRemotePath file = IBardVisualRemotePath.Wrap(IBardVisualRemotePath.FullPrefix).Combine("home").Combine("docs").Combine("a.txt");

            InternalPath path = _cache.GetOrCreateFullInternalIdPath(file);

            Assert.Equal(3, path.IdPath.Count);
            Assert.Equal(5ul, path.IdPath[0]);
            Assert.Equal(file, _cache.GetVisualRemotePath(path));
            ElementType type;
            Assert.Equal("a.txt", _cache.GetElementByIdPath(path, out type).Name);
            Assert.Equal(ElementType.FileEntry, type);
        }

        [Fact]
        public void SharingFoldersListTheUsersAndTheirSharedRoots()
        {
            // The top level: the user's root, the users I share with (3), the users sharing with
            // me (2) and the recycle bin.
            Assert.Equal(4, _cache.GetRoot().Subdirectories.Count);

            IDirectory users = _cache.GetFolderContents(new InternalPath(new ulong[] { 3 }));
            Assert.Equal(new[] { "bob" }, users.Subdirectories.Select(d => d.Name).ToArray());
            IDirectory roots = _cache.GetFolderContents(new InternalPath(new ulong[] { 3, users.Subdirectories[0].InternalId }));
            Assert.Equal(new[] { "docs" }, roots.Subdirectories.Select(d => d.Name).ToArray());
            Assert.Equal(new[] { "bob" }, _cache.GetFolderContents(new InternalPath(new ulong[] { 2 })).Subdirectories.Select(d => d.Name).ToArray());
        }

        [Fact]
        public void UnknownOrWrongPathsFailWithTheirExceptions()
        {
            IBardVisualRemotePath file = IBardVisualRemotePath.Wrap(IBardVisualRemotePath.FullPrefix).Combine("home").Combine("docs").Combine("a.txt");
            InternalPath filePath = _cache.GetOrCreateFullInternalIdPath(file);

            Assert.Throws<FileSystemElementNotFoundException>(() => _cache.GetFolderContents(new InternalPath(new ulong[] { 999 })));
            Assert.Throws<FileSystemElementNotFoundException>(() => _cache.GetFolderContents(new InternalPath(UserRoot, 999)));
            Assert.Throws<FileSystemElementIsNotDirectory>(() => _cache.GetFolderContents(filePath));
            Assert.Throws<FileSystemElementNotFoundException>(() => _cache.GetOrCreateFullInternalIdPath(file.GetParent().Combine("nosuch")));
        }

        /// <summary>
        /// The server's side of IRemoteDataProvider that the cache calls, over a tree in memory.
        /// </summary>
        private sealed class FakeProvider : RealProxy
        {
            private readonly Dictionary<long, FakeFile> _files = new Dictionary<long, FakeFile>();
            private readonly Dictionary<long, int> _listings = new Dictionary<long, int>();

            public FakeProvider() : base(typeof(IRemoteDataProvider))
            {
            }

            public IRemoteDataProvider Provider
            {
                get { return (IRemoteDataProvider)GetTransparentProxy(); }
            }

            public void Add(FakeFile file)
            {
                _files[file.Id] = file;
            }

            public int ListingsOf(long id)
            {
                lock (_listings)
                {
                    int n;
                    return _listings.TryGetValue(id, out n) ? n : 0;
                }
            }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                try
                {
                    return new ReturnMessage(Handle(call.MethodName, call.InArgs), null, 0, call.LogicalCallContext, call);
                }
                catch (Exception e)
                {
                    return new ReturnMessage(e, call);
                }
            }

            private object Handle(string method, object[] args)
            {
                switch (method)
                {
                    case "GetRootDirectory":
                        return _files[1];
                    case "GetSpecialFolder":
                        return _files[2];
                    case "GetFile":
                        return _files[(long)args[0]];
                    case "GetChild":
                        return _files.Values.SingleOrDefault(f => f.ParentId == (long)args[0] && f.Name == (string)args[1]) ??
                               throw new IBardCore.Communication.WebServices.WebServiceFileNotFoundException();
                    case "GetUsersSharingWith":
                    case "GetUsersSharingBy":
                        return new List<string> { "bob" };
                    case "GetRootsSharedWithUser":
                    case "GetRootsSharedByUser":
                        return new List<IRemoteFileData> { _files[10] };
                    case "GetDirectoryChildren":
                        long id = (long)args[0];
                        var children = _files.Values.Where(f => f.ParentId == id && f.Id != id).Cast<IRemoteFileData>().ToList();
                        if (args.Length == 2)
                        {
                            return new PartialDirectoryData { Files = children, DirectorySynchronized = false, LastPart = true };
                        }
                        lock (_listings)
                        {
                            _listings[id] = ListingsOf(id) + 1;
                        }
                        return new DirectoryData { Files = children, DirectorySynchronized = false };
                    default:
                        throw new NotSupportedException(method);
                }
            }
        }

        private sealed class FakeFile : IRemoteFileData
        {
            public FakeFile(long id, long parentId, string name, bool isFolder)
            {
                Id = id;
                ParentId = parentId;
                Name = name;
                IsFolder = isFolder;
            }

            public long Id { get; }
            public long ParentId { get; }
            public bool IsParentSpecified => ParentId != 0;
            public DateTime? LastChildRemovalDate => null;
            public string Name { get; }
            public DateTime AdditionDate => new DateTime(2020, 1, 1);
            public DateTime LastModificationDate => new DateTime(2020, 1, 1);
            public DateTime? LocalModificationDate => null;
            public FileAttributes Attributes => IsFolder ? FileAttributes.Directory : FileAttributes.Normal;
            public long Size => 3;
            public bool IsFolder { get; }
            public bool IsSynchronized => false;
            public bool IsSynchronizationRoot => false;
            public bool HasWritePrivilege => true;
            public bool IsSharingRoot => false;
            public bool IsVersioned => false;
            public long Revision => 1;
            public ISharingInfo SharedBy => null;
            public DatabaseFileRecoveryState RecoveryState => default(DatabaseFileRecoveryState);
            public EncryptionType Encryption => default(EncryptionType);
            public SpecialFileType SpecialType => default(SpecialFileType);
            public ISharedTo SharedTo => null;
            public ISharedByLink SharedByLink => null;
        }

        private sealed class UserContext : ILoggedUserContext
        {
            public string LoggedUserDirectory => Path.GetTempPath();
            public string UserTemporaryDir => Path.GetTempPath();
            public string ProfileDirPath => Path.GetTempPath();
            public string ProfileSyncPath => Path.GetTempPath();
            public string ProfileConfigurationFilePath => null;
            public string CrashRecoveryFilePath => null;
            public string UserTransferLogsDir => Path.GetTempPath();
            public string SynchronizationDatabaseFilename => null;
            public string SQLServerBackupFilePath => null;
            public string TransferTaskListHistoryFilePath => null;
            public string CryptingStoreKeyFilePath => null;
            public string HomeRemoteDir => null;
            public string ProfileHash => "hash";
        }
    }
}
