using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using RalvoRix.Paths;
using JalraNia;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.FunctionalSubsystems.DatabaseBackup.Data;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.HighLevelLogic;
using JalraNia.HighLevelLogic.GUI;
using JalraNia.RemoteCommunication;
using Language;
using ServiceClientCommon;
using Utils;

namespace ElriDor.GuiCommunication
{
    /// <summary>
    /// Event data for MessageAdded; the CollectedError is set in the constructor and cannot be
    /// replaced from outside because its setter is private.
    /// </summary>
    public class MessageAddedEventArgs : EventArgs
    {
        public MessageAddedEventArgs(CollectedError collectedError)
        {
            CollectedError = collectedError;
        }

        public CollectedError CollectedError { get; private set; }
    }

    /// <summary>
    /// Event data for UserMessageArrived, fixed at construction, carrying the IUserMessage passed
    /// to ShowUserMessagesWindow.
    /// </summary>
    public class UserMessageArrivedEventArgs : EventArgs
    {
        public UserMessageArrivedEventArgs(IUserMessage message)
        {
            Message = message;
        }

        public IUserMessage Message { get; private set; }
    }

    /// <summary>
    /// Event data for DatabaseBackupAdded, carrying the DBBackupData handed to
    /// ShowDatabaseBackupWizardWindow.
    /// </summary>
    public class DbBackupDataReceivedEventArgs : EventArgs
    {
        public DbBackupDataReceivedEventArgs(DBBackupData backupData)
        {
            BackupData = backupData;
        }

        public DBBackupData BackupData { get; private set; }
    }
    
    public sealed class DummyGuiProvider : IGuiProvider
    {
        /// <summary>
        /// Source of configured answers, read by the auto-decision methods on each call, so
        /// replacing it through the property changes later answers; if it is null, those methods
        /// throw NullReferenceException when they dereference it.
        /// </summary>
        private AutoDecisionProperties _autoDecisionProperties;
        /// <summary>
        /// Each event keeps its handlers in a ThreadSafeEventWrapper; the add/remove accessors and
        /// the private On... methods below only delegate to it, passing this provider as sender.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2003:ExceptFromStaticConstructorsWarning", Justification = "Impossible to handle")]
        private readonly ThreadSafeEventWrapper<DbBackupDataReceivedEventArgs> _databaseBackupAdded = new ThreadSafeEventWrapper<DbBackupDataReceivedEventArgs>();
        [SuppressMessage("Microsoft.Reliability", "CA2003:ExceptFromStaticConstructorsWarning", Justification = "Impossible to handle")]
        private readonly ThreadSafeEventWrapper<MessageAddedEventArgs> _messageAdded = new ThreadSafeEventWrapper<MessageAddedEventArgs>();
        [SuppressMessage("Microsoft.Reliability", "CA2003:ExceptFromStaticConstructorsWarning", Justification = "Impossible to handle")]
        private readonly ThreadSafeEventWrapper<UserMessageArrivedEventArgs> _userMessageArrived = new ThreadSafeEventWrapper<UserMessageArrivedEventArgs>();

        public AutoDecisionProperties AutoDecisionProperties
        {
            get { return _autoDecisionProperties; }
            set { _autoDecisionProperties = value; }
        }

        public event EventHandler<MessageAddedEventArgs> MessageAdded
        {
            add { _messageAdded.AddHandler(value); }
            remove { _messageAdded.RemoveHandler(value); }
        }

        /// <summary>
        /// Every MessageAdded notification passes through here: background exceptions, posted user
        /// errors and the informational notes built by SendInfoMessage.
        /// </summary>
        private void OnMessageAdded(MessageAddedEventArgs e)
        {
            _messageAdded.Raise(this, e);
        }

        public event EventHandler<DbBackupDataReceivedEventArgs> DatabaseBackupAdded
        {
            add { _databaseBackupAdded.AddHandler(value); }
            remove { _databaseBackupAdded.RemoveHandler(value); }
        }

        private void OnDatabaseBackupAdded(DbBackupDataReceivedEventArgs e)
        {
            _databaseBackupAdded.Raise(this, e);
        }

        public event EventHandler<UserMessageArrivedEventArgs> UserMessageArrived
        {
            add { _userMessageArrived.AddHandler(value); }
            remove { _userMessageArrived.RemoveHandler(value); }
        }

        private void OnUserMessageArrived(UserMessageArrivedEventArgs e)
        {
            _userMessageArrived.Raise(this, e);
        }

