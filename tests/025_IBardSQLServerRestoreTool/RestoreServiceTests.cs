using System;
using System.IO;
using System.Linq;
using galraRix.Api;
using galraRix.Api.Structures;
using IBardSQLServerRestoreTool;
using IBardSQLServerRestoreTool.Exceptions;
using IBardSQLServerRestoreTool.Model;
using IBardSQLServerRestoreTool.Model.Actions;
using IBardSQLServerRestoreTool.ViewModel;
using IBardSQLServerRestoreTool.ViewModel.RemoteDBBackups;
using Microsoft.SqlServer.Management.Smo;
using Xunit;

namespace Tests.RestoreTool
{
    /// <summary>
    /// The restore tool's chain (RestoreService) run as RestoringStepVM runs it, on the SQL Server
    /// stand-in; the account's API end is a folder of backup files.
    /// </summary>
    [Collection("SmoStandIn")]
    public class RestoreServiceTests : IDisposable
    {
        const string Host = "RESTOREHOST";
        readonly string _root = Path.Combine(Path.GetTempPath(), "RestoreToolTests_" + Guid.NewGuid().ToString("N"));
        readonly string _hostFolder;
        readonly string _account;
        readonly string _downloads;

        public RestoreServiceTests()
        {
            _hostFolder = Path.Combine(_root, "data", Host);
            _account = Path.Combine(_root, "account");
            _downloads = Path.Combine(_root, "downloads");
            Directory.CreateDirectory(_hostFolder);
            Directory.CreateDirectory(_account);
            Directory.CreateDirectory(_downloads);
            Environment.SetEnvironmentVariable("SMOSTANDIN_DATAFOLDER", Path.Combine(_root, "data"));

            // Each test starts from the same choices in the tool's shared view models.
            var source = VMsContainer.GetVM<SourceSelectionStepVM>();
            source.UseIBard = false;
            source.FullBackup = source.DiffBackup = null;
            source.UseDifferential = false;
            var service = VMsContainer.GetVM<RestoreService>();
            service.Api = null;
            service.FullPath = service.DiffPath = null;
            service.FullDownloaded = service.DiffDownloaded = service.Success = false;
            var target = VMsContainer.GetVM<TargetSelectionStepVM>();
            target.SelectedServer = Host;
            target.AuthenticationType = JalraNia.FunctionalSubsystems.DatabaseBackup.Interfaces.AuthenticationType.WindowsNT;
            var settings = VMsContainer.GetVM<SettingsSelectionStepVM>();
            settings.OverwriteDatabaseIfExists = settings.RemoveAfterSuccess = false;
            settings.TemporaryDownloadFolder = _downloads;
        }

        public void Dispose()
        {
            Directory.Delete(_root, true);
        }

        [Fact]
        public void FullAndDifferentialFromTheAccountArePreselectedDownloadedAndRestoredInOrder()
        {
            byte[] changed = WriteDatabase("Sales", 300000, 1);
            BackUp("Sales", Path.Combine(_account, "Sales_full.bak"), false);
            changed[70000] ^= 0xFF;
            Array.Resize(ref changed, 350000);
            File.WriteAllBytes(DatabaseFile("Sales"), changed);
            BackUp("Sales", Path.Combine(_account, "Sales_diff.bak"), true);

            var api = new AccountApi(_account);
            var download = VMsContainer.GetVM<DownloadSelectionStepVM>();
            download.ReadStartSwitches(new[] { "-", "-ssid=S-1-5-21-7", "-ssrv=" + Host, "-sdb=sales", "-ib24user=jan" });
            VMsContainer.GetVM<RestoreService>().Api = api;
            download.ShowBackups(new[]
            {
                Detail("S-1-5-21-7", "Other", "Sales"),
                Detail("S-1-5-21-7", Host, "Sales",
                    BackupFile("f", 1, "galraRix://?udir/SQL/Sales_full.bak"), BackupFile("d", 2, "galraRix://?udir/SQL/Sales_diff.bak")),
            });
            Assert.True(VMsContainer.GetVM<SourceSelectionStepVM>().UseIBard);
            Assert.Equal("jan", download.Login);
            Assert.Equal(Host, ((RemoteServer)download.SelectedBackup.Parent).ServerName);
            VMsContainer.GetVM<SettingsSelectionStepVM>().NewDatabaseName = "SalesCopy";

            var restoring = VMsContainer.GetVM<RestoringStepVM>();
            restoring.StartRecovery();

            Assert.Equal(new[] { typeof(DownloadAction), typeof(DownloadAction), typeof(VerifyBackupFilesAction), typeof(OverwriteCheckAction), typeof(RestoreFullAction), typeof(RestoreDifferentialAction) },
                restoring.Actions.Select(a => a.GetType()));
            Assert.All(restoring.Actions, a => Assert.Null(a.CollectedException));
            Assert.All(restoring.Actions, a => Assert.True(a.Done));
            Assert.Equal(new[] { "Sales_full.bak", "Sales_diff.bak" }, api.Downloaded);
            Assert.True(api.LoggedOff);
            Assert.True(VMsContainer.GetVM<RestoreService>().Success);
            Assert.Null(restoring.PreviousStep);
            Assert.Equal(changed, File.ReadAllBytes(DatabaseFile("SalesCopy")));
            Assert.True(new Server(Host).Databases["SalesCopy"].IsAccessible);
        }

