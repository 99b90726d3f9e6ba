using System;
using System.Collections.Generic;
using Utils;
using ServiceClientCommon;
using RalvoRix;
using JalraNia;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.FunctionalSubsystems.DatabaseBackup.Data;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.HighLevelLogic;
using JalraNia.HighLevelLogic.GUI;
using JalraNia.RemoteCommunication;
using RalvoRix.Paths;

namespace ElriDor.GuiCommunication
{
    /// <summary>
    /// Stands in for the interactive client GUI inside the service. Questions are answered from
    /// AutoDecisionProperties or with fixed answers. Anything a user would have seen is raised as
    /// an event instead of being displayed.
    /// </summary>
    public sealed class DummyGuiProvider : IGuiProvider
    {
        #region Fields of IGuiProvider implementation

        /// <summary>
        /// Holds the configured answers. It can be replaced at any time through the
        /// AutoDecisionProperties property, and each call reads whatever value is current at that
        /// moment.
        /// </summary>
        private AutoDecisionProperties autoDecisionProperties;

        /// <summary>
        /// Every event in this class uses ThreadSafeEventWrapper, because handlers may be added or
        /// raised from service threads running at the same time.
        /// </summary>
        readonly ThreadSafeEventWrapper<DbBackupDataReceivedEventArgs> m_DbBackupDataReceived = new
            ThreadSafeEventWrapper<DbBackupDataReceivedEventArgs>();

        #endregion Fields of IGuiProvider implementation

        #region Fields inherited from GuiProviderBase

        readonly ThreadSafeEventWrapper<MessageAddedEventArgs> m_MessageAdded = new
            ThreadSafeEventWrapper<MessageAddedEventArgs>();
        readonly ThreadSafeEventWrapper<UserMessageArrivedEventArgs> m_UserMessageArrived = new
            ThreadSafeEventWrapper<UserMessageArrivedEventArgs>();

        /// <summary>
        /// Created lazily under m_syncLock by the ExceptionUserNotifyPolicy property. Code must
        /// never read this field directly, because it may still be null.
        /// </summary>
        private ExceptionUserNotifyPolicy m_ExceptionPolicy;
        private readonly object m_syncLock = new object();

        #endregion Fields inherited from GuiProviderBase

        /// <summary>
        /// The decisions object is not checked here. Any method that reads it will throw if it is
        /// null.
        /// </summary>
        public DummyGuiProvider(AutoDecisionProperties autoDecisionProperties)
        {
            this.autoDecisionProperties = autoDecisionProperties;
        }

        /// <summary>
        /// Setting this property swaps all automatic decisions at once. Calls that are already
        /// running keep the value they have already read.
        /// </summary>
        public ServiceClientCommon.AutoDecisionProperties AutoDecisionProperties {
            get { return autoDecisionProperties; }
            set { autoDecisionProperties = value; }
        }


        #region Events of IGuiProvider Members

        /// <summary>
        /// Occurs when new message in the gui window is to be shown.
        /// </summary>
        public event EventHandler<MessageAddedEventArgs> MessageAdded
        {
            add { m_MessageAdded.AddHandler(value); }
            remove { m_MessageAdded.RemoveHandler(value); }
        }
        void DoMessageAdded(MessageAddedEventArgs e) { m_MessageAdded.Raise(this, e); }

        /// <summary>
        /// Occurs when a backup profile is received from the service.
        /// </summary>
        public event EventHandler<DbBackupDataReceivedEventArgs> DatabaseBackupAdded
        {
            add { m_DbBackupDataReceived.AddHandler(value); }
            remove { m_DbBackupDataReceived.RemoveHandler(value); }
        }

        void DoDatabaseBackupAdded(DbBackupDataReceivedEventArgs e) { m_DbBackupDataReceived.Raise(this, e); }

        /// <summary>
        /// Occurs when new user message is arrived.
        /// </summary>
        public event EventHandler<UserMessageArrivedEventArgs> UserMessageArrived
        {
            add { m_UserMessageArrived.AddHandler(value); }
            remove { m_UserMessageArrived.RemoveHandler(value); }
        }
        void DoUserMessageArrived(UserMessageArrivedEventArgs e) { m_UserMessageArrived.Raise(this, e); }