        /// <summary>
        /// Stores the given properties as the initial source of automatic answers; a null value is
        /// accepted here and only fails once an auto-decision method reads it.
        /// </summary>
        public DummyGuiProvider(AutoDecisionProperties autoDecisionProperties)
        {
            _autoDecisionProperties = autoDecisionProperties;
        }

        #region IGuiProvider Members

        /// <summary>
        /// Backing field for the lazily created ExceptionUserNotifyPolicy; read it only through the
        /// property below, which initialises it under a lock.
        /// </summary>
        private Utils.ExceptionUserNotifyPolicy _exceptionUserNotifyPolicy;

        /// <summary>
        /// No restore target can be chosen without a user, so an empty string is returned; the
        /// parameterless overload does the same.
        /// </summary>
        public string GetPathToRestoreTo(IBardVisualRemotePath path)
        {
            return String.Empty;
        }

        /// <summary>
        /// Callers get null here but an empty string from GetPathToRestoreTo, so the two no-answer
        /// results differ.
        /// </summary>
        public string GetMigrationUserLocalAppPath()
        {
            return null;
        }

        /// <summary>
        /// Going through the property makes sure the policy exists before the exception type is
        /// recorded with it.
        /// </summary>
        public void PostExceptionNotRaised(Type exceptionType)
        {
            ExceptionUserNotifyPolicy.PostExceptionNotRaised(exceptionType);
        }
        
        /// <summary>
        /// There is no GUI to act on, so this and the other window requests with empty bodies have
        /// no effect.
        /// </summary>
        public void LogoutGui()
        {
        }

        public void OpenBrowser(string adress)
        {
        }

        public void ShowNewQuickDownloadGui(ITransferSession transferSession)
        {
        }

        public void ShowItemSharingGui(IShareElementActions logic)
        {
        }

        /// <summary>
        /// Reports the configured FilesOverwrite answer, together with the file name, as an
        /// informational message before returning that same answer, so MessageAdded subscribers can
        /// see what was decided for which file.
        /// </summary>
        public FilesSequenceUserQueryResult ShowFilesOverwriteQueryGui(string fileName)
        {
            SendInfoMessage(
                String.Format(
                    Resource.ADP_AutoDecisionOverwrite, 
                    fileName, 
                    _autoDecisionProperties.FilesOverwrite));

            return _autoDecisionProperties.FilesOverwrite;
        }

        public void ShowProcessingBarGui()
        {
        }

        public void HideProcessingBarGui()
        {
        }

        public void ShowErrorMessage(Exception ex)
        {
        }

        public void ShowMessage(string message)
        {
        }

        /// <summary>
        /// No window opens; the message is passed straight to UserMessageArrived subscribers.
        /// </summary>
        public void ShowUserMessagesWindow(IUserMessage message)
        {
            OnUserMessageArrived(new UserMessageArrivedEventArgs(message));
        }

        /// <summary>
        /// Answers Ignore without consulting AutoDecisionProperties; an error-typed CollectedError
        /// naming the file and the Ignore choice is posted first so MessageAdded subscribers learn
        /// the file was skipped.
        /// </summary>
        public IgnoreRetryCancelResult ShowFileExceedsQuotaDialog(string fileName)
        {
            PostUserMessage(
                new CollectedError(
                    String.Format(
                        Resource.ADP_AutoDecisionNotEnoughSpace, 
                        fileName, 
                        IgnoreRetryCancelResult.Ignore
                    )
                )
                {
                    MessageType_ = MessageType.Error
                });

            return IgnoreRetryCancelResult.Ignore;
        }

        /// <summary>
        /// Unlike ShowYesNoDialog, the answer appears as localized text: with RemoveFromIBard set
        /// to Yes the message contains Resource.Yes, with any other value Resource.No.
        /// </summary>
        public YesNoDialogResult ShowRemoveFromIBardConfirmation()
        {
            YesNoDialogResult result = _autoDecisionProperties.RemoveFromIBard;
            SendInfoMessage(
                String.Format(
                    Resource.ADP_AutoDecisionQuery, 
                    Resource.WFGP_ConfirmDeleteFiles,
                    (result == YesNoDialogResult.Yes) ? Resource.Yes : Resource.No));

            return result;
        }

        /// <summary>
        /// The answer is fixed at No and does not depend on AutoDecisionProperties.
        /// </summary>
        public YesNoDialogResult ShowRemoveProfileConfirmation(string profileName)
        {
            //shouldn't be used on service side
            return YesNoDialogResult.No;
        }

