using System;
using System.IO;
using System.Runtime.Serialization;

using RalvoRix;


using JalraNia.FunctionalSubsystems.Exceptions;
using JalraNia.FunctionalSubsystems.TransferTaskMangement.WorkingCopies.Exceptions;
using JalraNia.HighLevelLogic;
using JalraNia.HighLevelLogic.GUI;

using System.IO.Compression;

namespace JalraNia.FunctionalSubsystems.Exceptions
{
	/// <summary>
	/// Wyjątek informujący o tym, że element systemu plików nie jest katalogiem.
	/// </summary>
	[Serializable]
	public class FileSystemElementIsNotDirectory : System.ArgumentException
	{
		public FileSystemElementIsNotDirectory(ulong internalId, Exception innerException)
			: base(Resource(internalId), innerException)
		{
		}

		protected FileSystemElementIsNotDirectory(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		static string Resource(ulong resourceID)
		{
			return string.Format(Language.Resource.FSEIND_Error, resourceID);
		}
	}
}

namespace JalraNia.FunctionalSubsystems.Exceptions
{
	/// <summary>
	/// Wyjątek informujący o tym, że element systemu plików nie jest plikiem.
	/// </summary>
	[Serializable]
	public class FileSystemElementIsNotFile : System.ArgumentException
	{
		public FileSystemElementIsNotFile(ulong internalId, Exception innerException)
			: base(Resource(internalId), innerException)
		{
		}

		protected FileSystemElementIsNotFile(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		static string Resource(ulong resourceID)
		{
			return string.Format(Language.Resource.FSENFE_Error, resourceID);
		}
	}
}

namespace JalraNia.FunctionalSubsystems.Exceptions
{
	/// <summary>
	/// Wyjątek informujący o tym, że podczas poszukiwań nie odnaleziono elementu systemu plików.
	/// </summary>
	[Serializable]
	public class FileSystemElementNotFoundException : System.ArgumentException
	{
		public FileSystemElementNotFoundException(string message)
			: base(message)
		{
		}

		/// <summary>
		/// The message names the path that was not found.
		/// </summary>
		public FileSystemElementNotFoundException(RalvoRix.Paths.IBardVisualRemotePath path)
			: this(path, null)
		{
		}

		public FileSystemElementNotFoundException(RalvoRix.Paths.IBardVisualRemotePath path, Exception innerException)
			: base(string.Format(Language.Resource.FSENFE_Error, path), innerException)
		{
		}

		protected FileSystemElementNotFoundException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		static string Resource(ulong resourceID)
		{
			return string.Format(Language.Resource.FSENFE_Error, resourceID);
		}

		/// <summary>
		/// Adds the element name after the base message, giving "message: name".
		/// </summary>
		static string Resource(ulong resourceID, string name)
		{
			return string.Format(
				"{0}: {1}",
				Resource(resourceID),
				name);
		}
	}
}

namespace JalraNia.FunctionalSubsystems.TransferTaskMangement.WorkingCopies.Exceptions
{
	/// <summary>
	/// Wyjątek informujący o tym, że nie utworzono kopii roboczej.
	/// </summary>
	[Serializable]
	public class UnableToCreateWorkingCopyException : Exception
	{
		public UnableToCreateWorkingCopyException(string message)
			: base(message)
		{
		}

		public UnableToCreateWorkingCopyException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		protected UnableToCreateWorkingCopyException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		static string Resource(string path, string name)
		{
			return string.Format(Language.Resource.SCM_UnableToCreateWorkingCopy, path, name);
		}
	}
}
namespace JalraNia.FunctionalSubsystems.TransferTasksManagement
{
	/// <summary>
	/// Decyduje co zrobic w przypadku znalezienia na dysku lokalnym pliku o tym samym lub zblzonym imieniu co plik na serwerze.
	/// </summary>
	public class ConstDownloadOverwriteDecisionProvider : IDownloadOverwriteDecisionProvider
	{
		private readonly ApproachToLocalFileOnDownload fileDecision;
		private readonly ApproachToLocalFileOnDownload folderDecision;

		/// <summary>
		/// Inicjalizacja obiektu
		/// </summary>
		/// <param name="folderDecision">Akcja do wykonania przy pobieraniu folderu</param>
		/// <param name="fileDecision">Akcja do wykonania przy pobieraniu pliku</param>
		public ConstDownloadOverwriteDecisionProvider(
			ApproachToLocalFileOnDownload folderDecision,
			ApproachToLocalFileOnDownload fileDecision)
		{
			this.folderDecision = folderDecision;
			this.fileDecision = fileDecision;
		}

