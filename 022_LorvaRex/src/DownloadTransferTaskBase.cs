/*
 * Downloads one remote file-system element to a local path as a single attempt of a retrying rsync
 * transfer task. TrySingleTransfer fetches the remote element and builds a FileInfo or
 * DirectoryInfo for the target. It then settles how to treat any existing local item. For a file
 * it runs the download action the subclass builds and copies the remote timestamp and attributes;
 * for a directory it leaves the decision to the subclass's ConfirmDownloadOverwrite. The remote
 * element is kept in a field that GetLocalFileSystemInfo and CheckApproachToLocalFile read, so it
 * must be fetched before they run. The first approach chosen is remembered across attempts.
 */
using System;
using RalvoRix.Paths;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using LorvaRex;
using LorvaRex.RSync;
using LorvaRex.RSync.TransferRates;
using JalraNia.HighLevelLogic;
using JalraNia.HighLevelLogic.GUI;
using JalraNia.RemoteCommunication.Actions;
using LorvaRex.TransferTasks;
using System.IO;
using JalraNia.HighLevelLogic.SynchronizationDatabaseWrapper;
using JalraNia.FunctionalSubsystems.Crypt;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.HighLevelLogic.Exceptions;
using JalraNia;
using Utils;
using RSyncLib.Exceptions;
using JalraNia.RemoteCommunication.Actions.Modify;

internal abstract class DownloadTransferTaskBase : RsyncTransferTask, IDownloadTransferTask
{
    private readonly ISimplifiedUserQueriesFacade _simplifiedUserQueriesFacade;
    private readonly IGuiDispatcher _guiDispatcher;
    private readonly IDownloadOverwriteDecisionProvider _overwriteDecisionProvider;
    private GuiProviderContext _guiProviderContext;
    /// <summary>
    /// Set at the start of each TrySingleTransfer call and null before the first one.
    /// </summary>
    private IFileSystemElement _remoteFileSystemElement;

    protected abstract bool ConfirmDownloadOverwrite(string localPath, ApproachToLocalFileOnDownload approach);

    protected abstract IRemoteAction CreateDownloadAction(long fseid, string localPath, DownloadActionFileOpenMode mode, EncryptionType encryption);

    public DownloadTransferTaskBase(
        IBardVisualRemotePath remotePath,
        IBardLocalPath localPath,
        IDownloadOverwriteDecisionProvider overwriteDecisionProvider,
        ISimplifiedUserQueriesFacade simplifiedUserQueriesFacade,
        IInternetConnectionChronServant synchronizationHandler,
        ISynchronizationDatabaseHandlesManager synchronizationDatabaseHandler,
        IGuiDispatcher guiDispatcher,
        GuiProviderContext userContext,
        TransferAction direction,
        int attemptsLeft,
        IUploadTasksStatistics tasksStatistics,
        ILoggedUserContext userContext2)
        : base(localPath, remotePath, direction, synchronizationHandler, synchronizationDatabaseHandler, tasksStatistics, userContext2, attemptsLeft, userContext, GlobalTransferRates.Download)
    {
        _simplifiedUserQueriesFacade = simplifiedUserQueriesFacade;
        _guiDispatcher = guiDispatcher;
        _overwriteDecisionProvider = overwriteDecisionProvider;
        _guiProviderContext = userContext;
    }

    protected ISimplifiedUserQueriesFacade GetUserQueries()
    {
        return _simplifiedUserQueriesFacade;
    }

    protected IGuiDispatcher GetGuiDispatcher()
    {
        return _guiDispatcher;
    }

    protected GuiProviderContext GetGuiContext()
    {
        return _guiProviderContext;
    }

    /// <summary>
    /// Reading the token always throws, so callers must not ask a download task for one.
    /// </summary>
    public override ITransferToken Token
    {
        get { throw new NotSupportedException("This task is token-agnostic."); }
    }

    public override bool NeedsNewSession
    {
        get { return false; }
    }

