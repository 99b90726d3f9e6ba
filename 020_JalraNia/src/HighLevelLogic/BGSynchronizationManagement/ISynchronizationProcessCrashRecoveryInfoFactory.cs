/*
 * Adds creation of recovery-info objects for changes-tree and active-search synchronization
 * processes to ICrashRecoveryFactory; each creation method also takes a GUI provider context.
 */
using System;
using System.Collections.Generic;
using JalraNia.CrashRecovery;
using JalraNia.HighLevelLogic.GUI;
using RalvoRix.Paths;

namespace JalraNia.HighLevelLogic.BGSynchronizationManagement
{
    public interface ISynchronizationProcessCrashRecoveryInfoFactory : ICrashRecoveryFactory
    {

        /// <summary>
        /// Builds changes-tree info from a collection of attempt requests.
        /// </summary>
        IChangesTreeRecoveryInfo CreateChangesTreeRecoveryInfo(ICollection<ISynchronizationAttemptRequestForRecovery> requests, IQuickFSTree fsTree, DateTime synchronizationTime, GuiProviderContext guiCtx);
        IActiveSearchSynchronizationProcessRecoveryInfo CreateActiveSearchRecoveryInfo(IBardLocalPath iBardLocalPath, Guid transferGroup, GuiProviderContext guiCtx);
        /// <summary>
        /// Builds changes-tree info from one local path and transfer identifier instead of a
        /// collection of requests.
        /// </summary>
        IChangesTreeRecoveryInfo CreateChangesTreeRecoveryInfo(IBardLocalPath localPath, Guid transferGuid, IQuickFSTree fsTree, DateTime synchronizationTime, GuiProviderContext guiCtx);
    }


   

}
