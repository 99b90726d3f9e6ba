/*
 * Uploads one local file or folder to a remote folder. It extends the rsync-based transfer base
 * and fills in a single attempt, TrySingleTransfer. Each attempt reads the remote parent and any
 * child with the same name, checks that writing is allowed, and then decides between overwriting
 * and adding. A subclass supplies the concrete action through the two abstract factories, and the
 * base's PerformRSyncAction runs it. Locked files, exceeded quota and hash mismatches restart the
 * loop within the limits held in this instance's fields. Outcomes are written to the
 * synchronization database only for Resynchronize tasks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using RalvoRix.Paths;
using JalraNia.CrashRecovery;
using JalraNia.FunctionalSubsystems;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.FunctionalSubsystems.Crypt;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.FunctionalSubsystems.WorkingCopies;
using JalraNia.HighLevelLogic;
using JalraNia.HighLevelLogic.GUI;
using JalraNia.HighLevelLogic.Exceptions;
using JalraNia.HighLevelLogic.SynchronizationDatabaseWrapper;
using JalraNia.RemoteCommunication;
using JalraNia.RemoteCommunication.Actions.Upload;
using JalraNia.RemoteCommunication.Exceptions;
using JalraNia.RemoteCommunication.Exceptions.RemoteFileSystemExceptions;
using JalraNia.RemoteCommunication.Exceptions.RSyncExceptions;
using JalraNia.FunctionalSubsystems.TransferTaskMangement.WorkingCopies.Exceptions;
using LorvaRex.RSync.TransferRates;
using Utils;

namespace LorvaRex.TransferTasks
{
    public abstract class BaseUploadTransferTask : RsyncTransferTask, ITransferTask, IUploadTransferTask
    {
        /// <summary>
        /// The local source. It is refreshed at the start of every attempt, before its Status is
        /// read to tell a file from a folder.
        /// </summary>
        protected readonly IFSInfo _localElement;
        protected readonly ISimplifiedUserQueriesFacade _userQueriesFacade;
        private readonly IGuiDispatcher _guiProvider;
        private readonly ITransferToken _token;
        private readonly IUploadOverwriteDecisionProvider _uploadOverwriteDecisionProvider;

        /// <summary>
        /// Filled on the first read of SizeOnCreation and returned unchanged after that.
        /// </summary>
        private long? _sizeOnCreation;
        /// <summary>
        /// The remote parent's revision as read just before the action is built.
        /// </summary>
        protected long ParentRevisionBefore;
        /// <summary>
        /// Once set true, a later pass of the restart loop skips the user prompt in CheckOverwrite,
        /// so the user is asked at most once.
        /// </summary>
        protected bool _shouldOverwrite;
        protected bool _wasExisting;
        /// <summary>
        /// Start of the current window of file-locked failures. MinValue means no lock has been
        /// seen yet.
        /// </summary>
        private System.DateTime _firstFileLockedExceptionCheck = System.DateTime.MinValue;
        /// <summary>
        /// 2 * 1024 * 1024 = 2097152 bytes, the limit used by NeedsNewSession.
        /// </summary>
        private const int VersioningMaxSizeForTrivialEncription = 2 * 1024 * 1024; // 2MB
        /// <summary>
        /// Time of the most recent file-locked failure. It decides whether the 30-second gap that
        /// restarts the lock window has passed.
        /// </summary>
        private DateTime LastFileLockedException = DateTime.MinValue;
        /// <summary>
        /// A lifetime budget, never reset, so a task gets at most three restarts after hash
        /// mismatches across all its attempts.
        /// </summary>
        private int retriesAfterFileHashFail = 3;

        protected BaseUploadTransferTask(IFSInfo localElement, CymeVelVisualRemotePath remoteFolder, string remoteName, TransferAction transferAction, IUploadOverwriteDecisionProvider uploadOverwriteDecisionProvider, IInternetConnectionChronServant retryManager, ISimplifiedUserQueriesFacade queriesManager, ISynchronizationDatabase synchronizationDatabase, IGuiDispatcher guiProvider, ISynchronizationDatabaseHandlesManager synchDbHandlesManager, ITransferToken token, int trialNumber, RemoteFileDescription remoteFileDescription, bool forceVSS, ITransferGroup transferGroup, IUploadTasksStatistics statistics, ILoggedUserContext context) :
            base(localElement.LocalPath, remoteFolder.Combine(remoteName), transferAction, retryManager, synchDbHandlesManager, statistics, context, trialNumber, guiContext: transferGroup.GuiContext, transferRate: GlobalTransferRates.Upload)
        {
            if (localElement == null)
                throw new ArgumentNullException("localElement");
            if (uploadOverwriteDecisionProvider == null)
                throw new ArgumentNullException("uploadOverwriteDecisionProvider");
            if (queriesManager == null)
                throw new ArgumentNullException("queriesManager");
            if (synchronizationDatabase == null)
                throw new ArgumentNullException("synchronizationDatabase");
            if (remoteFolder == null)
                throw new ArgumentNullException("remoteFolder");
            _localElement = localElement;
            _uploadOverwriteDecisionProvider = uploadOverwriteDecisionProvider;
            _userQueriesFacade = queriesManager;
            QuotaExceeded = new ThreadSafeEventWrapper<QuotaExceededEventArgs>();
            SynchronizationDatabase = synchronizationDatabase;
            RemotePathToParent = remoteFolder;
            _guiProvider = guiProvider;
            _token = token;
            // Encryption may later be reassigned on this object to match an existing versioned
            // element, so the task keeps the result of Clone rather than the caller's reference.
            RemoteFileDescription = (RemoteFileDescription)remoteFileDescription.Clone();
            ForceVSS = forceVSS;
            TransferGroup = transferGroup;
        }

        protected abstract IUploadRemoteAction CreateAddNewElementUploadAction(long parentDir, IFSInfo localElement, bool isFolder);
        protected abstract IUploadRemoteAction CreateOverwriteUploadAction(IFileSystemElement existingElement, IFSInfo localElement, bool isFolder);

        protected ISynchronizationDatabase SynchronizationDatabase { get; private set; }

        public bool ForceVSS { get; private set; }
        public RemoteFileDescription RemoteFileDescription { get; private set; }

        public CymeVelVisualRemotePath RemotePathToParent { get; private set; }

        /// <summary>
        /// Folders report 0. For files the current length is read on every call, so it can throw if
        /// the file is gone.
        /// </summary>
        public override long Size { get { return _localElement.Status == LocalElementStatus.File ? _localElement.Length : 0; } }
        public override long SizeOnCreation
        {
            get
            {
                // Only the first successful read is cached. For example, a 5 MB file keeps
                // reporting 5242880 bytes even if it grows later.
                if (_sizeOnCreation.HasValue)
                    return _sizeOnCreation.Value;
                try
                {
                    _sizeOnCreation = Size;
                }
                catch (FileNotFoundException)
                {
                    // A file that has vanished counts as size 0 and is cached that way, so the
                    // exception is not raised again.
                    _sizeOnCreation = 0;
                }
                return _sizeOnCreation.Value;
            }
        }

        public override ITransferToken Token { get { return _token; } }

        public override bool NeedsNewSession
        {
            get
            {
                // Unencrypted uploads never need a new session, whatever their size.
                if (RemoteFileDescription.Encryption == EncryptionType.None)
                    return false;
                try
                {
                    // A 3 MB encrypted file gives 3145728 > 2097152, so true. A 1 MB encrypted
                    // file gives false.
                    return Size > VersioningMaxSizeForTrivialEncription;
                }
                catch
                {
                    // If the size cannot be read, a new session is requested.
                    return true;
                }
            }
        }

        public ITransferGroup TransferGroup { get; private set; }

        protected DateTime LastModificationTime { get; set; }

        public string Hashsum { get; private set; }

        public ThreadSafeEventWrapper<QuotaExceededEventArgs> QuotaExceeded { get; private set; }

        #region Main method

        protected override void TrySingleTransfer()
        {
            IDirectory overwriteCandidate = null;
            Logger.WriteText(_userContext, "UploadTransferTask for {0} started executing", LocalPath);
            IFileSystemElement existingElement = null;
            // SuggestCreatingRecoveryInfo skips Resynchronize tasks, so their recovery info is
            // created here on the first attempt instead.
            if (Action == TransferAction.Resynchronize)
                if (CrashRecoveryInfo == null)
                    InitializeNewRecoveryInfo();
            LastException = null;
            try
            {
                TestHandle.WriteLong(Size);
                TestHandle.WriteLap();
                // Refreshed so that Status and Length reflect the disk now and not the values from
                // when the task was queued.
                _localElement.Refresh();
                TestHandle.WriteLap();
                bool restart;
                do
                {
                    try
                    {
                        using (IFileSystemHandle parentHandle = _userQueriesFacade.ObtainFileSystemHandle(RemotePathToParent))
                        {
                            TestHandle.WriteLap();
                            // With two-way status Off, the parent is read from cached data.
                            // Otherwise it is fetched from the server.
                            var isSecretTransfer = _userQueriesFacade.GetTwoWayStatus(RemotePath) == TwoWayStatus.Off;
                            var refreshPriority = isSecretTransfer ? RefreshPriority.PreferCachedData : RefreshPriority.ForceRefetch;
                            overwriteCandidate = (IDirectory)parentHandle.GetElement(refreshPriority);
                            TestHandle.WriteLap();
                            // Looks up a remote child with the same file name. Null means the
                            // upload adds a new element.
                            existingElement = parentHandle.GetChildIfExists(RemotePath.GetFileName());
                            TestHandle.WriteLap();
                            ParentRevisionBefore = overwriteCandidate.Revision;
                            // A synchronized parent accepts plain uploads only when two-way status
                            // is Off and the task is not a Resynchronize. Otherwise the user is
                            // told, the task is stopped, and the method returns without uploading.
                            if (overwriteCandidate.IsSynchronized && Action != TransferAction.Resynchronize && isSecretTransfer)
                            {
                                var ex = new Exception(Language.Resource.TT_AddingNormalElementToSynchronizedFolder);
                                Logger.WriteException(_userContext,ex);
                                _guiProvider.GetGui(GuiContext).PostBackgroundMessage(ex, CollectedError.Subsystem.CymeVel);
                                Stop();
                                return;
                            }
                            // Virtual parents and parents without write privilege end the task in
                            // the same way, with a message and Stop.
                            if (overwriteCandidate.IsVirtualElement || !overwriteCandidate.HasWritePrivilege)
                            {
                                var ex = new Exception(Language.Resource.TT_NoWritePrivilage);
                                Logger.WriteException(_userContext,ex);
                                _guiProvider.GetGui(GuiContext).PostBackgroundMessage(ex, CollectedError.Subsystem.CymeVel);
                                Stop();
                                return;
                            }
                        }
                    }
                    catch (RemoteFileSystemException ex)
                    {
                        TransferGroup.Log.Log(LogEventType.Failure, LocalPath, TransferEventIds.CannotObtainRemoteDataForParentElement, ex.ToString());
                        // The wrapped exception reaches the outer catch-all. There it is recorded,
                        // written as a failure for Resynchronize tasks, and rethrown.
                        throw new FileParentNotFoundException(string.Format(Language.Resource.UTT_ParentPathNotExists, _localElement.LocalPath.FullPath, RemotePathToParent), ex);
                    }

                    bool isFolder = _localElement.Status == LocalElementStatus.Folder;
                    // Cleared on every pass. Only the lock, quota and hash handlers below set it
                    // again to repeat the loop.
                    restart = false;
                    IUploadRemoteAction action;
                    try
                    {
                        if (existingElement != null)
                        {
                            {
                                _wasExisting = true;
                                // CheckOverwrite reads _shouldOverwrite itself. On a restarted
                                // pass the earlier true result short-circuits the prompt.
                                _shouldOverwrite = CheckOverwrite(_localElement, existingElement);
                                if (!_shouldOverwrite)
                                {
                                    Stop();
                                    return;
                                }
                                // A versioned remote file keeps its own encryption. The upload
                                // switches to it and tells the user.
                                if (existingElement.IsVersioned && RemoteFileDescription.Encryption != existingElement.Encryption)
                                {
                                    RemoteFileDescription.Encryption = existingElement.Encryption;
                                    CollectedError error = new CollectedError(Language.Resource.OverwriteVersionedFileWithDifferentEncryptionMessage);
                                    _guiProvider.GetGui(GuiContext).PostUserMessage(error);
                                }
                                TestHandle.WriteLap();
                                action = CreateOverwriteUploadAction(existingElement, _localElement, isFolder);
                            }
                        }
                        else
                        {
                            _wasExisting = false;
                            // Nullable.Value throws InvalidOperationException when the parent has
                            // no database id. The catch-all below logs it and rethrows it.
                            action = CreateAddNewElementUploadAction(overwriteCandidate.DatabaseId.Value, _localElement, isFolder);
                        } 
                    }
                    catch (UnableToCreateWorkingCopyException ex)
                    {
                        TransferGroup.Log.LogTranslated(ex, LocalPath);
                        Logger.WriteException(_userContext, ex);
                        _guiProvider.GetGui(GuiContext).PostBackgroundMessage(ex, CollectedError.Subsystem.CymeVel);
                        UpdateDatabaseInfo(_localElement, null, false);
                        OnCompletedAbnormally();
                        return;
                    }
                    catch (Exception ex)
                    {
                        Logger.WriteException(_userContext,ex);
                        TransferGroup.Log.LogTranslated(ex, LocalPath);
                        throw;
                    }

                    TestHandle.WriteLap();

                    try
                    {
                        try
                        {
                            LastException = null;
                            // Must be assigned before PerformRSyncAction, which runs whatever
                            // action is stored here.
                            CurrentlyProcessedRSyncAction = action;
                            PerformRSyncAction();
                            TestHandle.WriteLap();
                            TransferGroup.Log.Log(LogEventType.None, LocalPath, TransferEventIds.TransferSucceeded, new TransferEventTimeDetails(LastModificationTime));
                            // Hashsum must be set before LogActionResult, because UpdateHashum
                            // stores this value in the database.
                            Hashsum = action.SentHashSum;
                            LogActionResult(_localElement, action);
                        }
                        catch (FileLockedException)
                        {
                            // On the first lock both timestamps start at now. That keeps the
                            // 30-second check from measuring against DateTime.MinValue.
                            if (_firstFileLockedExceptionCheck == DateTime.MinValue)
                                _firstFileLockedExceptionCheck = DateTime.Now;
                            if (LastFileLockedException == DateTime.MinValue)
                                LastFileLockedException = DateTime.Now;
                            // A gap of more than 30 seconds since the previous lock starts a new
                            // 120-second window. For example, locks at 0 s and then 40 s reset the
                            // start to 40 s.
                            if (TimeElapsedFromLastFileLockedExceptionCheck > TimeSpan.FromSeconds(30))
                                _firstFileLockedExceptionCheck = DateTime.Now;
                            LastFileLockedException = DateTime.Now;
                            // Retries every 3 seconds while the window is under 120 seconds old.
                            // After that the exception goes to the outer handlers.
                            if (ShouldRetryTransferOnFileLocked)
                            {
                                restart = true;
                                Thread.Sleep(3000);
                            }
                            else
                                throw;
                        }
                        catch (QuotaExceededException)
                        {
                            // Subscribers to QuotaExceeded decide whether to retry by setting
                            // Restart on these args.
                            QuotaExceededEventArgs args = new QuotaExceededEventArgs();
                            args.GuiContext = GuiContext;
                            QuotaExceeded.Raise(this, args);
                            restart = args.Restart;
                            TransferGroup.Log.Log(LogEventType.Failure, LocalPath, TransferEventIds.QuotaExceeded);
                            if (!restart)
                            {
                                Stop();
                                return;
                            }
                        }
                        catch (FileHashInconsistentException)
                        {
                            // Three mismatches restart the loop. The fourth is rethrown.
                            if (ShouldRetryOnFileHashFail())
                                restart = true;
                            else
                                throw;
                        }
                    }
                    catch (IOException outerEx)
                    {
                        TransferGroup.Log.Log(LogEventType.Failure, LocalPath, TransferEventIds.LocalFileAccessProblem, outerEx.ToString());
                        Logger.WriteException(_userContext,outerEx);
                        // A local I/O problem marks the task as omitted. Because restart is false,
                        // the loop and the method end without rethrowing.
                        OnOmitted();
                    }
                    catch (TransferCancelledException)
                    {
                        TransferGroup.Log.Log(LogEventType.Information, LocalPath, TransferEventIds.UserCancelledTransfer);
                        // The task is reported as completed before the rethrow. The rethrown
                        // exception then also passes through the outer catch-all below.
                        OnCompletedSuccessfully();
                        throw;
                    }
                } while (restart);
            }
            catch (FileMissingException ex)
            {
                TransferGroup.Log.LogTranslated(ex, LocalPath);
                Logger.WriteException(_userContext,ex);
                OnCompletedAbnormally();
            }
            catch (DirectoryMissingException ex)
            {
                TransferGroup.Log.LogTranslated(ex, LocalPath);
                Logger.WriteException(_userContext,ex);
                OnCompletedAbnormally();                
            }
            catch (PathAccessException ex)
            {
                TransferGroup.Log.LogTranslated(ex, LocalPath);
                Logger.WriteException(_userContext,ex);
                // If the path error comes from a missing file or folder, the GUI message and the
                // database failure record are skipped. The task still ends abnormally and the
                // exception is rethrown.
                if (!(ex.InnerException is FileMissingException || ex.InnerException is DirectoryMissingException))
                {
                    _guiProvider.GetGui(GuiContext).PostBackgroundMessage(ex, CollectedError.Subsystem.CymeVel);
                    UpdateDatabaseInfo(_localElement, null, false);
                }
                OnCompletedAbnormally();
                throw;
            }
            catch (Exception ex)
            {
                LastException = ex;
                TransferGroup.Log.LogTranslated(ex, LocalPath);
                UpdateDatabaseInfo(_localElement, null, false);
                // When IsConnectionProblem reports a connection issue, the task is not marked
                // abnormal. The exception is still rethrown.
                if (!IsConnectionProblem(ex, false))
                    OnCompletedAbnormally();
                throw;
            }
        }
        
        /// <summary>
        /// Decrements the shared budget. Values 3, 2 and 1 return true, and 0 returns false.
        /// </summary>
        protected bool ShouldRetryOnFileHashFail()
        {
            if (retriesAfterFileHashFail > 0)
            {
                retriesAfterFileHashFail--;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Time since the last file-locked failure. It feeds the 30-second window reset in
        /// TrySingleTransfer.
        /// </summary>
        protected TimeSpan TimeElapsedFromLastFileLockedExceptionCheck { get { return DateTime.Now - LastFileLockedException; } }
        protected TimeSpan FileLockedExceptionResetTimeout { get { return TimeSpan.FromSeconds(180); } }

        /// <summary>
        /// True while less than FileLockedExceptionTimeout has passed since the current lock window
        /// began. Subclasses may override it.
        /// </summary>
        protected virtual bool ShouldRetryTransferOnFileLocked
        {
            get
            {
                return TotalTimeOfFileLockedExceptions() < FileLockedExceptionTimeout;
            }
        }

        private TimeSpan TotalTimeOfFileLockedExceptions()
        {
            return  DateTime.Now - _firstFileLockedExceptionCheck;
        }

        protected TimeSpan FileLockedExceptionTimeout { get { return TimeSpan.FromSeconds(120); } }

        /// <summary>
        /// For a folder, this only records its last write time and returns a null stream. For a
        /// file, it opens a working copy that uses only VSS when ForceVSS is set and may otherwise
        /// fall back to the original. In both cases it sets LastModificationTime, which later goes
        /// into the success log and the database.
        /// </summary>
        protected Stream ObtainWorkingCopy(bool isFolder, CymeVelLocalPath filePath, ITransferToken token, ISourceConnection sourceConnection, DateTime originalCreationTime)
        {
            if (isFolder)
            {
                LastModificationTime = sourceConnection.GetLastWriteTime(filePath);
                return null;
            }
            WorkingCopyHandle workingCopyHandle = sourceConnection.GetFileStream(filePath, ForceVSS ? VssUsageMode.UseOnly : VssUsageMode.FallbackOnOriginalOnInvalidVss,
                                                                                     Id, TransferGroup, token);
            LastModificationTime = workingCopyHandle.LastModificationTime;
            return workingCopyHandle.FileStream;
        }

        /// <summary>
        /// Cancellation is taken from the same provider that answers overwrite questions.
        /// </summary>
        protected override bool UserCancelled { get { return _uploadOverwriteDecisionProvider.UserCancelled; } }

        #endregion

        #region Virtual filepaths helper methods

        protected override System.IDisposable AcquireVirtualFilesystemLock()
        {
            // The lock is keyed by the remote target path, not by the local path.
            return SynchHandlesManager.AcquireUploadTransferLock(RemotePath);
        }

        #endregion

        #region Treating transfer results

        /// <summary>
        /// Runs only after a successful action. It notifies the parent change, records success, and
        /// then completes the task, in that order.
        /// </summary>
        private void LogActionResult(IFSInfo localElement, IUploadRemoteAction action)
        {
            _userQueriesFacade.NotifyChangeInNotSharingParent(RemotePathToParent);
            UpdateDatabaseInfo(localElement, action, true);
            OnCompletedSuccessfully();
        }

        /// <summary>
        /// Only Resynchronize tasks touch the synchronization database. Every other action returns
        /// here, whether it succeeded or failed. The lock argument is passed as null. An existing
        /// entry for LocalPath is updated, and otherwise a new one is added.
        /// </summary>
        private void UpdateDatabaseInfo(IFSInfo localElement, IUploadRemoteAction action, bool success)
        {
            if (Action != TransferAction.Resynchronize)
                return;
            
            IDatabaseLock dbLock = null;
            ISynchronizedElement existingElement;
            if (SynchronizationDatabase.TryGetElementData(LocalPath, out existingElement))
                UpdateDatabaseInfoLocked(localElement, action, success, existingElement, dbLock);
            else
                AddDatabaseInfoLocked(localElement, action, success, dbLock);
        }

        /// <summary>
        /// On success, a folder entry also takes the new action's id. The Failed bit is cleared
        /// with a mask that keeps the other status flags. On failure the action is null and unused,
        /// the modification date is reset to MinValue, and the Failed bit is set.
        /// </summary>
        protected virtual void UpdateDatabaseInfoLocked(IFSInfo localElement, IUploadRemoteAction action,
            bool success, ISynchronizedElement existingElement, IDatabaseLock dbLock)
        {
            if (success)
            {
                SynchronizationDatabase.UpdateModificationDate(RemotePath, LastModificationTime, dbLock);
                if (existingElement is ISynchronizedFolder)
                    SynchronizationDatabase.UpdateDatabaseId(RemotePath, action.Id, dbLock);
                SynchronizationDatabase.UpdateTransferStatus(RemotePath, existingElement.LastTransferStatus & ~LastTransferStatus.Failed, dbLock);
                UpdateHashum(localElement);
            }
            else
            {
                SynchronizationDatabase.UpdateModificationDate(LocalPath, DateTime.MinValue, dbLock);
                SynchronizationDatabase.UpdateTransferStatus(RemotePath, existingElement.LastTransferStatus | LastTransferStatus.Failed, dbLock);
            }
        }

        /// <summary>
        /// On success, adds the entry as Synchronized with the local write time and the action's
        /// id. On failure, adds it as Failed with date MinValue and id 0.
        /// </summary>
        protected virtual void AddDatabaseInfoLocked(IFSInfo localElement, IUploadRemoteAction action, bool success, IDatabaseLock dbLock)
        {
            if (success)
            {
                SynchronizationDatabase.AddToSynchronizationAsNonRoot(LocalPath, RemotePath, localElement.Status, LastTransferStatus.Synchronized, localElement.LastWriteTime, action.Id, dbLock);
                UpdateHashum(localElement);
            }
            else
                SynchronizationDatabase.AddToSynchronizationAsNonRoot(LocalPath, RemotePath, _localElement.Status, LastTransferStatus.Failed, DateTime.MinValue, 0, dbLock);
        }

        /// <summary>
        /// Only files carry a hash sum. Folders leave the database unchanged here.
        /// </summary>
        protected virtual void UpdateHashum(IFSInfo localElement)
        {
            if (localElement.Status == LocalElementStatus.File)
                SynchronizationDatabase.UpdateHashsum(LocalPath, Hashsum);
        }

        /// <summary>
        /// Mismatched kinds are refused, as when a local file meets a remote folder or the reverse.
        /// So are synchronized remote elements outside Resynchronize. Both cases post a message and
        /// return false. After that, overwrite goes ahead without asking if it was already decided,
        /// if the remote file is damaged, or if the task is a Resynchronize. Only the remaining
        /// cases reach the user prompt.
        /// </summary>
        protected virtual bool CheckOverwrite(IFSInfo localElement, IFileSystemElement elementOnCymeVel)
        {
            if ((localElement.Status == LocalElementStatus.File) != elementOnCymeVel is IFile)
            {
                Exception ex;
                if (localElement.Status == LocalElementStatus.File)
                    ex = new DirectoryWithFileOverwriteAttemptException(RemotePath.ProjectionPath, localElement.LocalPath.FullPath);
                else
                    ex = new FileWithDirectoryOverwriteAttemptException(RemotePath.ProjectionPath, localElement.LocalPath.FullPath);
                Logger.WriteException(_userContext,ex);
                _guiProvider.GetGui(GuiContext).PostBackgroundMessage(ex, CollectedError.Subsystem.CymeVel);
                return false;
            }
            if (Action != TransferAction.Resynchronize && elementOnCymeVel.IsSynchronized)
            {
                var ex = new Exception(Language.Resource.TT_AddingNormalElementToSynchronizedFolder);
                Logger.WriteException(_userContext,ex);
                _guiProvider.GetGui(GuiContext).PostBackgroundMessage(ex, CollectedError.Subsystem.CymeVel);
                return false;
            }
            if( _shouldOverwrite)
                return true;                        
            if (elementOnCymeVel is IFile && (elementOnCymeVel as IFile).IsDamaged)
                return true;
            if (Action == TransferAction.Resynchronize)
                return true;
            if (UserOverwriteDecision())
                return true;
            else
                return false;
        }

        protected virtual bool UserOverwriteDecision()
        {
            // The question is asked in the task's GUI context and names the full remote path.
            return _uploadOverwriteDecisionProvider.ShouldOverwrite(GuiContext, RemotePath.FullPath);
        }

        /// <summary>
        /// The manager is always stored, but Resynchronize tasks defer creating recovery info until
        /// TrySingleTransfer runs.
        /// </summary>
        public override void SuggestCreatingRecoveryInfo(ICrashRecoveryManager manager)
        {
            CrashRecoveryManager = manager;
            if (Action == TransferAction.Resynchronize)
                return;
            InitializeNewRecoveryInfo();
        }

        #endregion

        #region Teardown tasks

        /// <summary>
        /// Removes any recovery info whether or not the task was omitted.
        /// </summary>
        public override void OnRemovedFromQueue(bool ommited)
        {
            if (CrashRecoveryInfo != null)
                CrashRecoveryInfoHandle.Remove();
        }

        /// <summary>
        /// Exposes the base class's LastException through the interface. The catch-all in
        /// TrySingleTransfer sets it, and each attempt clears it.
        /// </summary>
        Exception ITransferTask.LastException { get { return LastException; } }

        #endregion

        #region Nested type: RemotePathFilter

        private delegate bool RemotePathFilter(CymeVelVisualRemotePath path);

        #endregion
    }
}
