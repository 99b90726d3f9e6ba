/*
 * Decides per file name whether an upload overwrites, and reports renaming and user cancellation.
 */
using JalraNia.HighLevelLogic.GUI;

namespace JalraNia.FunctionalSubsystems.TransferTasksManagement
{
	public interface IUploadOverwriteDecisionProvider
	{
		bool ShouldOverwrite(GuiProviderContext guiCtx, string fileName);

		bool ShouldChangeName { get; }

		bool UserCancelled { get; }
	}
}