		#region IDownloadOverwriteDecisionProvider Members

		/// <summary>
		/// Decyduje co zrobic w przypadku znalezienia na dysku lokalnym pliku o tym samym lub zblzonym imieniu co plik na serwerze.
		/// </summary>
		/// <param name="localElementInfo">Wszystko informacje o pliku</param>
		/// <param name="guiCtx">Kontekst GUI</param>
		/// <returns>Co zrobic w przypadku znalezienia na dysku lokalnym pliku o tym samym lub zblzonym imieniu co plik na serwerze</returns>
		public ApproachToLocalFileOnDownload CheckApproachToLocalFile(
			System.IO.FileSystemInfo localElementInfo,
			GuiProviderContext guiCtx)
		{
			// The same answer is returned for every file, whether or not it exists locally. The
			// arguments are ignored.
			return fileDecision;
		}

		/// <summary>
		/// Decyduje co zrobic w przypadku znalezienia na dysku folderu o tym samym lub zblzonym imieniu co plik na serwerze
		/// </summary>
		/// <param name="localElementInfo">Informacje o lokalnym elemencie systemu plików</param>
		/// <param name="guiCtx">Kontekst GUI</param>
		/// <returns>Co zrobic w przypadku znalezienia na dysku folderu o tym samym lub zblzonym imieniu co plik na serwerze</returns>
		public ApproachToLocalFileOnDownload CheckApproachToLocalFolder(
			System.IO.FileSystemInfo localElementInfo,
			GuiProviderContext guiCtx)
		{
			// The same answer is returned for every folder. The arguments are ignored.
			return folderDecision;
		}

		/// <summary>
		/// Fixed rules never cancel, so this is always false.
		/// </summary>
		public bool UserCancelled
		{
			get { return false; }
		}

		#endregion
	}
}

namespace JalraNia.FunctionalSubsystems.TransferTasksManagement
{
	/// <summary>
	/// Decyduje, co zrobic w przypadku znalezienia na serwerze pliku o tym samym lub zblizonym imieniu
	/// </summary>
	public class ConstOverwriteDecisionProvider : IUploadOverwriteDecisionProvider
	{
		private readonly bool shouldChangeName;
		private readonly bool shouldOverwrite;

		/// <summary>
		/// Inicjalizacja obiektu
		/// </summary>
		/// <param name="shouldChangeName">Czy zmienic nazwe</param>
		/// <param name="shouldOverwrite">Czy nadpisac</param>
		public ConstOverwriteDecisionProvider(
			bool shouldChangeName,
			bool shouldOverwrite)
		{
			this.shouldChangeName = shouldChangeName;
			this.shouldOverwrite = shouldOverwrite;
		}
		#region IUploadOverwriteDecisionProvider Members

		/// <summary>
		/// Decyduje czy nadpisac plik o tym samym imieniu
		/// </summary>
		/// <param name="guiCtx">Kontekst interfejsu uzytkownika</param>
		/// <param name="fileName">Nazwa pliku</param>
		/// <returns>Czy nadpisac</returns>
		public bool ShouldOverwrite(
			GuiProviderContext guiCtx,
			string fileName)
		{
			// The same answer is given for every file. The GUI context and the name are ignored.
			return shouldOverwrite;
		}

		/// <summary>
		/// Czy zmienic nazwe
		/// </summary>
		public bool ShouldChangeName
		{
			get { return shouldChangeName; }
		}

		/// <summary>
		/// Fixed rules never cancel, so this is always false.
		/// </summary>
		public bool UserCancelled
		{
			get { return false; }
		}

		#endregion
	}
}

namespace JalraNia.FunctionalSubsystems.TransferTasksManagement
{
	/// <summary>
	/// Decyduje co zrobic w przypadku znalezienia na dysku lokalnym pliku o tym samym lub zblizonym imieniu, co plik na serwerze
	/// </summary>
	public class DownloadOverwriteDecisionProvider : IDownloadOverwriteDecisionProvider
	{
		/// <summary>
		/// Decyzja uzytkownika obowiazujaca dla wszystkich kolejnych elementow
		/// </summary>
		enum UserDecision
		{
			None = 0,
			CancelAll = 1,
			CreateNewAll = 2,
			OverwriteAll = 3
		}

		readonly IGuiDispatcher guiProvider;
		readonly bool crashRecoveryMode;

