// Stand-in for SQL Server Management Objects (SMO), written from its callers (008, 011, 014, 025).
// SQL Server can't be had here. A server (instance) is a folder under the data folder that the
// setting SmoStandIn.DataFolder names (app setting, or the environment variable
// SMOSTANDIN_DATAFOLDER; default <temp>/SmoStandIn): "HOST" for a default instance, "HOST$NAME" for
// HOST\NAME. A database is a file "<name>.mdf" in that folder. What SQL Server keeps about databases,
// logins and backup history lies in the folder's ".standin" subfolder.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Microsoft.SqlServer.Management.Common;

namespace Microsoft.SqlServer.Management.Smo
{
    internal sealed class StandInInstance
    {
        public const string DataFolderSetting = "SmoStandIn.DataFolder";
        public const string DataFolderVariable = "SMOSTANDIN_DATAFOLDER";
        public const string DatabaseExtension = ".mdf";
        const string CatalogFolderName = ".standin";

        /// <summary>The engine the stand-in plays: SQL Server 2012 (SMO 11).</summary>
        public static readonly Version EngineVersion = new Version(11, 0, 2100, 60);
        public const int DatabaseVersion = 706;

        /// <summary>Database and login names compare as the default collation does: case-insensitive.</summary>
        public static readonly StringComparer NameComparer = StringComparer.OrdinalIgnoreCase;

        public static readonly StringComparison PathComparison =
            Path.DirectorySeparatorChar == '\\' ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;

        public static readonly StringComparer PathComparer =
            Path.DirectorySeparatorChar == '\\' ? StringComparer.OrdinalIgnoreCase : StringComparer.Ordinal;

        StandInInstance(string folder)
        {
            Folder = Path.GetFullPath(folder);
            string folderName = Path.GetFileName(Folder);
            int at = folderName.IndexOf('$');
            Host = at < 0 ? folderName : folderName.Substring(0, at);
            InstanceName = at < 0 ? string.Empty : folderName.Substring(at + 1);
        }

        public string Folder { get; private set; }
        public string Host { get; private set; }
        public string InstanceName { get; private set; }

        /// <summary>HOST or HOST\INSTANCE, as SQL Server names itself.</summary>
        public string Name
        {
            get { return InstanceName.Length == 0 ? Host : Host + "\\" + InstanceName; }
        }

        public bool IsLocal
        {
            get { return NameComparer.Equals(Host, Environment.MachineName); }
        }

        string CatalogFolder
        {
            get { return Path.Combine(Folder, CatalogFolderName); }
        }

        /// <summary>The folder that holds one subfolder per server; read at each connection.</summary>
        public static string DataFolder
        {
            get
            {
                string folder = Environment.GetEnvironmentVariable(DataFolderVariable);
                if (string.IsNullOrEmpty(folder))
                    folder = ConfigurationManager.AppSettings[DataFolderSetting];
                if (string.IsNullOrEmpty(folder))
                    folder = Path.Combine(Path.GetTempPath(), "SmoStandIn");
                return folder;
            }
        }

        /// <summary>
        /// Folder name of a server name as callers write it: "(local)", ".", "localhost" and
        /// "127.0.0.1" are this machine; "tcp:" and ",port" are dropped; "HOST\NAME" becomes "HOST$NAME".
        /// </summary>
        public static string FolderNameOf(string serverInstance)
        {
            string name = (serverInstance ?? string.Empty).Trim();
            if (name.StartsWith("tcp:", StringComparison.OrdinalIgnoreCase))
                name = name.Substring(4);
            int port = name.IndexOf(',');
            if (port >= 0)
                name = name.Substring(0, port);
            string host = name, instance = string.Empty;
            int slash = name.IndexOf('\\');
            if (slash >= 0)
            {
                host = name.Substring(0, slash);
                instance = name.Substring(slash + 1);
            }
            if (host.Length == 0 || host == "." || NameComparer.Equals(host, "(local)")
                || NameComparer.Equals(host, "localhost") || host == "127.0.0.1")
                host = Environment.MachineName;
            return instance.Length == 0 ? host : host + "$" + instance;
        }