        #endregion

        #region Methods without references in any other existing classes

        /// <summary>
        /// With no user present there is no chosen path, so an empty string is returned. Callers
        /// must treat an empty result as "no destination".
        /// </summary>
        public string GetPathToRestoreTo(IBardVisualRemotePath path)
        {
            //Class 'DummyGuiProvider' cannot provide any path for this instance class is useless only for Service
            return String.Empty;
        }

        /// <summary>
        /// Null means there is no migration path to offer.
        /// </summary>
        public string GetMigrationUserLocalAppPath()
        {
            return null;
        }

        /// <summary>
        /// Posts an event that an exception has not been raised by user to indicate that a windows popup can now be displayed.
        /// </summary>
        public void PostExceptionNotRaised(Type exceptionType)
        {
            // Goes through the property so that the policy object is created on first use.
            ExceptionUserNotifyPolicy.PostExceptionNotRaised(exceptionType);
        }

        /// <summary>
        /// Closes the GUI and removes it from the windows tray.
        /// </summary>
        public void LogoutGui()
        {
            // Will be ignored by an external GUI service
        }

        /// <summary>
        /// Opens the specified address in the internet browser.
        /// </summary>
        /// <param name="adress">The address to open.</param>
        public void OpenBrowser(string adress)
        {
            // Will be ignored by an external GUI service
        }


        /// <summary>
        /// Shows the 'New quick download' form. Will be ignored by an external GUI service.
        /// </summary>
        /// <param name="transferSession">External filter that should be pre-defined in new filter form.</param>
        public void ShowNewQuickDownloadGui(ITransferSession transferSession)
        {
        }

        /// <summary>
        /// Displays Item Sharing GUI for one or more local sync roots. Will be ignored by an external GUI service.
        /// </summary>
        /// <param name="logic"></param>
        public void ShowItemSharingGui(IShareElementActions logic)
        {
            // will be ignored by an external GUI service
        }

        /// <summary>
        /// Shows a file overwrite dialog window for service to ask.
        /// </summary>
        /// <returns>The configured automatic decision.</returns>
        public FilesSequenceUserQueryResult ShowFilesOverwriteQueryGui(string fileName)
        {
            // Logs which automatic answer was used, so that the decision made without a user can
            // still be traced afterwards.
            DoMessageAdded(new MessageAddedEventArgs(new CollectedError(string.Format(Language.Resource.ADP_AutoDecisionOverwrite, fileName, autoDecisionProperties.FilesOverwrite))));
            return autoDecisionProperties.FilesOverwrite;
        }

        /// <summary>
        /// Shows processing bar. Will be ignored by an external GUI service.
        /// </summary>
        public void ShowProcessingBarGui()
        {
            // Will be ignored by an external GUI service
        }

        /// <summary>
        /// Hides processing bar. Will be ignored by an external GUI service.
        /// </summary>
        public void HideProcessingBarGui()
        {
            // Will be ignored by an external GUI service
        }

        /// <summary>
        /// Errors are not displayed here. Reporting happens through the PostMessageToGui and
        /// PostBackgroundMessage methods.
        /// </summary>
        public void ShowErrorMessage(Exception ex)
        {
            // nothing to do here for the service
        }

        public void ShowMessage(string message)
        {
            // nothing to do here for the service
        }

        /// <summary>
        /// Opens user messages list window.
        /// </summary>
        /// <param name="message"></param>
        public void ShowUserMessagesWindow(IUserMessage message)
        {
            // The message is forwarded as an event rather than shown in a window.
            DoUserMessageArrived(new UserMessageArrivedEventArgs(message));
        }

        #endregion Methods without references in any other existing classes

        #region Methods with references in any other existing classes

