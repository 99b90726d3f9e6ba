using System;
using RalvoRix.Paths;
using JalraNia.CrashRecovery;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.HighLevelLogic.BGSynchronizationManagement;
using JalraNia.HighLevelLogic.GUI;

namespace JalvoMex.ObserversCommon.SynchronizationRequests
{
    /// <summary>
    /// Synchronization request, that have to satisfied to group filling. It contains list of additional changes since group creation.
    /// </summary>
    internal class ChangesTreeAdditionalRequest : BaseSynchronizationRequest<IChangesTreeRecoveryInfo>
    {
        private readonly ObserverHelper _observerHelper;
        private readonly IQuickFSTree _fsTree;
        private readonly DateTime _synchronizationTime;

        public IQuickFSTree ChangesTree
        {
            get { return _fsTree; }
        }

        /// <summary>
        /// The tree and discovery time are saved with the group id, so a restarted request can redo
        /// the same check.
        /// </summary>
        protected override IChangesTreeRecoveryInfo CreateRequestRecoveryInfo()
        {
            return _crashFactory.CreateChangesTreeRecoveryInfo(LocalPath,
                                                               BoundedGroup != null
                                                                    ? BoundedGroup.TransferGroupId
                                                                    : Guid.Empty, _fsTree, _synchronizationTime, GuiCtx);
        }

        /// <summary>
        /// Creates newly untopped from recovery info request
        /// </summary>
        public ChangesTreeAdditionalRequest(IChangesTreeRecoveryInfo recoveryInfo,
                                            ICrashRecoveryInfoHandle recoveryHandle, ObserverHelper helper,
                                            ISynchronizationDatabase localDatabase,
                                            IUploadTasksStatistics transferStatistics,
                                            ICrashRecoveryManager crashManager, ISynchronizationProcessCrashRecoveryInfoFactory crashFactory, ObservedRootCollection<ObservedRoot> currentGlobalCollection)
            : base(currentGlobalCollection, recoveryInfo, recoveryHandle, crashManager, crashFactory, transferStatistics, recoveryInfo.GuiContext)
        {
            if (helper == null)
                throw new ArgumentNullException("helper");
            if (localDatabase == null)
                throw new ArgumentNullException("localDatabase");
            _observerHelper = helper;

            // The tree and time are taken from the saved info, keeping the original discovery time
            // for the later freshness check.
            _fsTree = recoveryInfo.QuickTree;
            _synchronizationTime = recoveryInfo.SynchronizationTime;
        }

        /// <summary>
        /// Creates newly request from fsTree information
        /// </summary>
        /// <param name="synchronizationTime"> Time of synchronization, when fsTree was obtained. </param>
        public ChangesTreeAdditionalRequest(CymeVelLocalPath localPath, IQuickFSTree fsTree, DateTime synchronizationTime,
                                            ObserverHelper helper, ISynchronizationDatabase localDatabase,
                                            ICrashRecoveryManager crashManager, ISynchronizationProcessCrashRecoveryInfoFactory crashFactory, ObservedRootCollection<ObservedRoot> currentGlobalCollection, GuiProviderContext guiCtx)
            : base(localPath, currentGlobalCollection, crashManager, crashFactory, guiCtx) 
        {
            if (helper == null) 
                throw new ArgumentNullException("helper");
            if (localDatabase == null)
                throw new ArgumentNullException("localDatabase");
            _observerHelper = helper;
            _fsTree = fsTree;
            _synchronizationTime = synchronizationTime;
            ProtectRequest();
        }

        /// <summary>
        /// Satisfies request by filling the transfer group with tasks.
        /// </summary>
        /// <exception cref="InvalidOperationException"> thrown if request is not binded to any group </exception>
        public override AfterSatisfactionTrying TrySatisfyRequest(ITransferToken token)
        {
            // Unlike the active request, there is no check for a bound group; an unbound call
            // fails when reading BoundedGroup.
            try
            {
                State = SynchronizationRequestState.BindedPending;  
                // If the database already has newer changes than this tree, the request is dropped
                // without adding tasks.
                if (!_observerHelper.CheckChangesTreeCompletion(_currentGlobalCollection, LocalPath,
                                                                BoundedGroup.SourceConnection, _fsTree, _synchronizationTime)) // here occurs primary check
                {
                    // The root of the path is passed, not the observed root path itself.
                    _observerHelper.SynchronizeFromChangesTree(LocalPath.GetRoot(), this, _currentGlobalCollection, BoundedGroup, token);
                    return AfterSatisfactionTrying.RequestAccepted;
                }
                return AfterSatisfactionTrying.RemoveRequest;
            }
            finally
            {
                ReleasePreparingHandle();
            }
           
        }

        /// <summary>
        /// Checks if there is information in database state about file changes more recent, than changes within the request change set.
        /// Check could occur a lot of times after satisfaction try fails.
        /// </summary>
        /// <exception cref="InvalidOperationException"> thrown if request is not binded to any group </exception>
        /// <exception cref="ElementNotFoundException" > thrown if smth is wrong in local database state </exception>
        public override bool CheckCompletion()
        {
            // Runs when the group becomes obsolete, so it needs the group still bound; it repeats
            // the freshness check from the satisfy step.
            return _observerHelper.CheckChangesTreeCompletion(_currentGlobalCollection, LocalPath, BoundedGroup.SourceConnection, _fsTree, _synchronizationTime);
        }
    }
}
