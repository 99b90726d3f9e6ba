using System;
using System.IO;
using System.Runtime.InteropServices;
using galraRix.Api.Structures;

namespace galraRix.Api
{
    #region Login Options

    /// <summary>
    /// Serializable so that values can cross the remoting boundary.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    [Guid("6C452CBF-7930-4B4B-85EB-15393ABB7A22")]
    public enum AuthenticationType
    {
        Integrated,
        UserPassword,
        Windows = Integrated
    }

    #endregion

    #region EventArgs Related Types

    /// <summary>
    /// Interface used to provide callback to API on events: e.g. client application shutdown.
    /// </summary>
    public interface IApiCallback
    {
        /// <summary>
        /// Methos used by API to check if client application is still running.
        /// </summary>
        void Ping();
    }

    #endregion

    #region Tasks Related Types

    /// <summary>
    /// Member order fixes the underlying values: Backup is 0 and Archive is 4. Reordering the
    /// members changes what COM and serialized callers receive.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    [Guid("98CAF5DA-1441-4910-B5F3-BCE5AC219EF6")]
    public enum FileBackupType
    {
        Backup,
        Copy,
        Move,
        TwoWayBackup,
        Archive,
        Normal = Copy,
        TrueImage = Move,
        Continuous = Backup,
        ActiveDirectory,
        Restorator
    }

    #endregion

    #region API entry interface

    /// <summary>
    /// Base interface for API factory.
    /// </summary>
    [ComVisible(true)]
    [Guid("19C12725-06CC-4DD7-8626-DBC8B6B6A49D")]
    public interface IGalraRixFactory
    {
        /// <summary>
        /// Creates new API connection.
        /// </summary>
        /// <returns>Instance of API connection.</returns>
        IGalraRix Create();
    }

    /// <summary>
    /// V2 interface for API factory. V2 includes methods to support incremental indexing and authentication with new Windows SDK.
    /// </summary>
    [ComVisible(true)]
    [Guid("CD6C30D8-A69F-4D38-B9A4-94F080B30614")]
    public interface IGalraRixFactoryV2
    {
        /// <summary>
        /// Creates new API connection.
        /// </summary>
        /// <returns>Instance of API connection.</returns>
        IGalraRixV2 CreateV2();
    }

    /// <summary>
    /// Main interface of galraRix API.
    /// </summary>
    [ComVisible(true)]
    [Guid("E3C5CB32-8712-4606-8153-8F1454CC097D")]
    public interface IGalraRix
    {
        /// <summary>
        /// Logon to galraRix with authentication dialog managed by galraRix.
        /// </summary>
        /// <param name="user">Authentication user.</param>
        /// <returns>True if user authenticated successfuly and false if operation was cancelled.</returns>
        bool LogOn(string user);

        /// <summary>
        /// Logon to galraRix with provided credentials. 
        /// </summary>
        /// <param name="user">User authentication name</param>
        /// <param name="password">User authentication password</param>
        /// <param name="forceGUI">Set forceGUI flag if login dialog should be forced even if cached credentials exist</param>
        /// <returns>True if authentication process succeed, false if authentication process was cancelled</returns>
        bool LogOnEx(string user, char[] password, bool forceGUI = false);

        /// <summary>
        /// Logout user form galraRix and free resources.
        /// After this operation other opertions are unavaliable till next LogOn.
        /// </summary>
        void LogOff();

        /// <summary>
        /// Registers instance implementing ITransferListener that will be informed about upload progress.
        /// </summary>
        /// <param name="listener">Instance of uploading progress listener implementing ITransferListener interface.</param>
        void AddUploadListener(ITransferListener listener);

        /// <summary>
        /// Registers instance implementing ITransferListener that will be informed about download progress.
        /// </summary>
        /// <param name="listener">Instance of downloading progress listener implementing ITransferListener interface.</param>
        void AddDownloadListener(ITransferListener listener);

        /// <summary>
        /// Instance of object containing information about user and current account state.
        /// </summary>
        AccountInfo AccountInformation { get; }

        /// <summary>
        /// Downloads object form user galraRix account and puts it in local path.
        /// </summary>
        /// <param name="iBardPath">Path of object to download in user's galraRix account</param>
        /// <param name="localPath">Local patch where object form galraRix will be downloaded</param>
        void Download(string iBardPath, string localPath);

