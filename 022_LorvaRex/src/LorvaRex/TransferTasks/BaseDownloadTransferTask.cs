/*
 * Base for download tasks; each attempt runs through TrySingleTransfer. An attempt reads the
 * remote element, maps it to a local FileInfo or DirectoryInfo, and gets an approach (Overwrite,
 * Create, Resume or Ignore) from the decision provider. A file is then fetched through the remote
 * action built by the subclass, and a folder is handed to the subclass's DownloadFolder. The
 * chosen approach is kept across later attempts of the same task. When a downloaded file cannot be
 * deleted, a Cancel/Retry dialog loop runs; any other exception is stored in LastException and
 * rethrown.
 */
using System;
using System.IO;
using RalvoRix.Paths;
using JalraNia.FunctionalSubsystems.Crypt;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.HighLevelLogic;
using JalraNia.HighLevelLogic.Exceptions;
using JalraNia.HighLevelLogic.GUI;
using JalraNia.HighLevelLogic.SynchronizationDatabaseWrapper;
using JalraNia.RemoteCommunication.Actions;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using Utils;

namespace LorvaRex.TransferTasks
{
    /// <summary>
    /// Zadanie ściągnięcia
    /// </summary>
    internal abstract class BaseDownloadTransferTask : RsyncTransferTask, IDownloadTransferTask
    {
        #region Składowe

        private readonly IUserQueriesFacade _fileSystem;
        
        private readonly IGuiDispatcher _guiProvider;

        private readonly IDownloadOverwriteDecisionProvider _downloadOverwriteDecisionProvider;
        
        /// <summary>
        /// Passed with every dialog and background message this task shows.
        /// </summary>
        private GuiProviderContext _guiCtx;

        /// <summary>
        /// Set at the start of every attempt; GetElementOnLocalDrive and
        /// DoCheckApproachToLocalElement read it, so they must run after it is assigned.
        /// </summary>
        private IFileSystemElement _fileToDownload;
        #endregion

        #region Metody wirtualne - do zaimplementowania przez klasy pochodne

        /// <summary>
        /// Pobierz katalog z serwera i zapisz pod <code>localPathToElement</code>
        /// </summary>
        protected abstract bool DownloadFolder(string localPathToElement, ApproachToLocalFileOnDownload approach);
        
        /// <summary>
        /// Tworzy akcję ściągania pliku
        /// </summary>
        /// <param name="databaseId">Identyfikator w bazie pliku do ściągnięcia</param>
        /// <param name="localPathToElement">Lokalna ścieżka do pliku</param>
        /// <param name="mode">tryb otwarcia pliku</param>
        /// <param name="encryptionType">Typ szyfrowania</param>
        /// <returns>Obiekt wykonujący akcję ściągania pliku</returns>
        protected abstract IRemoteAction CreateDownloadFileRemoteAction(long databaseId, string localPathToElement, DownloadActionFileOpenMode mode, EncryptionType encryptionType);

        #endregion

        #region Interfejs Klienta

        /// <summary>
        /// Obsługa widoku systemu plików
        /// </summary>
        protected IUserQueriesFacade FileSystem
        {
            get { return _fileSystem; }
        }

        /// <summary>
        /// Obsługa interfejsu użytkownika
        /// </summary>
        protected IGuiDispatcher GuiProvider
        {
            get { return _guiProvider; }
        }

        /// <summary>
        /// Kontekst interfejsu użytkownika
        /// </summary>
        protected GuiProviderContext GuiProviderContext
        {
            get { return _guiCtx; }
        }

        #endregion

        #region ITransferTask

        public override ITransferToken Token
        {
            get
            {
                // Callers have to handle this exception; download tasks carry no transfer token.
                throw new NotSupportedException("Tokens not supported for downloads!");
            }
        }

        public override bool NeedsNewSession
        {
            get { return false; }
        }

        /// <summary>
        /// Null until the first decision; then reused by every later attempt of this object.
        /// </summary>
        private ApproachToLocalFileOnDownload? _lastChosenApproachToFile;

        #endregion