		/// <summary>
		/// True only between construction in recovery mode and the first CheckApproach call that
		/// reaches the recovery branch.
		/// </summary>
		bool firstOfRecovered;
		/// <summary>
		/// Holds an answer that applies to every remaining element. Once it is set to anything but
		/// None, it is never reset for the life of this object.
		/// </summary>
		UserDecision userStopped = UserDecision.None;

		/// <summary>
		/// Inicjalizacja obiektu 
		/// </summary>
		/// <param name="guiProvider">Interfejs uzytkownika</param>
		/// <param name="isCrashRecovery">Czy nalezy ustawic tryb recovery</param>
		public DownloadOverwriteDecisionProvider(IGuiDispatcher guiProvider, bool isCrashRecovery)
		{
			// The GUI dispatcher is needed for every prompt, so a missing one is rejected here
			// rather than failing at the first clash.
			if (guiProvider == null)
				throw new ArgumentNullException("guiProvider");

			this.guiProvider = guiProvider;
			this.crashRecoveryMode = isCrashRecovery;
			// Recovery prompting is armed only when the object is built in recovery mode.
			this.firstOfRecovered = isCrashRecovery;
		}

		#region IDownloadOverwriteDecisionProvider Members

		/// <summary>
		/// Zwraca jak ma byc traktowany plik lokalny na right mouse - save 
		/// </summary>
		/// <param name="localElementInfo">Informacje o lokalnym pliku</param>
		/// <param name="guiCtx">Kontekst gui?</param>
		/// <returns>Jak traktowac plik lokalny</returns>
		public ApproachToLocalFileOnDownload CheckApproachToLocalFile(
			System.IO.FileSystemInfo localElementInfo,
			GuiProviderContext guiCtx)
		{
			return CheckApproach(localElementInfo, false, guiCtx);
		}

		/// <summary>
		/// Zwraca jak ma byc traktowany folder na right mouse - save
		/// </summary>
		/// <param name="localElementInfo">Informacje o lokalnym folderze</param>
		/// <param name="guiCtx">Kontekst gui?</param>
		/// <returns>Jak traktowac folder lokalny</returns>
		public ApproachToLocalFileOnDownload CheckApproachToLocalFolder(
			System.IO.FileSystemInfo localElementInfo,
			GuiProviderContext guiCtx)
		{
			return CheckApproach(localElementInfo, true, guiCtx);
		}

		/// <summary>
		/// True only after a cancel answer from a prompt. Callers can read it to stop the whole
		/// transfer.
		/// </summary>
		public bool UserCancelled
		{
			get { return userStopped == UserDecision.CancelAll; }
		}

		#endregion

		private ApproachToLocalFileOnDownload CheckApproach(
			System.IO.FileSystemInfo localElementInfo,
			bool isLocalFolder,
			GuiProviderContext guiCtx)
		{
			// Null is rejected before the stored-decision checks, so a null argument fails even
			// after "cancel all".
			if (localElementInfo == null)
				throw new ArgumentNullException("localElementInfo");

			// Remembered answers are checked before any prompt, so once the user picks an "all"
			// answer, no more dialogs are shown for the rest of the transfer.
			if (userStopped == UserDecision.CancelAll)
				return ApproachToLocalFileOnDownload.LeaveUnmodified;

			// After "overwrite all", an element that is missing locally still has to be created.
			// So a stored decision can give either CreateNew or Overwrite, depending on Exists.
			if (userStopped == UserDecision.OverwriteAll)
			{
				if (!localElementInfo.Exists)
					return ApproachToLocalFileOnDownload.CreateNew;
				else
					return ApproachToLocalFileOnDownload.Overwrite;
			}

			if (userStopped == UserDecision.CreateNewAll)
				return ApproachToLocalFileOnDownload.CreateNew;

			// Outside recovery mode, a missing element is always created without a prompt, and
			// only existing ones are asked about.
			if (!crashRecoveryMode)
			{
				return localElementInfo.Exists
					? CreateRegularExistsFileGui(localElementInfo, guiCtx)
					: ApproachToLocalFileOnDownload.CreateNew;
			}
			else
			{
				// Only the first element reached in crash-recovery mode can get the recovery
				// prompt. The flag is cleared before any dialog is shown, so later elements never
				// see it again, even if the dialog throws.
				bool firstOfRecoveredCurrent = firstOfRecovered;
				firstOfRecovered = false;

				// In recovery mode, an existing file that comes first gets the recovery prompt. An
				// existing folder, or any existing element after the first, gets the regular
				// overwrite prompt. A missing element always gets the revive prompt.
				return localElementInfo.Exists
					? firstOfRecoveredCurrent && !isLocalFolder
						? CreateRecoverExistsFileGui(localElementInfo, guiCtx)
						: CreateRegularExistsFileGui(localElementInfo, guiCtx)
					: CreateCrashReviveNotExistsFileGui(localElementInfo, guiCtx);
			}
		}

