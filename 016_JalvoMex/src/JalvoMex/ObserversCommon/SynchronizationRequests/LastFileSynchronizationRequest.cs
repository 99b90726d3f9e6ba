/*
 * Represents a request to synchronize one element, given by a local path and its remote path. The
 * base class gets the crash-recovery info and a GUI context taken from that info.
 * CreateRequestRecoveryInfo stamps the bound transfer group onto the recovery info.
 * TrySatisfyRequest passes both paths, the observed root covering the local path, the token and
 * the group to the shared ObserverHelper. The preparing handle is released afterwards whether or
 * not that call succeeds.
 */
using System;
using JalvoMex.ObserversCommon.SynchronizationRequests;
using RalvoRix.Paths;
using JalraNia.CrashRecovery;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.FunctionalSubsystems.TransferTasksManagement.TransferTasksRestore;
using JalraNia.HighLevelLogic.BGSynchronizationManagement;
using JalraNia.HighLevelLogic.SynchronizationProcess;
namespace JalvoMex.ObserversCommon.SynchronizationRequests
{
    internal class LastFileSynchronizationRequest : BaseSynchronizationRequest<IUploadTransferTaskRecoveryInfo>
    {
        #region Members

        private readonly ObserverHelper _helper;

        private readonly IBardVisualRemotePath _remotePath;
        private readonly IBardLocalPath _localPath;

        #endregion

        protected override void ProtectRequest()
        {
            //noop, no intermediate file
        }

        public LastFileSynchronizationRequest(IBardLocalPath localPath, IBardVisualRemotePath remotePath, IUploadTransferTaskRecoveryInfo recoveryInfo,
                                          ICrashRecoveryInfoHandle crashHandle, ObservedRootCollection<ObservedRoot> observedRootCollection,
                                          ICrashRecoveryManager crashManager,
                                          ISynchronizationProcessCrashRecoveryInfoFactory crashFactory, IUploadTasksStatistics statistics,
                                          ISynchronizationDatabase db, ObserverHelper helper)
            : base(observedRootCollection, recoveryInfo, crashHandle, crashManager, crashFactory, statistics, recoveryInfo.GetGuiContextOrReturnInteractive())
        {

            _helper = helper;
            _remotePath = remotePath;
            _localPath = localPath;
        }

        protected override IUploadTransferTaskRecoveryInfo CreateRequestRecoveryInfo()
        {
            // With no bound group, Guid.Empty is recorded in place of a group id.
            if (BoundedGroup == null)
            {
                _crashRecoveryInfo.TransferGroup = Guid.Empty;
            }
            else
            {
                _crashRecoveryInfo.TransferGroup = BoundedGroup.TransferGroupId;
            }
            return _crashRecoveryInfo;
        }

        public override AfterSatisfactionTrying TrySatisfyRequest(ITransferToken token)
        {
            try
            {
                // The root is resolved from the base class's current collection for the local
                // path; the token and bound group pass through unchanged.
                _helper.SynchronizeOneElement(_localPath, _remotePath, _currentGlobalCollection.GetRootForPath(_localPath), token, BoundedGroup);
                // Completed is set only if SynchronizeOneElement returned normally; an exception
                // leaves State untouched and propagates after the finally block.
                State = SynchronizationRequestState.Completed;
            }
            finally
            {
                // Runs on both the success and the exception path, so the preparing handle is
                // released either way.
                ReleasePreparingHandle();
            }
            // Reached only when no exception escaped, so RequestAccepted always follows a
            // completed synchronization.
            return AfterSatisfactionTrying.RequestAccepted;
        }




    }
}