        /// <summary>
        /// The answer is fixed at No regardless of the configuration, and the message formats that
        /// same No value, so the text and the result agree.
        /// </summary>
        public YesNoDialogResult ConfirmSharingSynchronizedToWrite()
        {
            YesNoDialogResult result = YesNoDialogResult.No;
            SendInfoMessage(
                String.Format(
                    Resource.ADP_AutoDecisionSharingFiles, 
                    YesNoDialogResult.No));

            return result;
        }

        public void ShowOverwriteBlockingElements(IEnumerable<IBardVisualRemotePath> blockingElementsRemotePaths)
        {
        }

        public string GetPathToRestoreTo()
        {
            return String.Empty;
        }

        /// <summary>
        /// The four overloads differ only in whether a subsystem is passed to CollectedError and
        /// whether NotifyUser is set; where notifyUser is absent, CollectedError's own default
        /// applies.
        /// </summary>
        public void PostBackgroundMessage(Exception exception)
        {
            OnMessageAdded(new MessageAddedEventArgs(new CollectedError(exception)));
        }

        public void PostBackgroundMessage(Exception exception, CollectedError.Subsystem subsystem)
        {
            OnMessageAdded(new MessageAddedEventArgs(new CollectedError(exception, subsystem)));
        }

        public void PostBackgroundMessage(Exception exception, bool notifyUser)
        {
            OnMessageAdded(new MessageAddedEventArgs(new CollectedError(exception) { NotifyUser = notifyUser }));
        }

        public void PostBackgroundMessage(Exception exception, CollectedError.Subsystem subsystem, bool notifyUser)
        {
            OnMessageAdded(new MessageAddedEventArgs(new CollectedError(exception, subsystem) { NotifyUser = notifyUser }));
        }

        /// <summary>
        /// The caller's CollectedError is forwarded as is, so its message type and flags are
        /// whatever the caller set.
        /// </summary>
        public void PostUserMessage(CollectedError errorMessage)
        {
            OnMessageAdded(new MessageAddedEventArgs(errorMessage));
        }

        /// <summary>
        /// The configured answer is placed in the note by String.Format, which prints the enum
        /// member name such as Yes or No rather than a localized word.
        /// </summary>
        public YesNoDialogResult ShowYesNoDialog(string query)
        {
            YesNoDialogResult result = _autoDecisionProperties.ShowYesNoDialog;
            SendInfoMessage(String.Format(Resource.ADP_AutoDecisionQuery, query, result));

            return result;
        }

        /// <summary>
        /// Renaming is declined by echoing the old name back unchanged.
        /// </summary>
        public string ShowRenameElementDialog(string oldName)
        {
            return oldName;
        }

        /// <summary>
        /// Returns the configured NewFolderName, so repeated calls yield the same name.
        /// </summary>
        public string ShowAddElementDialog()
        {
            return _autoDecisionProperties.NewFolderName;
        }

        /// <summary>
        /// Folder selection has no automatic answer, so null is returned; ShowSelectFolderToMoveGui
        /// and ShowUnsynchronizedAlertGui also return null.
        /// </summary>
        public SelectAddResponse ShowSelectFolderToAddGui(bool isScheduleOrFilterSelectionEnabled)
        {
            return null;
        }

        public SelectAddResponse ShowSelectFolderToMoveGui()
        {
            return null;
        }

        /// <summary>
        /// Returns the configured UnableToDeleteFile answer without posting any message, unlike
        /// ShowFilesOverwriteQueryGui and ShowYesNoDialog.
        /// </summary>
        public IgnoreRetryCancelResult ShowUnableToDeleteFileDialog()
        {
            return _autoDecisionProperties.UnableToDeleteFile;
        }

        /// <summary>
        /// A new do-nothing runner is created on each call; the target path is not used.
        /// </summary>
        public ITaskCompletionProcessRunner GetNewTaskCompletionProcessRunner(string targetPath)
        {
            return new NothingTaskCompletionProcessRunner();
        }

        /// <summary>
        /// AttachTo leaves the task untouched, so no completion action runs for tasks it is
        /// attached to.
        /// </summary>
        private class NothingTaskCompletionProcessRunner : ITaskCompletionProcessRunner
        {
            public void AttachTo(ITransferTask task)
            { }
        }

        public IDictionary<ChangedLocalizationPair, SelectAddResponse> ShowUnsynchronizedAlertGui(
			ICollection<ChangedLocalizationPair> unsynchronizedPaths)
        {
            return null;
        }

        public void ShowFilePropertiesForm(IBardVisualRemotePath path, IFile file, ICollection<JalraNia.RemoteCommunication.IRemoteFileVersionData> prevVersions)
        {
        }

