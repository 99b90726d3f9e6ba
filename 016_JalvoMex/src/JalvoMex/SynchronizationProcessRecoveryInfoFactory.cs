/*
 * Builds the recovery-info objects for active-search and changes-tree synchronizations. As a
 * crash-recovery factory, it also reattaches restored synchronization recovery infos to their
 * runtime dependencies. Initialize hands each info the synchronization manager, upload statistics,
 * this factory and the recovery manager. BackgroundSynchronization is set after construction and
 * must be assigned before Initialize runs.
 */
using System;
using System.Collections.Generic;
using JalvoMex.CrashRecovery;
using JalvoMex.ObserversCommon;
using RalvoRix.Paths;
using JalraNia.CrashRecovery;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.HighLevelLogic.BGSynchronizationManagement;
using JalraNia.HighLevelLogic.GUI;

namespace JalvoMex
{
    public class SynchronizationProcessRecoveryInfoFactory : ISynchronizationProcessCrashRecoveryInfoFactory, ICrashRecoveryFactory
    {
        private readonly ICrashRecoveryManager _crashRecoveryManager;
        private readonly IUploadTasksStatistics _statistics;

        /// <summary>
        /// Write-only from outside and not set by the constructor. Until it is assigned, Initialize
        /// passes null to the recovery info.
        /// </summary>
        public ISynchronizationManager BackgroundSynchronization { private get; set; }

        public SynchronizationProcessRecoveryInfoFactory(IUploadTasksStatistics statistics, ICrashRecoveryManager manager)
        {
            _statistics = statistics;
            _crashRecoveryManager = manager;
        }

        public IActiveSearchSynchronizationProcessRecoveryInfo CreateActiveSearchRecoveryInfo(IBardLocalPath iBardLocalPath, Guid transferGroup, GuiProviderContext guiCtx)
        {
            return new SynchronizationProcessRecoveryInfo(iBardLocalPath, transferGroup, guiCtx);
        }

        public IChangesTreeRecoveryInfo CreateChangesTreeRecoveryInfo(ICollection<ISynchronizationAttemptRequestForRecovery> requests, IQuickFSTree fsTree, DateTime synchronizationTime, GuiProviderContext guiCtx)
        {
            return new ChangesTreeRecoveryInfo(fsTree, requests, synchronizationTime, guiCtx);
        }

        /// <summary>
        /// Wraps a single attempt, made from the transfer group and path, in a one-element set,
        /// then reuses the collection overload.
        /// </summary>
        public IChangesTreeRecoveryInfo CreateChangesTreeRecoveryInfo(IBardLocalPath localPath, Guid transferGuid, IQuickFSTree fsTree, DateTime synchronizationTime, GuiProviderContext guiCtx)
        {
            var attempt = new SynchronizationAttemptForRecovery(transferGuid, localPath);
            var requests = new HashSet<ISynchronizationAttemptRequestForRecovery> { attempt };
            return CreateChangesTreeRecoveryInfo(requests, fsTree, synchronizationTime, guiCtx);
        }

        #region ICrashRecoveryFactory Members

        /// <summary>
        /// True for ISynchronizationProcessRecoveryInfo itself and for any type implementing it.
        /// </summary>
        public bool CanHandleType(Type t)
        {
            return typeof(ISynchronizationProcessRecoveryInfo).IsAssignableFrom(t);
        }

        /// <summary>
        /// The info receives this factory, so it can create further recovery infos after
        /// restoration.
        /// </summary>
        public void Initialize(ICrashRecoveryInfo crashRecoveryInfo)
        {
            if (crashRecoveryInfo is ISynchronizationProcessRecoveryInfo)
            {
                var info = (ISynchronizationProcessRecoveryInfo)crashRecoveryInfo;
                info.InitializeSynchronizationDependencies(BackgroundSynchronization, _statistics, this, _crashRecoveryManager);
            }
            else
            {
                //should never happen
                throw new Exception("Can't actually handle type. Something is wrong with CanHandleType.");
            }
        }

        #endregion
    }
}
