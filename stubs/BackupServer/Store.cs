// Stand-in for the backup server (see BackupServer.csproj): its store. The tree of every account
// (folders, files, their versions with content and MD5 hashes, shares, permissions, synchronization
// roots), the database backups, schedules and computer names are kept in <store>/store.xml; the content
// of each version is a file <store>/blobs/<version id>. Sessions live in memory only.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Xml.Serialization;
using RalvoRix.Paths;

namespace BackupServer
{
    public class Node
    {
        public long Id;
        public long ParentId;
        public string Owner;
        public string Name;
        public bool IsFolder;
        public byte Attributes;
        public byte Encryption;
        public string ContentType;
        public DateTime Created;
        public DateTime Modified;
        public bool VersionControl;
        public int Revision;
        public string SpecialType;
        public DateTime? LastChildRemoval;
        public List<FileVersionData> Versions = new List<FileVersionData>();
        public List<Share> Shares = new List<Share>();
        public string Group;
        public bool GroupRead, GroupWrite, OthersRead, OthersWrite;
        public SyncRoot SyncRoot;
        public long DatabaseBackupId;
        public string DatabaseBackupType;
        public string DatabaseBackupHash;

        [XmlIgnore]
        public FileVersionData Current { get { return Versions.Count == 0 ? null : Versions[Versions.Count - 1]; } }

        [XmlIgnore]
        public long Size { get { return Current == null ? 0 : Current.Size; } }

        [XmlIgnore]
        public string Hash { get { return Current == null ? null : Current.Hash; } }
    }

    public class FileVersionData
    {
        public long Id;
        public long Size;
        public string Hash;
        public DateTime Modified;
        public DateTime Created;
    }

    public class Share
    {
        public string Login;
        public bool Read;
        public bool Write;
    }

    public class SyncRoot
    {
        public string Sid;
        public string Schedule;
        public bool TwoWay;
    }

    public class DatabaseBackup
    {
        public long Id;
        public string Owner;
        public string Sid;
        public string Server;
        public string Database;
        public uint MaxBackups;
        public string Schedule;
        public string Comment;
        public long FolderId;
        public DateTime Created;
    }

    public class Schedule
    {
        public string Name;
        public string Type;
        public string Serialized;
    }

    public class AccountState
    {
        public string Login;
        public long RootId;
        public bool AllowRemoteLogout;
        public List<Schedule> Schedules = new List<Schedule>();
        public List<ComputerName> Computers = new List<ComputerName>();
        public List<string> Suggestions = new List<string>();
        public int Reports;
    }

    public class ComputerName
    {
        public string Sid;
        public string Name;
    }

    [XmlRoot("store")]
    public class StoreData
    {
        public long NextId = 1;
        public List<AccountState> Accounts = new List<AccountState>();
        public List<Node> Nodes = new List<Node>();
        public List<DatabaseBackup> DatabaseBackups = new List<DatabaseBackup>();
        public RestData Rest = new RestData(); // links and notification settings of the REST API (RestApi.cs)
    }

    public sealed class Session
    {
        public string Id;
        public string Login;
        public string Sid;
        public DateTime LastUsed;
    }

    /// <summary>An error that the web service answers with its code (ExceptionCode of 019).</summary>
    public sealed class ServiceError : Exception
    {
        public ServiceError(int code, string message) : base(message) { Code = code; }
        public int Code { get; private set; }
    }

    public sealed class Store
    {
        private readonly object sync = new object();
        private readonly string folder;
        private readonly StoreData data;
        private readonly Dictionary<long, Node> nodes = new Dictionary<long, Node>();
        private readonly Dictionary<string, Session> sessions = new Dictionary<string, Session>();
        private readonly HashSet<string> rids = new HashSet<string>();

        public Store(ServerSettings settings)
        {
            Settings = settings;
            folder = settings.Resolve(settings.StoreFolder);
            Directory.CreateDirectory(Path.Combine(folder, "blobs"));
            string file = Path.Combine(folder, "store.xml");
            if (File.Exists(file))
            {
                using (var stream = File.OpenRead(file))
                    data = (StoreData)new XmlSerializer(typeof(StoreData)).Deserialize(stream);
            }
            else
            {
                data = new StoreData();
            }
            foreach (Node node in data.Nodes)
                nodes[node.Id] = node;
        }

        public ServerSettings Settings { get; private set; }

        public object Sync { get { return sync; } }