        public void ShowFilePropertiesForm(IBardVisualRemotePath path, IFileSystemElement sysElement)
        {
        }

        public void ShowPermissionsForm(IFileSystemHandle handle)
        {
        }

        /// <summary>
        /// The three download queries return fixed answers instead of reading
        /// AutoDecisionProperties: Save here, Ignore for revive and OverwriteAll for overwrite.
        /// </summary>
        public DownloadRecoveryQueryResult ShowDownloadRecoveryBigGui(string overwrittenElementPath)
        {
            return DownloadRecoveryQueryResult.Save;
        }

        public FilesSequenceUserQueryResult ShowDownloadReviveGui(string overwrittenElementPath)
        {
            return FilesSequenceUserQueryResult.Ignore;
        }

        public FilesSequenceUserQueryResult ShowDownloadOverwriteGui(string overwrittenElementPath)
        {
            return FilesSequenceUserQueryResult.OverwriteAll;
        }

        /// <summary>
        /// Returns null instead of a collection of pairs; the facades and the given pairs are not
        /// used.
        /// </summary>
        public ICollection<ChangedLocalizationPair> ShowMigrationAlertForm(
            IUserActionsFacade userActionsFacade, 
            IUserQueriesFacade userQueriesFacade, 
            ICollection<ChangedLocalizationPair> pathPair)
        {
            return null;
        }

        /// <summary>
        /// Not available without a GUI: this call throws NotSupportedException, as does
        /// GetCFSTester.
        /// </summary>
        public OkCancelDialogResult ShowOkCancelLogForm(string fileName)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// With no windows of its own, the provider treats no handle as valid, and
        /// TryExternalGuiAlive likewise reports false.
        /// </summary>
        public bool IsValidWindowsHandle(IntPtr windowHandle)
        {
            return false;
        }

        public void KillIBardWindows()
        {
        }

        public void CloseGui()
        {
        }

        public bool TryExternalGuiAlive()
        {
            return false;
        }

        public void Ping()
        {
        }

        public void ForceRefreshIBardWindow(IntPtr windowHandle)
        { }

        /// <summary>
        /// The backup data is not shown in a wizard; it is raised through DatabaseBackupAdded for a
        /// subscriber to handle.
        /// </summary>
        public void ShowDatabaseBackupWizardWindow(DBBackupData backupData)
        {
            OnDatabaseBackupAdded(new DbBackupDataReceivedEventArgs(backupData));
        }

        public ICFSTester GetCFSTester()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Wraps plain text in a CollectedError without setting MessageType_, unlike
        /// ShowFileExceedsQuotaDialog, which marks its note as an error.
        /// </summary>
        private void SendInfoMessage(string message)
        {
            OnMessageAdded(
                new MessageAddedEventArgs(
                    new CollectedError(
                        message)));
        }

        /// <summary>
        /// No GUI user name is known, so an empty string is returned.
        /// </summary>
        public string GetGuiUserName()
        {
            return String.Empty;
        }

        /// <summary>
        /// The trust level of the requesting process is left as Unknown instead of being decided.
        /// </summary>
        public ApplicationTrustLevel ShowAnotherProcessUseAPIWindow(string processImage)
        {
            return ApplicationTrustLevel.Unknown;
        }

        /// <summary>
        /// This provider matches only the Empty context; any other GuiProviderContext value yields
        /// false.
        /// </summary>
        public bool MatchesContext(GuiProviderContext context)
        {
            return context == GuiProviderContext.Empty;
        }

        /// <summary>
        /// Returns false; queries here are answered by code, not by a person.
        /// </summary>
        public bool IsInteractive
        {
            get { return false; }
        }

        /// <summary>
        /// Guards the lazy creation below so that two threads reading the property at once cannot
        /// create two policies.
        /// </summary>
        private readonly object _exceptionUserNotifyPolicySyncLock = new object();

        /// <summary>
        /// The first read creates the policy and later reads return the same instance, because the
        /// null check and the assignment both happen inside the lock.
        /// </summary>
        public ExceptionUserNotifyPolicy ExceptionUserNotifyPolicy
        {
            get
            {
                lock (_exceptionUserNotifyPolicySyncLock)
                {
                    if (_exceptionUserNotifyPolicy == null)
                    {
                        _exceptionUserNotifyPolicy = new ExceptionUserNotifyPolicy();
                    }

                    return _exceptionUserNotifyPolicy;
                }
            }
        }

        /// <summary>
        /// Copy enqueuing needs no notification here, so the call does nothing.
        /// </summary>
        public void NotifyCopyEnqueued()
        {
        }

        #endregion
    }
}