		private ApproachToLocalFileOnDownload CreateRecoverExistsFileGui(System.IO.FileSystemInfo info, GuiProviderContext guiCtx)
		{
			var result = guiProvider.GetGui(guiCtx).ShowDownloadRecoveryBigGui(info.FullName);

			switch (result)
			{
				case DownloadRecoveryQueryResult.RecoverAll:
					// "Recover all" is stored as OverwriteAll. Later existing elements are
					// overwritten and missing ones are created, with no further prompts.
					userStopped = UserDecision.OverwriteAll;
					return ApproachToLocalFileOnDownload.Overwrite;

				case DownloadRecoveryQueryResult.RecoverWithOverwrite:
					return ApproachToLocalFileOnDownload.Overwrite;

				// Both cancel answers delete the local copy and stop. Only CancelAll is
				// remembered, so later elements are left unmodified and UserCancelled becomes
				// true.
				case DownloadRecoveryQueryResult.CancelAll:
					userStopped = UserDecision.CancelAll;
					return ApproachToLocalFileOnDownload.DeleteAndQuit;

				case DownloadRecoveryQueryResult.CancelAndDelete:
					return ApproachToLocalFileOnDownload.DeleteAndQuit;

				// Leaves this file as it is without storing a decision, so the following elements
				// are still prompted.
				case DownloadRecoveryQueryResult.DoNothing:
					return ApproachToLocalFileOnDownload.LeaveUnmodified;

				// Any result not listed here, such as a new enum member, fails loudly rather than
				// being given a default action.
				default:
					throw new InvalidOperationException(string.Format(
							"B雔d: {0}",
							result));
			}
		}

		private ApproachToLocalFileOnDownload CreateCrashReviveNotExistsFileGui(System.IO.FileSystemInfo info, GuiProviderContext guiCtx)
		{
			var result = guiProvider.GetGui(guiCtx).ShowDownloadReviveGui(info.FullName);

			switch (result)
			{
				// Here "yes to all" is stored as CreateNewAll. After that, every element gets
				// CreateNew, even if it exists by then.
				case FilesSequenceUserQueryResult.YesToAll:
					userStopped = UserDecision.CreateNewAll;
					return ApproachToLocalFileOnDownload.CreateNew;

				// Cancel is treated the same as "no to all". Both are remembered as CancelAll,
				// which also makes UserCancelled true.
				case FilesSequenceUserQueryResult.Cancel:
				case FilesSequenceUserQueryResult.NoToAll:
					userStopped = UserDecision.CancelAll;
					return ApproachToLocalFileOnDownload.LeaveUnmodified;

				case FilesSequenceUserQueryResult.YesToCurrent:
					return ApproachToLocalFileOnDownload.CreateNew;

				case FilesSequenceUserQueryResult.NoToCurrent:
					return ApproachToLocalFileOnDownload.LeaveUnmodified;

				default:
					throw new InvalidOperationException(string.Format(
							"B雔d: {0}",
							result));
			}
		}

		private ApproachToLocalFileOnDownload CreateRegularExistsFileGui(System.IO.FileSystemInfo info, GuiProviderContext guiCtx)
		{
			var result = guiProvider.GetGui(guiCtx).ShowDownloadOverwriteGui(info.FullName);

			switch (result)
			{
				// "Yes to all" is stored as OverwriteAll, so later elements are overwritten if
				// they exist and created if they do not.
				case FilesSequenceUserQueryResult.YesToAll:
					userStopped = UserDecision.OverwriteAll;
					return ApproachToLocalFileOnDownload.Overwrite;

				case FilesSequenceUserQueryResult.Cancel:
				case FilesSequenceUserQueryResult.NoToAll:
					userStopped = UserDecision.CancelAll;
					return ApproachToLocalFileOnDownload.LeaveUnmodified;

				case FilesSequenceUserQueryResult.YesToCurrent:
					return ApproachToLocalFileOnDownload.Overwrite;

				case FilesSequenceUserQueryResult.NoToCurrent:
					return ApproachToLocalFileOnDownload.LeaveUnmodified;

				default:
					throw new InvalidOperationException(string.Format(
							"B雔d: {0}",
							result));
			}
		}
	}
}
