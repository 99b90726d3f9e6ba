/*
 * Wraps an IGalraRix connection so that every call runs inside a TranslateExceptions helper. The
 * Action and Func overloads run the delegate they are given. If it throws, they pass the exception
 * to the Exception overload, then rethrow it with throw; so its stack is kept. Each public member
 * captures its arguments in a lambda and forwards them to the wrapped instance. LogOnEx is the
 * only member that changes data on the way: it passes a copy of the password array instead of the
 * caller's array.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using galraRix.Api.Helpers;

namespace galraRix.Api
{
    /// <summary>
    /// COM-visible facade over an IGalraRix connection. Every member forwards to the wrapped
    /// instance through TranslateExceptions, so a remoting failure reaches the caller as a readable
    /// error.
    /// </summary>
    [Guid("DEEC6440-C867-474E-A1F8-A6F6AFA130C3")]
    [ComVisible(true)]
    internal class IGalraRixWrapper : IGalraRix
    {
        /// <summary>
        /// Target of every forwarded call. IGalraRixWrapperV2 hides this field with one of the V2
        /// type that holds the same instance.
        /// </summary>
        private readonly IGalraRix _i;
        /// <summary>
        /// Protected so that derived wrappers can reach the callback the factory passed in.
        /// </summary>
        protected readonly IApiCallback _callback;

        /// <summary>
        /// For anything other than a RemotingException this returns normally, and the caller's
        /// throw; rethrows the original. For a RemotingException it throws a new
        /// InvalidOperationException with the localized HostApplicationNotRunning text. That new
        /// exception replaces the original and does not wrap it as an inner exception.
        /// </summary>
        protected void TranslateExceptions(Exception ex)
        {
            if (ex is System.Runtime.Remoting.RemotingException)
                throw new InvalidOperationException(TranslationHelper.Translate(Resources.HostApplicationNotRunning));
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        protected void TranslateExceptions(Action passage)
        {
            try
            {
                passage();
            }
            catch (Exception ex)
            {
                // When this throws, its InvalidOperationException leaves the catch block and the
                // rethrow below never runs. Otherwise the original exception goes on unchanged.
                TranslateExceptions(ex);
                throw;
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        protected T TranslateExceptions<T>(Func<T> passage)
        {
            try
            {
                return passage();
            }
            catch (Exception ex)
            {
                TranslateExceptions(ex);
                throw;
            }
        }

        /// <summary>
        /// Only stores the two references. Nothing is called here, so building the wrapper never
        /// contacts the wrapped instance.
        /// </summary>
        public IGalraRixWrapper(IGalraRix i, IApiCallback callback)
        {
            _i = i;
            _callback = callback;
        }

        public bool LogOn(string user)
        {
            return TranslateExceptions(() => _i.LogOn(user));
        }

        public bool LogOnEx(string user, char[] password, bool forceGUI = false)
        {
            return TranslateExceptions(() =>
            {
                // The copy is made inside the lambda, so any failure while copying also passes
                // through TranslateExceptions. The wrapped call gets a separate array of the same
                // length: a 6-char password gives a new 6-char array. Changes made to it on the
                // far side do not reach the caller's array.
                var passwordCopy = new char[password.Length];
                Array.Copy(password, passwordCopy, password.Length);
                return _i.LogOnEx(user, passwordCopy, forceGUI);
            });
        }

        public void LogOff()
        {
            TranslateExceptions(() => _i.LogOff());
        }

        public void AddUploadListener(ITransferListener listener)
        {
            TranslateExceptions(() => _i.AddUploadListener(listener));
        }

        public void AddDownloadListener(ITransferListener listener)
        {
            TranslateExceptions(() => _i.AddDownloadListener(listener));
        }

        public AccountInfo AccountInformation
        {
            // Property reads also go to the wrapped instance. A RemotingException during a read
            // therefore turns into InvalidOperationException, just as it does for method calls.
            get { return TranslateExceptions(() => _i.AccountInformation); }
        }

        public void Download(string iBardPath, string localPath)
        {
            TranslateExceptions(() => _i.Download(iBardPath, localPath));
        }

        public void UploadFile(string localPath, string remotePath, bool encrypt, bool compressPackages, bool forceVSS)
        {
            TranslateExceptions(() => _i.UploadFile(localPath, remotePath, encrypt, compressPackages, forceVSS));
        }

        public NetFolderInfo GetNetFolder(string path)
        {
            return TranslateExceptions(() => _i.GetNetFolder(path));
        }

        public void AddFilesBackupTask(FilesBackupTask task)
        {
            TranslateExceptions(() => _i.AddFilesBackupTask(task));
        }

        public void AddDatabaseBackupTask(DatabaseBackupTask task)
        {
            TranslateExceptions(() => _i.AddDatabaseBackupTask(task));
        }

        public FilesBackupTask[] ListFilesBackupTasks()
        {
            return TranslateExceptions(() => _i.ListFilesBackupTasks());
        }

        public DatabaseBackupTask[] ListDatabaseBackupTask()
        {
            return TranslateExceptions(() => _i.ListDatabaseBackupTask());
        }

        public NetFolderInfo CreateFolder(NetFolderInfo parent, string name)
        {
            return TranslateExceptions(() => _i.CreateFolder(parent, name));
        }

        public NetFolderInfo CreateFolderEx(NetFolderInfo parent, string name, bool defaultEncrypt)
        {
            return TranslateExceptions(() => _i.CreateFolderEx(parent, name, defaultEncrypt));
        }

        public void Delete(string path)
        {
            TranslateExceptions(() => _i.Delete(path));
        }

        public void SynchronizeNow(string localPath)
        {
            TranslateExceptions(() => _i.SynchronizeNow(localPath));
        }

        public void SynchronizeDatabaseNow(string instanceName, string databaseName)
        {
            TranslateExceptions(() => _i.SynchronizeDatabaseNow(instanceName, databaseName));
        }

        public NetFolderInfo RootNetFolder
        {
            get { return TranslateExceptions(() => _i.RootNetFolder); }
        }

        public NetFileInfo[] ListSubNetFiles(NetFolderInfo folderParent)
        {
            return TranslateExceptions(() => _i.ListSubNetFiles(folderParent));
        }

        public NetFolderInfo[] ListSubNetFolders(NetFolderInfo folderParent)
        {
            return TranslateExceptions(() => _i.ListSubNetFolders(folderParent));
        }

        public INetItemInfo[] ListSubNetFolderItems(NetFolderInfo folderParent)
        {
            return TranslateExceptions(() => _i.ListSubNetFolderItems(folderParent));
        }

        public bool IsLogged
        {
            // If the read fails with a RemotingException, this throws InvalidOperationException
            // instead of returning false.
            get { return TranslateExceptions(() => _i.IsLogged); }
        }

        public void SetVersionControl(string remotePath, bool enabled)
        {
            TranslateExceptions(() => _i.SetVersionControl(remotePath, enabled));
        }

        public IFileVersion[] ListFileVersions(string remotePath)
        {
            return TranslateExceptions(() => _i.ListFileVersions(remotePath));
        }

        public void DownloadFileVersion(string remotePath, long version, string localLocation)
        {
            TranslateExceptions(() => _i.DownloadFileVersion(remotePath, version, localLocation));
        }

        public long GetCurrentFileVersion(string remotePath)
        {
            return TranslateExceptions(() => _i.GetCurrentFileVersion(remotePath));
        }

        public Structures.DBBackupDetail[] ListExistingDatabaseBackupDetails()
        {
            return TranslateExceptions(() => _i.ListExistingDatabaseBackupDetails());
        }

        public void DownloadAsync(string remotePath, string localPath)
        {
            TranslateExceptions(() => _i.DownloadAsync(remotePath, localPath));
        }
    }
} 