        public StoreData Data { get { return data; } }

        public void Save()
        {
            lock (sync)
            {
                string file = Path.Combine(folder, "store.xml");
                using (var stream = File.Create(file + ".new"))
                    new XmlSerializer(typeof(StoreData)).Serialize(stream, data);
                if (File.Exists(file))
                    File.Delete(file);
                File.Move(file + ".new", file);
            }
        }

        public long NewId()
        {
            lock (sync)
                return data.NextId++;
        }

        public string BlobPath(long versionId)
        {
            return Path.Combine(folder, "blobs", versionId.ToString());
        }

        #region Sessions

        public string NewRid()
        {
            string rid = Guid.NewGuid().ToString("N");
            lock (sync)
                rids.Add(rid);
            return rid;
        }

        public bool TakeRid(string rid)
        {
            lock (sync)
                return rid != null && rids.Remove(rid);
        }

        public Session OpenSession(string login, string sid)
        {
            var session = new Session { Id = Guid.NewGuid().ToString("N"), Login = login, Sid = sid, LastUsed = DateTime.UtcNow };
            lock (sync)
                sessions[session.Id] = session;
            return session;
        }

        /// <summary>The live session of that id, or null (unknown, closed or timed out).</summary>
        public Session FindSession(string id)
        {
            lock (sync)
            {
                Session session;
                if (id == null || !sessions.TryGetValue(id, out session))
                    return null;
                if (DateTime.UtcNow - session.LastUsed > TimeSpan.FromMinutes(Settings.SessionTimeoutMinutes))
                {
                    sessions.Remove(id);
                    return null;
                }
                session.LastUsed = DateTime.UtcNow;
                return session;
            }
        }

        public void CloseSession(string id)
        {
            lock (sync)
                sessions.Remove(id);
        }

        /// <summary>A forced log-on closes the account's other sessions of that computer.</summary>
        public void CloseSessions(string login, string sid)
        {
            lock (sync)
            {
                foreach (var s in sessions.Values.Where(s => s.Login == login && s.Sid == sid).ToList())
                    sessions.Remove(s.Id);
            }
        }

        #endregion

        #region Accounts and tree

        /// <summary>The account's state, made with its root folder on first use.</summary>
        public AccountState Account(string login)
        {
            lock (sync)
            {
                AccountState state = data.Accounts.Find(a => a.Login == login);
                if (state == null)
                {
                    var root = new Node { Id = NewId(), Owner = login, Name = login, IsFolder = true, Created = DateTime.UtcNow, Modified = DateTime.UtcNow };
                    Add(root);
                    state = new AccountState { Login = login, RootId = root.Id };
                    data.Accounts.Add(state);
                    Save();
                }
                return state;
            }
        }

        public void Add(Node node)
        {
            lock (sync)
            {
                data.Nodes.Add(node);
                nodes[node.Id] = node;
            }
        }

        public Node Find(long id)
        {
            lock (sync)
            {
                Node node;
                return nodes.TryGetValue(id, out node) ? node : null;
            }
        }

        public List<Node> Children(long parentId)
        {
            lock (sync)
                return data.Nodes.Where(n => n.ParentId == parentId && n.Id != parentId).OrderBy(n => n.Id).ToList();
        }