        [Fact]
        public void DifferentialNotBasedOnTheGivenFullBackupIsRefused()
        {
            WriteDatabase("Sales", 200000, 2);
            string oldFull = Path.Combine(_root, "old_full.bak");
            BackUp("Sales", oldFull, false);
            BackUp("Sales", Path.Combine(_root, "new_full.bak"), false);
            string diff = Path.Combine(_root, "diff.bak");
            BackUp("Sales", diff, true);
            UseLocalFiles(oldFull, diff, "SalesCopy");

            var restoring = VMsContainer.GetVM<RestoringStepVM>();
            restoring.StartRecovery();

            var verify = restoring.Actions.OfType<VerifyBackupFilesAction>().Single();
            Assert.IsType<GivenDiffFileNotApplicableException>(verify.CollectedException);
            Assert.False(restoring.Actions.OfType<RestoreFullAction>().Single().Done);
            Assert.False(VMsContainer.GetVM<RestoreService>().Success);
            Assert.Same(VMsContainer.GetVM<SettingsSelectionStepVM>(), restoring.PreviousStep);
            Assert.False(File.Exists(DatabaseFile("SalesCopy")));
        }

        [Fact]
        public void ExistingDatabaseIsOverwrittenOnlyWithTheOverwriteOption()
        {
            byte[] backedUp = WriteDatabase("Sales", 150000, 3);
            string full = Path.Combine(_root, "full.bak");
            BackUp("Sales", full, false);
            byte[] current = WriteDatabase("Sales", 160000, 4);
            UseLocalFiles(full, null, "Sales");

            var restoring = VMsContainer.GetVM<RestoringStepVM>();
            restoring.StartRecovery();

            Assert.IsType<DatabaseAlreadyExistsExceptions>(restoring.Actions.OfType<OverwriteCheckAction>().Single().CollectedException);
            Assert.False(VMsContainer.GetVM<RestoreService>().Success);
            Assert.Equal(current, File.ReadAllBytes(DatabaseFile("Sales")));

            VMsContainer.GetVM<SettingsSelectionStepVM>().OverwriteDatabaseIfExists = true;
            restoring.StartRecovery();

            Assert.True(VMsContainer.GetVM<RestoreService>().Success);
            Assert.Equal(backedUp, File.ReadAllBytes(DatabaseFile("Sales")));
        }

        string DatabaseFile(string name)
        {
            return Path.Combine(_hostFolder, name + ".mdf");
        }

        byte[] WriteDatabase(string name, int length, int seed)
        {
            var bytes = new byte[length];
            new Random(seed).NextBytes(bytes);
            File.WriteAllBytes(DatabaseFile(name), bytes);
            return bytes;
        }

        static void BackUp(string database, string path, bool differential)
        {
            var backup = new Backup { Database = database, Incremental = differential, Initialize = true };
            backup.Devices.AddDevice(path, DeviceType.File);
            backup.SqlBackup(new Server(Host));
        }

