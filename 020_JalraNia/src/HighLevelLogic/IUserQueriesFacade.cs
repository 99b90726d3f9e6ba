/*
 * Queries behind the GUI and shell: handles and descriptors for remote elements, local and remote
 * synchronization status, versions, database backup details, account data, change listeners and
 * connections to local sources. It extends ISimplifiedUserQueriesFacade and redeclares that
 * interface's members with the same signatures. Handles come in pairs on one
 * IFileSystemHandleReference: ObtainNamedHandle with CloseNamedHandle, and CreateListingProcess
 * with TerminateListingProcesses.
 */
using System;
using System.Collections.Generic;
using RalvoRix.Paths.LocalPaths;
using JalraNia.HighLevelLogic.GUI;
using JalraNia.FunctionalSubsystems.Crypt;
using JalraNia.FunctionalSubsystems.CachedFileSystem;

using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.RemoteCommunication;
using RalvoRix.Paths;

namespace JalraNia.HighLevelLogic
{
    public interface IUserQueriesFacade : ISimplifiedUserQueriesFacade
    {
        // default root and versioning
        bool IsVersioningAvailable { get; }

        // Used to prevent creation of remote empty directory if email was not confirmed.
        UserType LoggedUserType { get; }

        IFileSystemHandle GetRootHandle();
        IFileSystemHandle GetUserRootHandle();

        IBardLocalPath GetLocalPath(IBardVisualRemotePath remotePath);

        // MicrosoftMenuExtension (version menu)
        ICollection<IRemoteFileVersionData> GetFileVersions(InternalPath idPath);
        /// <summary>
        /// Versions can be read by InternalPath without a GUI context, or by visual remote path
        /// with one. Both return IRemoteFileVersionData, the type DownloadPreviousVersion accepts.
        /// </summary>
        ICollection<IRemoteFileVersionData> GetFileVersions(IBardVisualRemotePath remotePath, GuiProviderContext guiCtx);

        // notification support
        IUserMessage GetNextUserMessage();
        

        // database
        ICollection<IRemoteDBBackupDetail> GetAllDBBackupDetails();

        
        
        /// <summary>
        /// Maps a numeric file id back to a visual remote path.
        /// </summary>
        IBardVisualRemotePath GetFileRemotePath(long fileId);
        /// <summary>
        /// Three ways to reach an IExtendedElementDescriptor: by InternalPath, by an open
        /// IFileSystemHandle, or by a path together with an already known IFileSystemElement.
        /// </summary>
        IExtendedElementDescriptor GetElementDescriptor(InternalPath idPath);
        IExtendedElementDescriptor GetElementDescriptor(IFileSystemHandle handle);
        IExtendedElementDescriptor GetElementDescriptor(IBardVisualRemotePath path, IFileSystemElement element);


        //sychronized? ivon menu
        bool IsSynchronized(IBardLocalPath localPath);
        bool IsSynchronizationRoot(IBardVisualRemotePath remotePath);
        /// <summary>
        /// These have the same signatures as in ISimplifiedUserQueriesFacade, so one public method
        /// of each signature implements both. The result can also be Error, a value of its own
        /// beyond the three two-way states.
        /// </summary>
        TwoWayStatus GetTwoWayStatus(IBardVisualRemotePath remotePath);
        TwoWayStatus GetTwoWayStatus(IBardLocalPath localPath);

        // Database Backup
        bool IsDatabaseFile(long fileId);
        IRemoteDatabaseFileData GetDatabaseBackupFile(long fileId);
        IRemoteDatabaseBackupDetails GetDatabaseBackupDetails(long backupId);
        /// <summary>
        /// Database backups can be looked up by backup id or by server and database name.
        /// GetDatabaseBackupId returns a nullable long, so callers handle null before using it.
        /// </summary>
        IRemoteDatabaseBackupDetails GetDatabaseBackupDetails(string servName, string dbName);
        long? GetDatabaseBackupId(string servName, string dbName);
        /// <summary>
        /// Synchronization checks by visual remote path; IsSynchronized also has a local-path
        /// overload above.
        /// </summary>
        bool IsSynchronized(IBardVisualRemotePath remotePath);
        bool GetRemoteSynchronizationStatus(IBardVisualRemotePath remotePath);
        bool HasSynchronizedChildren(IBardVisualRemotePath remotePath);
        bool IsSynchronizedByMe(IBardVisualRemotePath remotePath);

        /// <summary>
        /// Nullable result: callers check HasValue before using the root id.
        /// </summary>
        long? GetSynchronizationParentRootNode(long fileId);
        bool HasIgnoredParent(IBardLocalPath localPath);

        /// <summary>
        /// Registers a CacheChangedCallback with a wakeup frequency, AlwaysOnChange (alias
        /// Immediate) or DeferredCalls (alias EachFiveSeconds). Each call receives a batch of
        /// ICacheChangeDescription.
        /// </summary>
        void AddChangeListener(CacheChangedCallback listener, ListenerWakeupFrequency wakeupFrequency);
        /// <summary>
        /// Handles by InternalPath here and by visual remote path below; GetFileSystemHandle
        /// further down takes the same remote path type.
        /// </summary>
        IFileSystemHandle ObtainFileSystemHandle(InternalPath idPath);

        IFileSystemHandle ObtainFileSystemHandle(IBardVisualRemotePath remotePath);

