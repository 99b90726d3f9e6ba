/*
 * Implements IGuiProvider for clients that drive the program through its API, where there is no
 * window to show. Many dialog and notification calls do nothing or return a fixed answer, so logic
 * that would ask a user gets a decision without a prompt. The members with real behaviour tie the
 * provider to its API client. MatchesContext compares the stored context's ApiGuid, and Ping
 * forwards to the client's callback. ExceptionUserNotifyPolicy is created lazily under a lock and
 * then shared by every caller.
 */
using System;
using System.Collections.Generic;
using JalraNia.HighLevelLogic;
using JalraNia.HighLevelLogic.GUI;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using galraRix.Api;
using RalvoRix.Paths;
using JalraNia.RemoteCommunication;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.FunctionalSubsystems.DatabaseBackup.Data;
using Utils;

namespace ElriDor.GuiCommunication
{
#pragma warning disable 612, 618
	[Serializable]
	class ApiGuiProvider : IGuiProvider
	{
		/// <summary>
		/// Context this provider was created for; only its ApiGuid is read, in MatchesContext, to
		/// recognise the provider again.
		/// </summary>
		readonly GuiProviderContext _guiProviderContext;
		/// <summary>
		/// Callback into the API client; Ping is the only member that uses it.
		/// </summary>
		readonly IApiCallback _callback;

		/// <summary>
		/// Null until ExceptionUserNotifyPolicy is first read, then kept for the provider's
		/// lifetime. Guarded by the lock below, so concurrent first reads build only one instance.
		/// </summary>
		ExceptionUserNotifyPolicy _exceptionUserNotifyPolicy;
		readonly object _exceptionUserNotifyPolicySyncLock = new object();

		public ApiGuiProvider(GuiProviderContext guiProviderContext, IApiCallback callback)
		{
			_guiProviderContext = guiProviderContext;
			_callback = callback;
		}

		/// <summary>
		/// Returns null because the API side offers no file-system tester.
		/// </summary>
		public ICFSTester GetCFSTester()
		{
			return null;
		}

		public void ShowNewQuickDownloadGui(ITransferSession transferSession)
		{}

		#region IGuiProvider Members

		public SelectAddResponse ShowSelectFolderToAddGui(bool isScheduleOrFilterSelectionEnabled)
		{
			throw new NotImplementedException();
		}

		public SelectAddResponse ShowSelectFolderToMoveGui()
		{
			throw new NotImplementedException();
		}

		#endregion

		public void ShowItemSharingGui(IShareElementActions logic)
		{}

		/// <summary>
		/// With no user to ask, an overwrite query answers CancelRequest at once instead of waiting
		/// for a choice.
		/// </summary>
		public FilesSequenceUserQueryResult ShowFilesOverwriteQueryGui(string fileName)
		{
			return FilesSequenceUserQueryResult.CancelRequest;
		}

		public void ShowProcessingBarGui()
		{}

		public void HideProcessingBarGui()
		{}

		public void ShowErrorMessage(Exception ex)
		{}

		public void ShowMessage(string message)
		{}

		public void ShowUserMessagesWindow(IUserMessage message)
		{
		}

		/// <summary>
		/// Answers Ignore without a prompt when a file exceeds the quota.
		/// </summary>
		public IgnoreRetryCancelResult ShowFileExceedsQuotaDialog(string fileName)
		{
			return IgnoreRetryCancelResult.Ignore;
		}

		public YesNoDialogResult ShowRemoveFromIBardConfirmation()
		{
			throw new NotImplementedException();
		}

		public YesNoDialogResult ShowRemoveProfileConfirmation(string profileName)
		{
			throw new NotImplementedException();
		}

		public YesNoDialogResult ConfirmSharingSynchronizedToWrite()
		{
			throw new NotImplementedException();
		}

		public void ShowOverwriteBlockingElements(IEnumerable<IBardVisualRemotePath> blockingElementsRemotePaths)
		{
		}

		public string GetPathToRestoreTo()
		{
			throw new NotImplementedException();
		}

		public string GetPathToRestoreTo(IBardVisualRemotePath path)
		{
			throw new NotImplementedException();
		}

		public string GetMigrationUserLocalAppPath()
		{
			throw new NotImplementedException();
		}

		public void PostBackgroundMessage(Exception exception)
		{
		}

		// 020's IGuiProvider names this member; like the other messages, the API has no window for it.
		public void PostMessageToGui(Exception exception)
		{
		}

		public void PostBackgroundMessage(Exception exception, CollectedError.Subsystem subsystem)
		{
		}

