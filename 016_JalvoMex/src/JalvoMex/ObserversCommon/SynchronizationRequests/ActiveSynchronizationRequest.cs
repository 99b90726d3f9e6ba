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
    /// Represents searching for changes request, that must be hold by transfer group object.
    /// Request can be binded to, unbinded from, and protected by crash recovery manager.
    /// </summary>
    internal class ActiveSynchronizationRequest : BaseSynchronizationRequest<IActiveSearchSynchronizationProcessRecoveryInfo>
    {
        private readonly ObserverHelper _observerHelper;

        /// <summary>
        /// An unbound request saves an empty group id, which recovery reads as unbound.
        /// </summary>
        protected override IActiveSearchSynchronizationProcessRecoveryInfo CreateRequestRecoveryInfo()
        {
            return _crashFactory.CreateActiveSearchRecoveryInfo(LocalPath,
                                                                BoundedGroup != null
                                                                    ? BoundedGroup.TransferGroupId
                                                                    : Guid.Empty, GuiCtx);
        }
        /// <summary>
        /// Creates newly synchronization request
        /// </summary>
        public ActiveSynchronizationRequest(CymeVelLocalPath localPath, ObserverHelper helper,
                                            ISynchronizationProcessCrashRecoveryInfoFactory factory,
                                            ICrashRecoveryManager recoveryManager, ObservedRootCollection<ObservedRoot> currentGlobalCollection, GuiProviderContext guiCtx)
            : base(localPath, currentGlobalCollection, recoveryManager, factory, guiCtx)
        {
            if (helper == null)
                throw new ArgumentNullException("helper");
            _observerHelper = helper;
            // Protected only after the helper is set, because registering calls
            // CreateRequestRecoveryInfo on this fully built object.
            ProtectRequest();
        }
        /// <summary>
        /// Creates request from recovery info
        /// </summary>
        public ActiveSynchronizationRequest(IActiveSearchSynchronizationProcessRecoveryInfo recoveryInfo,
                                            ICrashRecoveryInfoHandle crashHandle, ObserverHelper helper,
                                            ISynchronizationProcessCrashRecoveryInfoFactory factory,
                                            ICrashRecoveryManager recoveryManager, IUploadTasksStatistics statistics, ObservedRootCollection<ObservedRoot> currentGlobalCollection, ISynchronizationDatabase localDatabase, GuiProviderContext guiCtx)
            : base(currentGlobalCollection, recoveryInfo, crashHandle, recoveryManager, factory, statistics, guiCtx)
        {
            // Recovery keeps the handle it was given instead of registering a new one.
            if (helper == null)
                throw new ArgumentNullException("helper");
            if (statistics == null)
                throw new ArgumentNullException("statistics");
            _observerHelper = helper;


        }

        /// <summary>
        /// Satisfies request by filling the transfer group with tasks.
        /// </summary>
        /// <exception cref="InvalidOperationException"> thrown if request is not binded to any group </exception>
        public override AfterSatisfactionTrying TrySatisfyRequest(ITransferToken token)
        {
            if (BoundedGroup == null)
                throw new InvalidOperationException("ActiveSynchronizationRequest has to be binded before satisfaction");
            // The state changes before the helper calls, so a failure in them still leaves the
            // request marked pending.
            State = SynchronizationRequestState.BindedPending;
            try
            {

                // Scheduling before the search lets a stopped observer pick the root up later if
                // the active search fails.
                _observerHelper.ScheduleActiveWhenStopped(LocalPath, BoundedGroup);
                _observerHelper.TrySynchronizeActively(LocalPath, BoundedGroup, token);

            }
            finally
            {
                // The preparing handle is released whether the search succeeds or throws, so the
                // group is never held in preparing state.
                ReleasePreparingHandle();
            }

            return AfterSatisfactionTrying.RequestAccepted;
        }

        /// <summary>
        /// Checks if ActiveSynchronization request covers all the request.
        /// Active search request covers binded_newly_recovered requests,
        /// and binded_pending requests usually are not compared as they are binded at group creation,
        /// which is made after request recovery.
        /// </summary>
        public override bool IsRedundantTo(ISynchronizationRequest request)
        {
            var otherRequest = request as ActiveSynchronizationRequest;
            if (otherRequest == null)
                return false;
            // Only an unbound or newly recovered request can replace another; it covers active
            // requests for the same path or any path below it. Example: a request for a folder
            // covers one for a subfolder of it, but not the other way round.
            return (State == SynchronizationRequestState.Unbinded || State == SynchronizationRequestState.BindedNewlyRecovered)
                                         && (otherRequest.LocalPath.Equals(LocalPath) || LocalPath.IsAncestorOf(otherRequest.LocalPath));
        }

    }
}
