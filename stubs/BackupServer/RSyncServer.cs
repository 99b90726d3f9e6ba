// Stand-in for the backup server (see BackupServer.csproj): the RSync server. A TcpListener on 127.0.0.1
// takes TLS connections (the certificate of Certificates.cs) and speaks 026's package protocol as 022's
// and 011's remote actions expect it: the protocol version (a number package), session authentication
// (or naive authentication for reports), then one request package per action, with 026's RSyncReceiver
// and RSyncSender for the content (delta transfer against the stored version), number packages for new
// ids, OK and error packages. Everything is done on the store.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using RSyncLib;
using RSyncLib.Actions;
using RSyncLib.DataPackages;
using RSyncLib.DataPackages.DataCommunicationPackages;
using RSyncLib.DataPackages.InitTaskPackages;
using RSyncLib.DataPackages.InitTaskPackages.ReportingPackages;
using RSyncLib.DataPackages.InitTaskPackages.SQLBackupPackages;
using RSyncLib.DataPackages.InitTaskPackages.SynchronizationRootPackages;
using RSyncLib.DataPackages.InitTaskPackages.SynchronizationSatisfactionNeed;
using RSyncLib.DataPackages.InitTaskPackages.UploadElementPackages.AddFilePackages;
using RSyncLib.DataPackages.InitTaskPackages.UploadElementPackages.OverwriteFilePackages;
using RSyncLib.DataPackages.InitTaskPackages.UserAccount;
using RSyncLib.DataPackages.InitTaskPackages.VersionControlPackages;
using RSyncLib.Exceptions;

namespace BackupServer
{
    public sealed class RSyncServer : IDisposable
    {
        private readonly Store store;
        private readonly X509Certificate2 certificate;
        private readonly TcpListener listener;
        private Thread thread;

        public RSyncServer(Store store, X509Certificate2 certificate)
        {
            this.store = store;
            this.certificate = certificate;
            listener = new TcpListener(IPAddress.Loopback, store.Settings.RSyncPort);
        }

        public void Start()
        {
            listener.Start();
            thread = new Thread(Listen) { IsBackground = true, Name = "BackupServer RSync" };
            thread.Start();
            Log.Write("RSync server on 127.0.0.1:{0} (TLS)", store.Settings.RSyncPort);
        }

        public void Dispose()
        {
            listener.Stop();
        }

