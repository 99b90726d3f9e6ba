/*
 * Declares the contract through which the program reaches the user interface: dialogs, folder and
 * path selection, progress bar, message and exception posting, window handling and logout. It also
 * holds the enums those dialogs return and a service-provider interface that hands out the
 * provider. Dialog methods return a result enum or a string, and callers branch on that answer.
 * Exception reporting comes in several overloads that add a subsystem tag, a notify-user flag, or
 * both.
 */
using System;
using System.Collections.Generic;
using RalvoRix.Paths;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.FunctionalSubsystems.Crypt;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.RemoteCommunication;
using Language;
using JalraNia.FunctionalSubsystems.DatabaseBackup.Data;

namespace JalraNia.HighLevelLogic.GUI
{
	/// <summary>
	/// Two markers for an update: the beginning or the end of an action.
	/// </summary>
	public enum MutlitaskUpdateActionState
	{
		BeginOfAction,
		EndOfAction
	}

	public interface IGuiProvider
	{
		ICFSTester GetCFSTester();
		void ShowNewQuickDownloadGui( ITransferSession transferSession );
		SelectAddResponse ShowSelectFolderToAddGui(bool isScheduleOrFilterSelectionEnabled);
		SelectAddResponse ShowSelectFolderToMoveGui();
		void ShowItemSharingGui( IShareElementActions logic );
		FilesSequenceUserQueryResult ShowFilesOverwriteQueryGui(string fileName);
		void ShowProcessingBarGui();
		void HideProcessingBarGui();
		void ShowErrorMessage( Exception ex );
		void ShowMessage( string message );
		void ShowUserMessagesWindow( IUserMessage message );
		/// <summary>
		/// Returns Cancel, Ignore or Retry as the user's answer about a file that exceeds the
		/// quota.
		/// </summary>
		IgnoreRetryCancelResult ShowFileExceedsQuotaDialog( string fileName );
		YesNoDialogResult ShowRemoveFromIBardConfirmation();
		YesNoDialogResult ShowRemoveProfileConfirmation( string profileName );
		YesNoDialogResult ConfirmSharingSynchronizedToWrite();
		void ShowOverwriteBlockingElements( IEnumerable<IBardVisualRemotePath> blockingElementsRemotePaths );
		string GetPathToRestoreTo();
		string GetPathToRestoreTo( IBardVisualRemotePath path );
		string GetMigrationUserLocalAppPath();
		void PostMessageToGui( Exception exception );
		/// <summary>
		/// The PostBackgroundMessage overloads each take the exception. The two-argument forms add
		/// either a CollectedError.Subsystem tag or a notifyUser flag, and the three-argument form
		/// adds both.
		/// </summary>
		void PostBackgroundMessage( Exception exception );
		void PostBackgroundMessage( Exception exception, CollectedError.Subsystem subsystem );
		void PostUserMessage( CollectedError errorMessage );
		void PostBackgroundMessage(Exception exception, bool notifyUser);
		void PostBackgroundMessage(Exception exception, CollectedError.Subsystem subsystem, bool notifyUser);
		/// <summary>
		/// Takes a collection of ChangedLocalizationPair and returns SelectAddResponse values in a
		/// dictionary keyed by those pairs.
		/// </summary>
		IDictionary<ChangedLocalizationPair, SelectAddResponse> ShowUnsynchronizedAlertGui(ICollection<ChangedLocalizationPair> unsynchronizedPaths);
		/// <summary>
		/// Receives the user action and query facades together with the path pairs, and returns a
		/// collection of pairs of the same type.
		/// </summary>
		ICollection<ChangedLocalizationPair> ShowMigrationAlertForm(IUserActionsFacade userActionsFacade, IUserQueriesFacade userQueriesFacade, ICollection<ChangedLocalizationPair> pathPair);
		YesNoDialogResult ShowYesNoDialog( string query );
		string ShowRenameElementDialog( string oldName );
		string ShowAddElementDialog();
		IgnoreRetryCancelResult ShowUnableToDeleteFileDialog();
		/// <summary>
		/// Returns a new ITaskCompletionProcessRunner for the given target path on each call.
		/// </summary>
		ITaskCompletionProcessRunner GetNewTaskCompletionProcessRunner( string targetPath );
		void ShowFilePropertiesForm( IBardVisualRemotePath path, IFile file, ICollection<IRemoteFileVersionData> prevVersions );
		void ShowFilePropertiesForm( IBardVisualRemotePath path, IFileSystemElement sysElement );
		void ShowPermissionsForm( IFileSystemHandle handle );
		/// <summary>
		/// Download recovery has three dialogs: the big recovery one returns a
		/// DownloadRecoveryQueryResult, while revive and overwrite return a
		/// FilesSequenceUserQueryResult.
		/// </summary>
		DownloadRecoveryQueryResult ShowDownloadRecoveryBigGui( string overwrittenElementPath );
		FilesSequenceUserQueryResult ShowDownloadReviveGui( string overwrittenElementPath );
		FilesSequenceUserQueryResult ShowDownloadOverwriteGui( string overwrittenElementPath );
		bool IsValidWindowsHandle(IntPtr windowHandle);
		void ForceRefreshIBardWindow( IntPtr windowHandle );
		void KillIBardWindows();
		void OpenBrowser( string address );
		void CloseGui();
		bool TryExternalGuiAlive();
		void ShowDatabaseBackupWizardWindow(DBBackupData backupData);
		void PostExceptionNotRaised(Type exceptionType);
		void LogoutGui();
		string GetGuiUserName();
		ApplicationTrustLevel ShowAnotherProcessUseAPIWindow( string processImagePath );
		/// <summary>
		/// Tells whether this provider serves the given GuiProviderContext, which
		/// IGuiDispatcher.GetGui also takes.
		/// </summary>
		bool MatchesContext( GuiProviderContext context );
		bool IsInteractive
		{
			get;
		}

