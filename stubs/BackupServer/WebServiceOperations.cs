// Stand-in for the backup server (see BackupServer.csproj): the web service operations that the client
// calls (019's Consumer), each answered from the store and the settings file with 019's own request and
// response classes. Error codes are those of 019's ExceptionCode (0 = success).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using IBardCore.Communication.WebServices.Wrappers;
using IBardCore.OnlineBackup;
using RalvoRix.Paths;

namespace BackupServer
{
    public sealed class WebServiceOperations
    {
        // Codes of 019's ExceptionCode.
        public const int AccountNotActivated = 10, AccountNotFound = 11, AccountExpired = 12, IncorrectLogin = 16,
            IncorrectPassword = 17, UserNotFound = 30, FileOrDirectoryAlreadyExists = 31, AccessDenied = 33, FileNotFound = 34,
            InvalidSession = 42, SendInvitationFailed = 43, DatabaseBackupDetailsNotFound = 45, DatabaseBackupFileNotFound = 46,
            IllegalParameter = 5;

        /// <summary>One call: the session header that came with it, and the session a log-on opens.</summary>
        public sealed class Call
        {
            public Call(string sessionId) { SessionId = sessionId; }
            public string SessionId { get; private set; }
            public string NewSessionId { get; set; }
        }

        [ThreadStatic] private static Call current;
        private readonly Store store;

        public WebServiceOperations(Store store)
        {
            this.store = store;
        }

        public object Invoke(MethodInfo handler, object request, Call call)
        {
            current = call;
            try
            {
                object response = handler.Invoke(this, new[] { request });
                Specify(response);
                return response;
            }
            catch (TargetInvocationException ex)
            {
                if (ex.InnerException is ServiceError)
                    throw ex.InnerException;
                throw;
            }
            finally
            {
                current = null;
            }
        }

        private ServerSettings Settings { get { return store.Settings; } }

        private Session RequireSession()
        {
            Session session = store.FindSession(current.SessionId);
            if (session == null)
                throw new ServiceError(InvalidSession, "Invalid or expired session.");
            return session;
        }

        private Node RequireNode(long id, Session session, bool write)
        {
            Node node = store.Find(id);
            if (node == null)
                throw new ServiceError(FileNotFound, "No element " + id + ".");
            if (!store.CanAccess(node, session.Login, write))
                throw new ServiceError(AccessDenied, "No access to element " + id + ".");
            return node;
        }

        #region Session

        public GetRidResponse GetRid(GetRid request)
        {
            return new GetRidResponse { getRidResult = new Rid { Value = store.NewRid() } };
        }

        public LoginSSOResponse LoginSSO(LoginSSO request)
        {
            return new LoginSSOResponse { loginResult = LogOn(request.Context, null) };
        }

        public ForceLoginSSOResponse ForceLoginSSO(ForceLoginSSO request)
        {
            return new ForceLoginSSOResponse { loginResult = LogOn(request.ctx, request.loSid) };
        }