        private void Listen()
        {
            while (true)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); }
                catch (Exception) { return; }
                new Thread(() => Serve(client)) { IsBackground = true, Name = "BackupServer RSync connection" }.Start();
            }
        }

        private void Serve(TcpClient client)
        {
            try
            {
                using (client)
                using (var ssl = new SslStream(client.GetStream(), false))
                {
                    ssl.AuthenticateAsServer(certificate, false, SslProtocols.Tls | SslProtocols.Tls11 | SslProtocols.Tls12, false);
                    new RSyncConnection(store, new PackageOrientedStream(ssl)).Run();
                }
            }
            catch (Exception ex)
            {
                if (!(ex is IOException || ex is StreamEndedUnexpectedlyException || ex is ObjectDisposedException || ex is AuthenticationException || ex is ThreadAbortException))
                    Log.Write("RSync connection error: {0}", ex);
            }
        }
    }

    /// <summary>An error answered with an error package of that code.</summary>
    internal sealed class RSyncError : Exception
    {
        public RSyncError(ErrorCodes code, string message) : base(message) { Code = code; }
        public ErrorCodes Code { get; private set; }
    }

    internal sealed class RSyncConnection
    {
        /// <summary>The files whose commit is being received (under the store's lock).</summary>
        private static readonly HashSet<long> Committing = new HashSet<long>();

        private readonly Store store;
        private readonly PackageOrientedStream stream;
        private Session session;
        private bool naive;

        public RSyncConnection(Store store, PackageOrientedStream stream)
        {
            this.store = store;
            this.stream = stream;
        }

        private ServerSettings Settings { get { return store.Settings; } }

        public void Run()
        {
            while (true)
            {
                RawPackage package;
                try { package = stream.ReadPackage(); }
                catch (StreamEndedUnexpectedlyException) { return; }
                catch (IOException) { return; }
                try
                {
                    if (!Handle(package))
                        return;
                }
                catch (RSyncError error)
                {
                    Log.Write("RSync {0}: error {1} ({2})", (PackageTypes)package.PackageType, error.Code, error.Message);
                    stream.SendPackage(new ErrorInfoPackage(error.Code, Guid.NewGuid()));
                }
            }
        }

        /// <summary>Answers one request; false ends the connection.</summary>
        private bool Handle(RawPackage package)
        {
            var type = (PackageTypes)package.PackageType;
            switch (type)
            {
                case PackageTypes.DataSizePackage:
                    // The protocol version opens every connection; the client speaks 10.
                    new NumberValuePackage(package);
                    return true;
                case PackageTypes.AUTHORIZE_SESSION:
                    return AuthenticateSession(new SessionAuthenticationDataPackage(package));
                case PackageTypes.AUTHORIZE_NAIVE:
                    // Reports may be sent without an account (the machine's sid and the report address).
                    new NaiveAuthenticationDataPackage(package);
                    naive = true;
                    stream.SendOk();
                    return true;
                case PackageTypes.PingPackage:
                    RequireSession();
                    stream.SendPackage(new PingPackage());
                    return true;
                case PackageTypes.AddReportLogsV3:
                    if (!naive) RequireSession();
                    return AddReport(new AddReportLogsPackageV3(package));
                case PackageTypes.AddSuggestion:
                    if (!naive) RequireSession();
                    AddSuggestion(new AddSuggestionPackage(package));
                    return true;
            }

            RequireSession();
            switch (type)
            {
                case PackageTypes.AddFilePackageV6:
                {
                    var add = new AddFilePackageV6(package);
                    Upload(NewFile(add.ParentId, add.FileName, add.FileSize, add, add.ContentType), add.LastLocalModificationDate, true);
                    return true;
                }
                case PackageTypes.AddDatabaseBackupFile:
                {
                    var add = new AddDatabaseBackupFilePackage(package);
                    Node node = NewFile(add.ParentId, add.FileName, add.FileSize, add, add.ContentType);
                    AttachToDatabaseBackup(node, add);
                    Upload(node, add.LastLocalModificationDate, true);
                    TrimDatabaseBackup(node.DatabaseBackupId);
                    return true;
                }
                case PackageTypes.AddEmptyDamagedFile:
                {
                    var add = new AddEmptyDamagedFilePackage(package);
                    Upload(NewFile(add.ParentId, add.FileName, 0, add, null), add.LastLocalModificationDate, false);
                    return true;
                }
                case PackageTypes.OverwriteFilePackageV6:
                {
                    var overwrite = new OverwriteFilePackageV6(package);
                    Node node = Writable(overwrite.FileId);
                    if (node.IsFolder)
                        throw new RSyncError(ErrorCodes.InvalidParameter, "Element " + node.Id + " is a folder.");
                    CheckSpace(overwrite.FileSize);
                    lock (store.Sync)
                    {
                        node.Attributes = overwrite.Attributes;
                        node.Encryption = overwrite.EncryptionType;
                        node.ContentType = overwrite.ContentType;
                    }
                    Upload(node, overwrite.LastLocalModificationDate, true);
                    return true;
                }
                case PackageTypes.AddDirectoryPackageV4:
                {
                    var add = new AddDirectoryPackageV4(package);
                    Node parent = WritableFolder(add.ParentId);
                    Node folder;
                    lock (store.Sync)
                    {
                        if (store.Child(parent.Id, add.FileName) != null)
                            throw new RSyncError(ErrorCodes.FileAlreadyExists, add.FileName + " exists in " + parent.Id + ".");
                        folder = new Node
                        {
                            Id = store.NewId(), ParentId = parent.Id, Owner = parent.Owner, Name = add.FileName, IsFolder = true,
                            Attributes = add.Attributes, Encryption = add.EncryptionType, Created = DateTime.UtcNow, Modified = add.LastLocalModificationDate,
                        };
                        store.Add(folder);
                        parent.Revision++;
                        store.Save();
                    }
                    // A folder has no content: its id is the whole answer (022's AddDirectoryRemoteAction).
                    stream.SendPackage(new NumberValuePackage(folder.Id));
                    return true;
                }
                case PackageTypes.OverwriteDirectoryPackageV4:
                {
                    var overwrite = new OverwriteDirectoryPackageV4(package);
                    Node folder = Writable(overwrite.FileId);
                    lock (store.Sync)
                    {
                        folder.Attributes = overwrite.Attributes;
                        folder.Encryption = overwrite.EncryptionType;
                        folder.Modified = overwrite.LastLocalModificationDate;
                        folder.Revision++;
                        store.Save();
                    }
                    stream.SendPackage(new NumberValuePackage(folder.Id));
                    return true;
                }
                case PackageTypes.DownloadFile:
                {
                    Node node = Readable(new DownloadFilePackage(package).FileId);
                    // The content only, in a two-way synchronization root too (022's DownloadFileAction
                    // and FileDownloadAction): the client has the revision from the web service's data.
                    SendContent(node, node.Current);
                    return true;
                }
                case PackageTypes.DownloadPreviousFileVersion:
                {
                    var download = new DownloadPreviousFileVersionPackage(package);
                    Node node = Readable(download.FileId);
                    FileVersionData version = node.Versions.Find(v => v.Id == download.VersionId);
                    if (version == null)
                        throw new RSyncError(ErrorCodes.FileVersionNotFoundException, "No version " + download.VersionId + " of " + node.Id + ".");
                    SendContent(node, version);
                    return true;
                }
                case PackageTypes.DownloadFileByParts:
                    SendByParts(Readable(new DownloadFileByPartsPackage(package).FileId));
                    return true;
                case PackageTypes.Checksum:
                {
                    Node node = Readable(new ChecksumPackage(package).FileId);
                    stream.SendPackage(new FileHashPackage(node.Hash ?? string.Empty));
                    return true;
                }
                case PackageTypes.ChangeFileName:
                {
                    var rename = new ChangeFileNamePackage(package);
                    Node node = Writable(rename.FileId);
                    lock (store.Sync)
                    {
                        Node other = store.Child(node.ParentId, rename.NewName);
                        if (other != null && other != node)
                            throw new RSyncError(ErrorCodes.FileAlreadyExists, rename.NewName + " exists.");
                        node.Name = rename.NewName;
                        Touch(node);
                    }
                    stream.SendOk();
                    return true;
                }
                case PackageTypes.ChangeFileOwner:
                {
                    var change = new ChangeFileOwnerPackage(package);
                    Node node = Owned(change.FileId);
                    if (Settings.FindAccount(change.NewPath) == null)
                        throw new RSyncError(ErrorCodes.InvalidParameter, "No account " + change.NewPath + ".");
                    lock (store.Sync)
                    {
                        node.Owner = Settings.FindAccount(change.NewPath).Login;
                        foreach (Node d in store.Descendants(node))
                            d.Owner = node.Owner;
                        Touch(node);
                    }
                    stream.SendOk();
                    return true;
                }
                case PackageTypes.MoveFile:
                {
                    var move = new MoveFilePackage(package);
                    Node node = Writable(move.FileId);
                    Node parent = WritableFolder(move.NewParentDirectoryId);
                    lock (store.Sync)
                    {
                        if (parent == node || store.Ancestors(parent).Contains(node))
                            throw new RSyncError(ErrorCodes.InvalidPath, "Cannot move " + node.Id + " into itself.");
                        Node existing = store.Child(parent.Id, node.Name);
                        if (existing != null && existing != node)
                        {
                            // The client's flag asks to overwrite what stands under that name.
                            if (!move.IsVolatile)
                                throw new RSyncError(ErrorCodes.FileAlreadyExists, node.Name + " exists in " + parent.Id + ".");
                            store.Remove(existing);
                        }
                        store.Move(node, parent);
                        Touch(node);
                    }
                    stream.SendOk();
                    return true;
                }
                case PackageTypes.UnshareFileWithUser:
                {
                    var unshare = new UnshareFileWithUserPackage(package);
                    Node node = Owned(unshare.FileId);
                    lock (store.Sync)
                    {
                        node.Shares.RemoveAll(s => string.Equals(s.Login, unshare.UserLogin, StringComparison.OrdinalIgnoreCase));
                        store.Save();
                    }
                    stream.SendOk();
                    return true;
                }
                case PackageTypes.UnshareFileWithAllUsers:
                {
                    Node node = Owned(new UnshareFileWithAllUsersPackage(package).FileId);
                    lock (store.Sync)
                    {
                        node.Shares.Clear();
                        store.Save();
                    }
                    stream.SendOk();
                    return true;
                }
                case PackageTypes.ShareFileWithUser:
                {
                    var share = new ShareFileWithUserPackage(package);
                    Node node = Owned(share.FileId);
                    AccountSettings user = Settings.FindAccount(share.UserLogin);
                    if (user == null)
                        throw new RSyncError(ErrorCodes.InvalidParameter, "No account " + share.UserLogin + ".");
                    if (user.Login == node.Owner)
                        throw new RSyncError(ErrorCodes.CannotShareToSelfException, "Cannot share with the owner.");
                    lock (store.Sync)
                    {
                        bool sameName = store.Data.Nodes.Any(n => n != node && n.Owner == node.Owner && string.Equals(n.Name, node.Name, StringComparison.OrdinalIgnoreCase)
                                                                && n.Shares.Any(s => s.Login == user.Login));
                        if (sameName)
                            throw new RSyncError(ErrorCodes.SharingTwoFilesWithEqualNameToOneUserException, node.Name + " is already shared with " + user.Login + ".");
                        node.Shares.RemoveAll(s => s.Login == user.Login);
                        node.Shares.Add(new Share { Login = user.Login, Read = share.Read, Write = share.Write });
                        store.Save();
                    }
                    stream.SendOk();
                    return true;
                }
                case PackageTypes.AlterFilePrivilegesV1:
                {
                    // The remote action sends the group name as the path and the group's and the others'
                    // rights as the four flags.
                    var alter = new AlterFilePrivilegesPackageV1(package);
                    Node node = Owned(alter.TaskOid);
                    lock (store.Sync)
                    {
                        node.Group = alter.Path;
                        node.GroupRead = alter.ReadAllowed;
                        node.GroupWrite = alter.WriteAllowed;
                        node.OthersRead = alter.ExecuteAllowed;
                        node.OthersWrite = alter.DeleteAllowed;
                        store.Save();
                    }
                    stream.SendOk();
                    return true;
                }
                case PackageTypes.DeleteAllPreviousVersions:
                {
                    var delete = new DeleteAllPreviousVersionsPackage(package);
                    List<Node> nodes = delete.FileIds.Select(Writable).ToList();
                    lock (store.Sync)
                    {
                        foreach (Node node in nodes)
                            store.TrimVersions(node, 1);
                        store.Save();
                    }
                    stream.SendOk();
                    return true;
                }
                case PackageTypes.TurnOnVersionControl:
                case PackageTypes.TurnOffVersionControl:
                {
                    bool on = type == PackageTypes.TurnOnVersionControl;
                    Node node = Writable(on ? new TurnOnVersionControlPackage(package).FileId : new TurnOffVersionControlPackage(package).FileId);
                    if (on && !Account.Versioning)
                        throw new RSyncError(ErrorCodes.AccessDenied, "Versioning is not available to " + session.Login + ".");
                    lock (store.Sync)
                    {
                        node.VersionControl = on;
                        if (!on)
                            store.TrimVersions(node, 1);
                        store.Save();
                    }
                    stream.SendOk();
                    return true;
                }
                case PackageTypes.DeleteFiles:
                {
                    List<Node> nodes = new DeleteFilesPackage(package).FileIds.Select(Writable).ToList();
                    lock (store.Sync)
                    {
                        foreach (Node node in nodes)
                        {
                            if (store.Find(node.Id) == null)
                                continue;
                            // A deleted element goes to its owner's recycle bin (in place of one of that
                            // name); deleted there, it is removed for good.
                            Node bin = store.RecycleBin(node.Owner);
                            if (node == bin || store.Ancestors(node).Contains(bin))
                            {
                                store.Remove(node);
                                continue;
                            }
                            Node previous = store.Child(bin.Id, node.Name);
                            if (previous != null)
                                store.Remove(previous);
                            store.Move(node, bin);
                            Touch(node);
                        }
                        store.Save();
                    }
                    stream.SendOk();
                    return true;
                }
                case PackageTypes.RemoveFileVersion:
                {
                    var remove = new RemoveFileVersionPackage(package);
                    Node node = Writable(remove.FileId);
                    lock (store.Sync)
                    {
                        FileVersionData version = node.Versions.Find(v => v.Id == remove.VersionId);
                        if (version == null)
                            throw new RSyncError(ErrorCodes.FileVersionNotFoundException, "No version " + remove.VersionId + " of " + node.Id + ".");
                        if (version == node.Current)
                            throw new RSyncError(ErrorCodes.InvalidParameter, "The current version cannot be removed.");
                        node.Versions.Remove(version);
                        File.Delete(store.BlobPath(version.Id));
                        store.Save();
                    }
                    stream.SendOk();
                    return true;
                }
                case PackageTypes.DeleteWithRevisionCheck:
                {
                    var delete = new DeleteWithRevisionCheckPackage(package);
                    Node node = Writable(delete.ElementId);
                    lock (store.Sync)
                    {
                        if (node.Revision != delete.Revision)
                            throw new RSyncError(ErrorCodes.FileRevisionMismatchException, "Element " + node.Id + " is at revision " + node.Revision + ".");
                        store.Remove(node);
                        store.Save();
                    }
                    stream.SendOk();
                    return true;
                }
                case PackageTypes.CommitFile:
                    Commit(new CommitFilePackage(package));
                    return true;
                case PackageTypes.UpdateOrCreateSchedule:
                {
                    var update = new UpdateOrCreateSchedulePackage(package);
                    lock (store.Sync)
                    {
                        AccountState state = store.Account(session.Login);
                        Schedule schedule = state.Schedules.Find(s => s.Name == update.ScheduleName);
                        if (schedule == null)
                            state.Schedules.Add(new Schedule { Name = update.ScheduleName, Type = update.ScheduleType, Serialized = update.Content });
                        else
                        {
                            schedule.Type = update.ScheduleType;
                            schedule.Serialized = update.Content;
                        }
                        store.Save();
                    }
                    stream.SendOk();
                    return true;
                }
                case PackageTypes.RemoveSchedule:
                {
                    var remove = new RemoveSchedulePackage(package);
                    lock (store.Sync)
                    {
                        if (store.Account(session.Login).Schedules.RemoveAll(s => s.Name == remove.ScheduleName) == 0)
                            throw new RSyncError(ErrorCodes.ScheduleNotFound, "No schedule " + remove.ScheduleName + ".");
                        store.Save();
                    }
                    stream.SendOk();
                    return true;
                }
                case PackageTypes.SetComputerName:
                {
                    var set = new SetComputerNamePackage(package);
                    lock (store.Sync)
                    {
                        AccountState state = store.Account(session.Login);
                        state.Computers.RemoveAll(c => c.Sid == set.Sid);
                        state.Computers.Add(new ComputerName { Sid = set.Sid, Name = set.ComputerName });
                        store.Save();
                    }
                    stream.SendOk();
                    return true;
                }
                case PackageTypes.SetAllowRemoteLogout:
                {
                    var set = new SetAllowRemoteLogoutPackage(package);
                    lock (store.Sync)
                    {
                        store.Account(session.Login).AllowRemoteLogout = set.AllowRemoteLogout;
                        store.Save();
                    }
                    stream.SendOk();
                    return true;
                }
                case PackageTypes.AddSynchronizationRootV2:
                {
                    var add = new AddSynchronizationRootPackageV2(package);
                    Node node = Writable(add.FileId);
                    lock (store.Sync)
                    {
                        if (!node.IsFolder)
                            throw new RSyncError(ErrorCodes.InvalidParameter, "Element " + node.Id + " is not a folder.");
                        node.SyncRoot = new SyncRoot { Sid = add.Sid, Schedule = add.ScheduleName, TwoWay = node.SyncRoot != null && node.SyncRoot.TwoWay };
                        store.Save();
                    }
                    stream.SendOk();
                    return true;
                }
                case PackageTypes.MigrateSynchronizationRoot:
                {
                    // The remote action sends the root's remote path and its schedule's name.
                    var migrate = new MigrateSynchronizationRootPackage(package);
                    Node node = MakePath(migrate.CurrentRootPath);
                    lock (store.Sync)
                    {
                        node.SyncRoot = new SyncRoot { Sid = session.Sid, Schedule = migrate.TargetRootPath, TwoWay = node.SyncRoot != null && node.SyncRoot.TwoWay };
                        store.Save();
                    }
                    stream.SendPackage(new NumberValuePackage(node.Id));
                    return true;
                }
                case PackageTypes.RemoveSynchronizationRoot:
                {
                    var remove = new RemoveSynchronizationRootPackage(package);
                    Node node = Writable(remove.RootId);
                    lock (store.Sync)
                    {
                        node.SyncRoot = null;
                        store.Save();
                    }
                    stream.SendOk();
                    return true;
                }
                case PackageTypes.UpdateSynchronizationRoot:
                {
                    var update = new UpdateSynchronizationRootPackage(package);
                    Node node = Writable(update.FileTaskId);
                    lock (store.Sync)
                    {
                        if (node.SyncRoot == null)
                            throw new RSyncError(ErrorCodes.InvalidParameter, "Element " + node.Id + " is no synchronization root.");
                        node.SyncRoot.Schedule = update.ScheduleName;
                        store.Save();
                    }
                    stream.SendOk();
                    return true;
                }
                case PackageTypes.AttachTwoWaySynchronizationRoot:
                case PackageTypes.AddTwoWaySynchronizationRoot:
                {
                    long id = type == PackageTypes.AddTwoWaySynchronizationRoot ? new AddTwoWaySynchronizationRootPackage(package).FileId : new AttachTwoWaySynchronizationRootPackage(package).FileId;
                    Node node = Writable(id);
                    if (!Account.TwoWaySync)
                        throw new RSyncError(ErrorCodes.AccessDenied, "Two-way synchronization is not available to " + session.Login + ".");
                    lock (store.Sync)
                    {
                        if (node.SyncRoot == null)
                            node.SyncRoot = new SyncRoot { Sid = session.Sid };
                        node.SyncRoot.TwoWay = true;
                        store.Save();
                    }
                    stream.SendOk();
                    return true;
                }
                case PackageTypes.FilesSSAct:
                    // The client starts satisfying a synchronization need; it waits for no answer.
                    new FilesSSActPackage(package);
                    return true;
                case PackageTypes.DbSSAct:
                    new DbSSActPackage(package);
                    return true;
                case PackageTypes.OperationSuccessfulPackage:
                    // The client's OK that confirms the act or the fulfillment it has just sent (022's
                    // transfer groups); it waits for no answer.
                    new OperationSuccessfulPackage(package);
                    return true;
                case PackageTypes.FilesSSNFulfillment:
                    ReadSummary(new FilesSSNFulfillmentPackage(package).SummaryLength);
                    return true;
                case PackageTypes.DbSSNFulfillment:
                    ReadSummary(new DbSSNFulfillmentPackage(package).SummaryLength);
                    return true;
                case PackageTypes.QuerySSN:
                    // Needs are raised from the server's web pages, which the stand-in does not have:
                    // nothing is ever pending.
                    new QuerySSNPackage(package);
                    stream.SendPackage(new ResponseQuerySSNPackage(new Guid[0], new Guid[0]));
                    return true;
                case PackageTypes.SetUpNewDatabaseBackupV2:
                    stream.SendPackage(new NumberValuePackage(SetUpDatabaseBackup(new SetUpNewDatabaseBackupPackageV2(package))));
                    return true;
                case PackageTypes.UpdateDatabaseBackup:
                {
                    // The client waits for no answer.
                    var update = new UpdateDatabaseBackupPackage(package);
                    DatabaseBackup backup = OwnBackup((long)update.DatabaseBackupId);
                    lock (store.Sync)
                    {
                        backup.MaxBackups = update.MaxBackupLimit;
                        store.Save();
                    }
                    TrimDatabaseBackup(backup.Id);
                    return true;
                }
                case PackageTypes.RemoveDatabaseBackup:
                {
                    var remove = new RemoveDatabaseBackupPackage(package);
                    DatabaseBackup backup = OwnBackup((long)remove.DatabaseBackupId);
                    lock (store.Sync)
                    {
                        foreach (Node node in store.Data.Nodes.Where(n => n.DatabaseBackupId == backup.Id).ToList())
                            store.Remove(node);
                        store.Data.DatabaseBackups.Remove(backup);
                        store.Save();
                    }
                    return true;
                }
                case PackageTypes.UpdateDatabaseBackupSchedule:
                {
                    var update = new UpdateDatabaseBackupSchedulePackage(package);
                    DatabaseBackup backup = OwnBackup(update.DbTaskId);
                    lock (store.Sync)
                    {
                        backup.Schedule = update.ScheduleName;
                        store.Save();
                    }
                    stream.SendOk();
                    return true;
                }
                default:
                    throw new RSyncError(ErrorCodes.UnknownPackageRecieved, "Unknown package " + package.PackageType + ".");
            }
        }

        #region Session and access

        private bool AuthenticateSession(SessionAuthenticationDataPackage package)
        {
            Session found = store.FindSession(package.SessionId);
            if (found == null)
            {
                // The client renews its session and opens a new connection.
                stream.SendPackage(new ErrorInfoPackage(ErrorCodes.AuthenticationNeeded, Guid.NewGuid()));
                return false;
            }
            AccountSettings account = Settings.FindAccount(found.Login);
            if (account == null || !account.Activated)
                throw new RSyncError(ErrorCodes.AccountDeactivated, "Account " + found.Login + " is not active.");
            if (account.Expired || account.ExpiryDate < DateTime.UtcNow)
                throw new RSyncError(ErrorCodes.AccountSubscriptionExpired, "Account " + found.Login + " has expired.");
            session = found;
            stream.SendOk();
            return true;
        }

        private void RequireSession()
        {
            if (session == null || store.FindSession(session.Id) == null)
                throw new RSyncError(ErrorCodes.AuthenticationNeeded, "No session.");
        }

        private AccountSettings Account { get { return Settings.FindAccount(session.Login); } }

        private Node Existing(long id)
        {
            Node node = store.Find(id);
            if (node == null)
                throw new RSyncError(ErrorCodes.FileNotFoundOnStorageServer, "No element " + id + ".");
            return node;
        }

        private Node Readable(long id)
        {
            Node node = Existing(id);
            if (!store.CanAccess(node, session.Login, false))
                throw new RSyncError(ErrorCodes.ClientNotAuthorizedToOperateWithFile, "No access to " + id + ".");
            return node;
        }

        private Node Writable(long id)
        {
            Node node = Existing(id);
            if (!store.CanAccess(node, session.Login, true))
                throw new RSyncError(ErrorCodes.ClientNotAuthorizedToOperateWithFile, "No write access to " + id + ".");
            if (node.ParentId == 0)
                throw new RSyncError(ErrorCodes.AccessDenied, "The root folder cannot be changed.");
            return node;
        }

        private Node WritableFolder(long id)
        {
            Node node = Existing(id);
            if (!store.CanAccess(node, session.Login, true))
                throw new RSyncError(ErrorCodes.ClientNotAuthorizedToOperateWithFile, "No write access to " + id + ".");
            if (!node.IsFolder)
                throw new RSyncError(ErrorCodes.InvalidParameter, "Element " + id + " is not a folder.");
            return node;
        }

        private Node Owned(long id)
        {
            Node node = Existing(id);
            if (node.Owner != session.Login)
                throw new RSyncError(ErrorCodes.AccessDenied, "Element " + id + " belongs to " + node.Owner + ".");
            return node;
        }

        private void Touch(Node node)
        {
            node.Revision++;
            Node parent = store.Find(node.ParentId);
            if (parent != null)
                parent.Revision++;
            store.Save();
        }

        /// <summary>The folder of that remote path ("galraRix://?udir/a/b"), made where it is missing.</summary>
        private Node MakePath(string path)
        {
            string[] parts;
            try { parts = RalvoRix.Paths.IBardVisualRemotePath.Wrap(path).PathElements; }
            catch (ArgumentException) { throw new RSyncError(ErrorCodes.InvalidPath, "Bad path " + path + "."); }
            lock (store.Sync)
            {
                Node node = store.Find(store.Account(session.Login).RootId);
                for (int i = 1; i < parts.Length; i++)
                {
                    Node child = store.Child(node.Id, parts[i]);
                    if (child == null)
                    {
                        child = new Node { Id = store.NewId(), ParentId = node.Id, Owner = node.Owner, Name = parts[i], IsFolder = true, Created = DateTime.UtcNow, Modified = DateTime.UtcNow };
                        store.Add(child);
                        node.Revision++;
                    }
                    else if (!child.IsFolder)
                        throw new RSyncError(ErrorCodes.InvalidPath, parts[i] + " is a file.");
                    node = child;
                }
                store.Save();
                return node;
            }
        }

        #endregion

        #region Content

        private void CheckSpace(long size)
        {
            AccountSettings account = Account;
            if (account.MaxFileSize > 0 && size > account.MaxFileSize)
                throw new RSyncError(ErrorCodes.FileSizeExceed, size + " bytes is over the file size limit.");
            if (account.Quota > 0 && store.UsedBytes(session.Login) + size > account.Quota)
                throw new RSyncError(ErrorCodes.QuotaExceeded, "Quota of " + session.Login + " exceeded.");
        }

        private Node NewFile(long parentId, string name, long size, UploadRequestPackage add, string contentType)
        {
            Node parent = WritableFolder(parentId);
            CheckSpace(size);
            lock (store.Sync)
            {
                if (store.Child(parent.Id, name) != null)
                    throw new RSyncError(ErrorCodes.FileAlreadyExists, name + " exists in " + parent.Id + ".");
                var node = new Node
                {
                    Id = store.NewId(), ParentId = parent.Id, Owner = parent.Owner, Name = name, Attributes = add.Attributes, Encryption = add.EncryptionType,
                    ContentType = contentType, Created = DateTime.UtcNow, Modified = add.LastLocalModificationDate, VersionControl = Account.Versioning,
                };
                store.Add(node);
                parent.Revision++;
                store.Save();
                return node;
            }
        }

        /// <summary>
        /// Sends the element's id, then (when the client sends content) takes the content as a delta
        /// against the current version into a new version, and confirms it (022's UploadRemoteAction).
        /// </summary>
        private void Upload(Node node, DateTime modified, bool withContent)
        {
            stream.SendPackage(new NumberValuePackage(node.Id));
            if (!withContent)
                return;
            ReceiveVersion(node, modified);
            stream.SendOk();
        }

        private void ReceiveVersion(Node node, DateTime modified)
        {
            long versionId = store.NewId();
            string target = store.BlobPath(versionId);
            FileVersionData basis = node.Current;
            try
            {
                using (Stream basisStream = basis == null ? (Stream)new MemoryStream() : File.OpenRead(store.BlobPath(basis.Id)))
                using (var output = new FileStream(target, FileMode.Create, FileAccess.ReadWrite))
                {
                    var receiver = new RSyncReceiver { AllowCompression = true };
                    IAsyncResult result = receiver.BeginReceive(output, basisStream, stream, null, null);
                    result.AsyncWaitHandle.WaitOne();
                    receiver.EndReceive(result);
                }
            }
            catch
            {
                File.Delete(target);
                throw;
            }
            var version = new FileVersionData { Id = versionId, Size = new FileInfo(target).Length, Hash = Store.Md5Of(target), Modified = modified, Created = DateTime.UtcNow };
            lock (store.Sync)
            {
                node.Versions.Add(version);
                node.Modified = modified;
                store.TrimVersions(node, node.VersionControl ? Math.Max(1, (int)Account.VersionLimit) : 1);
                Touch(node);
            }
            Log.Write("Stored version {0} of {1}'s {2} ({3} bytes, {4})", version.Id, node.Owner, store.PathOf(node), version.Size, version.Hash);
        }

        /// <summary>Sends a version's content as a delta against the client's copy (its checksums come first).</summary>
        private void SendContent(Node node, FileVersionData version)
        {
            if (node.IsFolder)
                throw new RSyncError(ErrorCodes.InvalidParameter, "Element " + node.Id + " is a folder.");
            using (Stream content = version == null ? (Stream)new MemoryStream() : File.OpenRead(store.BlobPath(version.Id)))
            {
                var sender = new RSyncSender();
                IAsyncResult result = sender.BeginSend(content, stream, null, null);
                result.AsyncWaitHandle.WaitOne();
                sender.EndSend(result);
            }
        }

        /// <summary>
        /// Download in parts (022's ChunkDownloadSession): OK, then a data package for each part request,
        /// until the client's OK; answered with OK, and the client's last OK ends it.
        /// </summary>
        private void SendByParts(Node node)
        {
            FileVersionData version = node.Current;
            using (Stream content = version == null ? (Stream)new MemoryStream() : File.OpenRead(store.BlobPath(version.Id)))
            {
                stream.SendOk();
                while (true)
                {
                    RawPackage request = stream.ReadPackage();
                    if (request.PackageType == (ushort)PackageTypes.OperationSuccessfulPackage)
                        break;
                    var part = new FilePartRequestPackage(request);
                    var buffer = new byte[Math.Max(0, Math.Min(part.Count, 1024 * 1024))];
                    content.Position = Math.Min(part.Position, content.Length);
                    int read = 0, n;
                    while (read < buffer.Length && (n = content.Read(buffer, read, buffer.Length - read)) > 0)
                        read += n;
                    stream.SendPackage(new FileDataPackage(buffer, 0, read));
                }
                stream.SendOk();
                new OperationSuccessfulPackage(stream.ReadPackage());
            }
        }

        private RevisionPackage Revisions(Node node, int? previousParentRevision)
        {
            Node parent = store.Find(node.ParentId);
            int parentRevision = parent == null ? 0 : parent.Revision;
            return new RevisionPackage(node.Revision, parentRevision, previousParentRevision ?? parentRevision);
        }

        /// <summary>
        /// Two-way commit (022's CommitUploadAction): over the revision the client saw, the content
        /// becomes a new version; over an older one, the server names a conflict copy beside it, which
        /// takes the content instead. Either way the new revisions end it.
        /// </summary>
        private void Commit(CommitFilePackage commit)
        {
            Node node = Writable(commit.ElementId);
            Node parent = store.Find(node.ParentId);
            int previousParentRevision = parent.Revision;
            Node target = node;
            // A commit over the revision that another commit is still sending is over an older one too.
            bool conflicted;
            lock (store.Sync)
                conflicted = node.Revision != commit.Revision || !Committing.Add(node.Id);
            if (conflicted)
            {
                string name;
                lock (store.Sync)
                {
                    string stem = Path.GetFileNameWithoutExtension(node.Name), extension = Path.GetExtension(node.Name);
                    int n = 1;
                    do
                        name = string.Format("{0} (conflict {1}){2}", stem, n++, extension);
                    while (store.Child(parent.Id, name) != null);
                    target = new Node
                    {
                        Id = store.NewId(), ParentId = parent.Id, Owner = node.Owner, Name = name, Attributes = node.Attributes, Encryption = node.Encryption,
                        ContentType = node.ContentType, Created = DateTime.UtcNow, Modified = commit.LastLocalModificationDate, VersionControl = node.VersionControl,
                    };
                    store.Add(target);
                    parent.Revision++;
                    store.Save();
                }
                stream.SendPackage(new RevisionsConflictedPackage(name));
            }
            try
            {
                stream.SendPackage(new NumberValuePackage(target.Id));
                ReceiveVersion(target, commit.LastLocalModificationDate);
            }
            finally
            {
                if (!conflicted)
                    lock (store.Sync)
                        Committing.Remove(node.Id);
            }
            stream.SendPackage(Revisions(target, previousParentRevision));
        }

        #endregion

        #region Reports, summaries and database backups

        private void AddSuggestion(AddSuggestionPackage package)
        {
            if (session != null)
            {
                lock (store.Sync)
                {
                    store.Account(session.Login).Suggestions.Add(package.Suggestion);
                    store.Save();
                }
            }
            Log.Write("Suggestion: {0}", package.Suggestion);
            stream.SendOk();
        }

        /// <summary>The logs follow as data packages, their lengths given; they are kept in the store's reports folder.</summary>
        private bool AddReport(AddReportLogsPackageV3 report)
        {
            string folder = Path.Combine(store.Settings.Resolve(store.Settings.StoreFolder), "reports", DateTime.UtcNow.ToString("yyyyMMdd-HHmmss-fff"));
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "report.txt"), string.Format("{0}\nversion {1}, language {2}\n{3}\n", session == null ? "(naive)" : session.Login, report.Version, report.Language, report.Message));
            for (int i = 0; i < report.LogNames.Length; i++)
            {
                using (var log = File.Create(Path.Combine(folder, i + "-" + Path.GetFileName(report.LogNames[i]) + ".gz")))
                {
                    long left = report.LogLengths[i];
                    while (left > 0)
                    {
                        RawPackage data = stream.ReadPackage();
                        if (data.PackageType == (ushort)PackageTypes.CancelUpload)
                            return false;
                        byte[] bytes = new FileDataPackage(data).Data;
                        log.Write(bytes, 0, bytes.Length);
                        left -= bytes.Length;
                    }
                }
            }
            if (session != null)
            {
                lock (store.Sync)
                {
                    store.Account(session.Login).Reports++;
                    store.Save();
                }
            }
            stream.SendOk();
            return true;
        }

        /// <summary>A summary of a satisfied need follows as data packages and the client's OK, when it has one.</summary>
        private void ReadSummary(ulong length)
        {
            if (length == 0)
                return;
            while (stream.ReadPackage().PackageType != (ushort)PackageTypes.OperationSuccessfulPackage)
            {
            }
            stream.SendOk();
        }

        private long SetUpDatabaseBackup(SetUpNewDatabaseBackupPackageV2 setUp)
        {
            if (!Account.DatabaseBackup)
                throw new RSyncError(ErrorCodes.AccessDenied, "Database backup is not available to " + session.Login + ".");
            lock (store.Sync)
            {
                DatabaseBackup backup = store.Data.DatabaseBackups.Find(b => b.Owner == session.Login && string.Equals(b.Server, setUp.ServerName, StringComparison.OrdinalIgnoreCase)
                                                                           && string.Equals(b.Database, setUp.DatabaseName, StringComparison.OrdinalIgnoreCase));
                if (backup == null)
                {
                    backup = new DatabaseBackup { Id = store.NewId(), Owner = session.Login, Server = setUp.ServerName, Database = setUp.DatabaseName, Created = DateTime.UtcNow };
                    store.Data.DatabaseBackups.Add(backup);
                }
                backup.Sid = session.Sid; // the session's computer, as a sync root's (the package names the user)
                backup.MaxBackups = setUp.MaxBackupsAmount;
                backup.Schedule = setUp.ScheduleName;
                store.Save();
                return backup.Id;
            }
        }

        private DatabaseBackup OwnBackup(long id)
        {
            lock (store.Sync)
            {
                DatabaseBackup backup = store.Data.DatabaseBackups.Find(b => b.Id == id && b.Owner == session.Login);
                if (backup == null)
                    throw new RSyncError(ErrorCodes.DatabaseBackupInfoNotFound, "No database backup " + id + ".");
                return backup;
            }
        }

        private void AttachToDatabaseBackup(Node node, AddDatabaseBackupFilePackage add)
        {
            DatabaseBackup backup;
            try
            {
                backup = OwnBackup(add.BackupInfoId);
            }
            catch (RSyncError)
            {
                lock (store.Sync)
                    store.Remove(node);
                throw;
            }
            lock (store.Sync)
            {
                node.DatabaseBackupId = backup.Id;
                // The server's type code of the file: 020's DBBackupType descriptions, which 025 reads.
                node.DatabaseBackupType = add.BackupType == AddDatabaseBackupFilePackage.DatabaseBackupType.Full ? "f" : "d";
                node.DatabaseBackupHash = add.BackupHash;
                if (backup.FolderId == 0)
                    backup.FolderId = node.ParentId;
                store.Save();
            }
        }

        /// <summary>
        /// Keeps the newest sets of a database backup (a full backup with the differential ones after
        /// it), as many as its limit (0: no limit); older files go.
        /// </summary>
        private void TrimDatabaseBackup(long backupId)
        {
            lock (store.Sync)
            {
                DatabaseBackup backup = store.Data.DatabaseBackups.Find(b => b.Id == backupId);
                if (backup == null || backup.MaxBackups == 0)
                    return;
                List<Node> files = store.Data.Nodes.Where(n => n.DatabaseBackupId == backupId && !n.IsFolder).OrderBy(n => n.Id).ToList();
                List<int> fulls = Enumerable.Range(0, files.Count).Where(i => files[i].DatabaseBackupType == "f").ToList();
                foreach (Node old in files.Take(fulls.Count > backup.MaxBackups ? fulls[fulls.Count - (int)backup.MaxBackups] : 0))
                    store.Remove(old);
                store.Save();
            }
        }

        #endregion
    }
}
