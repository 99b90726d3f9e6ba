// Stand-in for SQL Server Management Objects (SMO), written from its callers (008, 011, 014, 025).
// The connection settings of a server: the server (instance) name and either Windows
// authentication (LoginSecure) or a SQL Server login and password. Opening it finds the server's
// folder under the data folder (SmoStandIn.DataFolder) and checks the login.
using Microsoft.SqlServer.Management.Smo;

namespace Microsoft.SqlServer.Management.Common
{
    public class ServerConnection
    {
        string login;

        public ServerConnection()
            : this("(local)")
        {
        }

        /// <summary>Windows authentication with the current account.</summary>
        public ServerConnection(string serverInstance)
        {
            ServerInstance = serverInstance;
            LoginSecure = true;
            ConnectTimeout = 15;
            StatementTimeout = 600;
        }

        /// <summary>SQL Server authentication with a login and its password.</summary>
        public ServerConnection(string serverInstance, string userName, string password)
            : this(serverInstance)
        {
            Login = userName;
            Password = password;
        }

        public string ServerInstance { get; set; }

        /// <summary>True for Windows authentication; setting Login clears it.</summary>
        public bool LoginSecure { get; set; }

        public string Login
        {
            get { return login; }
            set
            {
                login = value;
                LoginSecure = false;
            }
        }

        public string Password { get; set; }

        /// <summary>Seconds; the stand-in's folder needs no waiting, so they are only kept.</summary>
        public int ConnectTimeout { get; set; }

        public int StatementTimeout { get; set; }

        public bool IsOpen { get; private set; }

        /// <summary>Throws ConnectionFailureException when the server or the login is not there.</summary>
        public void Connect()
        {
            Open();
        }

        internal StandInInstance Open()
        {
            StandInInstance instance = StandInInstance.Connect(this);
            IsOpen = true;
            return instance;
        }

        public void Disconnect()
        {
            IsOpen = false;
        }
    }
}
