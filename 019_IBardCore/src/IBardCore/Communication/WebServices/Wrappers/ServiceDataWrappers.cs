using System;
using System.Collections.Generic;
using IBardCore.OnlineBackup;
using JalraNia.RemoteCommunication;

namespace IBardCore.Communication.WebServices.Wrappers
{
    // Wrappers over service data classes that Consumer and the result classes hand out, written in
    // the style of IBardUserWrapper and MessageInfoWrapper.

    /// <summary>
    /// Account quota and expiry from GetAccountDetails.
    /// </summary>
    [Serializable]
    public class IBardAccountWrapper : IAccount
    {
        private readonly Account _account;

        public IBardAccountWrapper(Account account)
        {
            _account = account;
        }

        public static implicit operator IBardAccountWrapper(Account account)
        {
            return account == null ? null : new IBardAccountWrapper(account);
        }

        public long TotalSpace
        {
            get { return _account.ts; }
        }

        public long UsedSpace
        {
            get { return _account.us; }
        }

        public DateTime ExpirationDate
        {
            get { return _account.exp; }
        }

        public bool HasExpirationDate
        {
            get { return _account.expSpecified; }
        }

        public long ReversedSize
        {
            get { return _account.rs; }
        }
    }

    /// <summary>
    /// One stored version of a file.
    /// </summary>
    [Serializable]
    public class IBardFileVersionWrapper : IRemoteFileVersionData
    {
        private readonly FileVersion _version;

        public IBardFileVersionWrapper(FileVersion version)
        {
            _version = version;
        }

        public long Id
        {
            get { return _version.id; }
        }

        public long Size
        {
            get { return _version.s; }
        }

        public DateTime LocalModificationDate
        {
            get { return _version.lmd; }
        }

        public DateTime ServerCreationDate
        {
            get { return _version.cd; }
        }

        public bool IsMainVersion
        {
            get { return _version.main; }
        }
    }

    /// <summary>
    /// One backup file of a database backup.
    /// </summary>
    [Serializable]
    public class IBardDatabaseFileWrapper : IRemoteDatabaseFileData
    {
        private readonly DBBackupFile _file;

        public IBardDatabaseFileWrapper(DBBackupFile file)
        {
            _file = file;
        }

        public long FileId
        {
            get { return _file.fid; }
        }

        public long Id
        {
            get { return _file.id; }
        }

        public string ServerAddress
        {
            get { return _file.sa; }
        }

        public string DatabaseName
        {
            get { return _file.dn; }
        }

        public string Comment
        {
            get { return _file.cmt; }
        }

        public string BackupType
        {
            get { return _file.bt; }
        }

        public int MaxIncrementalBackups
        {
            get { return _file.mib; }
        }

        public IRemoteFileData File
        {
            get { return _file.file == null ? null : (IBardFileWrapper)_file.file; }
        }
    }

    /// <summary>
    /// A database backup and its files.
    /// </summary>
    [Serializable]
    public class IBardDatabaseBackupWrapper : IRemoteDatabaseBackupDetails
    {
        private readonly DBBackupDetails _details;

        public IBardDatabaseBackupWrapper(DBBackupDetails details)
        {
            _details = details;
        }

        public long DatabaseId
        {
            get { return _details.id; }
        }

        public string DatabaseName
        {
            get { return _details.dn; }
        }

        public string ServerName
        {
            get { return _details.sn; }
        }

        public int MaxBackupsNumber
        {
            get { return _details.mbn; }
        }

        public ICollection<IRemoteDatabaseFileData> DatabaseBackupFiles
        {
            get
            {
                var files = new List<IRemoteDatabaseFileData>();
                if (_details.files != null)
                    foreach (DBBackupFile file in _details.files)
                        files.Add(new IBardDatabaseFileWrapper(file));
                return files;
            }
        }
    }

    /// <summary>
    /// The e-mail and login the service holds for the user.
    /// </summary>
    [Serializable]
    public class ClientCredentialsWrapper : IWSClientCredentials
    {
        private readonly string _email;
        private readonly string _login;

        public ClientCredentialsWrapper(string email, string login)
        {
            _email = email;
            _login = login;
        }

        public string Email
        {
            get { return _email; }
        }

        public string Login
        {
            get { return _login; }
        }
    }
}