        /// <summary>
        /// Asks the 'Retry, Ignore, Cancel' question.
        /// </summary>
        /// <param name="fileName">The file name.</param>
        /// <returns>Cancel.</returns>
        public IgnoreRetryCancelResult ShowFileExceedsQuotaDialog(string fileName)
        {
            // The quota question is always answered with Cancel and is not configurable. It is
            // posted as an error so that listeners can tell the transfer was stopped.
            var errorMessage = new CollectedError(
                string.Format(Language.Resource.ADP_AutoDecisionNotEnoughSpace, fileName, IgnoreRetryCancelResult.Cancel))
            {
                MessageType_ = MessageType.Error
            };

            PostUserMessage(errorMessage);
            return IgnoreRetryCancelResult.Cancel;
        }

        /// <summary>
        /// Asks the user if removing the database profile for current iBard user should be confirmed.
        /// </summary>
        /// <returns>The configured automatic decision.</returns>
        public YesNoDialogResult ShowRemoveFromIBardConfirmation()
        {
            // The decision is read once so that the logged answer and the returned answer are the
            // same value.
            var result = autoDecisionProperties.RemoveFromIBard;
            DoMessageAdded(new MessageAddedEventArgs(new CollectedError(string.Format(Language.Resource.ADP_AutoDecisionQuery, Language.Resource.WFGP_ConfirmDeleteFiles,
                (result == YesNoDialogResult.Yes ? Language.Resource.Yes : Language.Resource.No)))));
            return result;
        }
        /// <summary>
        /// Asks the user if the remove database profile form for selected backup should be confirmed.
        ///  No on default.
        /// </summary>
        /// <returns>No</returns>
        public YesNoDialogResult ShowRemoveProfileConfirmation(string profileName)
        {
            // Declining is the conservative fixed answer: a profile is never removed without a
            // user confirming it.
            return YesNoDialogResult.No;
        }
        /// <summary>
        /// Prompts user to confirm sharing synchronized item to writing.
        /// </summary>
        /// <returns>No</returns>
        public YesNoDialogResult ConfirmSharingSynchronizedToWrite()
        {
            // Write sharing is always refused, and the refusal is logged for listeners.
            DoMessageAdded(new MessageAddedEventArgs(new CollectedError(
                string.Format(Language.Resource.ADP_AutoDecisionSharingFiles, YesNoDialogResult.No))));
            return YesNoDialogResult.No;
        }

        /// <summary>
        /// Show overwriting files GUI. Will be ignored by an external GUI service.
        /// </summary>
        /// <param name="blockingElementsRemotePaths">List of blocking elements' remote paths.</param>
        public void ShowOverwriteBlockingElements(IEnumerable<IBardVisualRemotePath> blockingElementsRemotePaths)
        {
            // Will be ignored by an external GUI service
        }

        /// <summary>
        /// Asks the user for a local directory to store downloaded files in.
        /// </summary>
        /// <returns>Absolute path to directory.</returns>
        public string GetPathToRestoreTo()
        {
            //Class 'DummyGuiProvider' cannot provide any path for this instance class is useless only for Service
            return String.Empty;
        }

        /// <summary>
        /// Adds a new message to the list of messages shown in the gui window.
        /// </summary>
        /// <param name="exception">The exception being collected.</param>
        public void PostMessageToGui(Exception exception)
        {
            // IsWindowed marks this message as one meant for a window, which distinguishes it from
            // the background variants below.
            var message = new CollectedError(exception)
            {
                IsWindowed = true
            };
            DoMessageAdded(new MessageAddedEventArgs(message));
        }

        /// <summary>
        /// Posts a background message.
        /// </summary>
        /// <param name="exception">The exception being collected.</param>
        public void PostBackgroundMessage(Exception exception)
        {
            DoMessageAdded(new MessageAddedEventArgs(new CollectedError(exception)));
        }

        /// <summary>
        /// Posts a background message.
        /// </summary>
        /// <param name="exception">The exception being collected.</param>
        /// <param name="subsystem"></param>
        public void PostBackgroundMessage(Exception exception, CollectedError.Subsystem subsystem)
        {
            DoMessageAdded(new MessageAddedEventArgs(new CollectedError(exception, subsystem)));
        }