        public Node Child(long parentId, string name)
        {
            lock (sync)
                return data.Nodes.FirstOrDefault(n => n.ParentId == parentId && string.Equals(n.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        public IEnumerable<Node> Descendants(Node node)
        {
            foreach (Node child in Children(node.Id))
            {
                yield return child;
                foreach (Node d in Descendants(child))
                    yield return d;
            }
        }

        public IEnumerable<Node> Ancestors(Node node)
        {
            Node parent = node.ParentId == 0 ? null : Find(node.ParentId);
            while (parent != null)
            {
                yield return parent;
                parent = parent.ParentId == 0 ? null : Find(parent.ParentId);
            }
        }

        /// <summary>
        /// The remote path as the client writes it: "galraRix://?udir/folder/file", where the special
        /// first segment stands for the owner's root (018's IBardVisualRemotePath makes every first segment so).
        /// </summary>
        public string PathOf(Node node)
        {
            var names = Ancestors(node).Select(a => a.Name).Reverse().Skip(1).ToList();
            names.Insert(0, IBardVisualRemotePath.SpecialDirectoryPrefix + IBardVisualRemotePath.SpecialUserDir);
            if (node.ParentId != 0)
                names.Add(node.Name);
            return IBardVisualRemotePath.FullPrefix + string.Join(IBardVisualRemotePath.DirectorySeparatorChar.ToString(), names);
        }

        /// <summary>The node of a remote path of that user ("galraRix://?udir/..."), or null.</summary>
        public Node FindByPath(string path, string login)
        {
            string[] parts;
            try { parts = IBardVisualRemotePath.Wrap(path).PathElements; }
            catch (ArgumentException) { return null; }
            Node node = Find(Account(login).RootId);
            for (int i = 1; i < parts.Length && node != null; i++)
                node = Child(node.Id, parts[i]);
            return node;
        }

        public long UsedBytes(string login)
        {
            lock (sync)
                return data.Nodes.Where(n => n.Owner == login).Sum(n => n.Versions.Sum(v => v.Size));
        }

        public void Remove(Node node)
        {
            lock (sync)
            {
                foreach (Node d in Descendants(node).ToList())
                    RemoveOne(d);
                RemoveOne(node);
                Node parent = Find(node.ParentId);
                if (parent != null)
                {
                    parent.LastChildRemoval = DateTime.UtcNow;
                    parent.Revision++;
                }
            }
        }

        /// <summary>Puts the node under the new parent; the old parent records the removal of a child.</summary>
        public void Move(Node node, Node parent)
        {
            lock (sync)
            {
                Node oldParent = Find(node.ParentId);
                if (oldParent != null)
                {
                    oldParent.LastChildRemoval = DateTime.UtcNow;
                    oldParent.Revision++;
                }
                node.ParentId = parent.Id;
            }
        }

        /// <summary>
        /// A special folder of an account (the system, backup or synchronization folder of a computer, the
        /// recycle bin, ...): a folder under its root that carries the type; null when it is not made yet.
        /// </summary>
        public Node SpecialFolder(long rootId, string type, string name)
        {
            return Children(rootId).FirstOrDefault(n => n.SpecialType == type && n.Name == name);
        }

        public Node AddSpecialFolder(string login, long rootId, string type, string name)
        {
            var folder = new Node { Id = NewId(), ParentId = rootId, Owner = login, Name = name, IsFolder = true, SpecialType = type, Created = DateTime.UtcNow, Modified = DateTime.UtcNow };
            Add(folder);
            return folder;
        }

        /// <summary>
        /// The account's recycle bin: the special folder that the web service gives for the type that
        /// 019's SpecialFolderRequest sends for it (its hidden-string token 627446992), made on first use.
        /// </summary>
        public Node RecycleBin(string login)
        {
            const string type = "627446992";
            lock (sync)
            {
                long rootId = Account(login).RootId;
                return SpecialFolder(rootId, type, type) ?? AddSpecialFolder(login, rootId, type, type);
            }
        }

        private void RemoveOne(Node node)
        {
            foreach (FileVersionData v in node.Versions)
                File.Delete(BlobPath(v.Id));
            data.Nodes.Remove(node);
            nodes.Remove(node.Id);
        }

        /// <summary>Keeps the newest `keep` versions and deletes the content of the others.</summary>
        public void TrimVersions(Node node, int keep)
        {
            while (node.Versions.Count > Math.Max(1, keep))
            {
                File.Delete(BlobPath(node.Versions[0].Id));
                node.Versions.RemoveAt(0);
            }
        }

        /// <summary>True when the login owns the node or it is shared with the login (for writing, if asked).</summary>
        public bool CanAccess(Node node, string login, bool write)
        {
            for (Node n = node; n != null; n = n.ParentId == 0 ? null : Find(n.ParentId))
            {
                if (n.Owner == login)
                    return true;
                Share share = n.Shares.Find(s => string.Equals(s.Login, login, StringComparison.OrdinalIgnoreCase));
                if (share != null && (write ? share.Write : share.Read))
                    return true;
            }
            return false;
        }

        public Node SyncRootOf(Node node)
        {
            if (node.SyncRoot != null)
                return node;
            return Ancestors(node).FirstOrDefault(a => a.SyncRoot != null);
        }

        #endregion

        public static string Md5Of(string path)
        {
            using (var md5 = MD5.Create())
            using (var stream = File.OpenRead(path))
                return BitConverter.ToString(md5.ComputeHash(stream)).Replace("-", string.Empty).ToLowerInvariant();
        }
    }
}