        public BaseDownloadTransferTask(CymeVelVisualRemotePath remotePath, CymeVelLocalPath localTargetPath,
                                        IDownloadOverwriteDecisionProvider downloadOverwriteDecisionProvider,
                                        IUserQueriesFacade fileSystem, InternetConnectionChronServant retryManager,
                                        ISynchronizationDatabaseHandlesManager dbManager,
                                        IGuiDispatcher provider, GuiProviderContext guiCtx, TransferAction action, int trialNumber,
                                        IUploadTasksStatistics statistics, ILoggedUserContext context)
            : base(localTargetPath, remotePath, action, retryManager, dbManager, statistics, context, trialNumber, guiCtx, LorvaRex.RSync.TransferRates.GlobalTransferRates.Download)
        {
            _fileSystem = fileSystem;
            _guiProvider = provider;
            _downloadOverwriteDecisionProvider = downloadOverwriteDecisionProvider;
            _guiCtx = guiCtx;
        }

        #region Overriden methods

        protected override void TrySingleTransfer()
        {
            try
            {
                // The handle is disposed as soon as the element has been read from it.
                using (var handle = FileSystem.ObtainFileSystemHandle(RemotePath))
                {
                    _fileToDownload = handle.GetElement();
                }

                var elementOnLocalDrive = GetElementOnLocalDrive();

                var localPathToElement = elementOnLocalDrive.FullName;

                // Needs the local element from the line above, and it also stores the decision for
                // later attempts.
                var approach = CheckApproachToLocalElement(elementOnLocalDrive);

                if (_fileToDownload is IFile)
                {
                    DownloadActionFileOpenMode mode;
                    switch (approach)
                    {
                        case ApproachToLocalFileOnDownload.Overwrite:
                            // Overwriting an existing local file uses the Translate open mode.
                            mode = DownloadActionFileOpenMode.Translate;
                            break;
                        case ApproachToLocalFileOnDownload.Create:
                            mode = DownloadActionFileOpenMode.Create;
                            break;
                        case ApproachToLocalFileOnDownload.Resume:
                            // Resume is not downloaded: the local element is deleted and the task
                            // stops.
                            elementOnLocalDrive.Delete();
                            Stop();
                            return;
                        case ApproachToLocalFileOnDownload.Ignore:
                            Stop();
                            return;
                        default:
                            throw new InvalidOperationException();
                    }

                    CurrentlyProcessedRSyncAction = CreateDownloadFileRemoteAction(((IFile)_fileToDownload).DatabaseId.Value, localPathToElement, mode, _fileToDownload.Encryption);
                    PerformRSyncAction();
                    // Runs only after the action has finished, so the remote date and attributes
                    // are applied to the written file.
                    SetFileParameters(localPathToElement, _fileToDownload);
                }
                else
                {
                    // False ends the task through Stop and skips OnCompletedSuccessfully.
                    if (!DownloadFolder(localPathToElement, approach))
                    {
                        Stop();
                        return;
                    }
                }

                // Reached after a file download or after a folder for which DownloadFolder
                // returned true.
                OnCompletedSuccessfully();
            }
            catch(DownloadedFileDeletionException ex)
            {
                Logger.WriteException(_userContext, ex);
                // Repeats until the user cancels or the delete succeeds; a failed delete is
                // swallowed and the dialog is shown again.
                while (true)
                {
                    var result = GuiProvider.GetGui(_guiCtx).ShowUnableToDeleteFileDialog();
                    if (result == IgnoreRetryCancelResult.Cancel)
                    {
                        OnCompletedAbnormally();
                        return;
                    }

                    if (result != IgnoreRetryCancelResult.Retry)
                    {
                        // This throw leaves the catch block, so the sibling catch below does not
                        // see it and LastException is not set.
                        throw new NotSupportedException("Only Cancel and Retry action are supported!");
                    }

                    try
                    {
                        File.Delete(ex.FileName);
                        break;
                    }
                    catch
                    {
                    }
                }

                // Once the file is deleted, the task counts as completed successfully.
                OnCompletedSuccessfully();
            }
            catch(Exception ex)
            {
                // Recorded before the rethrow so ITransferTask.LastException can report it.
                LastException = ex;
                throw;
            }
        }

        #region Interfejs uzytkownika

        protected override bool UserCancelled
        {
            get { return _downloadOverwriteDecisionProvider.UserCancelled; }
        }

        #endregion

        #region AcquireVirtualFilesystemLock

        protected override IDisposable AcquireVirtualFilesystemLock()
        {
            // The lock is taken per remote path through the synchronization handles manager.
            return SynchHandlesManager.AcquireDownloadTransferLock(RemotePath);
        }

        #endregion

        #endregion

        #region Protected methods