		void Ping();

		Utils.ExceptionUserNotifyPolicy ExceptionUserNotifyPolicy { get; }
		void NotifyCopyEnqueued();
	}

	/// <summary>
	/// No is 0 and Yes is 1, so default(YesNoDialogResult) and an unset field read as No.
	/// </summary>
	public enum YesNoDialogResult
	{
		No,
		Yes
	}
	/// <summary>
	/// OK is 0 and therefore the default value; the alias Ok has the same value, so comparing
	/// against either gives the same result.
	/// </summary>
	public enum OkCancelDialogResult
	{
		OK,
		Cancel,
		// The callers' spelling of the same answer.
		Ok = OK
	}
	/// <summary>
	/// Cancel is 0 and the default. Because aliases share values, OverwriteAll equals YesToAll and
	/// Ignore equals NoToAll; a check for Ignore is therefore true when the user chose NoToAll.
	/// </summary>
	public enum FilesSequenceUserQueryResult
	{
		Cancel,
		YesToCurrent,
		YesToAll,
		NoToCurrent,
		NoToAll,
		ChangeName,
		// Names the callers use for the same answers.
		Cancelled = Cancel,
		CancelRequest = Cancel,
		AcceptedCurrent = YesToCurrent,
		AcceptedAll = YesToAll,
		OverwriteAll = YesToAll,
		RejectedCurrent = NoToCurrent,
		RejectedAll = NoToAll,
		Ignore = NoToAll
	}
	/// <summary>
	/// Cancel is 0, so an unset result reads as Cancel.
	/// </summary>
	public enum IgnoreRetryCancelResult
	{
		Cancel,
		Ignore,
		Retry
	}
	/// <summary>
	/// RecoverWithOverwrite is 0 and therefore the default value of an unset result.
	/// </summary>
	public enum DownloadRecoveryQueryResult
	{
		RecoverWithOverwrite,
		RecoverAll,
		DoNothing,
		CancelAndDelete,
		CancelAll
	}

	/// <summary>
	/// Takes a directory's file-system handle and returns a String.
	/// </summary>
	public delegate String IsDirectoryEnabledResultDelegate
		( IFileSystemHandle directoryHandle );

	/// <summary>
	/// Gives access to an IGuiProvider through a single property.
	/// </summary>
	public interface IGuiServiceProvider
	{
		IGuiProvider GuiProvider { get; }
	}
}