        // methods needed by shell extension projects ...
        void NotifySharingStatusChange(InternalPath idPath);
        void NotifyChangeInNotSharingParent(IBardVisualRemotePath path);

        /// <summary>
        /// CloseNamedHandle takes only the reference, so the reference passed to ObtainNamedHandle
        /// is what a caller keeps in order to close it.
        /// </summary>
        IFileSystemHandle ObtainNamedHandle(IFileSystemHandleReference referenceBase, InternalPath idPath);
        void CloseNamedHandle(IFileSystemHandleReference referenceBase);


        // tak dla prostoty chyba zostawie mimo, ze jest nieco redundantne 
        IExtendedFileStatus GetItemLocalStatus(IBardLocalPath path);
        /// <summary>
        /// Status of an item by InternalPath. The local counterpart above takes an IBardLocalPath,
        /// and both return IExtendedFileStatus.
        /// </summary>
        IExtendedFileStatus GetItemRemoteStatus(InternalPath idPath);

        // methods needed by restore from shell extension projects ...
        IBardVisualRemotePath GetDefaultRecoveryPath(InternalPath rootToRestore);

        // methods needed by new core structure gui ...
        void Terminate();

        ISynchronizedElement GetSynchronizedElement(IBardVisualRemotePath path);

        ISynchronizationRoot FindRootOfIgnored(IBardLocalPath localPath);

        bool IsExists(IBardVisualRemotePath remotePath);
        IFileSystemHandle GetFileSystemHandle(IBardVisualRemotePath remotePath);

        void Shutdown();

        /// <summary>
        /// Returns the local path as a string rather than an IBardLocalPath, unlike GetLocalPath
        /// above.
        /// </summary>
        string GetSynchronizedElementLocalPath(IBardVisualRemotePath remotePath);

        //methods needed for menu_ext project

        System.Threading.WaitHandle CreateListingProcess(IFileSystemHandleReference reference, ShellListingProcessType type);
        /// <summary>
        /// CreateListingProcess returns a WaitHandle a caller can wait on;
        /// TerminateListingProcesses takes the same reference.
        /// </summary>
        void TerminateListingProcesses(IFileSystemHandleReference reference);

        /// <summary>
        /// These have the same two shapes as ISourceAccessManager.CreateConnection. Each returned
        /// ISourceConnection is IDisposable and belongs to the caller.
        /// </summary>
        JalraNia.FunctionalSubsystems.WorkingCopies.ISourceConnection CreateConnection(IBardLocalPath localPath);
        JalraNia.FunctionalSubsystems.WorkingCopies.ISourceConnection CreateConnection(IBardLocalPath localPath, 
            FunctionalSubsystems.CredentialsStore.Credentials credentials);

        /// <summary>
        /// Groups and subusers each pair a getter with a Refresh call that returns nothing.
        /// </summary>
        ICollection<String> GetAccountGroups();
        void RefreshAccountGroups();

        ICollection<String> GetAccountSubusers();
        void RefreshAccountSubusers();
        
        //File Permissions
        IFilePermissions GetFilePermissions(IFileSystemHandle handle);

        IAccount GetAccountInfo();
        void RefreshAccountInfo();

        bool IsTwoWaySynchronizationRoot(IBardVisualRemotePath remotePath);

	    /// <summary>
	    /// Takes a collection of paths to search and a query string, and returns the matching
	    /// visual remote paths.
	    /// </summary>
	    ICollection<IBardVisualRemotePath> FindFilesIncluding(ICollection<IBardVisualRemotePath> where, string query);

        /// <summary>
        /// Looks up a special folder by SpecialFileType, plus a string parameter.
        /// </summary>
        IBardVisualRemotePath GetSpecialFolder(SpecialFileType specialFileType, String parameter);
    }
    
    /// <summary>
    /// Kinds of shell listing. The aliases share values: ListFiles and Files equal ListingFiles
    /// (0), so a switch cannot list both an alias and its target as case labels.
    /// </summary>
    public enum ShellListingProcessType
    {
        ListingFiles, ListingSubdirectories,
        // Names the callers use for the same two kinds.
        ListFiles = ListingFiles, Files = ListingFiles,
        ListDirectories = ListingSubdirectories, Directories = ListingSubdirectories
    }

    /// <summary>
    /// Frequencies for AddChangeListener. Immediate is 0 like AlwaysOnChange, and EachFiveSeconds
    /// is 1 like DeferredCalls.
    /// </summary>
    public enum ListenerWakeupFrequency
    {
        AlwaysOnChange, DeferredCalls,
        // Names the callers use for the same two frequencies.
        Immediate = AlwaysOnChange, EachFiveSeconds = DeferredCalls
    }

    /// <summary>
    /// The values are NotTwoWay 0, TwoWayRoot 1, TwoWayDescendant 2 and Error 3. RootOrDescendant
    /// equals TwoWayDescendant, 2, so comparing a status to it matches descendants and not
    /// TwoWayRoot.
    /// </summary>
    public enum TwoWayStatus
    {
        NotTwoWay, TwoWayRoot, TwoWayDescendant,
        // A state the callers name of its own, and their names for the same states.
        Error,
        Off = NotTwoWay, RootOrDescendant = TwoWayDescendant,
        // The shell's names for the root and for an element below it (019 TwoWayStatusCheck).
        OnlyInDTK = TwoWayRoot, DTKAndCloud = TwoWayDescendant
    }
}