        /// <summary>
        /// Pobierz lokalnie odpowiednik zdalnego elementu, który będziemy zapisywali lokalnie
        /// </summary>
        protected FileSystemInfo GetElementOnLocalDrive()
        {
            String localPathToElement = LocalPath.FullPath;

            // An existing file is checked before an existing directory; when neither exists, the
            // remote element's kind decides.
            if (File.Exists(localPathToElement))
            {
                return new FileInfo(localPathToElement);
            }
            
            if (Directory.Exists(localPathToElement))
            {
                return new DirectoryInfo(localPathToElement);
            }
            
            FileSystemInfo plannedElement = null;
            // The visitor fills plannedElement; if it calls neither callback, null is returned and
            // DoCheckApproachToLocalElement throws ArgumentNullException.
            _fileToDownload.Accept(new FSEVisitor(file => plannedElement = new FileInfo(localPathToElement),
                                                  directory => plannedElement = new DirectoryInfo(localPathToElement)));
            return plannedElement;
        }

        /// <summary>
        /// Ustala sposób postępowania z lokalnym elementem i zapamiętuje podjętą decyzję
        /// </summary>
        /// <param name="localElement">Lokalny plik lub katalog</param>
        /// <returns>Sposób postępowania z lokalnym elementem</returns>
        private ApproachToLocalFileOnDownload CheckApproachToLocalElement(FileSystemInfo localElement)
        {
            var decision = DoCheckApproachToLocalElement(localElement);

            // Remembered so that retries skip the provider and any user questions.
            _lastChosenApproachToFile = decision;
            return decision;
        }

        private ApproachToLocalFileOnDownload DoCheckApproachToLocalElement(FileSystemInfo localElement)
        {
            if (localElement == null)
            {
                throw new ArgumentNullException("localElement");
            }

            if (_lastChosenApproachToFile.HasValue)
            {
                // A first Create leaves a file on disk, so a retry returns Overwrite and the file
                // is opened in Translate mode; every other earlier decision, Ignore included, is
                // repeated unchanged.
                if (_lastChosenApproachToFile.Value == ApproachToLocalFileOnDownload.Create)
                {
                    return ApproachToLocalFileOnDownload.Overwrite;
                }
                
                return _lastChosenApproachToFile.Value;
            }

            var isLocalFile = localElement is FileInfo;
            var isRemoteFile = _fileToDownload is IFile;


            //konflikt typów elementów
            if (localElement.Exists && isLocalFile != isRemoteFile)
            {
                Exception ex;
                if (isLocalFile)
                {
                    ex = new FileWithDirectoryOverwriteAttemptException(localElement.FullName, RemotePath.FullPath);
                }
                else
                {
                    ex = new DirectoryWithFileOverwriteAttemptException(localElement.FullName, RemotePath.FullPath);
                }

                Logger.WriteException(_userContext, ex);
                _guiProvider.GetGui(_guiCtx).PostBackgroundMessage(ex, CollectedError.Subsystem.WorkingCopies);
                return ApproachToLocalFileOnDownload.Ignore;
            }
            
            //kilka ścieżek decyzyjnych, użytkownik może co najwyżej wycofać operację
            if (isRemoteFile)
            {
                // The provider gets the GUI context and may ask the user.
                return _downloadOverwriteDecisionProvider.CheckApproachToLocalFile(localElement, _guiCtx);
            }
            else
            {
                return _downloadOverwriteDecisionProvider.CheckApproachToLocalFolder(localElement, _guiCtx);
            }
        }

        protected static void SetFileParameters(String localPathToElement, IFileSystemElement remoteElement)
        {
            // The date is set only when the remote element has one; the attributes are always
            // copied.
            if (remoteElement.LocalModificationDate != null)
            {
                File.SetLastWriteTime(localPathToElement, remoteElement.LocalModificationDate.Value);
            }

            FileInfo fInf = new FileInfo(localPathToElement);
            fInf.Attributes = remoteElement.Attributes;
        }
        /// <summary>
        /// Folder counterpart of SetFileParameters, used by subclasses after a folder has been
        /// created.
        /// </summary>
        protected static void SetDirectoryParameters(String localPathToElement, IFileSystemElement remoteElement)
        {
            if (remoteElement.LocalModificationDate != null)
            {
                Directory.SetLastWriteTime(localPathToElement, remoteElement.LocalModificationDate.Value);
            }
            DirectoryInfo fInf = new DirectoryInfo(localPathToElement);
            fInf.Attributes = remoteElement.Attributes;
        }
        #endregion


        /// <summary>
        /// Explicit interface member that exposes the LastException set in TrySingleTransfer.
        /// </summary>
        Exception ITransferTask.LastException
        {
            get { return LastException; }
        }
    }
}
