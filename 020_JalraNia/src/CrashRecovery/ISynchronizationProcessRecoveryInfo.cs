/*
 * Describes a crash recovery info for a synchronization process that gets its synchronization
 * manager through Init and exposes a GUI context.
 */
using JalraNia.HighLevelLogic.BGSynchronizationManagement;
using JalraNia.HighLevelLogic.GUI;

namespace JalraNia.CrashRecovery
{
    public interface ISynchronizationProcessRecoveryInfo :
        ICrashRecoveryInfo
    {
        GuiProviderContext GuiContext { get; }
        void Init(ISynchronizationManager synchronizationManager);
    }
}