        /// <summary>
        /// Posts a background windowed message.
        /// </summary>
        /// <param name="exception">The exception being collected.</param>
        /// <param name="notifyUser">If tray notification for the user is needed.</param>
        public void PostBackgroundMessage(Exception exception, bool notifyUser)
        {
            // NotifyUser is only set here and in the subsystem overload below. The other overloads
            // leave it at its default value.
            var message = new CollectedError(exception)
            {
                NotifyUser = notifyUser,
            };
            DoMessageAdded(new MessageAddedEventArgs(message));
        }

        /// <summary>
        /// Posts a background windowed message.
        /// </summary>
        /// <param name="exception">The exception being collected.</param>
        /// <param name="subsystem"></param>
        /// <param name="notifyUser">If tray notification for the user is needed.</param>
        public void PostBackgroundMessage(Exception exception, CollectedError.Subsystem subsystem, bool notifyUser)
        {
            var message = new CollectedError(exception, subsystem)
            {
                NotifyUser = notifyUser
            };
            DoMessageAdded(new MessageAddedEventArgs(message));
        }

        /// <summary>
        /// Posts a user message.
        /// </summary>
        /// <param name="errorMessage">The message being collected.</param>
        public void PostUserMessage(CollectedError errorMessage)
        {
            DoMessageAdded(new MessageAddedEventArgs(errorMessage));
        }

        /// <summary>
        /// Answers a yes/no question with the configured automatic decision.
        /// </summary>
        /// <param name="query">String that represents the question for yes/no dialog window.</param>
        /// <returns>Selected option.</returns>
        public YesNoDialogResult ShowYesNoDialog(string query)
        {
            // The answer is logged together with the question so that unattended decisions can be
            // audited.
            var result = autoDecisionProperties.ShowYesNoDialog;
            DoMessageAdded(new MessageAddedEventArgs(new CollectedError(string.Format(Language.Resource.ADP_AutoDecisionQuery, query, result))));
            return result;
        }

        /// <summary>
        /// Shows a dialog window that allows to set a new name for the given item
        /// </summary>
        /// <param name="oldName">current name of the item</param>
        /// <returns>new name</returns>
        public string ShowRenameElementDialog(string oldName)
        {
            // Returning the old name unchanged means that nothing is renamed.
            return oldName;
        }

        /// <summary>
        /// Shows a dialog window that allows to enter a name for a new item
        /// </summary>
        /// <returns>remote path of the new item</returns>
        public string ShowAddElementDialog()
        {
            // Returns the configured name, which can be null if it was never set. Callers have to
            // handle that case.
            return autoDecisionProperties.NewFolderName;
        }

        /// <summary>
        /// Shows a remote path tree form for selecting a folder as an action target.
        /// </summary>
        /// <remarks>Used in selecting the paths to add. Decomposition or backup settings are being loaded and shown.</remarks>
        /// <param name="isScheduleOrFilterSelectionEnabled">Indicates whether path is not already added and profiles need to be set.</param>
        /// <returns>null</returns>
        public SelectAddResponse ShowSelectFolderToAddGui(bool isScheduleOrFilterSelectionEnabled)
        {
            // Null means that no folder was selected, so the operation should be skipped.
            return null;
        }

        /// <summary>
        /// Shows a remote path tree form for selecting a folder as an action target.
        /// </summary>
        /// <returns>null</returns>
        public SelectAddResponse ShowSelectFolderToMoveGui()
        {
            return null;
        }

        /// <summary>
        /// Shows error dialog box asking about retry and ignore
        /// </summary>
        /// <returns>User's decision: Retry, Ignore, Cancel</returns>
        public IgnoreRetryCancelResult ShowUnableToDeleteFileDialog()
        {
            // The answer comes directly from the configuration, without any log message.
            return autoDecisionProperties.UnableToDeleteFile;
        }