    protected override void TrySingleTransfer()
    {
        try
        {
            // The handle is disposed as soon as the element is read; the element itself is kept
            // for the rest of the attempt.
            IFileSystemHandle fsHandle = GetUserQueries().ObtainFileSystemHandle(RemotePath);
            using (fsHandle)
            {
                _remoteFileSystemElement = fsHandle.GetElement();
            }

            FileSystemInfo targetSystemInfo = GetLocalFileSystemInfo();

            string preprocessedLocalPath = targetSystemInfo.FullName;

            // On a retry this returns the approach remembered from the first attempt, with Rewrite
            // turned into AppendContent.
            ApproachToLocalFileOnDownload approach = ResolveLocalFileApproach(targetSystemInfo);
            
            if (_remoteFileSystemElement is IFile)
            {
                DownloadActionFileOpenMode mode;
                // Maps the approach to how the download action opens the local file. Cancel stops
                // the task without transferring. Overwrite deletes the local item and also stops
                // without downloading. Any other value throws.
                switch (approach)
                {
                    case ApproachToLocalFileOnDownload.Rewrite:
                        mode = DownloadActionFileOpenMode.ExistingNotTruncatedFile;
                        break;
                    case ApproachToLocalFileOnDownload.AppendContent:
                        mode = DownloadActionFileOpenMode.TruncatedFile;
                        break;
                    case ApproachToLocalFileOnDownload.Cancel:
                    {
                        Stop();
                        return;
                    }
                    case ApproachToLocalFileOnDownload.Overwrite:
                    {
                        targetSystemInfo.Delete();
                        Stop();
                        return;
                    }
                    default:
                        throw new InvalidOperationException();
                }
                // DatabaseId is read with Value, so a remote element without an id makes this
                // throw before any action is created.
                CurrentlyProcessedRSyncAction = CreateDownloadAction(_remoteFileSystemElement.DatabaseId.Value, preprocessedLocalPath, mode, _remoteFileSystemElement.Encryption);

                // Metadata is applied only after the action has written the file, so the download
                // itself does not leave its own write time on the file.
                PerformRSyncAction();
                ApplyFileMetadata(preprocessedLocalPath, _remoteFileSystemElement);
            }
            else
            {

                // For a directory no download action runs here; a false answer from the subclass
                // stops the task.
                if (!ConfirmDownloadOverwrite(preprocessedLocalPath, approach))
                {
                    Stop();
                    return;
                }
            }
            OnCompletedSuccessfully();
        }
        catch (ActionFailedException ex)
        {
            Logger.WriteException(_userContext, ex);
            bool deleted = false;
            while (!deleted)
            {
                IgnoreRetryCancelResult answer = GetGuiDispatcher().GetGui(_guiProviderContext).ShowUnableToDeleteFileDialog();
                
                switch (answer)
                { 
                    case(IgnoreRetryCancelResult.Cancel):
                    {
                        OnCompletedAbnormally();
                        return;
                    }
                    case(IgnoreRetryCancelResult.Retry):
                    {
                        try
                        {
                            // Errors are swallowed so a failed retry leaves deleted false and
                            // shows the dialog again.
                            File.Delete(ex.GetMessage());
                            deleted = true;
                        }
                        catch { }
                        break;
                    }
                    default:
                        throw new NotSupportedException();
                }
            }
            OnCompletedSuccessfully();
        }
        catch (Exception ex)
        {
            // Any other failure is stored so it can be read through ITransferTask.LastException,
            // then propagates.
            LastException = ex;
            throw;
        }
    }

    protected override bool UserCancelled
    {
        // The cancellation state comes from the overwrite decision provider rather than from this
        // task.
        get { return _overwriteDecisionProvider.UserCancelled; }
    }

    protected override IDisposable AcquireVirtualFilesystemLock()
    {
        // The lock covers this remote path; disposing the returned object releases it.
        return SynchHandlesManager.AcquireDownloadTransferLock(RemotePath);
    }