        /// <summary>
        /// The ticket of the sign-in stand-in names its login (base64 before the colon); the account's
        /// settings then decide: unknown, not activated or expired accounts get the server's error code.
        /// </summary>
        private LoginResult LogOn(ContextSSO context, string sidToLogout)
        {
            if (context == null || !store.TakeRid(context.rid))
                throw new ServiceError(IncorrectLogin, "Unknown request id.");
            string login = LoginOfTicket(context.tgt);
            AccountSettings account = login == null ? null : Settings.FindAccount(login);
            if (account == null)
                throw new ServiceError(AccountNotFound, "No account for this sign-in.");
            if (!account.Activated)
                throw new ServiceError(AccountNotActivated, "Account not activated.");
            if (account.Expired || account.ExpiryDate < DateTime.UtcNow)
                throw new ServiceError(AccountExpired, "Account expired.");

            if (!string.IsNullOrEmpty(sidToLogout))
                store.CloseSessions(account.Login, sidToLogout);
            Session session = store.OpenSession(account.Login, context.sid);
            current.NewSessionId = session.Id;
            AccountState state = store.Account(account.Login);
            lock (store.Sync)
            {
                if (context.sid != null && state.Computers.All(c => c.Sid != context.sid))
                {
                    state.Computers.Add(new ComputerName { Sid = context.sid });
                    store.Save();
                }
            }
            Log.Write("Log-on of {0} (session {1})", account.Login, session.Id);

            string self = "http://127.0.0.1:" + Settings.WebServicePort;
            return new LoginResult
            {
                UserId = Settings.Accounts.IndexOf(account) + 1,
                uhash = UserHash(account.Login),
                userhash = UserHash(account.Login),
                ExpiryDate = account.ExpiryDate,
                info = string.Empty,
                Version = typeof(WebServiceOperations).Assembly.GetName().Version.ToString(),
                verav = account.Versioning,
                sqlav = account.DatabaseBackup,
                compressav = account.Compression,
                Email = account.Email ?? account.Login,
                login = account.Login,
                ses = state.Computers.Select(c => new Computer { Serial = c.Sid, Name = c.Name }).ToArray(),
                IsAdmin = account.Admin,
                CanAccess = account.Corporate,
                PasswordAuth = account.Partner,
                rs = new[] { "127.0.0.1:" + Settings.RSyncPort },
                ws = new[] { self },
                es = new[] { self },
                sa = new[] { self },
                home = new[] { account.Login },
                MaxInputFileSize = account.MaxFileSize,
                FacebookEnabled = account.Backup,
                NotifyChanges = account.NetworkLocation,
                Encryption = account.Encryption,
                TwoWayStorage = account.TwoWaySync,
                ApiEnabled = account.Api,
                MaxFileSize = account.MaxFileSize,
                MaxSessionAttempts = account.MaxSchedules,
                ValidityLevel = account.VersionLimit,
            };
        }

        internal static string LoginOfTicket(string ticket)
        {
            int colon = ticket == null ? -1 : ticket.IndexOf(':');
            if (colon <= 0)
                return null;
            try { return Encoding.UTF8.GetString(Convert.FromBase64String(ticket.Substring(0, colon))); }
            catch (FormatException) { return null; }
        }