        /// <summary>
        /// Gets a permission task dialog runner
        /// </summary>
        public ITaskCompletionProcessRunner GetNewTaskCompletionProcessRunner(string targetPath)
        {
            // This runner does nothing when attached, so task completion goes ahead without any
            // prompt.
            return new RpcTaskCompletionProcessRunner();
        }

        /// <summary>
        /// Show unsynchronized alerts GUI. It will be ignored by an external GUI service.
        /// </summary>
        /// <param name="unsynchronizedPaths"></param>
        /// <returns></returns>
        public IDictionary<ChangedLocalizationPair, SelectAddResponse> ShowUnsynchronizedAlertGui(
            ICollection<ChangedLocalizationPair> unsynchronizedPaths)
        {
            // Null means the user gave no answers for the unsynchronized paths.
            return null;
        }

        /// <summary>
        /// Shows the IBard file properties window. Will be ignored by an external GUI service.
        /// </summary>
        /// <param name="path">The (non-null) visual remote path of the file.</param>
        /// <param name="file">The <see cref="IFile"/>'s properties to present.</param>
        /// <param name="prevVersions">Previous file versions.</param>
        public void ShowFilePropertiesForm(IBardVisualRemotePath path, IFile file, ICollection<IRemoteFileVersionData> prevVersions)
        {

        }

        /// <summary>
        /// Shows the IBard file system element properties window. Will be ignored by an external GUI service.
        /// </summary>
        /// <param name="path">The <see cref="IBardVisualRemotePath"/> of the element.</param>
        /// <param name="sysElement">The element.</param>
        public void ShowFilePropertiesForm(IBardVisualRemotePath path, IFileSystemElement sysElement)
        {

        }

        /// <summary>
        /// Shows the IBard file system element permissions window. Will be ignored by an external GUI service.
        /// </summary>
        /// <param name="handle">The element's handle.</param>
        public void ShowPermissionsForm(IFileSystemHandle handle)
        {

        }

        /// <summary>
        /// See <see cref="IGuiProvider.ShowDownloadRecoveryBigGui"/> for documentation.
        /// </summary>
        public DownloadRecoveryQueryResult ShowDownloadRecoveryBigGui(string overwrittenElementPath)
        {
            // Recovers everything by default, because no user is present to choose item by item.
            return DownloadRecoveryQueryResult.RecoverAll;
        }

        /// <summary>
        /// See <see cref="IGuiProvider.ShowDownloadReviveGui"/> for documentation.
        /// </summary>
        public FilesSequenceUserQueryResult ShowDownloadReviveGui(string overwrittenElementPath)
        {
            // A revive is cancelled rather than risking unattended data changes.
            return FilesSequenceUserQueryResult.Cancel;
        }

        /// <summary>
        /// See <see cref="IGuiProvider.ShowDownloadOverwriteGui"/> for documentation.
        /// </summary>
        public FilesSequenceUserQueryResult ShowDownloadOverwriteGui(string overwrittenElementPath)
        {
            // Declines every overwrite in the sequence, so existing files are left untouched.
            return FilesSequenceUserQueryResult.NoToAll;
        }

        public ICollection<ChangedLocalizationPair> ShowMigrationAlertForm(IUserActionsFacade userActionsFacade, IUserQueriesFacade userQueriesFacade, ICollection<ChangedLocalizationPair> pathPair)
        {
            // Null means that no path pairs were confirmed.
            return null;
        }

        public bool IsValidWindowsHandle(IntPtr windowHandle)
        {
            // No window exists in the service, so no handle is ever considered valid.
            return false;
        }

        /// <summary>
        /// Closes all external GUIs that turns them off.
        /// </summary>
        public void KillIBardWindows()
        {
            // Will be ignored by an external GUI service
        }

        /// <summary>
        /// Closes the external GUI application. Will be ignored by an external GUI service.
        /// </summary>
        public void CloseGui()
        {
            // Will be ignored by an external GUI service
        }

        /// <summary>
        /// Reports that no external GUI is running, so callers should not wait for one.
        /// </summary>
        public bool TryExternalGuiAlive() { return false; }

        public void Ping() { }