    /// <summary>
    /// An existing local item decides the result: a file yields FileInfo and a directory yields
    /// DirectoryInfo. If nothing exists, the kind of the remote element decides through the
    /// visitor. The result stays null if the visitor calls neither delegate.
    /// </summary>
    protected FileSystemInfo GetLocalFileSystemInfo()
    {
        string localPath = LocalPath.FullPath;
        if (File.Exists(localPath))
        {
            return new FileInfo(localPath);
        }
        if (Directory.Exists(localPath))
        {
            return new DirectoryInfo(localPath);
        }
        FileSystemInfo result = null;
        _remoteFileSystemElement.Accept(new FSEVisitor(delegate(IFile x) { result = new FileInfo(localPath); }, delegate(IDirectory x) { result = new DirectoryInfo(localPath); }));
        return result;
    }

    /// <summary>
    /// Holds the first approach resolved, so later attempts reuse it instead of asking again.
    /// </summary>
    private ApproachToLocalFileOnDownload? _checkedApproach = null;
    protected virtual ApproachToLocalFileOnDownload ResolveLocalFileApproach(FileSystemInfo targetSystemInfo)
    {
        ApproachToLocalFileOnDownload approach = CheckApproachToLocalFile(targetSystemInfo);
        _checkedApproach = approach;
        return approach;
    }

    /// <summary>
    /// Example: on the first attempt the user picks Rewrite and it is stored; on the second attempt
    /// AppendContent comes back, while any other stored value is returned unchanged. On the first
    /// call, if the local item exists and its kind differs from the remote element's, the error is
    /// logged, posted to the GUI and Cancel is returned without asking. Otherwise the provider is
    /// asked, using its file or folder variant by remote kind.
    /// </summary>
    private ApproachToLocalFileOnDownload CheckApproachToLocalFile(FileSystemInfo localElement)
    {
        if (localElement == null)
        {
            throw new ArgumentNullException("localElement");
        }

        if (_checkedApproach.HasValue)
        {
            if (_checkedApproach.Value == ApproachToLocalFileOnDownload.Rewrite)
            {
                return ApproachToLocalFileOnDownload.AppendContent;
            }
            return _checkedApproach.Value;
        }

        bool isNewItemAFile = localElement is FileInfo;
        bool isOldItemAFile = _remoteFileSystemElement is IFile;

        // The kind check applies only to a local item that exists; a missing one goes straight to
        // the provider.
        if (localElement.Exists && isNewItemAFile != isOldItemAFile)
        {
            Exception ex;
            if (isNewItemAFile)
            {
                ex = new FileWithDirectoryOverwriteAttemptException(localElement.FullName, RemotePath.ProjectionPath);
            }
            else
            {
                ex = new DirectoryWithFileOverwriteAttemptException(localElement.FullName, RemotePath.ProjectionPath);
            }

            Logger.WriteException(_userContext, ex);
            _guiDispatcher.GetGui(_guiProviderContext).PostBackgroundMessage(ex, CollectedError.Subsystem.FileTransfers);
            return ApproachToLocalFileOnDownload.Cancel;
        }
        if (isOldItemAFile)
        {
            return _overwriteDecisionProvider.CheckApproachToLocalFile(localElement, _guiProviderContext);
        }
        return _overwriteDecisionProvider.CheckApproachToLocalFolder(localElement, _guiProviderContext);
    }

    /// <summary>
    /// The write time is set only when the remote element carries a local modification date; the
    /// attributes are always copied.
    /// </summary>
    protected virtual void ApplyFileMetadata(string path, IFileSystemElement fse)
    {
        if (fse.LocalModificationDate.HasValue)
        {
            File.SetLastWriteTime(path, fse.LocalModificationDate.Value);
        }
        FileInfo result = new FileInfo(path);
        result.Attributes = fse.Attributes;
    }

    /// <summary>
    /// Directory counterpart of ApplyFileMetadata, with the same rule for the date and the
    /// attributes.
    /// </summary>
    protected static void ApplyDirectoryMetadata(string path, IFileSystemElement fse)
    {
        if (fse.LocalModificationDate.HasValue)
        {
            Directory.SetLastWriteTime(path, fse.LocalModificationDate.Value);
        }
        DirectoryInfo result = new DirectoryInfo(path);
        result.Attributes = fse.Attributes;
    }

    /// <summary>
    /// The explicit interface member exposes the LastException that the catch block stores.
    /// </summary>
    Exception ITransferTask.LastException
    {
        get { return LastException; }
    }

}