        public static IEnumerable<StandInInstance> All()
        {
            string dataFolder = DataFolder;
            if (!Directory.Exists(dataFolder))
                return Enumerable.Empty<StandInInstance>();
            return Directory.GetDirectories(dataFolder)
                .Where(folder => !Path.GetFileName(folder).StartsWith(".", StringComparison.Ordinal))
                .OrderBy(folder => folder, StringComparer.OrdinalIgnoreCase)
                .Select(folder => new StandInInstance(folder));
        }

        /// <summary>The server's folder, matched without regard to case; null when there is none.</summary>
        public static StandInInstance Find(string serverInstance)
        {
            string folderName = FolderNameOf(serverInstance);
            return All().FirstOrDefault(instance => NameComparer.Equals(Path.GetFileName(instance.Folder), folderName));
        }

        /// <summary>
        /// Opens a connection: the server's folder must exist, and a SQL Server login must be one of
        /// the server's logins with that password. Windows authentication is the current account.
        /// </summary>
        public static StandInInstance Connect(ServerConnection connection)
        {
            StandInInstance instance = Find(connection.ServerInstance);
            if (instance == null)
                throw new ConnectionFailureException(
                    string.Format("Failed to connect to server {0}.", connection.ServerInstance),
                    new StandInSqlError(-1, "A network-related or instance-specific error occurred while establishing a connection to SQL Server. "
                        + "The server was not found or was not accessible. Verify that the instance name is correct and that SQL Server is configured to allow remote connections. "
                        + "(provider: SQL Network Interfaces, error: 26 - Error Locating Server/Instance Specified)"));
            if (!connection.LoginSecure)
            {
                StandInLogin login = instance.FindLogin(connection.Login);
                if (login == null || login.Type != LoginType.SqlLogin || login.PasswordHash != HashPassword(connection.Password))
                    throw new ConnectionFailureException(
                        string.Format("Failed to connect to server {0}.", connection.ServerInstance),
                        new StandInSqlError(18456, string.Format("Login failed for user '{0}'.", connection.Login)));
            }
            return instance;
        }

        /// <summary>
        /// Checks that the connection's login holds one of the server roles; Windows authentication
        /// (the account that runs SQL Server's tools on this machine) holds sysadmin.
        /// </summary>
        public void Demand(ServerConnection connection, StandInSqlError denied, params string[] roles)
        {
            if (connection.LoginSecure)
                return;
            StandInLogin login = FindLogin(connection.Login);
            if (login != null && login.Roles.Any(role => NameComparer.Equals(role, "sysadmin") || roles.Contains(role, NameComparer)))
                return;
            throw denied;
        }

        #region Databases

        /// <summary>
        /// The cataloged databases whose file is there (or that are being restored), then every
        /// "*.mdf" file of the folder that no catalog entry claims.
        /// </summary>
        public List<StandInDatabase> ListDatabases()
        {
            var databases = new List<StandInDatabase>();
            var claimed = new HashSet<string>(PathComparer);
            if (Directory.Exists(CatalogFolder))
            {
                foreach (string file in Directory.GetFiles(CatalogFolder, "*.db"))
                {
                    StandInDatabase database = StandInDatabase.Read(file);
                    if (database.PhysicalPath != null)
                        claimed.Add(Path.GetFullPath(database.PhysicalPath));
                    if (database.Restoring || database.FileExists)
                        databases.Add(database);
                }
            }
            foreach (string file in Directory.GetFiles(Folder, "*" + DatabaseExtension))
            {
                if (claimed.Contains(Path.GetFullPath(file)))
                    continue;
                StandInDatabase database = StandInDatabase.FromFile(file);
                if (!databases.Any(known => NameComparer.Equals(known.Name, database.Name)))
                    databases.Add(database);
            }
            databases.Sort((a, b) => NameComparer.Compare(a.Name, b.Name));
            return databases;
        }

        public StandInDatabase FindDatabase(string name)
        {
            return ListDatabases().FirstOrDefault(database => NameComparer.Equals(database.Name, name));
        }

