using JalraNia.HighLevelLogic.GUI;

namespace JalvoMex.CrashRecovery
{
    abstract partial class AbstractSynchronizationProcessRecoveryInfo
    {
        /// <summary>
        /// The GUI context of the run is kept with the record, so a resumed run reports to the same
        /// kind of GUI.
        /// </summary>
        protected AbstractSynchronizationProcessRecoveryInfo(GuiProviderContext guiProviderContext)
        {
            SetGuiContext(guiProviderContext);
        }
    }
}