        /// <summary>
        /// Uploads object from local file system to galraRix account of actual user.
        /// </summary>
        /// <param name="localPath">Path of local object to be uploaded to galraRix account of user</param>
        /// <param name="remotePath">Path in user's galraRix where object will be stored. Full path in form: '..folder_name/file_name.txt'.
        /// Name of the folder or partent folders will be created if they don't exist.</param>
        /// <param name="encrypt">Indicates if uploaded file should be encrypted on user's account</param>
        /// <param name="compressPackages">Indicates if package should be compressed (lossless) before upload</param>
        /// <param name="forceVSS">Indicates if using VSS providers is obligatory</param>
        void UploadFile(string localPath, string remotePath, bool encrypt, bool compressPackages, bool forceVSS);

        /// <summary>
        /// Gets network folder under specified path if it exists. Path string must be full path in form: '..folder_name/file_name.txt'
        /// </summary>
        /// <param name="path">Path to lookup for network folder</param>
        /// <returns>Info object describing network folder</returns>
        NetFolderInfo GetNetFolder(string path);

        /// <summary>
        /// Adds files backup task on galraRix server.
        /// </summary>
        /// <param name="task">Object specifying information about files backup task</param>
        void AddFilesBackupTask(FilesBackupTask task);

        /// <summary>
        /// Adds database backup task on galraRix server.
        /// </summary>
        /// <param name="task">Object specifying information about database backup task</param>
        void AddDatabaseBackupTask(DatabaseBackupTask task);

        /// <summary>
        /// Lists all backup tasks defined for current user account.
        /// </summary>
        /// <returns>Array of file backup tasks.</returns>
        FilesBackupTask[] ListFilesBackupTasks();

        /// <summary>
        /// Lists all backup tasks defined for current user account.
        /// </summary>
        /// <returns>Array of database backup tasks.</returns>
        DatabaseBackupTask[] ListDatabaseBackupTask();

        /// <summary>
        /// Creates folder representation on galraRix account of current used.
        /// </summary>
        /// <param name="parent">Parent folder</param>
        /// <param name="name">Name of subfolder to be created</param>
        /// <returns>Instance containing information about created folder</returns>
        NetFolderInfo CreateFolder(NetFolderInfo parent, string name);

        /// <summary>
        /// Creates folder representation on galraRix account of current used.
        /// </summary>
        /// <param name="parent">Parent folder</param>
        /// <param name="name">Name of subfolder to be created</param>
        /// <returns>Instance containing information about created folder</returns>
        NetFolderInfo CreateFolderEx(NetFolderInfo parent, string name, bool defaultEncrypt);

        /// <summary>
        /// Deletes file or folder located on specified path on user's account.
        /// </summary>
        /// <param name="path">Remote path in user's galraRix account</param>
        void Delete(string path);

        /// <summary>
        /// Method used to force synchronization of a folder. Folder with specified path must be already indexed.
        /// </summary>
        /// <param name="localPath">Path of folder on which synchronization is to be launched</param>
        void SynchronizeNow(string localPath);

        /// <summary>
        /// Method used to force synchronization of a database. Database with specific name and instance name must be already backupped.
        /// </summary>
        /// <param name="instanceName">MS SQL instance name</param>
        /// <param name="databaseName">Name of indexed database</param>
        void SynchronizeDatabaseNow(string instanceName, string databaseName);

        /// <summary>
        /// Root folder of network connected to galraRix server.
        /// </summary>
        NetFolderInfo RootNetFolder { get; }

        /// <summary>
        /// List all files located in specified folder.
        /// </summary>
        /// <param name="folderParent">Network folder for which files should be listed</param>
        /// <returns>Array containing information about files</returns>
        NetFileInfo[] ListSubNetFiles(NetFolderInfo folderParent);

        /// <summary>
        /// List all sub-folders located in specified folder.
        /// </summary>
        /// <param name="folderParent">Network folder for which sub-folders should be listed</param>
        /// <returns>Array containing information about sub-folders</returns>
        NetFolderInfo[] ListSubNetFolders(NetFolderInfo folderParent);

        /// <summary>
        /// List all sub-folders and files located in specified folder.
        /// </summary>
        /// <param name="folderParent">Network folder for which items should be listed</param>
        /// <returns>Array containing information about both files and sub-folders</returns>
        INetItemInfo[] ListSubNetFolderItems(NetFolderInfo folderParent);

        /// <summary>
        /// Indicator if galraRix client is authenticated on galraRix server
        /// </summary>
        bool IsLogged { get; }

