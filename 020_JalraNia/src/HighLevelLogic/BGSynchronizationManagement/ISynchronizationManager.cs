/*
 * Extends the background synchronization performer with a list of all registered roots, ignoring
 * and un-ignoring single files, and SynchronizeAllNow for one SynchronizationType, whose mode
 * defaults to Normal.
 */
using RalvoRix.Paths;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.HighLevelLogic.GUI;

namespace JalraNia.HighLevelLogic.BGSynchronizationManagement
{
	public interface ISynchronizationManager : IBackgroundSynchronizationPerformer
    {
		ISynchronizationRoot[] GetAllTasks();
		void StartIgnoringFile( IBardLocalPath localPath );
		void StopIgnoringFile( IBardLocalPath localPath );
		void SynchronizeAllNow( GuiProviderContext guiCtx, SynchronizationType taskType, SyncNowMode mode = SyncNowMode.Normal );
    }
}