        static void UseLocalFiles(string full, string diff, string databaseName)
        {
            var source = VMsContainer.GetVM<SourceSelectionStepVM>();
            source.FullBackup = full;
            source.DiffBackup = diff;
            source.UseDifferential = diff != null;
            VMsContainer.GetVM<SettingsSelectionStepVM>().NewDatabaseName = databaseName;
        }

        static DBBackupDetail Detail(string sid, string server, string database, params DBBackupFile[] files)
        {
            return new DBBackupDetail { ComputerSid = sid, ComputerName = "PC", Server = server, Database = database, BackupFiles = files };
        }

        static DBBackupFile BackupFile(string type, int day, string remotePath)
        {
            return new DBBackupFile { Type = type, CreationDate = new DateTime(2020, 1, day), RemotePath = remotePath };
        }

        /// <summary>The service's end of the API: the account is a folder, a download copies a file from it.</summary>
        sealed class AccountApi : IGalraRix
        {
            readonly string _folder;

            public AccountApi(string folder)
            {
                _folder = folder;
            }

            public System.Collections.Generic.List<string> Downloaded = new System.Collections.Generic.List<string>();
            public bool LoggedOff;

            public void Download(string iBardPath, string localPath)
            {
                string name = iBardPath.Substring(iBardPath.LastIndexOf('/') + 1);
                File.Copy(Path.Combine(_folder, name), localPath);
                Downloaded.Add(name);
            }

            public void LogOff() { LoggedOff = true; }

            public bool LogOn(string user) { throw new NotSupportedException(); }
            public bool LogOnEx(string user, char[] password, bool forceGUI = false) { throw new NotSupportedException(); }
            public void AddUploadListener(ITransferListener listener) { throw new NotSupportedException(); }
            public void AddDownloadListener(ITransferListener listener) { throw new NotSupportedException(); }
            public AccountInfo AccountInformation { get { throw new NotSupportedException(); } }
            public void UploadFile(string localPath, string remotePath, bool encrypt, bool compressPackages, bool forceVSS) { throw new NotSupportedException(); }
            public NetFolderInfo GetNetFolder(string path) { throw new NotSupportedException(); }
            public void AddFilesBackupTask(FilesBackupTask task) { throw new NotSupportedException(); }
            public void AddDatabaseBackupTask(DatabaseBackupTask task) { throw new NotSupportedException(); }
            public FilesBackupTask[] ListFilesBackupTasks() { throw new NotSupportedException(); }
            public DatabaseBackupTask[] ListDatabaseBackupTask() { throw new NotSupportedException(); }
            public NetFolderInfo CreateFolder(NetFolderInfo parent, string name) { throw new NotSupportedException(); }
            public NetFolderInfo CreateFolderEx(NetFolderInfo parent, string name, bool defaultEncrypt) { throw new NotSupportedException(); }
            public void Delete(string path) { throw new NotSupportedException(); }
            public void SynchronizeNow(string localPath) { throw new NotSupportedException(); }
            public void SynchronizeDatabaseNow(string instanceName, string databaseName) { throw new NotSupportedException(); }
            public NetFolderInfo RootNetFolder { get { throw new NotSupportedException(); } }
            public NetFileInfo[] ListSubNetFiles(NetFolderInfo folderParent) { throw new NotSupportedException(); }
            public NetFolderInfo[] ListSubNetFolders(NetFolderInfo folderParent) { throw new NotSupportedException(); }
            public INetItemInfo[] ListSubNetFolderItems(NetFolderInfo folderParent) { throw new NotSupportedException(); }
            public bool IsLogged { get { return true; } }
            public void SetVersionControl(string remotePath, bool enabled) { throw new NotSupportedException(); }
            public IFileVersion[] ListFileVersions(string remotePath) { throw new NotSupportedException(); }
            public void DownloadFileVersion(string remotePath, long version, string localLocation) { throw new NotSupportedException(); }
            public long GetCurrentFileVersion(string remotePath) { throw new NotSupportedException(); }
            public DBBackupDetail[] ListExistingDatabaseBackupDetails() { throw new NotSupportedException(); }
            public void DownloadAsync(string remotePath, string localPath) { throw new NotSupportedException(); }
        }
    }
}
