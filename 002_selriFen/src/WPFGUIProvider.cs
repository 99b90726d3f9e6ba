/*
 * Implements the desktop side of a GUI provider interface that other code calls to ask the user
 * questions, show windows and report errors. Calls that need an answer do one of two things. Some
 * resolve a view model from VMContainer and block in OpenAndWaitForClose with the main-thread
 * dispatcher. Others show a MessageBox. In both cases the outcome is then mapped to the
 * interface's own result type. Several dialogs are guarded by per-dialog locks taken with
 * Monitor.TryEnter, so a second concurrent request is turned away with an info message instead of
 * waiting. Error reports are queued to the thread pool, marshalled onto the dispatcher and handed
 * to the ErrorCollectingService under one shared lock; when the collection changes, the taskbar
 * icon switches to a warning state.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using CymeVel.SQLServerDatabaseBackup;
using RalvoRix;
using RalvoRix.Paths;
using IBardCore;
using JalraNia;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.FunctionalSubsystems.DatabaseBackup.Data;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.HighLevelLogic;
using JalraNia.HighLevelLogic.GUI;
using JalraNia.RemoteCommunication;
using IBardHighLevel.UserActionsFacadeHelpers;
using selriFen.Helpers;
using selriFen.Infrastructure;
using selriFen.Properties;
using selriFen.VIEW_MODEL;
using selriFen.VIEW_MODEL.DialogBoxes;
using selriFen.VIEW_MODEL.Windows;
using selriFen.WPF_Model;
using selriFen.WPF_Model.ObjectsLists;
using selriFen.WPF_Model.Services;
using selriFen.WPF_View;
using selriFen.WPF_VIEW.Helpers;
using selriFen.WPF_ViewModels;
using selriFen.WPF_ViewModels.Utils;
using selriFen.WPF_ViewModels.ViewModels;
using selriFen.WPF_ViewModels.ViewModels.Workspace.ModalWindows;
using Language;
using Resource = Language.Resource;
using Ookii.Dialogs.Wpf;
using ServiceClientCommon;
using Utils;
using Utils.Helpers;
using WpfUtil.Helpers;
using CollectedError = JalraNia.HighLevelLogic.GUI.CollectedError;
using ThemeAppSettings = Language.ThemeAppSettings;

namespace selriFen {
    /// <summary>
    /// Deriving from MarshalByRefObject lets an instance be used by reference across application
    /// domain boundaries rather than being serialized by value.
    /// </summary>
    public class WpfGuiProvider : MarshalByRefObject, IGuiProvider {
        public static GuiProviderContext CurrentContext { get; private set; }

        /// <summary>
        /// The context is set once per process: Id comes from WindowsPrincipalHelper.UserSid and
        /// ApiGuid is Guid.Empty.
        /// </summary>
        static WpfGuiProvider() {
            CurrentContext = new GuiProviderContext {
                Id = WindowsPrincipalHelper.UserSid,
                ApiGuid = Guid.Empty
            };
        }

        /// <summary>
        /// A context matches when it is the one built in the static constructor or the shared
        /// InteractiveGui value; == uses GuiProviderContext's equality, which is reference equality
        /// unless that type overloads the operator.
        /// </summary>
        public bool MatchesContext(GuiProviderContext context) {
            return CurrentContext == context || context == GuiProviderContext.InteractiveGui;
        }

        public bool IsInteractive => true;

        /// <summary>
        /// Does nothing; a call that returns normally is its whole effect.
        /// </summary>
        public void Ping() { }

        /// <summary>
        /// Serializes every post to the ErrorCollectingService together with the taskbar icon
        /// update that may follow it.
        /// </summary>
        private readonly object collectedErrorsCommonLock = new object();
        /// <summary>
        /// These three guard one kind of dialog each and are only taken with TryEnter, so a busy
        /// lock means an immediate refusal, never a wait. The two delete confirmations share
        /// _singleRemoveFromIBardDialogLock, so only one of them can be open at a time.
        /// </summary>
        private readonly object _singleSelectAddFormLock = new object();
        private readonly object _singleRemoveFromIBardDialogLock = new object();
        private readonly object _singleRenameDialogLock = new object();
        /// <summary>
        /// Guards the lazy creation in the ExceptionUserNotifyPolicy property.
        /// </summary>
        private readonly object _exceptionUserNotifyPolicySyncLock = new object();

        /// <summary>
        /// Created on the first database backup wizard request and reused by each later one.
        /// </summary>
        private DBBackupAddTasksList _addDBTasksList;
        /// <summary>
        /// UI work is sent through this dispatcher, either by InvokeIfRequired or by
        /// OpenAndWaitForClose.
        /// </summary>
        private readonly Dispatcher _mainThreadDispatcher;
        private ExceptionUserNotifyPolicy _exceptionUserNotifyPolicy;

        internal WpfGuiProvider(Dispatcher mainThreadDispatcher) {
            _mainThreadDispatcher = mainThreadDispatcher;
        }

        public void LogoutGui() {
            var loginVM = VMContainer.Resolve<LoginVM>();
            loginVM.Logout();
        }

        public void OpenBrowser(string address) {
            ProcessHelper.OpenBrowser(address);
        }

        /// <summary>
        /// Only the remote full path of the shared item is passed to the sharing dialog.
        /// </summary>
        public void ShowItemSharingGui(IShareElementActions shareLogic) {
            var shareFileVM = VMContainer.Resolve<ShareFileVM>();
            shareFileVM.IBardPath = shareLogic.RemotePath.FullPath;
            shareFileVM.OpenDialog();
        }

        /// <summary>
        /// No window is opened here; the session is handed to the StatusService.
        /// </summary>
        public void ShowNewQuickDownloadGui(ITransferSession transferSession) {
            var statusService = ModelContainer.Resolve<StatusService>();
            statusService.ConnectToSession(transferSession);
        }

        /// <summary>
        /// Only called from ShowSelectFolderGui, which already holds _singleSelectAddFormLock. Only
        /// an OK result yields a response built from the window's selections; cancel or any other
        /// result yields null.
        /// </summary>
        private SelectAddResponse ShowSelectAddGuiInternal(RemoteContentAction remoteAction) {
            var remoteContentWindowVM = VMContainer.Resolve<RemoteContentWindowVM>();
            remoteContentWindowVM.RemoteAction = remoteAction;
            // The properties read below are the state the window holds once OpenAndWaitForClose
            // returns.
            remoteContentWindowVM.OpenAndWaitForClose(remoteContentWindowVM.Open, _mainThreadDispatcher);

            // Evaluate action result
            if (remoteContentWindowVM.DialogResult == OkCancelDialogResult.OK) {
                return new SelectAddResponse(remoteContentWindowVM.SelectedPath,
                    remoteContentWindowVM.EncryptionType,
                    remoteContentWindowVM.SelectedScheduleId,
                    remoteContentWindowVM.SelectedFilterId,
                    remoteContentWindowVM.CompressPackages,
                    remoteContentWindowVM.ForceVSS);
            } else {
                return null;
            }
        }

        /// <summary>
        /// TryEnter without a timeout fails at once if another thread holds the lock. The user is
        /// then told to close the open window, and the caller gets null, the same value a cancel
        /// gives. Monitor is reentrant, so the same thread would be let through again. acquired
        /// records whether Exit is owed, so finally never releases a lock it does not hold.
        /// </summary>
        private SelectAddResponse ShowSelectFolderGui(RemoteContentAction remoteAction) {
            bool acquired = false;
            try {
                acquired = Monitor.TryEnter(_singleSelectAddFormLock);
                if (!acquired) {
                    ShowMessage(Resources.WFGP_CloseOpenedLaterSelectAddWindow);
                    return null;
                }
                return ShowSelectAddGuiInternal(remoteAction);
            } finally {
                if (acquired) Monitor.Exit(_singleSelectAddFormLock);
            }
        }

        /// <summary>
        /// The flag picks the window mode: true gives AddFolderSelection, false gives
        /// FolderSelectionOnly, the same mode ShowSelectFolderToMoveGui uses.
        /// </summary>
        public SelectAddResponse ShowSelectFolderToAddGui(bool isScheduleOrFilterSelectionEnabled) {
            return ShowSelectFolderGui(isScheduleOrFilterSelectionEnabled
                ? RemoteContentAction.AddFolderSelection
                : RemoteContentAction.FolderSelectionOnly);
        }

        public SelectAddResponse ShowSelectFolderToMoveGui() {
            return ShowSelectFolderGui(RemoteContentAction.FolderSelectionOnly);
        }

        public IDictionary<ChangedLocalizationPair, SelectAddResponse> ShowUnsynchronizedAlertGui(
            ICollection<ChangedLocalizationPair> unsynchronizedPaths) {
            throw new NotSupportedException();
        }

        public ICollection<ChangedLocalizationPair> ShowMigrationAlertForm(IUserActionsFacade userActionsFacade,
            IUserQueriesFacade userQueriesFacade,
            ICollection<ChangedLocalizationPair> pathPair) {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Blocks until the overwrite query window closes and returns the Result the view model
        /// holds then.
        /// </summary>
        public FilesSequenceUserQueryResult ShowFilesOverwriteQueryGui(string fileName) {
            var filesOverwriteQueryVM = VMContainer.Resolve<FilesOverwriteQueryVM>();
            filesOverwriteQueryVM.FileName = fileName;
            filesOverwriteQueryVM.OpenAndWaitForClose(filesOverwriteQueryVM.Open, _mainThreadDispatcher);
            return filesOverwriteQueryVM.Result;
        }

        public void ShowProcessingBarGui() {
        }

        public void HideProcessingBarGui() {
        }

        /// <summary>
        /// Queued to the thread pool so the caller does not wait for MessageBoxHelper.ShowError.
        /// </summary>
        public void ShowErrorMessage(Exception ex) {
            ThreadPool.QueueUserWorkItem(obj => MessageBoxHelper.ShowError(ex));
        }

        /// <summary>
        /// Blocks until the quota dialog closes and returns the view model's Result.
        /// </summary>
        public IgnoreRetryCancelResult ShowFileExceedsQuotaDialog(string fileName) {
            var fileExceedsQuotaVM = VMContainer.Resolve<FileExceedsQuotaDialogVM>();
            fileExceedsQuotaVM.FileName = fileName;
            fileExceedsQuotaVM.OpenAndWaitForClose(fileExceedsQuotaVM.Open, _mainThreadDispatcher);
            return fileExceedsQuotaVM.Result;
        }

        /// <summary>
        /// Returns before the info box is handled, so the busy-lock paths that call it can release
        /// their lock without waiting for the user.
        /// </summary>
        public void ShowMessage(string message) {
            ThreadPool.QueueUserWorkItem(o => MessageBoxHelper.ShowInfo(message));
        }

        public void ShowUserMessagesWindow(IUserMessage message) {
            new LongOperationWorker().DoLongOperation(() => {
                var vm = VMContainer.Resolve<MessagesWindowVM>();
                vm.UserMessage = message;
                vm.Open();
            });
        }

        /// <summary>
        /// result starts as No and stays No when the lock is busy, in which case the user is asked
        /// to close the other confirmation. Only a Yes from the message box gives Yes.
        /// </summary>
        public YesNoDialogResult ShowRemoveFromIBardConfirmation() {
            YesNoDialogResult result = YesNoDialogResult.No;
            DoOperationInLock(lockAcquired => {
                if(!lockAcquired) {
                    ShowMessage(Resources.WFGP_CloseOpenedLaterConfirmDeleteWindow);
                    result = YesNoDialogResult.No;
                    return;
                }
                // TranslateMsgAppName fills the application name placeholders in the resource text
                // before it is shown.
                result = MessageBox.Show(
                    TranslateMsgAppName(Resources.WFGP_ConfirmDeleteFiles),
                    Language.ThemeAppSettings.Default.ApplicationName, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes
                        ? YesNoDialogResult.Yes
                        : YesNoDialogResult.No;
            }, _singleRemoveFromIBardDialogLock);
            return result;
        }

        /// <summary>
        /// Uses the same lock as ShowRemoveFromIBardConfirmation. The profile name is formatted
        /// into the text first, then the application name placeholders are replaced.
        /// </summary>
        public YesNoDialogResult ShowRemoveProfileConfirmation(string profileName) {
            YesNoDialogResult result = YesNoDialogResult.No;
            DoOperationInLock(lockAcquired => {
                if (!lockAcquired) {
                    ShowMessage(Resources.WFGP_CloseOpenedLaterConfirmDeleteWindow);
                    result = YesNoDialogResult.No;
                    return;
                }
                result = MessageBox.Show(TranslateMsgAppName(string.Format(Resources.ConfirmDeleteProfile, profileName)),
                    Language.ThemeAppSettings.Default.ApplicationName, MessageBoxButton.YesNo, MessageBoxImage.Question) 
                    == MessageBoxResult.Yes
                        ? YesNoDialogResult.Yes
                        : YesNoDialogResult.No;
            }, _singleRemoveFromIBardDialogLock);
            return result;
        }

        private delegate void OperationInLock(bool lockAcquired);
        /// <summary>
        /// Hands method the outcome of a non-blocking TryEnter, so the callback decides what to do
        /// when the lock is busy. The lock is released in finally only if it was taken, even if
        /// method throws.
        /// </summary>
        private void DoOperationInLock(OperationInLock method, object lockObject) {
            bool acquired = false;
            try {
                acquired = Monitor.TryEnter(lockObject);
                method(acquired);
            } finally {
                if (acquired) Monitor.Exit(lockObject);
            }
        }

        /// <summary>
        /// Takes no lock and is not sent through the dispatcher, so MessageBox.Show runs on the
        /// calling thread. Any answer other than Yes counts as No.
        /// </summary>
        public YesNoDialogResult ConfirmSharingSynchronizedToWrite() {
            MessageBoxResult result = MessageBox.Show(
                TranslateMsgAppName(Resources.Q_ShareSynchronizedForWrite),
                Language.ThemeAppSettings.Default.ApplicationName,
                MessageBoxButton.YesNo,
                MessageBoxImage.Question);
            if (result != MessageBoxResult.Yes) return YesNoDialogResult.No;
            return YesNoDialogResult.Yes;
        }

        /// <summary>
        /// BlockingElements is filled with each full path before the window opens.
        /// </summary>
        public void ShowOverwriteBlockingElements(IEnumerable<IBardVisualRemotePath> blockingElementsRemotePaths) {
            OverwriteBlockingElementsInfoWindowVM overwriteBlockingElements =
                VMContainer.Resolve<OverwriteBlockingElementsInfoWindowVM>();
            foreach (IBardVisualRemotePath rp in blockingElementsRemotePaths) {
                overwriteBlockingElements.BlockingElements.Add(rp.FullPath);
            }
            overwriteBlockingElements.Open();
        }

        /// <summary>
        /// The folder browser runs on the UI thread through InvokeIfRequired, and the chosen path
        /// leaves through the captured result. With a path, the dialog starts at the parent of that
        /// path's local counterpart; if the lookup throws, the dialog opens without a preset
        /// folder. Cancel returns null.
        /// </summary>
        public string GetPathToRestoreTo(IBardVisualRemotePath path) {
            string result = null;
            InvokeIfRequired(() => {
                var folderDialog = new VistaFolderBrowserDialog();
                IServiceFacade facade = ModelContainer.Resolve<IServiceFacade>();
                if (path != null) {
                    try {
                        IBardLocalPath localPath = facade.UserQueriesFacade.GetLocalPath(path);
                        folderDialog.SelectedPath = ((IBardPath)localPath.GetParent()).FullPath;
                    } catch (Exception) {
                        result = null;
                    }
                }
                folderDialog.Description = Resources.WFGP_RestoreDescription;
                if (folderDialog.ShowDialog().Value) {
                    result = folderDialog.SelectedPath;
                } else {
                    result = null;
                }
            });
            return result;
        }

        /// <summary>
        /// Same dialog, opened with no starting folder.
        /// </summary>
        public string GetPathToRestoreTo() {
            return GetPathToRestoreTo(null);
        }

        public string GetMigrationUserLocalAppPath() {
            throw new NotSupportedException();
        }


        /// <summary>
        /// Each public overload only chooses which PostErrorMessage overload the service runs.
        /// Queueing, dispatcher marshalling and the taskbar update all happen in the private
        /// generic version below.
        /// </summary>
        public void PostBackgroundMessage(Exception exception) {
            PostBackgroundMessage(exception,
                errorCollectingService => errorCollectingService.PostErrorMessage(exception, this));
        }

        /// <summary>
        /// IGuiProvider names this member too: the message is collected like a background one.
        /// </summary>
        public void PostMessageToGui(Exception exception) {
            // Passes the exception on unchanged to the single-argument PostBackgroundMessage.
            PostBackgroundMessage(exception);
        }

        public void PostBackgroundMessage(Exception exception, CollectedError.Subsystem subsystem) {
            PostBackgroundMessage(exception,
                errorCollectingService => errorCollectingService.PostErrorMessage(exception, subsystem, this));
        }

        /// <summary>
        /// Windowed errors skip collection and go straight to a warning box. Others are collected
        /// the same way as exceptions.
        /// </summary>
        public void PostUserMessage(CollectedError errorMessage) {
            if (errorMessage.IsWindowed) {
                MessageBoxHelper.ShowWarning(errorMessage.Message);
                return;
            }

            PostBackgroundMessage(errorMessage,
                errorCollectingService => errorCollectingService.PostErrorMessage(errorMessage, this));
        }

        public void PostBackgroundMessage(Exception exception, bool notifyUser) {
            PostBackgroundMessage(exception,
                errorCollectingService => errorCollectingService.PostErrorMessage(exception, notifyUser, this));
        }

        public void PostBackgroundMessage(Exception exception, CollectedError.Subsystem subsystem, bool notifyUser) {
            PostBackgroundMessage(exception,
                errorCollectingService => errorCollectingService.PostErrorMessage(exception, subsystem, notifyUser, this));
        }

        /// <summary>
        /// Returns true when the collection changed; that result alone decides whether the taskbar
        /// icon is updated.
        /// </summary>
        private delegate bool PostErrorMessage(ErrorCollectingService errorCollectingView);

        /// <summary>
        /// Returns at once: the work goes to the thread pool, and that pool thread then blocks in
        /// Dispatcher.Invoke until the UI thread has run it. Inside the lock, a post that changed
        /// the collection sets the icon's left-click action to the error collecting tab and turns
        /// on the warning overlay.
        /// </summary>
        private void PostBackgroundMessage<T>(T collectedError, PostErrorMessage method) {
            ThreadPool.QueueUserWorkItem(
                _ =>
                    InvokeIfRequired(() => {
                        lock (collectedErrorsCommonLock) {
                            var errorCollectingService = ModelContainer.Resolve<ErrorCollectingService>();
                            bool sthChanged = method(errorCollectingService);
                            if (sthChanged) {
                                var taskbarIconVM = VMContainer.Resolve<TaskbarIconVM>();
                                taskbarIconVM.OnLeftClickAction = OnClickAction.OpenErrorCollectingTab;
                                taskbarIconVM.SetWarningOverlay(true);
                            }
                        }
                    }));
        }

        /// <summary>
        /// Shows the question on the UI thread and blocks until it is answered; only Yes gives Yes.
        /// </summary>
        public YesNoDialogResult ShowYesNoDialog(String p) {
            YesNoDialogResult result = YesNoDialogResult.No;
            InvokeIfRequired(() => {
                result = MessageBox.Show(TranslateMsgAppName(p), Language.ThemeAppSettings.Default.ApplicationName,
                    MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes
                    ? YesNoDialogResult.Yes
                    : YesNoDialogResult.No;
            });
            return result;
        }

        public string ShowRenameElementDialog(string oldName) {
            return ShowRenameOrAddElementDialog(oldName, RenameOrAddFileVMOperation.Rename);
        }
        public string ShowAddElementDialog() {
            return ShowRenameOrAddElementDialog(null, RenameOrAddFileVMOperation.AddFolder);
        }

        /// <summary>
        /// Guarded like the select window: a concurrent request gets a message and null.
        /// </summary>
        private string ShowRenameOrAddElementDialog(string oldElementName, RenameOrAddFileVMOperation operation) {
            bool acquired = false;
            try {
                acquired = Monitor.TryEnter(_singleRenameDialogLock);
                if (!acquired) {
                    ShowMessage(Resources.WFGP_CloseOpenedLaterConfirmRenameWindow);
                    return null;
                }
                var renameOrAddFileVM = VMContainer.Resolve<RenameOrAddFileVM>();
                renameOrAddFileVM.Operation = operation;
                // Starts as canceled and is flipped only by the OK command, so closing the dialog
                // any other way returns null.
                bool actionCanceled = true;
                EventHandler<EventArgs> eh = ( _, __) => actionCanceled = false;
                renameOrAddFileVM.OKCommandExecuted += eh;
                // Only Rename preloads the old name; AddFolder leaves FileName as the view model
                // has it.
                if (renameOrAddFileVM.Operation == RenameOrAddFileVMOperation.Rename) {
                    renameOrAddFileVM.FileName = oldElementName;
                }
                renameOrAddFileVM.OpenAndWaitForClose(renameOrAddFileVM.Open, _mainThreadDispatcher);
                // Detaching after close stops a view model that the container hands out again from
                // updating this call's local.
                renameOrAddFileVM.OKCommandExecuted -= eh;

                return actionCanceled ? null : renameOrAddFileVM.FileName;
            } finally {
                if (acquired) Monitor.Exit(_singleRenameDialogLock);
            }
        }

        /// <summary>
        /// Yes maps to Ignore and No maps to Cancel. Any other result throws, so this method never
        /// returns Retry.
        /// </summary>
        public IgnoreRetryCancelResult ShowUnableToDeleteFileDialog() {
            MessageBoxResult result = MessageBox.Show(TranslateMsgAppName(Resources.WFGP_UnableToDeleteFile),
                Language.ThemeAppSettings.Default.ApplicationName, MessageBoxButton.YesNo, MessageBoxImage.Warning);
            switch (result) {
                case MessageBoxResult.Yes:
                    return IgnoreRetryCancelResult.Ignore;
                case MessageBoxResult.No:
                    return IgnoreRetryCancelResult.Cancel;
                default:
                    throw new NotSupportedException("Unsupported dialog result!");
            }
        }


        /// <summary>
        /// The versioning window is pointed at the file by its name plus the full path of the
        /// parent of path.
        /// </summary>
        public void ShowFilePropertiesForm(IBardVisualRemotePath path, IFile file, ICollection<IRemoteFileVersionData> prevVersions) {
            VersioningWindowVM versioningWindow = VMContainer.Resolve<VersioningWindowVM>();
            versioningWindow.FileName = file.Name;
            versioningWindow.IBardPath = path.GetParent().FullPath;
            versioningWindow.Open();
        }

        public void ShowFilePropertiesForm(IBardVisualRemotePath path, IFileSystemElement sysElement) {
            var propertiesForm = VMContainer.Resolve<PropertiesVM>();
            propertiesForm.Open(path, sysElement);
        }

        public void ShowPermissionsForm(IFileSystemHandle handle) {
            var propertiesForm = VMContainer.Resolve<FilePermissionsVM>();
            propertiesForm.OpenDialog(handle);
        }

        public DownloadRecoveryQueryResult ShowDownloadRecoveryBigGui(string overwrittenElementPath) {
            throw new NotSupportedException();
        }

        public FilesSequenceUserQueryResult ShowDownloadReviveGui(string overwrittenElementPath) {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Same flow as ShowFilesOverwriteQueryGui, with the overwritten element's path shown as
        /// the file name.
        /// </summary>
        public FilesSequenceUserQueryResult ShowDownloadOverwriteGui(string overwrittenElementPath) {
            var filesOverwriteQueryVM = VMContainer.Resolve<FilesOverwriteQueryVM>();
            filesOverwriteQueryVM.FileName = overwrittenElementPath;
            filesOverwriteQueryVM.OpenAndWaitForClose(filesOverwriteQueryVM.Open, _mainThreadDispatcher);
            return filesOverwriteQueryVM.Result;
        }

        public ITaskCompletionProcessRunner GetNewTaskCompletionProcessRunner(string targetPath) {
            return new TaskCompletionProcessRunner(targetPath, this);
        }

        /// <summary>
        /// Result of NativeMethods.IsWindow for the handle.
        /// </summary>
        public bool IsValidWindowsHandle(IntPtr windowHandle) {
            bool ret = false;
            ret = NativeMethods.IsWindow(windowHandle);
            return ret;
        }

        public void KillIBardWindows() {
            CoreSettings.KillIBardWindows();
        }

        public bool TryExternalGuiAlive() {
            return true;
        }

        /// <summary>
        /// Posts WM_FORCE_REFRESH from the UI thread with the current tick count as wParam and zero
        /// as lParam. PostMessage only queues the message and does not wait for the target window
        /// to handle it.
        /// </summary>
        public void ForceRefreshIBardWindow(IntPtr windowHandle) {
            InvokeIfRequired(() =>
                NativeMethods.PostMessage(windowHandle, NativeMethods.WM_FORCE_REFRESH,
                    new IntPtr(NativeMethods.GetTickCount()), new IntPtr(0))
                );
        }

        /// <summary>
        /// The first call builds the task list from the service's UserQueriesFacade and calls
        /// ViewModelsCreated once; later calls only add backupData to that same list.
        /// </summary>
        public void ShowDatabaseBackupWizardWindow(DBBackupData backupData) {

            if (_addDBTasksList == null) {
                IServiceFacade service = ModelContainer.Resolve<IServiceFacade>();
                _addDBTasksList = new DBBackupAddTasksList(service.UserQueriesFacade);
                _addDBTasksList.ViewModelsCreated();
            }

            _addDBTasksList.Add(backupData);
        }

        /// <summary>
        /// Runs AppVM.Exit on the UI thread and waits until it returns.
        /// </summary>
        public void CloseGui() {
            InvokeIfRequired(() => {
                var vm = VMContainer.Resolve<AppVM>();
                vm.Exit();
            });
        }

        /// <summary>
        /// Goes through the property, so the policy is created on first use.
        /// </summary>
        public void PostExceptionNotRaised(Type exceptionType) {
            ExceptionUserNotifyPolicy.PostExceptionNotRaised(exceptionType);
        }

        /// <summary>
        /// Always calls Dispatcher.Invoke, which runs action synchronously. A caller already on the
        /// UI thread has it run directly, and any other thread blocks until it has run.
        /// </summary>
        private void InvokeIfRequired(VoidAction action) {
            _mainThreadDispatcher.Invoke(action);
        }

        /// <summary>
        /// Replaces $APP_NAME$ and $FULL_APP_NAME$ with the theme's names; msg must not be null.
        /// The order of the two replacements does not matter, because $APP_NAME$ is not a substring
        /// of $FULL_APP_NAME$: the character before APP_NAME$ there is an underscore.
        /// </summary>
        private string TranslateMsgAppName(string msg) {
            string ret = msg.Replace("$APP_NAME$", ThemeAppSettings.Default.ApplicationName);
            ret = ret.Replace("$FULL_APP_NAME$", ThemeAppSettings.Default.FullApplicationName);
            return ret;
        }

        /// <summary>
        /// Without a CFSTester instance, returns a new CFSTesterImpl built with two null arguments;
        /// otherwise asks the instance for its tester.
        /// </summary>
        public ICFSTester GetCFSTester() {
            return CFSTester.Instance == null
                ? new CFSTesterImpl(null, null)
                : CFSTester.Instance.GetTesterImpl();
        }

        public string GetGuiUserName() {
            return WindowsPrincipalHelper.Name;
        }

        public ApplicationTrustLevel ShowAnotherProcessUseAPIWindow(string filePath) {
            AnotherProcessUseAPIVM anotherProcessUseAPIVM = VMContainer.Resolve<AnotherProcessUseAPIVM>();
            anotherProcessUseAPIVM.ApplicationName = System.IO.Path.GetFileName(filePath);
            anotherProcessUseAPIVM.OpenAndWaitForClose(anotherProcessUseAPIVM.Open, _mainThreadDispatcher);

            return anotherProcessUseAPIVM.Result;
        }

        /// <summary>
        /// Lazily created under a lock, so concurrent first reads all get the same instance.
        /// </summary>
        public ExceptionUserNotifyPolicy ExceptionUserNotifyPolicy {
            get {
                lock (_exceptionUserNotifyPolicySyncLock) {
                    return _exceptionUserNotifyPolicy ??
                           (_exceptionUserNotifyPolicy = new ExceptionUserNotifyPolicy());
                }
            }
        }

        /// <summary>
        /// Failures to resolve the taskbar icon or show the balloon are logged and rethrown with a
        /// bare throw, so the caller sees them with their original stack trace.
        /// </summary>
        public void NotifyCopyEnqueued() {
            try {
                var taskbarIcon = ViewContainer.Resolve<Hardcodet.Wpf.TaskbarNotification.TaskbarIcon>();
                taskbarIcon.ShowBalloonTip(ThemeAppSettings.Default.ApplicationName, Resource.CopyInBackgroundEnqueuedPopupInfo,
                    Hardcodet.Wpf.TaskbarNotification.BalloonIcon.Info);
            } catch (Exception ex) {
                Utils.Logger.WriteException(ex);
                throw;
            }
        }
    }
}
