// Stand-in for the backup server (see BackupServer.csproj): its settings file. Ports, folders and the
// accounts it knows; every account property that the client's checks and feature flags read comes from here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace BackupServer
{
    [XmlRoot("backupServer")]
    public class ServerSettings
    {
        /// <summary>Port of the web service (SOAP) and of the version files, on 127.0.0.1.</summary>
        [XmlAttribute("webServicePort")] public int WebServicePort = 8730;

        /// <summary>Port of the RSync protocol (TLS), on 127.0.0.1.</summary>
        [XmlAttribute("rsyncPort")] public int RSyncPort = 8740;

        /// <summary>Port of the update service (WCF, basic HTTP binding), on 127.0.0.1.</summary>
        [XmlAttribute("versionServicePort")] public int VersionServicePort = 8731;

        /// <summary>Where folders, files and their versions are kept; relative to the settings file.</summary>
        [XmlAttribute("storeFolder")] public string StoreFolder = "store";

        /// <summary>Client versions offered for update: one subfolder per version ("2.1.0.0") with its files.</summary>
        [XmlAttribute("versionsFolder")] public string VersionsFolder = "versions";

        /// <summary>Where the TLS certificate is kept; empty: the user's local application data.</summary>
        [XmlAttribute("certificateFolder")] public string CertificateFolder = "";

        /// <summary>A session not used for this long is answered as invalid.</summary>
        [XmlAttribute("sessionTimeoutMinutes")] public int SessionTimeoutMinutes = 60;

        [XmlElement("account")] public List<AccountSettings> Accounts = new List<AccountSettings>();

        [XmlIgnore] public string BaseFolder = AppDomain.CurrentDomain.BaseDirectory;

        public static ServerSettings Load(string path)
        {
            ServerSettings settings;
            using (var stream = File.OpenRead(path))
                settings = (ServerSettings)new XmlSerializer(typeof(ServerSettings)).Deserialize(stream);
            settings.BaseFolder = Path.GetDirectoryName(Path.GetFullPath(path));
            return settings;
        }

        public string Resolve(string folder)
        {
            return Path.GetFullPath(Path.Combine(BaseFolder, folder));
        }

        public AccountSettings FindAccount(string login)
        {
            return Accounts.Find(a => string.Equals(a.Login, login, StringComparison.OrdinalIgnoreCase));
        }
    }

    public class AccountSettings
    {
        [XmlAttribute("login")] public string Login;
        [XmlAttribute("password")] public string Password;
        [XmlAttribute("email")] public string Email;
        /// <summary>Bytes the account may store; 0 for no limit.</summary>
        [XmlAttribute("quota")] public long Quota;
        [XmlAttribute("expired")] public bool Expired;
        [XmlAttribute("activated")] public bool Activated = true;
        [XmlAttribute("versioning")] public bool Versioning = true;
        [XmlAttribute("databaseBackup")] public bool DatabaseBackup = true;
        [XmlAttribute("compression")] public bool Compression = true;
        [XmlAttribute("encryption")] public bool Encryption = true;
        [XmlAttribute("twoWaySync")] public bool TwoWaySync = true;
        [XmlAttribute("backup")] public bool Backup = true;
        [XmlAttribute("networkLocation")] public bool NetworkLocation = true;
        [XmlAttribute("api")] public bool Api = true;
        [XmlAttribute("admin")] public bool Admin;
        [XmlAttribute("corporate")] public bool Corporate;
        [XmlAttribute("partner")] public bool Partner;
        /// <summary>Largest file the account may upload; 0 for no limit.</summary>
        [XmlAttribute("maxFileSize")] public long MaxFileSize;
        [XmlAttribute("maxSchedules")] public int MaxSchedules = 10;
        /// <summary>Versions kept per file (the current one included).</summary>
        [XmlAttribute("versionLimit")] public short VersionLimit = 10;
        [XmlAttribute("expiryDate")] public DateTime ExpiryDate = new DateTime(2099, 12, 31, 0, 0, 0, DateTimeKind.Utc);
        [XmlElement("group")] public List<string> Groups = new List<string>();
        [XmlElement("subuser")] public List<string> Subusers = new List<string>();
    }
}
