// Stand-in for the backup server (see BackupServer.csproj): the REST API that 022's SpringApiClient calls
// (sharing links, shared files, profile, account details, logo, notification settings, backup logs). It is
// served on the web service's listener, whose address the log-on gives the client in its `sa` list; the
// resources are those of 022's SpringApiActions, the session comes in the X-Session-Id header and is checked
// as the web service checks it (401 when unknown or expired, which makes the client renew it), and the JSON
// is written with 022's own response classes through Newtonsoft.Json. Links, notification settings and
// logos' places are kept in the store (store.xml); profile and account details come from the settings file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using JalraNia.RemoteCommunication;
using LorvaRex.EventServer;
using LorvaRex.EventServer.Responses;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BackupServer
{
    /// <summary>A sharing link of a file, kept in store.xml.</summary>
    public class SharingLink
    {
        public long Id;
        public long FileId;
        public string Owner;
        public string Hash;
        public string Name;
        public string PasswordHash;
        public DateTime? ExpirationDate;
    }

    /// <summary>The notification settings of one backup task ("database-backups" or "file-backups").</summary>
    public class TaskNotifications
    {
        public string Owner;
        public string Kind;
        public long TaskId;
        public List<BackupNotificationsSetting> Settings = new List<BackupNotificationsSetting>();
    }

    public class DailyNotifications
    {
        public string Owner;
        public bool Sms, Mail, Partner;
    }

    /// <summary>What the REST API keeps in store.xml.</summary>
    public class RestData
    {
        public List<SharingLink> Links = new List<SharingLink>();
        public List<TaskNotifications> Notifications = new List<TaskNotifications>();
        public List<DailyNotifications> Daily = new List<DailyNotifications>();
    }

    public sealed class RestApi
    {
        // The names under which 022's converters look for their part of the answer: the tokens of its
        // string lookups (StringLookup.GetString gives the id's decimal text) and the values of Texts.resx.
        private const string ProfileKey = "-1084481539", AccountKey = "-1084482807", FilesKey = "-1084482999",
            NotificationsKey = "-1084482693", SharedKey = "LS_COLLECTION", LogsKey = "BackupLogs";

        private readonly Store store;

        public RestApi(Store store)
        {
            this.store = store;
        }

        private sealed class Reply
        {
            public int Status = 200;
            public string Message = "OK";
            public JToken Params;
            public string Raw;
        }

        private static bool IsResource(string path)
        {
            string[] roots = { SpringApiActions.User, SpringApiActions.Partner, SpringApiActions.Account, SpringApiActions.Files, SpringApiActions.Sharing,
                "/sharers", SpringApiActions.SharedByMe, SpringApiActions.SharedWithMe, "/notifications", "/logs" };
            return roots.Any(r => path == r || path.StartsWith(r + "/"));
        }

        /// <summary>Answers the request when it names a REST resource; false leaves it to the web service.</summary>
        public bool Serve(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath.TrimEnd('/');
            if (!IsResource(path))
                return false;
            Reply reply;
            Session session = store.FindSession(context.Request.Headers[HTTPConnector.SessionHeader]);
            if (session == null)
            {
                reply = new Reply { Status = 401 };
            }
            else
            {
                var body = new MemoryStream();
                context.Request.InputStream.CopyTo(body);
                try
                {
                    reply = Route(context.Request.HttpMethod, path, context.Request.QueryString, body.ToArray(), context.Request.ContentType, session)
                            ?? new Reply { Status = 404 };
                }
                catch (JsonException ex)
                {
                    reply = new Reply { Status = 400, Message = ex.Message };
                }
            }
            string text = reply.Raw ?? (reply.Status == 200
                ? JsonConvert.SerializeObject(new SpringApiResponse { ResponseCode = 0, Message = reply.Message, Params = reply.Params })
                : string.Empty);
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            context.Response.StatusCode = reply.Status;
            context.Response.ContentType = "application/json; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
            return true;
        }

        private Reply Route(string method, string path, System.Collections.Specialized.NameValueCollection query, byte[] content, string contentType, Session session)
        {
            string body = Encoding.UTF8.GetString(content);
            string[] parts = path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            long id;
            switch (method + " " + parts[0])
            {
                case "GET user":
                    if (parts.Length == 1)
                        return Params(new JObject { { ProfileKey, JObject.FromObject(Profile(session.Login)) } });
                    // The store keeps a company logo but no avatars.
                    return parts[1] == "logo" ? GetLogo(session) : null;
                case "POST user":
                    return parts.Length == 2 && parts[1] == "logo" ? SetLogo(session, content, contentType) : null;
                case "DELETE user":
                    return parts.Length == 2 && parts[1] == "logo" ? DeleteLogo(session) : null;
                case "GET partner":
                    return null; // the settings name no partner for any account
                case "GET account":
                    return Params(new JObject { { AccountKey, JObject.FromObject(Details(session.Login)) } });
                case "GET files":
                    lock (store.Sync)
                        return Params(new JObject { { FilesKey, new JArray(store.Data.Nodes.Where(n => n.Owner == session.Login && n.ParentId != 0).OrderBy(n => n.Id).Select(n => FileJson(n, session.Login, false))) } });
                case "POST sharing":
                    return CreateLink(session, JObject.Parse(body));
                case "PUT sharing":
                    return parts.Length == 2 && long.TryParse(parts[1], out id) ? EditLink(session, id, JObject.Parse(body)) : null;
                case "DELETE sharing":
                    return parts.Length == 2 && long.TryParse(parts[1], out id) ? DeleteLink(session, id) : null;
                case "GET sharers":
                    return Sharers(session, query);
                case "GET shared-by-me":
                    lock (store.Sync)
                        return Params(Shared(store.Data.Nodes.Where(n => n.Owner == session.Login && (n.Shares.Count > 0 || LinkOf(n.Id) != null)), session.Login, false));
                case "GET shared-with-me":
                    return SharedWithMe(session, query);
                case "GET notifications":
                case "PUT notifications":
                    return Notifications(method, parts, session, body);
                case "GET logs":
                    return parts.Length == 3 && long.TryParse(parts[2], out id) ? Logs(session, parts[1], id) : null;
            }
            return null;
        }

        private static Reply Params(JToken token, string message = "OK")
        {
            return new Reply { Params = token, Message = message };
        }

        private AccountSettings Account(Session session)
        {
            return store.Settings.FindAccount(session.Login);
        }

        private int UserId(string login)
        {
            return store.Settings.Accounts.FindIndex(a => string.Equals(a.Login, login, StringComparison.OrdinalIgnoreCase)) + 1;
        }

        #region Profile, account and logo

        private UserProfile Profile(string login)
        {
            AccountSettings account = store.Settings.FindAccount(login);
            return new UserProfile
            {
                Login = account.Login,
                Email = account.Email ?? account.Login,
                AccountSize = account.Quota,
                DiskUsage = store.UsedBytes(account.Login),
                ExpirationDate = account.ExpiryDate,
                IsCorporate = account.Corporate,
                LogoModificationDate = File.Exists(LogoPath(login)) ? new DateTimeOffset(File.GetLastWriteTimeUtc(LogoPath(login))).ToUnixTimeMilliseconds() : 0,
            };
        }

        /// <summary>Limits the settings do not give stay null (none); the counters left are counted in the store.</summary>
        private AccountDetails Details(string login)
        {
            AccountSettings account = store.Settings.FindAccount(login);
            return new AccountDetails
            {
                SharingPasswordAvailable = true,
                SharingExpirationDateAvailable = true,
                CompanyLogoAvailable = account.Corporate,
                MaxFileSize = account.MaxFileSize == 0 ? (long?)null : account.MaxFileSize,
                UserGroupsAvailable = account.Groups.Count > 0,
                DbBackupTasksLimit = account.DatabaseBackup ? (long?)null : 0,
                DbBackupTasksLeft = account.DatabaseBackup ? (long?)null : 0,
                SynchronizationTasksLimit = account.Backup ? (long?)null : 0,
                SynchronizationTasksLeft = account.Backup ? (long?)null : 0,
                SubAccountsLimit = account.Subusers.Count,
                SubAccountsLeft = 0,
                CanNotifyByEmail = true,
                CanNotifyDailyByEmail = true,
            };
        }

        private string LogoPath(string login)
        {
            return Path.Combine(store.Settings.Resolve(store.Settings.StoreFolder), "logos", WebServiceOperations.UserHash(login));
        }

        private Reply GetLogo(Session session)
        {
            string path = LogoPath(session.Login);
            return File.Exists(path) ? new Reply { Raw = JsonConvert.SerializeObject(Convert.ToBase64String(File.ReadAllBytes(path))) } : null;
        }

        /// <summary>The image is the one part of the multipart form the client sends.</summary>
        private Reply SetLogo(Session session, byte[] content, string contentType)
        {
            string boundary = (contentType ?? string.Empty).Split(';').Select(p => p.Trim()).Where(p => p.StartsWith("boundary=")).Select(p => p.Substring(9)).FirstOrDefault();
            // Latin-1 keeps the bytes one to one, so positions found in the text are positions in the body.
            string text = Encoding.GetEncoding(28591).GetString(content);
            int start = boundary == null ? -1 : text.IndexOf("\r\n\r\n", text.IndexOf("--" + boundary, StringComparison.Ordinal) + 1, StringComparison.Ordinal);
            int end = start < 0 ? -1 : text.IndexOf("\r\n--" + boundary, start, StringComparison.Ordinal);
            if (end < 0)
                return new Reply { Status = 400 };
            string path = LogoPath(session.Login);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (var file = File.Create(path))
                file.Write(content, start + 4, end - start - 4);
            return Params(null, "Updated");
        }

        private Reply DeleteLogo(Session session)
        {
            File.Delete(LogoPath(session.Login));
            return Params(null, "Deleted");
        }

        #endregion
        #region Files, sharing and links

        private SharingLink LinkOf(long fileId)
        {
            lock (store.Sync)
                return store.Data.Rest.Links.Find(l => l.FileId == fileId);
        }

        /// <summary>
        /// One element as 022's file data reads it (its JsonProperty names, and the names of RawRemoteFileData's
        /// constructor for the kind, the attributes, the link, the sharer and the users it is shared with).
        /// </summary>
        private JObject FileJson(Node node, string login, bool sharedWithMe)
        {
            Node syncRoot = store.SyncRootOf(node);
            var file = new JObject
            {
                { "fileId", node.Id },
                { "name", node.Name },
                { "extension", node.IsFolder ? string.Empty : Path.GetExtension(node.Name).TrimStart('.') },
                { "folder", node.IsFolder },
                { "size", node.Size },
                { "encrypted", node.Encryption != 0 },
                { "sync", syncRoot != null },
                { "twoWaySync", syncRoot != null && syncRoot.SyncRoot.TwoWay },
                { "damaged", !node.IsFolder && node.Versions.Count == 0 },
                { "moddate", node.Current != null ? node.Current.Modified : node.Modified },
                { "adddate", node.Created },
                { "revision", node.Revision },
                { "writePrivilege", store.CanAccess(node, login, true) },
                { "type", node.SpecialType },
                { "attributes", (int)node.Attributes },
                { "users", JArray.FromObject(node.Shares.Where(s => UserId(s.Login) > 0)
                    .Select(s => new LorvaRex.EventServer.Responses.User { email = EmailOf(s.Login), sharedUserId = UserId(s.Login) })) },
            };
            if (sharedWithMe)
                file.Add("sharedBy", UserId(node.Owner));
            SharingLink link = LinkOf(node.Id);
            if (link != null && node.Owner == login)
            {
                var byLink = new SharedByLink { SharedId = link.Id, UrlHash = link.Hash, HasPassword = link.PasswordHash != null };
                if (link.ExpirationDate.HasValue)
                    byLink.ExpirationDate = link.ExpirationDate.Value;
                file.Add("sharedByLink", JObject.FromObject(byLink));
            }
            return file;
        }

        private string EmailOf(string login)
        {
            AccountSettings account = store.Settings.FindAccount(login);
            return account == null ? login : account.Email ?? account.Login;
        }

        /// <summary>The shared-files answer: the elements and every user they name, keyed by the user's id.</summary>
        private JObject Shared(IEnumerable<Node> nodes, string login, bool sharedWithMe)
        {
            List<Node> list = nodes.OrderBy(n => n.Id).ToList();
            var users = new JObject();
            foreach (string user in list.SelectMany(n => n.Shares.Select(s => s.Login)).Concat(list.Select(n => n.Owner)).Distinct(StringComparer.OrdinalIgnoreCase))
            {
                int userId = UserId(user);
                if (userId > 0 && users[userId.ToString()] == null)
                    users.Add(userId.ToString(), JObject.FromObject(new SharingUserInfo { UserId = userId, SSOUserHash = WebServiceOperations.UserHash(user), Email = EmailOf(user) }));
            }
            return new JObject { { SharedKey, new JObject { { "files", new JArray(list.Select(n => FileJson(n, login, sharedWithMe))) }, { "users", users } } } };
        }

        /// <summary>The element of the query: by id, or the first of that name, among the given ones.</summary>
        private Node Pick(IEnumerable<Node> nodes, System.Collections.Specialized.NameValueCollection query)
        {
            long id;
            if (long.TryParse(query["fileId"], out id))
                return nodes.FirstOrDefault(n => n.Id == id);
            string name = query["name"];
            return name == null ? null : nodes.OrderBy(n => n.Id).FirstOrDefault(n => string.Equals(n.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>Who an element of the user's is shared with: the users' rights, and the element with its link.</summary>
        private Reply Sharers(Session session, System.Collections.Specialized.NameValueCollection query)
        {
            lock (store.Sync)
            {
                Node node = Pick(store.Data.Nodes.Where(n => n.Owner == session.Login), query);
                if (node == null)
                    return null;
                JObject answer = Shared(new[] { node }, session.Login, false);
                answer.Add("data", new JObject { { "inside", JArray.FromObject(node.Shares.Select(s => new ShareInsideUser { UserLogin = s.Login, ReadPrivilege = s.Read, WritePrivilege = s.Write })) } });
                return Params(answer);
            }
        }

        private Reply SharedWithMe(Session session, System.Collections.Specialized.NameValueCollection query)
        {
            lock (store.Sync)
            {
                List<Node> shared = store.Data.Nodes.Where(n => n.Owner != session.Login && n.Shares.Any(s => string.Equals(s.Login, session.Login, StringComparison.OrdinalIgnoreCase))).ToList();
                if (query["fileId"] == null && query["name"] == null)
                    return Params(Shared(shared, session.Login, true));
                Node node = Pick(shared, query);
                return node == null ? null : Params(Shared(new[] { node }, session.Login, true));
            }
        }

        /// <summary>A link to an element the user owns; an element has one link, made on the first request.</summary>
        private Reply CreateLink(Session session, JObject request)
        {
            Node node = store.Find((long)request["fileId"]);
            if (node == null)
                return null;
            if (node.Owner != session.Login)
                return new Reply { Status = 403 };
            lock (store.Sync)
            {
                SharingLink link = LinkOf(node.Id);
                if (link == null)
                {
                    link = new SharingLink { Id = store.NewId(), FileId = node.Id, Owner = session.Login, Hash = Guid.NewGuid().ToString("N"), Name = (string)request["name"] ?? node.Name };
                    store.Data.Rest.Links.Add(link);
                    store.Save();
                }
                return Params(new JObject { { "sharedId", link.Id }, { "urlHash", link.Hash } }, "Created");
            }
        }

        private Reply EditLink(Session session, long id, JObject request)
        {
            lock (store.Sync)
            {
                SharingLink link = store.Data.Rest.Links.Find(l => l.Id == id && l.Owner == session.Login);
                if (link == null)
                    return null;
                if ((string)request["name"] != null)
                    link.Name = (string)request["name"];
                if ((bool?)request["passwordChanged"] == true)
                    link.PasswordHash = (string)request["password"] == null ? null : WebServiceOperations.UserHash(link.Hash + (string)request["password"]);
                string expiration = (string)request["expirationDate"];
                link.ExpirationDate = expiration == null ? (DateTime?)null
                    : DateTime.ParseExact(expiration, SpringApiActions.ExpirationDateFormat, System.Globalization.CultureInfo.InvariantCulture);
                store.Save();
                return Params(null, "Updated");
            }
        }

        private Reply DeleteLink(Session session, long id)
        {
            lock (store.Sync)
            {
                if (store.Data.Rest.Links.RemoveAll(l => l.Id == id && l.Owner == session.Login) == 0)
                    return null;
                store.Save();
                return Params(null, "Deleted");
            }
        }

        #endregion

        #region Notifications and backup logs

        private Reply Notifications(string method, string[] parts, Session session, string body)
        {
            long taskId;
            lock (store.Sync)
            {
                if (parts.Length == 2 && parts[1] == "daily")
                {
                    DailyNotifications daily = store.Data.Rest.Daily.Find(d => d.Owner == session.Login);
                    if (method == "GET")
                    {
                        var setting = daily == null ? new DailyNotificationsSetting()
                            : new DailyNotificationsSetting { IsDailyNotificationBySms = daily.Sms, IsDailyNotificationByEmail = daily.Mail, NotifyPartner = daily.Partner };
                        return Params(JObject.FromObject(new DailyNotificationsSettings { DailyNotificationsSetting = setting }));
                    }
                    var sent = JsonConvert.DeserializeObject<DailyNotificationsSetting>(body);
                    if (daily == null)
                        store.Data.Rest.Daily.Add(daily = new DailyNotifications { Owner = session.Login });
                    daily.Sms = sent.IsDailyNotificationBySms;
                    daily.Mail = sent.IsDailyNotificationByEmail;
                    daily.Partner = sent.NotifyPartner;
                    store.Save();
                    return Params(null, "Updated");
                }
                if (parts.Length != 3 || (parts[1] != SpringApiActions.DatabaseBackupNotifications && parts[1] != SpringApiActions.FileBackupNotifications) || !long.TryParse(parts[2], out taskId))
                    return null;
                TaskNotifications task = store.Data.Rest.Notifications.Find(t => t.Owner == session.Login && t.Kind == parts[1] && t.TaskId == taskId);
                if (method == "GET")
                    return Params(new JObject { { NotificationsKey, JArray.FromObject(task == null ? new List<BackupNotificationsSetting>() : task.Settings) } });
                JToken tasks = JObject.Parse(body)["notificationTasks"];
                if (task == null)
                    store.Data.Rest.Notifications.Add(task = new TaskNotifications { Owner = session.Login, Kind = parts[1], TaskId = taskId });
                task.Settings = tasks == null ? new List<BackupNotificationsSetting>() : tasks.ToObject<List<BackupNotificationsSetting>>();
                store.Save();
                return Params(null, "Updated");
            }
        }

        /// <summary>
        /// The runs of a backup task, as the store holds them: each uploaded version under the task's folder
        /// (the database backup's folder, or the file backup's root) is one run; a file stored empty and damaged
        /// is a failed one.
        /// </summary>
        private Reply Logs(Session session, string kind, long taskId)
        {
            lock (store.Sync)
            {
                Node root;
                if (kind == SpringApiActions.DatabaseBackupNotifications)
                {
                    DatabaseBackup backup = store.Data.DatabaseBackups.Find(b => b.Id == taskId && b.Owner == session.Login);
                    root = backup == null ? null : store.Find(backup.FolderId);
                }
                else if (kind == SpringApiActions.FileBackupNotifications)
                {
                    root = store.Find(taskId);
                    root = root != null && root.Owner == session.Login ? root : null;
                }
                else
                {
                    return null;
                }
                if (root == null)
                    return null;
                var logs = new List<BackupLog>();
                foreach (Node file in store.Descendants(root).Where(n => !n.IsFolder))
                {
                    if (file.Versions.Count == 0)
                        logs.Add(new BackupLog { BackupGuid = GuidOf(file.Id), BackupState = "finished", BackupOutcome = "failure", BackupCreationTime = file.Created, BackupLastActivityTime = file.Modified });
                    logs.AddRange(file.Versions.Select(v => new BackupLog
                    {
                        BackupGuid = GuidOf(v.Id),
                        BackupState = "finished", BackupOutcome = "success", BackupCreationTime = v.Created, BackupLastActivityTime = v.Modified,
                    }));
                }
                return Params(new JObject { { LogsKey, JArray.FromObject(logs.OrderBy(l => l.BackupCreationTime)) } });
            }
        }

        #endregion

        private static string GuidOf(long id)
        {
            return new Guid(0, 0, 0, BitConverter.GetBytes(id)).ToString();
        }
    }
}
