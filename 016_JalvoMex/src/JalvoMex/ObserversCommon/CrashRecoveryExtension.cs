/*
 * Picks the GUI context for transfer-task recovery info, using the interactive GUI when no
 * recovery info exists.
 */
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.FunctionalSubsystems.TransferTasksManagement.TransferTasksRestore;
using JalraNia.HighLevelLogic.GUI;


namespace JalvoMex.ObserversCommon
{
    internal static class CrashRecoveryExtension
    {
        public static GuiProviderContext GetGuiContextOrReturnInteractive(this ITransferTaskRecoveryInfo info)
        {
            // A null info yields InteractiveGui instead of throwing.
            return info == null 
                ? GuiProviderContext.InteractiveGui
                : info.GuiContext;
        }


    }
}
