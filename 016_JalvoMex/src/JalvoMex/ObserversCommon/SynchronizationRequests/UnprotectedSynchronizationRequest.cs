using System;
using System.Collections.Generic;
using RalvoRix.Paths;
using JalraNia.CrashRecovery;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.HighLevelLogic.BGSynchronizationManagement;
using JalraNia.HighLevelLogic.GUI;
using Utils;

namespace JalvoMex.ObserversCommon.SynchronizationRequests
{
    /// <summary>
    /// Represents non crash recovery protected request, that should be satisfied on group filling.
    /// </summary>
    internal class UnprotectedSynchronizationRequest : BaseSynchronizationRequest<ISynchronizationProcessRecoveryInfo>
    {
        /// <summary>
        /// Both fields are stored without null checks; a null helper or list fails only when the
        /// request is satisfied.
        /// </summary>
        private readonly ObserverHelper _helper;
        private readonly IList<ISynchronizedElement> _files;

        protected override void ProtectRequest()
        {
            // Files, that general by user invocation must not be protected
        }

        protected override void ReprotectRequest()
        {
            // Files, that general by user invocation must not be protected
        }

        /// <summary>
        /// Creates request with specified file list
        /// </summary>
        public UnprotectedSynchronizationRequest(CymeVelLocalPath synchronizationRoot, IList<ISynchronizedElement> files,
                                                 ObserverHelper helper,
                                                 ObservedRootCollection<ObservedRoot> observerdRootCollection,
                                                 ICrashRecoveryManager manager,
                                                 ISynchronizationProcessCrashRecoveryInfoFactory factory, GuiProviderContext guiCtx)
            : base(synchronizationRoot, observerdRootCollection, manager, factory, guiCtx)
        {
            _helper = helper ;
            _files = files ;
        }

        /// <summary>
        /// Null info is never registered, because ProtectRequest and ReprotectRequest do nothing
        /// here.
        /// </summary>
        protected override ISynchronizationProcessRecoveryInfo CreateRequestRecoveryInfo()
        {
            return null;
        }

        /// <summary>
        /// Returns RemoveRequest on both success and failure, so a file list is tried only once.
        /// </summary>
        public override AfterSatisfactionTrying TrySatisfyRequest(ITransferToken token)
        {
            try
            {
                // We trust full synchronization of the file locally. If the task have been lost, 
                // upload will fail and we'll wait for the next tries.
                _helper.SynchronizeFromList(_files, _currentGlobalCollection.GetRootForPath(LocalPath), token, BoundedGroup);
            }
            catch (Exception ex)
            {
                Logger.WriteException(_helper.LoggedUserContext, ex);
                // On failure the request is disposed before the finally block runs, and the
                // exception is logged, not rethrown.
                State = SynchronizationRequestState.Completed;
                return AfterSatisfactionTrying.RemoveRequest;
            }
            finally
            {
                ReleasePreparingHandle();
            }

            return AfterSatisfactionTrying.RemoveRequest;
        }
    }
}
