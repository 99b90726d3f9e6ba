/*
 * Routes every GUI request to a list of registered GUI providers, starting with a default
 * DummyGuiProvider, and falls back to that default provider when no other provider accepts the
 * call. Each call goes through one of two CollectRemotingError overloads. These filter providers
 * by the calling thread's context, retry each call, drop providers that throw RemotingException,
 * and return the result of the last provider that answered. Messages raised by the default
 * provider while no interactive GUI is attached are buffered. They are handed to the next
 * interactive provider when it registers. Registration and removal raise GuiStatusChanged, and
 * only one interactive provider may be registered at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Remoting;
using System.Runtime.Serialization;
using RalvoRix;
using RalvoRix.Paths;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.FunctionalSubsystems.DatabaseBackup.Data;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.HighLevelLogic;
using JalraNia.HighLevelLogic.GUI;
using JalraNia.RemoteCommunication;
using Utils;

namespace ElriDor.GuiCommunication
{
    internal class SwitchingGuiProvider : MarshalByRefObject,
        IGuiProvider
    {
        /// <summary>
        /// Registered providers. The default provider is added first in the constructor.
        /// Registration and removal change this list under _guiLockObject, and the fan-out loops
        /// iterate over a ToList snapshot so removals during a loop do not break enumeration.
        /// </summary>
        private readonly List<IGuiProvider> _currentGuiProvider = new List<IGuiProvider>();
        private readonly DummyGuiProvider _defaultGuiProvider;
        private readonly object _listLockObject = new object();
        private readonly object _dbBackupListLock = new object();
        private readonly object _userMessageLock = new object();
        private readonly object _guiLockObject = new object();
        private readonly object _guiStatusLockObject = new object();
        /// <summary>
        /// True while an interactive provider is registered. UnRegisterGuiProvider compares it with
        /// HasInteractive to tell whether the last interactive provider has just gone.
        /// </summary>
        private bool _isInteractiveRegistrated;
        private readonly ThreadSafeEventWrapper<GuiStatusChangedEventArgs> _guiStatusChanged = new ThreadSafeEventWrapper<GuiStatusChangedEventArgs>();

        /// <summary>
        /// Buffers filled by the default provider's events and drained by PostAllMessages. Each
        /// buffer has its own lock so that handlers only wait on the buffer they touch.
        /// </summary>
        private List<CollectedError> _collectedErrors;
        /// <summary>
        /// Only the most recent user message is kept, because each UserMessageArrived event
        /// overwrites the previous one.
        /// </summary>
        private IUserMessage _userMessage;
        private List<DBBackupData> _collectedDBBackupData;

        /// <summary>
        /// Thread-static, so each thread has its own context and the CurrentContext setter affects
        /// only the calling thread. The value is also shared by every instance on that thread.
        /// </summary>
        [ThreadStatic]
        private static GuiProviderContext _currentContext;

        private ExceptionUserNotifyPolicy _exceptionUserNotifyPolicy;
        private readonly object _exceptionUserNotifyPolicySyncLock = new object();

        public event EventHandler<GuiStatusChangedEventArgs> GuiStatusChanged
        {
            add { _guiStatusChanged.AddHandler(value); }
            remove { _guiStatusChanged.RemoveHandler(value); }
        }

        private void OnGuiStatusChanged(GuiStatusChangedEventArgs e)
        {
            _guiStatusChanged.Raise(this, e);
        }

        /// <summary>
        /// Builds the event arguments. !IsEmpty reports whether any provider besides the single
        /// remaining entry is still registered.
        /// </summary>
        private void OnGuiStatusChanged(ChangeAction changeAction, bool interactiveChanged, int noOfAffected)
        {
            OnGuiStatusChanged(new GuiStatusChangedEventArgs(
                changeAction, interactiveChanged, !IsEmpty, noOfAffected));
        }

        /// <summary>
        /// The default provider is stored separately as the fallback target and is also placed in
        /// the list. Its three events feed the buffers that a later interactive provider receives
        /// through PostAllMessages.
        /// </summary>
        public SwitchingGuiProvider(DummyGuiProvider defaultGuiProvider)
        {
            _listLockObject = new object();
            _guiLockObject = new object();

            _collectedErrors = new List<CollectedError>();

            _collectedDBBackupData = new List<DBBackupData>();

            _defaultGuiProvider = defaultGuiProvider;
            _currentGuiProvider.Add(defaultGuiProvider);

            _defaultGuiProvider.MessageAdded += OnMessageAddedDelegate;

            _defaultGuiProvider.UserMessageArrived += UserMessageArrivedDelegate;

            _defaultGuiProvider.DatabaseBackupAdded += DatabaseBackupAddedDeleagte;
        }

        private void OnMessageAddedDelegate(object sender, MessageAddedEventArgs e)
        {
            lock (_listLockObject)
            {
                _collectedErrors.Add(e.CollectedError);
            }
        }

        private void UserMessageArrivedDelegate(object sender, UserMessageArrivedEventArgs e)
        {
            lock (_userMessageLock)
            {
                _userMessage = e.Message;
            }
        }

        private void DatabaseBackupAddedDeleagte(object sender, DbBackupDataReceivedEventArgs e)
        {
            lock (_dbBackupListLock)
            {
                _collectedDBBackupData.Add(e.BackupData);
            }
        }

        /// <summary>
        /// The provider's IsInteractive is read once, before taking the lock. Any exception from
        /// that read, the duplicate-interactive check or PostAllMessages raises RegistrationFailed
        /// and is then rethrown to the caller.
        /// </summary>
        public void RegisterGuiProvider(IGuiProvider guiProvider)
        {
            if (guiProvider == null)
            {
                throw new ArgumentNullException("guiProvider");
            }

            try
            {
                bool wasNotRegistrated = guiProvider.IsInteractive;

                lock (_guiLockObject)
                {
                    // If an interactive provider is already present, a second interactive one is
                    // rejected. A non-interactive provider is still added and leaves
                    // _isInteractiveRegistrated unchanged.
                    if (HasInteractive)
                    {
                        if (wasNotRegistrated)
                        {
                            throw new Exception("Ten sam użytkownik galraRix nie może korzystać z dwóch graficznych interfejsów użytkownika na tym samym komputerze. Zamknij drugą sesję i spróbuj ponownie.");
                        }
                    }
                    else
                    {
                        _isInteractiveRegistrated = wasNotRegistrated;
                    }

                    Logger.WriteText("Adding GUI " + guiProvider.GetType());

                    _currentGuiProvider.Add(guiProvider);

                    // The buffers are drained to the new interactive provider while _guiLockObject
                    // is still held, so a concurrent registration cannot also receive them.
                    if (wasNotRegistrated)
                    {
                        PostAllMessages(guiProvider);
                    }
                }
                // Raised outside the lock. It reports one added provider and whether it was
                // interactive.
                OnGuiStatusChanged(ChangeAction.Registred, wasNotRegistrated, 1);
            }
            catch (Exception)
            {
                OnGuiStatusChanged(ChangeAction.RegistrationFailed, false, 0);
                throw;
            }
        }

        /// <summary>
        /// Removes every provider whose Ping throws RemotingException, then removes the given
        /// provider. The event reports the total count. Example: list [default, A unreachable, B],
        /// unregister B: the first pass removes A, the second removes B, and the event carries 2.
        /// </summary>
        public void UnRegisterGuiProvider(IGuiProvider guiProvider)
        {
            if (guiProvider == null)
            {
                throw new ArgumentNullException("guiProvider");
            }

            bool wasHasInteractive;
            int noOfRemoved = 0;


            lock (_guiLockObject)
            {
                Logger.WriteText("Removing GUI");

                // The loop walks backwards so that RemoveAt does not shift entries that have not
                // been visited yet.
                for (int i = _currentGuiProvider.Count - 1; i >= 0; i--)
                {
                    try
                    {
                        _currentGuiProvider[i].Ping();
                    }
                    catch (RemotingException)
                    {
                        _currentGuiProvider.RemoveAt(i);
                        noOfRemoved++;
                    }
                }

                // remove specified guiProvider
                try
                {
                    // If the given provider's own Ping fails, the second pass is skipped. Such a
                    // provider was already removed by the first pass if it was in the list.
                    guiProvider.Ping();
                    for (int i = 0; i < _currentGuiProvider.Count; ++i)
                    {
                        try
                        {
                            // Only the first matching entry is removed, because of the break.
                            if (_currentGuiProvider[i].Equals(guiProvider))
                            {
                                _currentGuiProvider.RemoveAt(i);
                                noOfRemoved++;
                                break;
                            }
                        }
                        catch (RemotingException e)
                        {
                            Logger.WriteException(e);
                        }
                    }
                }
                catch (RemotingException)
                {
                }

                // True only when an interactive provider was registered before this call and none
                // is left now.
                wasHasInteractive = _isInteractiveRegistrated && !HasInteractive;
                _isInteractiveRegistrated = HasInteractive;
            }
            OnGuiStatusChanged(ChangeAction.UnRegistred, wasHasInteractive, noOfRemoved);
        }

        /// <summary>
        /// Each buffer is swapped for a fresh list under its own lock, nested inside
        /// _guiLockObject. Events that arrive during posting land in the new list. An item whose
        /// post throws RemotingException or NotSupportedException is skipped and is not put back.
        /// </summary>
        public void PostAllMessages(IGuiProvider guiProvider)
        {
            lock (_guiLockObject)
            {
                List<CollectedError> collectedErrors;
                lock (_listLockObject)
                {
                    collectedErrors = _collectedErrors;
                    _collectedErrors = new List<CollectedError>();
                }

                foreach (CollectedError message in collectedErrors)
                {
                    try
                    {
                        guiProvider.PostUserMessage(message);
                    }
                    catch (RemotingException)
                    {
                    }
                    catch (NotSupportedException)
                    {
                    }
                }
                List<DBBackupData> collectedDBBackupData;

                lock (_dbBackupListLock)
                {
                    collectedDBBackupData = _collectedDBBackupData;
                    _collectedDBBackupData = new List<DBBackupData>();
                }

                foreach (DBBackupData backupData in collectedDBBackupData)
                {
                    try
                    {
                        guiProvider.ShowDatabaseBackupWizardWindow(backupData);
                    }
                    catch (RemotingException)
                    {
                    }
                    catch (NotSupportedException)
                    {
                    }
                }
                IUserMessage userMessage;
                lock (_userMessageLock)
                {
                    userMessage = _userMessage;
                    _userMessage = null;
                }

                // The stored user message is consumed even when it has no content. Only a message
                // with HasMessage is shown.
                if (userMessage != null && userMessage.HasMessage)
                {
                    try
                    {
                        guiProvider.ShowUserMessagesWindow(userMessage);
                    }
                    catch (RemotingException)
                    {
                    }
                    catch (NotSupportedException)
                    {
                    }
                }
            }
        }

        public void LogoutGui()
        {
            CollectRemotingError(
                (IGuiProvider guiProvider) => guiProvider.LogoutGui());
        }

        /// <summary>
        /// Calls method on each provider that matches the thread's context and returns the value
        /// from the last provider that succeeded. Example: if two providers match and answer "a"
        /// then "b", the result is "b". If none matched or all threw NotSupportedException, the
        /// default provider is called directly, outside any catch.
        /// </summary>
        private T CollectRemotingError<T>(
            Func<IGuiProvider, T> method)
        {
            bool applyed = false;
            T retVal = default(T);
            foreach (var clostureHack in _currentGuiProvider.ToList())
            {
                Func<T> retryMethod = null;
                try
                {
                    // In the AllGui context this exception is not among the caught types, so it
                    // escapes on the first listed provider. A call that returns a value therefore
                    // cannot run in that context.
                    if (_currentContext == GuiProviderContext.AllGui)
                    {
                        throw new InvalidOperationException("Cannot apply to all gui providers method whitch returns a value");
                    }

                    if (!clostureHack.MatchesContext(_currentContext))
                    {
                        continue;
                    }

                    if (retryMethod == null)
                    {
                        retryMethod = () => method(clostureHack);
                    }

                    // The retry helper runs the call. A RemotingException that still escapes it is
                    // logged, and that provider is unregistered before the loop continues with the
                    // next one.
                    retVal = Extensions.RetryOnEvilRemotingException(retryMethod);
                    applyed = true;
                }
                catch (NotSupportedException)
                {
                }
                catch (RemotingException e)
                {
                    Logger.WriteException(e);
                    UnRegisterGuiProvider(clostureHack);
                }
            }
            return applyed ? retVal : method(_defaultGuiProvider);
        }

        /// <summary>
        /// Same dispatch as the value-returning overload, except that the AllGui context bypasses
        /// the context filter, so every listed provider is called. The default provider is called
        /// directly only when no provider completed the action.
        /// </summary>
        private void CollectRemotingError(
            Action<IGuiProvider> method)
        {
            bool applyed = false;
            foreach (var clostureHack in _currentGuiProvider.ToList())
            {
                Action retryMethod = null;
                try
                {
                    if (_currentContext != GuiProviderContext.AllGui && !clostureHack.MatchesContext(_currentContext))
                    {    
                        continue;
                    }

                    if (retryMethod == null)
                    {
                        retryMethod = () => method(clostureHack);
                    }

                    Extensions.RetryOnEvilRemotingException(retryMethod);
                    applyed = true;
                }
                catch (NotSupportedException)
                {
                }
                catch (RemotingException e)
                {
                    Logger.WriteException(e);
                    UnRegisterGuiProvider(clostureHack);
                }
            }
            if (applyed)
            {
                return;
            }
            method(_defaultGuiProvider);
        }

        /// <summary>
        /// Runs the action with the given exception. If the action throws SerializationException,
        /// it runs once more with a NotSupportedException that carries the same message. A failure
        /// in that second run propagates.
        /// </summary>
        private void HandleNotSerializedException(Exception ex, Action<Exception> action)
        {
            try
            {
                action(ex);
            }
            catch (SerializationException)
            {
                action(TransformNotSerializedException(ex, true));
            }
        }

        /// <summary>
        /// With force false, only exception types that are not marked serializable are replaced.
        /// With force true, the exception is always replaced. The replacement keeps only Message,
        /// so the type, stack trace and inner exception are lost.
        /// </summary>
        private Exception TransformNotSerializedException(Exception errorMessage, bool force)
        {
            Exception ex;
            ex = errorMessage;
            if (!errorMessage.GetType().IsSerializable || force)
            {
                ex = new NotSupportedException(errorMessage.Message);
            }
            return ex;
        }

        #region IGUI

        public string GetPathToRestoreTo(CymeVelVisualRemotePath path)
        {
            return CollectRemotingError(
                (IGuiProvider guiProvider) => guiProvider.GetPathToRestoreTo(path));
        }

        public string GetMigrationUserLocalAppPath()
        {
            return CollectRemotingError(
                (IGuiProvider guiProvider) => guiProvider.GetMigrationUserLocalAppPath());
        }

        public virtual void ShowNewQuickDownloadGui(
            ITransferSession transferSession)
        {
            CollectRemotingError(
                (IGuiProvider guiProvider) => guiProvider.ShowNewQuickDownloadGui(transferSession));
        }

        public virtual SelectAddResponse ShowSelectFolderToAddGui(
            bool isScheduleOrFilterSelectionEnabled)
        {
            return CollectRemotingError(
                (IGuiProvider guiProvider) => guiProvider.ShowSelectFolderToAddGui(isScheduleOrFilterSelectionEnabled));
        }

        public virtual void OpenBrowser(string address)
        {
            CollectRemotingError(
                (IGuiProvider guiProvider) => guiProvider.OpenBrowser(address));
        }

        public virtual SelectAddResponse ShowSelectFolderToMoveGui()
        {
            return CollectRemotingError(
                (IGuiProvider guiProvider) => guiProvider.ShowSelectFolderToMoveGui());
        }

        public virtual void ShowItemSharingGui(
            IShareElementActions logic)
        {
            CollectRemotingError(
                (IGuiProvider guiProvider) => guiProvider.ShowItemSharingGui(logic));
        }

        public virtual FilesSequenceUserQueryResult ShowFilesOverwriteQueryGui(
            string fileName)
        {
            return CollectRemotingError(
                (IGuiProvider guiProvider) => guiProvider.ShowFilesOverwriteQueryGui(fileName));
        }

        public virtual void ShowProcessingBarGui()
        {
            CollectRemotingError(
                (IGuiProvider guiProvider) => guiProvider.ShowProcessingBarGui());
        }

        public virtual void HideProcessingBarGui()
        {
            CollectRemotingError(
                (IGuiProvider guiProvider) => guiProvider.HideProcessingBarGui());
        }

        public virtual void ShowErrorMessage(
            Exception errorMessage)
        {
            // Non-serializable exceptions are converted once up front. Each provider then gets a
            // second chance through HandleNotSerializedException if passing the exception still
            // fails to serialize.
            var unserializedException = TransformNotSerializedException(errorMessage, false);

            CollectRemotingError(
                guiProvider => HandleNotSerializedException(unserializedException, (ex) => guiProvider.ShowErrorMessage(ex)));
        }

        public virtual void ShowMessage(
            string message)
        {
            CollectRemotingError(
                (guiProvider) => guiProvider.ShowMessage(message));
        }

        public virtual void ShowUserMessagesWindow(IUserMessage message)
        {
            CollectRemotingError(
                (guiProvider) => guiProvider.ShowUserMessagesWindow(message));
        }

        public virtual IgnoreRetryCancelResult ShowFileExceedsQuotaDialog(string fileName)
        {
            return CollectRemotingError(
                (guiProvider) => guiProvider.ShowFileExceedsQuotaDialog(fileName));
        }

        public virtual YesNoDialogResult ShowRemoveFromIBardConfirmation()
        {
            return CollectRemotingError(
                (guiProvider) => guiProvider.ShowRemoveFromIBardConfirmation());
        }

        public YesNoDialogResult ShowRemoveProfileConfirmation(string profileName)
        {
            return CollectRemotingError(
                (guiProvider) => guiProvider.ShowRemoveProfileConfirmation(profileName));
        }

        public virtual YesNoDialogResult ConfirmSharingSynchronizedToWrite()
        {
            return CollectRemotingError(
                (guiProvider) => guiProvider.ConfirmSharingSynchronizedToWrite());
        }

        public virtual void ShowOverwriteBlockingElements(IEnumerable<CymeVelVisualRemotePath> blockingElementsRemotePaths)
        {
            CollectRemotingError(
                (guiProvider) => guiProvider.ShowOverwriteBlockingElements(blockingElementsRemotePaths));
        }

        public virtual string GetPathToRestoreTo()
        {
            return CollectRemotingError(
                (guiProvider) => guiProvider.GetPathToRestoreTo());
        }

        /// <summary>
        /// 020's IGuiProvider names this member; forwarded like the background messages.
        /// </summary>
        public void PostMessageToGui(Exception exception)
        {
            // Converted the same way as ShowErrorMessage, then passed through the method group of
            // each provider.
            var unserializedException = TransformNotSerializedException(exception, false);

            CollectRemotingError(
                (guiProvider) => HandleNotSerializedException(unserializedException, guiProvider.PostMessageToGui));
        }

        public virtual void PostBackgroundMessage(
            Exception exception)
        {
            var unserializedException = TransformNotSerializedException(exception, false);

            CollectRemotingError(
                (guiProvider) => HandleNotSerializedException(unserializedException, guiProvider.PostBackgroundMessage));
        }

        /// <summary>
        /// Same conversion and serialization fallback as the single-argument overload; the
        /// subsystem is passed through unchanged.
        /// </summary>
        public virtual void PostBackgroundMessage(Exception exception, CollectedError.Subsystem subsystem)
        {
            var unserializedException = TransformNotSerializedException(exception, false);

            CollectRemotingError(
                (guiProvider) =>
                HandleNotSerializedException(unserializedException,
                    (e) => guiProvider.PostBackgroundMessage(e, subsystem)));
        }

        /// <summary>
        /// CollectedError is forwarded as is, without the serialization fallback used for
        /// exceptions.
        /// </summary>
        public void PostUserMessage(CollectedError errorMessage)
        {
            CollectRemotingError(
                guiProvider => guiProvider.PostUserMessage(errorMessage));
        }

        /// <summary>
        /// Same conversion and serialization fallback as the other PostBackgroundMessage overloads;
        /// notifyUser is passed through.
        /// </summary>
        public void PostBackgroundMessage(Exception exception, bool notifyUser)
        {
            var unserializedException = TransformNotSerializedException(exception, false);

            CollectRemotingError(
                guiProvider =>
                HandleNotSerializedException(unserializedException, (e) => guiProvider.PostBackgroundMessage(e, notifyUser)));
        }

        public void PostBackgroundMessage(
            Exception exception,
            CollectedError.Subsystem subsystem,
            bool notifyUser)
        {
            var unserializedException = TransformNotSerializedException(exception, false);

            CollectRemotingError(
                (guiProvider) =>
                HandleNotSerializedException(unserializedException,
                    (e) => guiProvider.PostBackgroundMessage(e, subsystem, notifyUser)));
        }

        public virtual YesNoDialogResult ShowYesNoDialog(string query)
        {
            return CollectRemotingError(
                (guiProvider) => guiProvider.ShowYesNoDialog(query));
        }

        public virtual string ShowRenameElementDialog(string oldName)
        {
            return CollectRemotingError(
                (guiProvider) => guiProvider.ShowRenameElementDialog(oldName));
        }

        /// <summary>
        /// Returns null directly, without calling any provider.
        /// </summary>
        public string ShowAddElementDialog()
        {
            return null;
        }

        public IgnoreRetryCancelResult ShowUnableToDeleteFileDialog()
        {
            return CollectRemotingError(
                (guiProvider) => guiProvider.ShowUnableToDeleteFileDialog());
        }

        public ITaskCompletionProcessRunner GetNewTaskCompletionProcessRunner(string targetPath)
        {
            return CollectRemotingError(
                (guiProvider) => guiProvider.GetNewTaskCompletionProcessRunner(targetPath));
        }

        public IDictionary<ChangedLocalizationPair, SelectAddResponse> ShowUnsynchronizedAlertGui(
            ICollection<ChangedLocalizationPair> unsynchronizedPaths)
        {
            return CollectRemotingError(
                (guiProvider) => guiProvider.ShowUnsynchronizedAlertGui(unsynchronizedPaths));
        }

        public void ShowFilePropertiesForm(
            CymeVelVisualRemotePath path,
            IFile file,
            ICollection<IRemoteFileVersionData> prevVersions)
        {
            CollectRemotingError(
                (guiProvider) => guiProvider.ShowFilePropertiesForm(path, file, prevVersions));
        }

        public void ShowFilePropertiesForm(
            CymeVelVisualRemotePath path,
            IFileSystemElement sysElement)
        {
            CollectRemotingError(
                (guiProvider) => guiProvider.ShowFilePropertiesForm(path, sysElement));
        }

        public void ShowPermissionsForm(
            IFileSystemHandle handle)
        {
            CollectRemotingError(
                (guiProvider) => guiProvider.ShowPermissionsForm(handle));
        }

        public DownloadRecoveryQueryResult ShowDownloadRecoveryBigGui(string overwrittenElementPath)
        {
            return CollectRemotingError(
                (guiProvider) => guiProvider.ShowDownloadRecoveryBigGui(overwrittenElementPath));
        }

        public FilesSequenceUserQueryResult ShowDownloadReviveGui(string overwrittenElementPath)
        {
            return CollectRemotingError(
                (guiProvider) => guiProvider.ShowDownloadReviveGui(overwrittenElementPath));
        }

        public FilesSequenceUserQueryResult ShowDownloadOverwriteGui(string overwrittenElementPath)
        {
            return CollectRemotingError(
                (guiProvider) => guiProvider.ShowDownloadOverwriteGui(overwrittenElementPath));
        }

        public ICollection<ChangedLocalizationPair> ShowMigrationAlertForm(
            IUserActionsFacade userActionsFacade,
            IUserQueriesFacade userQueriesFacade,
            ICollection<ChangedLocalizationPair> pathPair)
        {
            return CollectRemotingError(
                (guiProvider) => guiProvider.ShowMigrationAlertForm(userActionsFacade, userQueriesFacade, pathPair));
        }

        /// <summary>
        /// A value-returning call, so the context rules of the generic dispatcher apply, including
        /// the AllGui restriction.
        /// </summary>
        public bool IsValidWindowsHandle(IntPtr windowHandle)
        {
            return CollectRemotingError(
                (guiProvider) => guiProvider.IsValidWindowsHandle(windowHandle));
        }

        public void KillIBardWindows()
        {
            CollectRemotingError(
                (guiProvider) => guiProvider.KillIBardWindows());
        }

        public void CloseGui()
        {
            CollectRemotingError(
                (guiProvider) => guiProvider.CloseGui());
        }

        public bool TryExternalGuiAlive()
        {
            return CollectRemotingError(
                (guiProvider) => guiProvider.TryExternalGuiAlive());
        }

        public void ForceRefreshIBardWindow(IntPtr windowHandle)
        {
            CollectRemotingError(
                (guiProvider) => guiProvider.ForceRefreshIBardWindow(windowHandle));
        }

        public void ShowDatabaseBackupWizardWindow(DBBackupData backupData)
        {
            CollectRemotingError(
                (guiProvider) => guiProvider.ShowDatabaseBackupWizardWindow(backupData));
        }

        public void PostExceptionNotRaised(Type exceptionType)
        {
            CollectRemotingError(
                (guiProvider) => guiProvider.PostExceptionNotRaised(exceptionType));
        }

        /// <summary>
        /// Clears only the buffered user message. Buffered errors and backup data stay queued for
        /// the next interactive provider.
        /// </summary>
        internal void ClearPendingUserSpecificOperations()
        {
            lock (_userMessageLock)
            {
                _userMessage = null;
            }
        }
        #endregion

        #region ISwitchingGui

        public ICFSTester GetCFSTester()
        {
            return CollectRemotingError(
                (guiProvider) => guiProvider.GetCFSTester());
        }

        public string GetGuiUserName()
        {
            return CollectRemotingError(
                (guiProvider) => guiProvider.GetGuiUserName());
        }

        public ApplicationTrustLevel ShowAnotherProcessUseAPIWindow(string processImage)
        {
            return CollectRemotingError(
                (guiProvider) => guiProvider.ShowAnotherProcessUseAPIWindow(processImage));
        }

        #endregion

        #region IGUIProvider

        /// <summary>
        /// Called on the switcher itself, these three members throw NotSupportedException. When
        /// this object sits in another switcher's list, CollectRemotingError skips it for
        /// NotSupportedException, but UnRegisterGuiProvider's Ping does not catch it.
        /// </summary>
        public bool MatchesContext(GuiProviderContext context)
        {
            throw new NotSupportedException();
        }

        public bool IsInteractive
        {
            get
            {
                throw new NotSupportedException();
            }
        }

        public void Ping()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// True if any listed provider is interactive and matches the given context. A provider
        /// whose calls throw RemotingException is skipped here and is not removed.
        /// </summary>
        public bool HasInteractiveGui(GuiProviderContext context)
        {
            foreach (IGuiProvider guiProvider in _currentGuiProvider.ToList())
            {
                try
                {
                    if (guiProvider.IsInteractive && guiProvider.MatchesContext(context))
                    {
                        return true;
                    }
                }
                catch (RemotingException)
                {
                }
            }
            return false;
        }
        #endregion
        #region ISwitchingGuiProvider

        /// <summary>
        /// Reads and writes the thread-static field, so each thread sees the context it set last.
        /// </summary>
        public GuiProviderContext CurrentContext { get { return _currentContext; } set { _currentContext = value; } }

        /// <summary>
        /// Iterates the live list without a snapshot. In this class it is read by
        /// RegisterGuiProvider and UnRegisterGuiProvider while they hold _guiLockObject.
        /// Unreachable providers count as non-interactive.
        /// </summary>
        public bool HasInteractive
        {
            get
            {
                foreach (IGuiProvider guiProvider in _currentGuiProvider)
                {
                    try
                    {
                        if (guiProvider.IsInteractive)
                        {
                            return true;
                        }
                    }
                    catch (RemotingException)
                    {
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Counts entries, not provider kinds: it is true when exactly one entry is left, which
        /// after construction is the default provider until something else is added.
        /// </summary>
        private bool IsEmpty
        {
            get
            {
                return _currentGuiProvider.Count == 1;
            }
        }

        /// <summary>
        /// Created lazily on first access under its own lock. Every later read returns the same
        /// instance.
        /// </summary>
        public ExceptionUserNotifyPolicy ExceptionUserNotifyPolicy
        {
            get
            {
                ExceptionUserNotifyPolicy ret;
                lock (_exceptionUserNotifyPolicySyncLock)
                {
                    if (_exceptionUserNotifyPolicy == null)
                    {
                        _exceptionUserNotifyPolicy = new ExceptionUserNotifyPolicy();
                    }
                    ret = _exceptionUserNotifyPolicy;
                }
                return ret;
            }
        }
         #endregion
        /// <summary>
        /// Notifies only interactive providers and ignores the thread context. It neither falls
        /// back to the default provider nor unregisters a provider whose call throws
        /// RemotingException.
        /// </summary>
        public void NotifyCopyEnqueued()
        {
            foreach (var guiProvider in _currentGuiProvider.ToList())
            {
                try
                {
                    if (guiProvider.IsInteractive)
                    {
                        guiProvider.NotifyCopyEnqueued();
                    }
                }
                catch (RemotingException)
                {
                }
            }
        }
    }
}
