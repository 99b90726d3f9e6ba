using System;
using JalraNia.HighLevelLogic.GUI;

namespace JalvoMex.CrashRecovery
{
    sealed partial class SynchronizationProcessRecoveryInfo
    {
        public SynchronizationProcessRecoveryInfo(CymeVelLocalPath localPath, Guid transferGroupGuid, GuiProviderContext guiProviderContext)
            : base(guiProviderContext)
        {
            SetLocalPath(localPath);
            SetTransferGroupGuid(transferGroupGuid);
        }
    }
}