        /// <summary>
        /// Enables version control of a file
        /// </summary>
        /// <param name="remotePath">Remote path to file on galraRix server</param>
        /// <param name="enabled">If true, version control is enabled</param>
        void SetVersionControl(string remotePath, bool enabled);

        /// <summary>
        /// Lists versions of a file
        /// </summary>
        /// <param name="remotePath">Remote path to file on galraRix server</param>
        /// <returns>Array of version objects</returns>
        IFileVersion[] ListFileVersions(string remotePath);

        /// <summary>
        /// Downloads a certain version of a file (which has been version controlled)
        /// </summary>
        /// <param name="remotePath">Remote path of a file</param>
        /// <param name="version">Version identifier</param>
        /// <param name="localLocation">Download path</param>
        void DownloadFileVersion(string remotePath, long version, string localLocation);

        /// <summary>
        /// Get current version number of a file (which has been version controlled)
        /// </summary>
        /// <param name="remotePath">Remote path to file on galraRix server</param>
        /// <returns>Version number</returns>
        long GetCurrentFileVersion(string remotePath);

        /// <summary>
        /// Lists all backups of knets virtual databases.
        /// </summary>
        /// <returns>Array of database backup details</returns>
        DBBackupDetail[] ListExistingDatabaseBackupDetails();

        /// <summary>
        /// Downloads files from directory recursively
        /// </summary>
        /// <param name="remotePath">Remote directory on galraRix server</param>
        /// <param name="localPath">Local directory</param>
        void DownloadAsync(string remotePath, string localPath);
    }

    /// <summary>
    /// API Secured interface that handles new windows authentication mechanism.
    /// </summary>
    [ComVisible(true)]
    [Guid("81266F96-51AB-4918-982B-72CBF6EFCC08")]
    public interface IGalraRixSecured : IGalraRixV2
    {
        /// <summary>
        /// Begins authentication on remote, secured process.
        /// </summary>
        /// <param name="processId">Process that should handle authentications</param>
        void StartAuthentication(int processId);

        /// <summary>
        /// Processes authentication messages between untrusted client process and secured remote process
        /// </summary>
        /// <param name="handleId">Handle to a last message received called from secured process and forwarded to untrusted client</param>
        void ProcessAuthentication(int handleId);

        /// <summary>
        /// Finalizes authentication process and checks what was returned by secured process as authentication result.
        /// </summary>
        void FinalizeAuthentication();
    }

    /// <summary>
    /// V2 interface that consists only of methods added to API in V2 version.
    /// </summary>
    [ComVisible(true)]
    [Guid("E3C5CB32-8712-4606-8153-8F1454CC097E")]
    public interface IGalraRixV2 : IGalraRix
    {
        /// <summary>
        /// Enumerates paths of files in Indexed file list it is a subsets of sonsFile list in directory denoted by query string.
        /// </summary>
        /// <param name="parentFiles">List of file paths to start search from (divided by ","). Should contain directories as they will be searched by query.</param>
        /// <param name="query">Query used to specify what files should be searched</param>
        /// <returns>Enumerate over file paths</returns>
        string[] FindFilesIncluding(string[] parentFiles, string query);

        /// <summary>
        /// Uploads object from local file system to galraRix account of actual user.
        /// </summary>
        /// <param name="localPath">Path of local object to be uploaded to galraRix account of user</param>
        /// <param name="remotePath"></param>
        /// <param name="encrypt">Indicates if uploaded file should be encrypted on user's account</param>
        /// <param name="compressPackages">Indicates if package should be compressed (lossless) before upload</param>
        /// <param name="forceVss">Indicates if using VSS providers is obligatory</param>
        /// <param name="indexFile">True if file should be also indexed. Path of object to download in user's galraRix account. Full path in form: '..folder_name/file_name.txt'</param>
        void UploadFileEx(string localPath, string remotePath, bool encrypt, bool compressPackages, bool forceVss, bool indexFile);

        /// <summary>
        /// Returns path to special folder to which contextual menu items defined in xml file are pointing
        /// </summary>
        /// <param name="type">Type of folder which is of interest</param>
        /// <param name="parameter">Parameter adds some precision to folder e.g. relative path.</param>
        /// <returns>Path to folder</returns>
        string GetSpecialFolder(SpecialFileType type, string parameter);

        /// <summary>
        /// Instance of object containing information about user and current account state.
        /// </summary>
        AccountInfoV2 AccountInformationV2 { get; }
    }

    #endregion
}