        /// <summary>
        /// Refreshes the Icon overlay in the IBard window.
        /// </summary>
        public void ForceRefreshIBardWindow(IntPtr windowHandle)
        {
            
        }

        /// <summary>
        /// Opens Database Backup Wizard window and deliver backup schedule to it.
        /// </summary>
        /// <param name="backupData">Backup data.</param>
        /// <remarks><c>backupData.BackupSchedule</c> may be <c>null</c>.</remarks>
        public void ShowDatabaseBackupWizardWindow(DBBackupData backupData)
        {
            // The backup data is forwarded as an event. BackupSchedule may be null, and handlers
            // must handle that.
            DoDatabaseBackupAdded(new DbBackupDataReceivedEventArgs(backupData));
        }

        // Completed against IGuiProvider as the service's older copy (012) has it: the service
        // has no CFS tester window.
        public ICFSTester GetCFSTester()
        {
            throw new NotSupportedException();
        }

        private void DoMessageAdded(string strMessage)
        {
            DoMessageAdded(new MessageAddedEventArgs(new CollectedError( strMessage)));
        }

        /// <summary>
        /// Gets the Windows user name of the "logged-in" IBard client in some way, either from active session of the current thread
        /// or from the internal IBard database. For example, Personal iBard client GUI returns name of the Windows user that
        /// is running the IBard client, while Personal elriDor functionality from the file system cache server will return
        /// name of the Windows user stored in the internal IBard database since the ElriDor does not work in any session with
        /// any users within a client session.
        /// </summary>
        public string GetGuiUserName()
        {
            // The service runs with no interactive session, so no user name is available here.
            return string.Empty;
        }

        /// <summary>
        /// Shows a message box with the question weather the untrusted application should be granted the administrator rights.
        /// </summary>
        /// <param name="processImage">Image path of the unknown process.</param>
        /// <returns>Result of user choice.</returns>
        public ApplicationTrustLevel ShowAnotherProcessUseAPIWindow(string processImage)
        {
            // Unknown processes are always refused, because no administrator can be asked to
            // approve them.
            return ApplicationTrustLevel.Deny;
        }

        #endregion Methods with references in any other existing classes

        #region Members of IGuiProvider

        /// <summary>
        /// <see cref="IGuiProvider.MatchesContext"/>
        /// </summary>
        /// <param name="context"><see cref="IGuiProvider.MatchesContext"/></param>
        public bool MatchesContext(GuiProviderContext context)
        {
            // Only the empty context matches. This provider therefore handles requests that are
            // not tied to any specific client session.
            return context == GuiProviderContext.Empty;
        }

        /// <summary>
        /// False tells callers that nothing here can be shown to a user or answered by one.
        /// </summary>
        public bool IsInteractive {
            get { return false; }
        }

        #endregion Members of IGuiProvider

        #region Members inherited from GuiProviderBase

        /// <summary>
        /// Gets ExceptionUserNotifyPolicy object used to restrict the number of exception windows popping up to the user.
        /// </summary>
        /// <value>ExceptionUserNotifyPolicy object.</value>
        public ExceptionUserNotifyPolicy ExceptionUserNotifyPolicy {
            get
            {
                // The lock ensures that concurrent first reads create exactly one policy object
                // and all share it.
                lock (m_syncLock) {
                    if (m_ExceptionPolicy == null) {
                        m_ExceptionPolicy = new ExceptionUserNotifyPolicy();
                    }
                    return m_ExceptionPolicy;
                }
            }
        }

        #endregion Members inherited from GuiProviderBase

        /// <summary>
        /// No action will be taken because GUI is not used in this scenario.
        /// </summary>
        public void NotifyCopyEnqueued()
        {
        }
        
        
        /// <summary>
        /// An empty runner: attaching it has no effect on the task.
        /// </summary>
        private sealed class RpcTaskCompletionProcessRunner : ITaskCompletionProcessRunner
        {
            #region ITaskCompletionProcessRunner Members

            public void AttachTo(ITransferTask task)
            {
            }

            #endregion
        }
    }
}