        internal static string UserHash(string login)
        {
            using (var md5 = MD5.Create())
                return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(login.ToLowerInvariant()))).Replace("-", string.Empty).ToLowerInvariant();
        }

        public LogOutResponse LogOut(LogOut request)
        {
            store.CloseSession(current.SessionId);
            return new LogOutResponse();
        }

        public PingResponse Ping(Ping request)
        {
            return new PingResponse();
        }

        public ChangePasswordResponse ChangePassword(ChangePassword request)
        {
            Session session = RequireSession();
            if (string.IsNullOrEmpty(request.Password))
                throw new ServiceError(IncorrectPassword, "Empty password.");
            lock (store.Sync)
            {
                Settings.FindAccount(session.Login).Password = request.Password;
                Program.SaveSettings(Settings);
            }
            return new ChangePasswordResponse();
        }

        #endregion

        #region Account and profile

        public GetUrlsDictByLangResponse GetUrlsDictByLang(GetUrlsDictByLang request)
        {
            // The product's web site is not rebuilt here: every address the client reads points at this server's
            // own listener (the page's key as its path), which answers each with a plain page; the help address is a mailbox of it.
            string self = "http://127.0.0.1:" + Settings.WebServicePort;
            var urls = new Dictionary<string, string> { { "CSMAPI", self + "/" }, { "ProfileAPI", self + "/" }, { "SharingLinkFormat", self + "/link/{0}" },
                { "MainPageURL", self + "/" }, { "AutoLoginURL", self + "/AutoLogin/" }, { "HelpURL", "help@127.0.0.1" }, { "RsyncAdress", "127.0.0.1:" + Settings.RSyncPort } };
            foreach (string page in new[] { "FAQURL", "CreateAccountURL", "PasswordRecoveryURL", "Agentx86DownloadURL", "Agentx64DownloadURL", "ToSQLServerAdditionsLinksURL",
                "InvitationHelpURL", "QuickRegisterURL", "InvitationInfoURL", "DBScheduleNotEfficientURL", "EditProfileInfo", "UpgradeAccountType", "VssErrorMoreInfoFaqURL", "Pricing", "Market" })
                urls[page] = self + "/" + page;
            return new GetUrlsDictByLangResponse { Dictionary = new xmlUrlsDictionary { dict = urls.Select(u => new xmlStringToStringDictionaryEntry { key = u.Key, value = u.Value }).ToArray() } };
        }

        public GetNewestLangVersionResponse GetNewestLangVersion(GetNewestLangVersion request)
        {
            RequireSession();
            return new GetNewestLangVersionResponse { ver = VersionService.NewestVersion(Settings) ?? typeof(WebServiceOperations).Assembly.GetName().Version.ToString() };
        }

        public FindUsersResponse FindUsers(FindUsers request)
        {
            RequireSession();
            Func<string, string, bool> matches = (value, query) => string.IsNullOrEmpty(query) || (value ?? string.Empty).IndexOf(query, StringComparison.OrdinalIgnoreCase) >= 0;
            return new FindUsersResponse
            {
                user = Settings.Accounts.Where(a => a.Activated && matches(a.Login, request.login) && matches(a.Email, request.name))
                    .Select(a => new User { login = a.Login, name = a.Email ?? a.Login, city = string.Empty }).ToArray()
            };
        }

        public GetAccountDetailsResponse GetAccountDetails(GetAccountDetails request)
        {
            Session session = RequireSession();
            AccountSettings account = Settings.FindAccount(session.Login);
            return new GetAccountDetailsResponse
            {
                account = new Account { ts = account.Quota, us = store.UsedBytes(session.Login), exp = account.ExpiryDate, rs = 0 }
            };
        }

        public GetAccountGroupsResponse GetAccountGroups(GetAccountGroups request)
        {
            Session session = RequireSession();
            return new GetAccountGroupsResponse { AccountGroups = Settings.FindAccount(session.Login).Groups.ToArray() };
        }

        public GetAccountSubusersResponse GetAccountSubusers(GetAccountSubusers request)
        {
            Session session = RequireSession();
            return new GetAccountSubusersResponse { AccountSubusers = Settings.FindAccount(session.Login).Subusers.ToArray() };
        }

        public GetUserCredentialsResponse GetUserCredentials(GetUserCredentials request)
        {
            Session session = RequireSession();
            AccountSettings account = Settings.FindAccount(session.Login);
            return new GetUserCredentialsResponse { Credential = new Credentials { e = account.Email ?? account.Login, l = account.Login } };
        }

        public GetUserSettingsResponse GetUserSettings(GetUserSettings request)
        {
            Session session = RequireSession();
            // The client reads RememberLogin as "allow remote logout"; the name is this computer's, none until one is set.
            AccountState state = store.Account(session.Login);
            string name = state.Computers.Where(c => c.Sid == session.Sid).Select(c => c.Name).FirstOrDefault();
            return new GetUserSettingsResponse { Settings = new UserSettings { ConnectionName = name, RememberLogin = state.AllowRemoteLogout, PushMessages = false } };
        }

        public GetWebLoginHashResponse GetWebLoginHash(GetWebLoginHash request)
        {
            Session session = RequireSession();
            return new GetWebLoginHashResponse { hash = UserHash(session.Id + session.Login) };
        }

        public GetUserMessageResponse GetUserMessage(GetUserMessage request)
        {
            RequireSession();
            // The stand-in has no messages for its users.
            return new GetUserMessageResponse { Message = new MessageInfo { hasMess = false, isMore = false } };
        }

        public CheckRegulationsResponse CheckRegulations(CheckRegulations request)
        {
            RequireSession();
            // The stand-in's accounts have accepted the regulations: there is no page to redirect to.
            return new CheckRegulationsResponse { result = new RegulationsCheckResult() };
        }

        public IsCorporateAccountResponse IsCorporateAccount(IsCorporateAccount request)
        {
            RequireSession();
            AccountSettings account = Settings.FindAccount(request.userLogin);
            if (account == null)
                throw new ServiceError(UserNotFound, "No user " + request.userLogin + ".");
            return new IsCorporateAccountResponse { ReturnValue = account.Corporate };
        }

        public SendInvitationResponse SendInvitation(SendInvitation request)
        {
            Session session = RequireSession();
            // There is no mail here: the invitation is only recorded in the log.
            if (string.IsNullOrEmpty(request.destinationEmail))
                throw new ServiceError(SendInvitationFailed, "Cannot invite " + request.destinationEmail + ".");
            Log.Write("Invitation from {0} to {1}", session.Login, request.destinationEmail);
            return new SendInvitationResponse();
        }

        #endregion

        #region Tree

        internal FileV2 ToFile(Node node, string login)
        {
            Node syncRoot = store.SyncRootOf(node);
            return new FileV2
            {
                id = node.Id,
                pid = node.ParentId,
                n = node.Name,
                h = node.Hash,
                s = node.Size,
                f = node.IsFolder,
                at = unchecked((sbyte)node.Attributes),
                ad = node.Created,
                lmd = node.Current != null ? node.Current.Modified : node.Modified,
                en = unchecked((sbyte)node.Encryption),
                ct = node.ContentType,
                vCtrl = node.VersionControl,
                lcrd = node.LastChildRemoval ?? DateTime.MinValue,
                // Recovery states are those of database backup files; an empty (damaged) file is absent.
                rs = !node.IsFolder && node.Versions.Count == 0 ? IBardFileWrapper.AbsentRecoveryStateString
                    : node.DatabaseBackupId != 0 ? IBardFileWrapper.CorrectRecoveryStateString : IBardFileWrapper.NotApplicableRecoveryStateString,
                wa = store.CanAccess(node, login, true),
                syn = syncRoot != null,
                shr = node.Shares.Count > 0,
                syncRoot = node.SyncRoot != null,
                rev = node.Revision,
                revSpecified = true,
                ft = node.SpecialType,
            };
        }

        private FileV2ListPart ListPart(IEnumerable<Node> nodes, long? lastId, string login, bool syncDir)
        {
            return new FileV2ListPart
            {
                file = nodes.Where(n => !lastId.HasValue || n.Id > lastId.Value).Select(n => ToFile(n, login)).ToArray(),
                lastPart = true,
                syncDir = syncDir,
            };
        }

        public GetRootDirResponse GetRootDir(GetRootDir request)
        {
            Session session = RequireSession();
            return new GetRootDirResponse { file = ToFile(store.Find(store.Account(session.Login).RootId), session.Login) };
        }

        public GetFileResponse GetFile(GetFile request)
        {
            Session session = RequireSession();
            return new GetFileResponse { file = ToFile(RequireNode(request.fileId, session, false), session.Login) };
        }

        public GetChildResponse GetChild(GetChild request)
        {
            Session session = RequireSession();
            RequireNode(request.parentId, session, false);
            Node child = store.Child(request.parentId, request.fileName);
            if (child == null && request.obligatory)
                throw new ServiceError(FileNotFound, "No " + request.fileName + " in " + request.parentId + ".");
            return new GetChildResponse { file = child == null ? null : ToFile(child, session.Login) };
        }

        public GetDirChildrenResponse GetDirChildren(GetDirChildren request)
        {
            Session session = RequireSession();
            Node dir = RequireNode(request.dirId, session, false);
            return new GetDirChildrenResponse { filesListPart = ListPart(store.Children(dir.Id), request.lastIdSpecified ? request.lastId : (long?)null, session.Login, store.SyncRootOf(dir) != null) };
        }

        public GetRecentlyModifiedDirChildrenResponse GetRecentlyModifiedDirChildren(GetRecentlyModifiedDirChildren request)
        {
            Session session = RequireSession();
            Node dir = RequireNode(request.dirId, session, false);
            IEnumerable<Node> children = store.Children(dir.Id).Where(n => !request.dateSpecified || (n.Current != null ? n.Current.Created : n.Modified) >= request.date);
            return new GetRecentlyModifiedDirChildrenResponse { filesListPart = ListPart(children, request.lastIdSpecified ? request.lastId : (long?)null, session.Login, store.SyncRootOf(dir) != null) };
        }

        public GetDirChildIdsResponse GetDirChildIds(GetDirChildIds request)
        {
            Session session = RequireSession();
            Node dir = RequireNode(request.dirId, session, false);
            long? lastId = request.lastIdSpecified ? request.lastId : (long?)null;
            return new GetDirChildIdsResponse
            {
                idsListPart = new FileIdListPart { fid = store.Children(dir.Id).Select(n => n.Id).Where(id => !lastId.HasValue || id > lastId.Value).ToArray(), lastPart = true }
            };
        }

        public GetDirLastChildRemovalDateResponse GetDirLastChildRemovalDate(GetDirLastChildRemovalDate request)
        {
            Session session = RequireSession();
            Node dir = RequireNode(request.dirId, session, false);
            return new GetDirLastChildRemovalDateResponse { date = dir.LastChildRemoval ?? dir.Created };
        }

        public GetFileRemotePathResponse GetFileRemotePath(GetFileRemotePath request)
        {
            Session session = RequireSession();
            return new GetFileRemotePathResponse { rp = store.PathOf(RequireNode(request.fileId, session, false)) };
        }

        public GetFileVersionsResponse GetFileVersions(GetFileVersions request)
        {
            Session session = RequireSession();
            Node node = RequireNode(request.fileId, session, false);
            long? lastId = request.lastIdSpecified ? request.lastId : (long?)null;
            FileVersionData main = node.Current;
            return new GetFileVersionsResponse
            {
                versionsListPart = new FileVersionListPart
                {
                    versions = node.Versions.Where(v => !lastId.HasValue || v.Id > lastId.Value)
                        .Select(v => new FileVersion { id = v.Id, s = v.Size, lmd = v.Modified, cd = v.Created, main = v == main }).ToArray(),
                    lastPart = true,
                }
            };
        }

        public GetFilesRevisionDifferencesResponse GetFilesRevisionDifferences(FileRevision[] request)
        {
            Session session = RequireSession();
            var differences = new List<FileRevision>();
            foreach (FileRevision revision in request ?? new FileRevision[0])
            {
                Node node = store.Find(revision.f);
                // A removed element is reported with revision -1.
                int now = node == null || !store.CanAccess(node, session.Login, false) ? -1 : node.Revision;
                if (now != revision.r)
                    differences.Add(new FileRevision { f = revision.f, r = now });
            }
            return new GetFilesRevisionDifferencesResponse { frd = differences.ToArray() };
        }

        public FindTextResponse FindText(FindText request)
        {
            Session session = RequireSession();
            var found = new List<FileV2>();
            foreach (long parentId in request.pid ?? new long[0])
            {
                Node parent = RequireNode(parentId, session, false);
                found.AddRange(store.Descendants(parent)
                    .Where(n => n.Name.IndexOf(request.text ?? string.Empty, StringComparison.OrdinalIgnoreCase) >= 0)
                    .Select(n => ToFile(n, session.Login)));
            }
            return new FindTextResponse { file = found.ToArray() };
        }

        /// <summary>
        /// A special folder (Store.SpecialFolder) is made on first request.
        /// </summary>
        public GetSpecialFolderResponse GetSpecialFolder(GetSpecialFolder request)
        {
            Session session = RequireSession();
            long rootId = store.Account(session.Login).RootId;
            Node folder;
            lock (store.Sync)
            {
                folder = store.SpecialFolder(rootId, request.type, request.typeOptions ?? request.type);
                if (folder == null)
                {
                    string name = string.IsNullOrEmpty(request.typeOptions) ? request.type : request.typeOptions;
                    if (store.Child(rootId, name) != null)
                        throw new ServiceError(FileOrDirectoryAlreadyExists, name + " exists.");
                    folder = store.AddSpecialFolder(session.Login, rootId, request.type, name);
                    store.Save();
                }
            }
            return new GetSpecialFolderResponse { file = ToFile(folder, session.Login) };
        }

        #endregion

        #region Sharing and permissions

        private IEnumerable<Node> SharedRoots(string owner, string with)
        {
            lock (store.Sync)
                return store.Data.Nodes.Where(n => n.Owner == owner && n.Shares.Any(s => string.Equals(s.Login, with, StringComparison.OrdinalIgnoreCase))).ToList();
        }

        public GetUsersSharingWithResponse GetUsersSharingWith(GetUsersSharingWith request)
        {
            Session session = RequireSession();
            List<string> users;
            lock (store.Sync)
                users = store.Data.Nodes.Where(n => n.Owner == session.Login).SelectMany(n => n.Shares).Select(s => s.Login).Distinct().OrderBy(u => u).ToList();
            return new GetUsersSharingWithResponse { userLoginsListPart = new UserLoginListPart { ul = After(users, request.lastLogin), lastPart = true } };
        }

        public GetUsersSharingByResponse GetUsersSharingBy(GetUsersSharingBy request)
        {
            Session session = RequireSession();
            List<string> users;
            lock (store.Sync)
                users = store.Data.Nodes.Where(n => n.Owner != session.Login && n.Shares.Any(s => string.Equals(s.Login, session.Login, StringComparison.OrdinalIgnoreCase)))
                    .Select(n => n.Owner).Distinct().OrderBy(u => u).ToList();
            return new GetUsersSharingByResponse { userLoginsListPart = new UserLoginListPart { ul = After(users, request.lastLogin), lastPart = true } };
        }

        private static string[] After(List<string> sorted, string last)
        {
            return sorted.Where(u => last == null || string.CompareOrdinal(u, last) > 0).ToArray();
        }

        /// <summary>The roots this user shares with the given one.</summary>
        public GetRootsSharedWithUserResponse GetRootsSharedWithUser(GetRootsSharedWithUser request)
        {
            Session session = RequireSession();
            return new GetRootsSharedWithUserResponse { filesListPart = ListPart(SharedRoots(session.Login, request.userLogin), request.lastIdSpecified ? request.lastId : (long?)null, session.Login, false) };
        }

        /// <summary>The roots the given user shares with this one.</summary>
        public GetRootsSharedByUserResponse GetRootsSharedByUser(GetRootsSharedByUser request)
        {
            Session session = RequireSession();
            return new GetRootsSharedByUserResponse { filesListPart = ListPart(SharedRoots(request.userLogin, session.Login), request.lastIdSpecified ? request.lastId : (long?)null, session.Login, false) };
        }

        public GetRootSharedByUserByFileNameResponse GetRootSharedByUserByFileName(GetRootSharedByUserByFileName request)
        {
            Session session = RequireSession();
            Node root = SharedRoots(request.userLogin, session.Login).FirstOrDefault(n => string.Equals(n.Name, request.rootName, StringComparison.OrdinalIgnoreCase));
            return new GetRootSharedByUserByFileNameResponse { root = root == null ? null : ToFile(root, session.Login) };
        }

        public GetFileSharingInfoResponse GetFileSharingInfo(GetFileSharingInfo request)
        {
            Session session = RequireSession();
            Node node = RequireNode(request.fileId, session, false);
            return new GetFileSharingInfoResponse
            {
                privilegesListPart = new UserFilePrivilegesListPart
                {
                    ufp = node.Shares.Where(s => request.lastLogin == null || string.CompareOrdinal(s.Login, request.lastLogin) > 0).OrderBy(s => s.Login)
                        .Select(s => new UserFilePrivileges { UserLogin = s.Login, ReadPermitted = s.Read, WritePermitted = s.Write }).ToArray(),
                    lastPart = true,
                }
            };
        }

        public GetFilePermissionsResponse GetFilePermissions(GetFilePermissions request)
        {
            Session session = RequireSession();
            Node node = RequireNode(request.fileId, session, false);
            return new GetFilePermissionsResponse
            {
                Permissions = new Permissions { gn = node.Group, gr = node.GroupRead, gw = node.GroupWrite, or = node.OthersRead, ow = node.OthersWrite, iso = node.Owner == session.Login, ownn = node.Owner }
            };
        }

        public IsSharedToWriteResponse IsSharedToWrite(IsSharedToWrite request)
        {
            Session session = RequireSession();
            Node node = RequireNode(request.fileId, session, false);
            return new IsSharedToWriteResponse { ReturnValue = node.Shares.Any(s => s.Write) };
        }

        public HasDescendantSharedToWriteResponse HasDescendantSharedToWrite(HasDescendantSharedToWrite request)
        {
            Session session = RequireSession();
            Node dir = RequireNode(request.dirId, session, false);
            return new HasDescendantSharedToWriteResponse { ReturnValue = store.Descendants(dir).Any(n => n.Shares.Any(s => s.Write)) };
        }

        #endregion

        #region Synchronization roots

        public IsSynchronizationRootResponse IsSynchronizationRoot(IsSynchronizationRoot request)
        {
            Session session = RequireSession();
            return new IsSynchronizationRootResponse { ReturnValue = RequireNode(request.fileId, session, false).SyncRoot != null };
        }

        public IsTwoWaySyncResponse IsTwoWaySync(IsTwoWaySync request)
        {
            Session session = RequireSession();
            Node node = RequireNode(request.fileId, session, false);
            return new IsTwoWaySyncResponse { ReturnValue = node.SyncRoot != null && node.SyncRoot.TwoWay };
        }

        public GetSynchronizeRootsResponse GetSynchronizeRoots(GetSynchronizeRoots request)
        {
            Session session = RequireSession();
            long? lastId = request.lastIdSpecified ? request.lastId : (long?)null;
            List<Node> roots;
            // Every root of the account, with the computer that made it: the client matches its own roots by path
            // (a two-way root that it attached was made by another computer) and finds other computers' roots by their SID.
            lock (store.Sync)
                roots = store.Data.Nodes.Where(n => n.Owner == session.Login && n.SyncRoot != null
                                                   && (!lastId.HasValue || n.Id > lastId.Value)).OrderBy(n => n.Id).ToList();
            return new GetSynchronizeRootsResponse
            {
                iBardSynchronizedFilesListPart = new SynchronizedFileListPart
                {
                    sFile = roots.Select(n => new SynchronizedFile
                    {
                        ibPath = store.PathOf(n), CreatedDate = n.Created, ModifiedDate = n.Modified, Id = n.Id,
                        UserSid = n.SyncRoot.Sid, fName = n.SyncRoot.Schedule, Tracked = n.SyncRoot.TwoWay,
                    }).ToArray(),
                    lastPart = true,
                }
            };
        }

        public HasSynchronizedDescendantResponse HasSynchronizedDescendant(HasSynchronizedDescendant request)
        {
            Session session = RequireSession();
            Node dir = store.FindByPath(request.dirIBardPath, session.Login);
            if (dir == null || !store.CanAccess(dir, session.Login, false))
                throw new ServiceError(FileNotFound, "No " + request.dirIBardPath + ".");
            return new HasSynchronizedDescendantResponse { ReturnValue = store.Descendants(dir).Any(n => n.SyncRoot != null) };
        }

        public GetDescendantSyncRootsResponse GetDescendantSyncRoots(GetDescendantSyncRoots request)
        {
            Session session = RequireSession();
            Node dir = store.FindByPath(request.dirIBardPath, session.Login);
            if (dir == null || !store.CanAccess(dir, session.Login, false))
                throw new ServiceError(FileNotFound, "No " + request.dirIBardPath + ".");
            List<string> paths = store.Descendants(dir).Where(n => n.SyncRoot != null).Select(n => store.PathOf(n)).OrderBy(p => p, StringComparer.Ordinal).ToList();
            return new GetDescendantSyncRootsResponse { pathsListPart = new IBardPathListPart { path = After(paths, request.lastPath), lastPart = true } };
        }

        #endregion

        #region Database backups

        private DBBackupFile ToDatabaseFile(Node node, string login)
        {
            DatabaseBackup backup;
            lock (store.Sync)
                backup = store.Data.DatabaseBackups.Find(b => b.Id == node.DatabaseBackupId);
            return new DBBackupFile
            {
                id = node.DatabaseBackupId,
                fid = node.Id,
                sa = backup == null ? null : backup.Server,
                dn = backup == null ? null : backup.Database,
                cmt = backup == null ? null : backup.Comment,
                bt = node.DatabaseBackupType,
                mib = backup == null ? 0 : (int)backup.MaxBackups,
                file = ToFile(node, login),
            };
        }

        private DBBackupDetails Details(DatabaseBackup backup, string login)
        {
            List<Node> files;
            lock (store.Sync)
                files = store.Data.Nodes.Where(n => n.DatabaseBackupId == backup.Id && !n.IsFolder).OrderBy(n => n.Id).ToList();
            return new DBBackupDetails { id = backup.Id, dn = backup.Database, sn = backup.Server, mbn = (int)backup.MaxBackups, files = files.Select(f => ToDatabaseFile(f, login)).ToArray() };
        }

        private DatabaseBackup FindBackup(string login, Func<DatabaseBackup, bool> match)
        {
            lock (store.Sync)
                return store.Data.DatabaseBackups.FirstOrDefault(b => b.Owner == login && match(b));
        }

        public IsDatabaseFileResponse IsDatabaseFile(IsDatabaseFile request)
        {
            Session session = RequireSession();
            return new IsDatabaseFileResponse { ReturnValue = RequireNode(request.fileId, session, false).DatabaseBackupId != 0 };
        }

        public GetDatabaseBackupFileResponse GetDatabaseBackupFile(GetDatabaseBackupFile request)
        {
            Session session = RequireSession();
            Node node = store.Find(request.backupId);
            if (node == null || node.DatabaseBackupId == 0 || !store.CanAccess(node, session.Login, false))
                throw new ServiceError(DatabaseBackupFileNotFound, "No database backup file " + request.backupId + ".");
            return new GetDatabaseBackupFileResponse { ret = ToDatabaseFile(node, session.Login) };
        }

        public GetDatabaseBackupDetailsByIDResponse GetDatabaseBackupDetailsByID(GetDatabaseBackupDetailsByID request)
        {
            Session session = RequireSession();
            DatabaseBackup backup = FindBackup(session.Login, b => b.Id == request.backupId);
            if (backup == null)
                throw new ServiceError(DatabaseBackupDetailsNotFound, "No database backup " + request.backupId + ".");
            return new GetDatabaseBackupDetailsByIDResponse { ret = Details(backup, session.Login) };
        }

        public GetDatabaseBackupDetailsByNamesResponse GetDatabaseBackupDetailsByNames(GetDatabaseBackupDetailsByNames request)
        {
            Session session = RequireSession();
            DatabaseBackup backup = FindBackup(session.Login, b => string.Equals(b.Server, request.servName, StringComparison.OrdinalIgnoreCase) && string.Equals(b.Database, request.dbName, StringComparison.OrdinalIgnoreCase));
            if (backup == null)
                throw new ServiceError(DatabaseBackupDetailsNotFound, "No database backup of " + request.servName + "/" + request.dbName + ".");
            return new GetDatabaseBackupDetailsByNamesResponse { Details = Details(backup, session.Login) };
        }

        public GetDatabaseBackupIdByNamesResponse GetDatabaseBackupIdByNames(GetDatabaseBackupIdByNames request)
        {
            Session session = RequireSession();
            DatabaseBackup backup = FindBackup(session.Login, b => string.Equals(b.Server, request.servName, StringComparison.OrdinalIgnoreCase) && string.Equals(b.Database, request.dbName, StringComparison.OrdinalIgnoreCase));
            // No backup of that database: the id is left unspecified.
            return new GetDatabaseBackupIdByNamesResponse { BackupId = backup == null ? 0 : backup.Id, detSpecified = backup != null };
        }

        public GetDatabaseBackupDetailsListResponse GetDatabaseBackupDetailsList(GetDatabaseBackupDetailsList request)
        {
            Session session = RequireSession();
            long? lastId = request.lastIdSpecified ? request.lastId : (long?)null;
            List<DatabaseBackup> backups;
            lock (store.Sync)
                backups = store.Data.DatabaseBackups.Where(b => b.Owner == session.Login && (!lastId.HasValue || b.Id > lastId.Value)).OrderBy(b => b.Id).ToList();
            AccountState state = store.Account(session.Login);
            return new GetDatabaseBackupDetailsListResponse
            {
                Descriptors = new DBBackupDescriptorListPart
                {
                    backupDetails = backups.Select(b => new DBBackupDescriptor
                    {
                        id = b.Id,
                        cs = b.Sid,
                        cn = state.Computers.Where(c => c.Sid == b.Sid).Select(c => c.Name).FirstOrDefault(),
                        sn = b.Server,
                        dn = b.Database,
                        files = Details(b, session.Login).files.Select(f => new DBBackupFileDescriptor { id = f.fid, name = f.file.n, type = f.bt, ac = f.file.ad }).ToArray(),
                    }).ToArray(),
                    lastPart = true,
                }
            };
        }

        #endregion

        /// <summary>
        /// Marks as sent every optional member (xSpecified) that holds a value other than its default,
        /// through the whole answer, so that absent values stay absent (no parent, no removal date, ...).
        /// </summary>
        private static void Specify(object value)
        {
            if (value == null)
                return;
            var array = value as Array;
            if (array != null)
            {
                foreach (object item in array)
                    Specify(item);
                return;
            }
            Type type = value.GetType();
            if (type.Namespace != typeof(FileV2).Namespace)
                return;
            foreach (PropertyInfo property in type.GetProperties())
            {
                if (!property.CanRead || property.GetIndexParameters().Length > 0)
                    continue;
                object member = property.GetValue(value, null);
                PropertyInfo specified = type.GetProperty(property.Name + "Specified");
                if (specified != null && specified.PropertyType == typeof(bool) && specified.CanWrite)
                {
                    bool isDefault = member == null || (property.PropertyType.IsValueType && member.Equals(Activator.CreateInstance(property.PropertyType)))
                                     || (member is DateTime && (DateTime)member == DateTime.MinValue);
                    specified.SetValue(value, !isDefault, null);
                }
                if (member != null && !(member is string) && !property.PropertyType.IsValueType)
                    Specify(member);
            }
        }
    }
}
