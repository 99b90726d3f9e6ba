/*
 * Builds synchronization recovery records and connects them to the synchronization manager when
 * the crash-recovery system hands them back. The manager must be assigned through the write-only
 * SynchronizationManager property before Initialize runs. Initialize passes it to each record's
 * Init, and the records call it in Recover. CanHandleType accepts any type that implements
 * ISynchronizationProcessRecoveryInfo.
 */
using System;
using System.Collections.Generic;

using JalraNia.CrashRecovery;
using JalraNia.HighLevelLogic.BGSynchronizationManagement;
using JalraNia.HighLevelLogic.GUI;
using JalvoMex.ObserversCommon;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using RalvoRix.Paths;
namespace JalvoMex.CrashRecovery
{
    public class SynchronizationProcessRecoveryInfoFactory : ICrashRecoveryFactory
    {
        /// <summary>
        /// This stays null until the property setter runs, and Initialize passes whatever value it
        /// holds at that moment.
        /// </summary>
        private ISynchronizationManager _synchronizationManager;

        private ISynchronizationManager GetSynchronizationManager()
        {
            return _synchronizationManager;
        }

        public ISynchronizationManager SynchronizationManager
        {
            set
            {
                _synchronizationManager = value;
            }
        }

        #region Public construction methods
        internal LocalSyncInfo CreateProcessRecoveryInfo(CymeVelLocalPath cymevelLocalDrivePath, Guid guid, GuiProviderContext guiProviderContext)
        {
            return new SynchronizationProcessRecoveryInfo(cymevelLocalDrivePath, guid, guiProviderContext);
        }

        /// <summary>
        /// Wraps the single Guid and path in a one-element set of recovery requests for the new
        /// changes-tree record.
        /// </summary>
        internal SyncElementInfo CreateChangesTreeRecoveryInfo(CymeVelLocalPath localPath, Guid guid, IQuickFSTree fsTree, DateTime syncTime, GuiProviderContext guiProvider)
        {
            return new ChangesTreeRecoveryInfo(fsTree, new HashSet<ISynchronizationAttemptRequestForRecovery>() { new SynchronizationAttemptForRecovery(guid, localPath) }, syncTime, guiProvider);
        }

        /// <summary>
        /// The dictionary of FileRevision values keyed by long, the tree and the GUI context are
        /// handed to the new record unchanged.
        /// </summary>
        internal DirectoryRecoveryInfo CreateTwoWayUpdateRecoveryInfo(CymeVelLocalPath cymeVelLocalPath, Guid guid, IQuickFSTree reconnectedFsTree, DateTime syncTime, IDictionary<long, FileRevision> updatedFilesMftReferenceDict, GuiProviderContext guiProviderContext)
        {
            return new TwoWayUpdateChangesTreeCrashRecoveryInfo(reconnectedFsTree, cymeVelLocalPath, guid, syncTime, updatedFilesMftReferenceDict, guiProviderContext);
        }

        #endregion

        #region ICrashRecoveryFactory Members
        public bool CanHandleType(Type recoveryInfoType)
        {
            // True for the interface itself and for every class or interface that implements it.
            return typeof(ISynchronizationProcessRecoveryInfo).IsAssignableFrom(recoveryInfoType);
        }
        /// <summary>
        /// Any other record type makes this throw, so it should only receive types that
        /// CanHandleType accepted.
        /// </summary>
        public void Initialize(ICrashRecoveryInfo crashRecoveryInfo)
        {
            var asISynchronizationProcessRecoveryInfo = crashRecoveryInfo as ISynchronizationProcessRecoveryInfo;


            if (asISynchronizationProcessRecoveryInfo != null)
                asISynchronizationProcessRecoveryInfo.Init(GetSynchronizationManager());
            else
                throw new Exception("Cannot be!");
        }

        #endregion
    }
}
