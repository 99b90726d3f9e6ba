/*
 * Chooses how a download handles an existing local file or folder, given GUI context, and reports
 * whether the user cancelled.
 */
using JalraNia.HighLevelLogic.GUI;
using System.IO;

namespace JalraNia.FunctionalSubsystems.TransferTasksManagement
{
	public interface IDownloadOverwriteDecisionProvider
	{
		ApproachToLocalFileOnDownload CheckApproachToLocalFile(FileSystemInfo localElementInfo, GuiProviderContext guiCtx);
		ApproachToLocalFileOnDownload CheckApproachToLocalFolder(FileSystemInfo localElementInfo, GuiProviderContext guiCtx);

		bool UserCancelled { get; }
	}
}
