// Stand-in for SQL Server Management Objects (SMO), written from its callers (008, 011, 014, 025).
// SQL Server can't be had here: a server is a folder under the folder that the setting
// SmoStandIn.DataFolder names (see StandInInstance), a database is a "<name>.mdf" file in it.
// As in SMO, creating a Server does not connect; the first read through it does, and throws
// ConnectionFailureException when the server's folder or the login is not there.
using System;
using System.IO;
using Microsoft.SqlServer.Management.Common;

namespace Microsoft.SqlServer.Management.Smo
{
    public class Server
    {
        public Server()
            : this(new ServerConnection())
        {
        }

        public Server(string name)
            : this(new ServerConnection(name))
        {
        }

        public Server(ServerConnection serverConnection)
        {
            if (serverConnection == null)
                throw new ArgumentNullException("serverConnection");
            ConnectionContext = serverConnection;
            Databases = new DatabaseCollection(this);
            Logins = new LoginCollection(this);
            Information = new Information(this);
        }

        public ServerConnection ConnectionContext { get; private set; }

        /// <summary>The server's name as the connection gives it.</summary>
        public string Name
        {
            get { return ConnectionContext.ServerInstance; }
        }

        /// <summary>Empty for a default instance.</summary>
        public string InstanceName
        {
            get { return Open().InstanceName; }
        }

        public string NetName
        {
            get { return Open().Host; }
        }

        public DatabaseCollection Databases { get; private set; }

        public LoginCollection Logins { get; private set; }

        public Information Information { get; private set; }

        public Version Version
        {
            get { return Information.Version; }
        }

        public int VersionMajor
        {
            get { return Information.Version.Major; }
        }

        public string VersionString
        {
            get { return Information.VersionString; }
        }

        /// <summary>Where new database files go: the server's folder.</summary>
        public string DefaultFile
        {
            get { return Open().Folder; }
        }

        public string DefaultLog
        {
            get { return Open().Folder; }
        }

        public string MasterDBPath
        {
            get { return Open().Folder; }
        }

        /// <summary>Where a backup device named without a folder lies: "Backup" in the server's folder.</summary>
        public string BackupDirectory
        {
            get { return Path.Combine(Open().Folder, "Backup"); }
        }

        internal StandInInstance Open()
        {
            return ConnectionContext.Open();
        }
    }

    /// <summary>The server's version (the stand-in plays SQL Server 2012).</summary>
    public sealed class Information
    {
        readonly Server parent;

        internal Information(Server parent)
        {
            this.parent = parent;
        }

        public Version Version
        {
            get
            {
                parent.Open();
                return StandInInstance.EngineVersion;
            }
        }

        public int VersionMajor
        {
            get { return Version.Major; }
        }

        public string VersionString
        {
            get { return Version.ToString(); }
        }
    }
}