		public void PostUserMessage(CollectedError errorMessage)
		{
		}

		public void PostBackgroundMessage(Exception exception, bool notifyUser)
		{
		}

		public void PostBackgroundMessage(Exception exception, CollectedError.Subsystem subsystem, bool notifyUser)
		{
		}

		public IDictionary<ChangedLocalizationPair, SelectAddResponse> ShowUnsynchronizedAlertGui(ICollection<ChangedLocalizationPair> unsynchronizedPaths)
		{
			throw new NotImplementedException();
		}

		public ICollection<ChangedLocalizationPair> ShowMigrationAlertForm(IUserActionsFacade userActionsFacade, IUserQueriesFacade userQueriesFacade, ICollection<ChangedLocalizationPair> pathPair)
		{
			throw new NotImplementedException();
		}

		public YesNoDialogResult ShowYesNoDialog(string query)
		{
			throw new NotImplementedException();
		}

		public string ShowRenameElementDialog(string oldName)
		{
			throw new NotImplementedException();
		}

		public string ShowAddElementDialog()
		{
			throw new NotImplementedException();
		}

		public IgnoreRetryCancelResult ShowUnableToDeleteFileDialog()
		{
			throw new NotImplementedException();
		}

		public ITaskCompletionProcessRunner GetNewTaskCompletionProcessRunner(string targetPath)
		{
			throw new NotImplementedException();
		}

		public void ShowFilePropertiesForm(IBardVisualRemotePath path, IFile file, ICollection<IRemoteFileVersionData> prevVersions)
		{
			throw new NotImplementedException();
		}

		public void ShowFilePropertiesForm(IBardVisualRemotePath path, IFileSystemElement sysElement)
		{
			throw new NotImplementedException();
		}

		public void ShowPermissionsForm(IFileSystemHandle handle)
		{
			throw new NotImplementedException();
		}

		public DownloadRecoveryQueryResult ShowDownloadRecoveryBigGui(string overwrittenElementPath)
		{
			throw new NotImplementedException();
		}

		public FilesSequenceUserQueryResult ShowDownloadReviveGui(string overwrittenElementPath)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Unlike ShowFilesOverwriteQueryGui, which answers CancelRequest, the download overwrite
		/// query answers OverwriteAll.
		/// </summary>
		public FilesSequenceUserQueryResult ShowDownloadOverwriteGui(string overwrittenElementPath)
		{
			/** We must overwrite */
			return FilesSequenceUserQueryResult.OverwriteAll;
		}

		/// <summary>
		/// No window handle counts as valid, since this provider has no windows of its own.
		/// </summary>
		public bool IsValidWindowsHandle(IntPtr windowHandle)
		{
			return false;
		}

		public void ForceRefreshIBardWindow(IntPtr windowHandle)
		{}

		public void KillIBardWindows()
		{}

		public void OpenBrowser(string address)
		{}

		public void CloseGui()
		{}

		/// <summary>
		/// Reports the external GUI as alive without checking anything.
		/// </summary>
		public bool TryExternalGuiAlive()
		{
			return true;
		}

		public void ShowDatabaseBackupWizardWindow(DBBackupData backupData)
		{
		}

		public void PostExceptionNotRaised(Type exceptionType)
		{
		}

		public void LogoutGui()
		{
		}

		/// <summary>
		/// Returns an empty user name because no GUI session user stands behind the API.
		/// </summary>
		public string GetGuiUserName()
		{
			return "";
		}

		/// <summary>
		/// A request from another process to use the API is answered Deny without a prompt.
		/// </summary>
		public ApplicationTrustLevel ShowAnotherProcessUseAPIWindow(string processImagePath)
		{
			return ApplicationTrustLevel.Deny;
		}

		/// <summary>
		/// Only ApiGuid is compared, so any context carrying the same ApiGuid as the one given at
		/// construction matches this provider.
		/// </summary>
		public bool MatchesContext(GuiProviderContext context)
		{
			return ((context.ApiGuid == _guiProviderContext.ApiGuid));
		}

		/// <summary>
		/// Tells callers that no user can answer dialogs through this provider.
		/// </summary>
		public bool IsInteractive
		{
			get { return false; }
		}

		public void Ping()
		{
			_callback.Ping();
		}

		/// <summary>
		/// Lazily created on first read under _exceptionUserNotifyPolicySyncLock, so every caller
		/// gets the same instance.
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

		public void NotifyCopyEnqueued()
		{
		}
	}
#pragma warning restore 612, 618
}
