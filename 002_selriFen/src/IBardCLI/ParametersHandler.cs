using System;
using System.Collections.Generic;
using JalraNia.FunctionalSubsystems.DatabaseBackup.Data;

namespace IBardCLI
{
    /// <summary>
    /// Collects what the switches of the command line ask for (CommandLine's option set calls one
    /// setter per switch): the database backup tasks to add (one per "-s", with the "--dbname"s
    /// that follow it and the credentials, authentication and remote path given anywhere), the
    /// trigger whose synchronization is raised, and whether the help was shown.
    /// </summary>
    internal class ParametersHandler
    {
        private const string SqlAuthentication = "sql";
        private const string WindowsAuthentication = "windows";

        private readonly List<DBBackupData> _models = new List<DBBackupData>();
        private string _password;
        private string _authenticationType;
        private string _remotePath;
        private bool _error;

        public bool DatabaseBackupEnabled { get; private set; }

        public bool FileBackupEnabled { get; private set; }

        public bool RaiseSynchronizationNeedEnabled { get; private set; }

        /// <summary>
        /// The id of the trigger whose synchronization is raised ("--tId").
        /// </summary>
        public long SynchronizationNeedData { get; private set; }

        public string User { get; private set; }

        /// <summary>
        /// True once an action was done that ends the command line (the help).
        /// </summary>
        public bool ExclusiveAction { get; private set; }

        public bool Error
        {
            get
            {
                if (DatabaseBackupEnabled && IsSqlAuthentication && (User == null || _password == null))
                {
                    ReportError("SQL Server authentication needs -u|--user and -p|--password.");
                }
                return _error;
            }
        }

        /// <summary>
        /// One model per server, with the shared credentials and remote path.
        /// </summary>
        public IList<DBBackupData> Models
        {
            get
            {
                foreach (DBBackupData model in _models)
                {
                    model.UserLoginAuthorization = IsSqlAuthentication;
                    model.User = User;
                    model.Password = _password;
                    model.RemotePath = _remotePath;
                }
                return _models;
            }
        }

        private bool IsSqlAuthentication
        {
            get { return _authenticationType == null ? User != null : _authenticationType == SqlAuthentication; }
        }

        public void ShowHelp()
        {
            ExclusiveAction = true;
            Console.WriteLine("Usage:");
            Console.WriteLine("  -h, -?, --help                 show this help");
            Console.WriteLine("  -v, --version                  show the version");
            Console.WriteLine("  -d, --database                 add database backup tasks:");
            Console.WriteLine("      -s, --server=SERVER        SQL Server instance (one task set per server)");
            Console.WriteLine("      --dbname=NAME              database of the last server (repeatable)");
            Console.WriteLine("      -a, --auth=sql|windows     authentication (sql when a user is given)");
            Console.WriteLine("      -u, --user=USER            SQL Server login");
            Console.WriteLine("      -p, --password=PASSWORD    SQL Server password");
            Console.WriteLine("      -l, --localPath=PATH       remote folder of the backups (~ is the home folder)");
            Console.WriteLine("  -b, --backup                   back up files (not implemented)");
            Console.WriteLine("  --tId, --triggerId=ID          raise the synchronization of a schedule's trigger");
            Console.WriteLine("      -u, --user=PROFILE         the profile whose trigger it is");
        }

        public void SetDatabaseBackup(string v)
        {
            DatabaseBackupEnabled = v != null;
        }

        public void SetBackupToIBard(string v)
        {
            FileBackupEnabled = v != null;
        }

        public void SetPassword(string v)
        {
            _password = v;
        }

        public void SetUser(string v)
        {
            User = v;
        }

        public void SetAuthenticationType(string v)
        {
            string type = v.ToLowerInvariant();
            if (type != SqlAuthentication && type != WindowsAuthentication)
            {
                ReportError("Unknown authentication type: " + v);
                return;
            }
            _authenticationType = type;
        }

        public void AddServer(string v)
        {
            _models.Add(new DBBackupData { ServerName = v, Database = new List<string>() });
        }

        public void SetLoacalPath(string v)
        {
            _remotePath = v;
        }

        public void AddDatabase(string v)
        {
            if (_models.Count == 0)
            {
                ReportError("--dbname needs a server before it: -s|--server.");
                return;
            }
            _models[_models.Count - 1].Database.Add(v);
        }

        public void RaiseSynchronizationNeed(string v)
        {
            long triggerId;
            if (!long.TryParse(v, out triggerId))
            {
                ReportError("The trigger id is not a number: " + v);
                return;
            }
            SynchronizationNeedData = triggerId;
            RaiseSynchronizationNeedEnabled = true;
        }

        private void ReportError(string message)
        {
            if (!_error)
            {
                Console.Error.WriteLine(message);
            }
            _error = true;
        }
    }
}