        public void Save(StandInDatabase database)
        {
            database.Write(CatalogFile(database.Name, ".db"));
        }

        string CatalogFile(string databaseName, string extension)
        {
            return Path.Combine(CatalogFolder, databaseName.ToLowerInvariant() + extension);
        }

        /// <summary>The default place of a database's file: "<name>.mdf" in the server folder.</summary>
        public string DefaultPhysicalPath(string databaseName)
        {
            return Path.Combine(Folder, databaseName + DatabaseExtension);
        }

        /// <summary>
        /// The differential map: one hash per 64 KB extent of the database as the differential base
        /// (the last full backup, or the full backup restored) left it.
        /// </summary>
        public List<byte[]> ReadExtentMap(StandInDatabase database)
        {
            var map = new List<byte[]>();
            string file = CatalogFile(database.Name, ".map");
            if (!File.Exists(file))
                return map;
            using (var reader = new BinaryReader(File.OpenRead(file)))
            {
                int count = reader.ReadInt32();
                for (int i = 0; i < count; i++)
                    map.Add(reader.ReadBytes(StandInMedia.ExtentHashLength));
            }
            return map;
        }

        public void WriteExtentMap(StandInDatabase database, List<byte[]> map)
        {
            Directory.CreateDirectory(CatalogFolder);
            using (var writer = new BinaryWriter(File.Create(CatalogFile(database.Name, ".map"))))
            {
                writer.Write(map.Count);
                foreach (byte[] hash in map)
                    writer.Write(hash);
            }
        }

        /// <summary>Backup history of a database (msdb's backupset), one header per line.</summary>
        public void AppendBackupHistory(StandInDatabase database, IEnumerable<KeyValuePair<string, string>> header)
        {
            Directory.CreateDirectory(CatalogFolder);
            string line = string.Join("\t", header.Select(pair => pair.Key + "=" + StandInText.Escape(pair.Value)));
            File.AppendAllText(CatalogFile(database.Name, ".sets"), line + "\n");
        }

        public List<Dictionary<string, string>> ReadBackupHistory(string databaseName)
        {
            var sets = new List<Dictionary<string, string>>();
            string file = CatalogFile(databaseName, ".sets");
            if (!File.Exists(file))
                return sets;
            foreach (string line in File.ReadAllLines(file))
            {
                if (line.Length > 0)
                    sets.Add(StandInText.Parse(line.Replace("\t", "\n")));
            }
            return sets;
        }

        #endregion

        #region Logins

        public List<StandInLogin> ReadLogins()
        {
            var logins = new List<StandInLogin>();
            string file = Path.Combine(CatalogFolder, "logins");
            if (!File.Exists(file))
                return logins;
            foreach (string line in File.ReadAllLines(file))
            {
                string[] fields = line.Split('\t');
                if (fields.Length < 4)
                    continue;
                logins.Add(new StandInLogin
                {
                    Name = StandInText.Unescape(fields[0]),
                    Type = (LoginType)Enum.Parse(typeof(LoginType), fields[1]),
                    PasswordHash = fields[2],
                    Roles = fields[3].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList(),
                });
            }
            return logins;
        }

        public void WriteLogins(List<StandInLogin> logins)
        {
            Directory.CreateDirectory(CatalogFolder);
            File.WriteAllLines(Path.Combine(CatalogFolder, "logins"), logins.Select(login =>
                StandInText.Escape(login.Name) + "\t" + login.Type + "\t" + login.PasswordHash + "\t" + string.Join(",", login.Roles)).ToArray());
        }

        public StandInLogin FindLogin(string name)
        {
            return ReadLogins().FirstOrDefault(login => NameComparer.Equals(login.Name, name));
        }

        public static string HashPassword(string password)
        {
            using (var sha = SHA256.Create())
                return BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(password ?? string.Empty))).Replace("-", "");
        }

        #endregion
    }

    internal sealed class StandInLogin
    {
        public string Name;
        public LoginType Type;
        public string PasswordHash;
        public List<string> Roles = new List<string>();
    }
}
