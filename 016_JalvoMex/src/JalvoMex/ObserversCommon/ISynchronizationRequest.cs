using System;
using RalvoRix.Paths;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;

namespace JalvoMex.ObserversCommon
{
    /// <summary>
    /// Represents synchronization request for a specific path.
    /// Allows to track its state.
    /// </summary>
    internal interface ISynchronizationRequest : IDisposable
    {
        /// <summary>
        /// The path to get synchronized
        /// </summary>
        IBardLocalPath LocalPath { get; }

        /// <summary>
        /// Stored as int, so its unit and clock are set by implementers.
        /// </summary>
        int LastSatisfactionApproachTime { get; set; }

        /// <summary>
        /// State of request.
        /// </summary>
        SynchronizationRequestState State { get; }
        
        /// <summary>
        /// Contains group after binding.
        /// </summary>
        ITransferGroup BoundedGroup { get; }

        void Bind(ITransferGroup transferGroup, ITransferGroupPreparingHandle preparingHandle);
        AfterSatisfactionTrying TrySatisfyRequest(ITransferToken token);
        void Unbind();

        /// <summary>
        /// Lets a queue drop this request when the given one already covers its work.
        /// </summary>
        bool IsRedundantTo(ISynchronizationRequest request);

        /// <summary>
        /// Checks if request has been completed and disposes it.
        /// </summary>
        /// <returns></returns>
        bool CheckCompletion();
    }

    /// <summary>
    /// Result of a satisfaction attempt: keep the request as accepted, or remove it from its root.
    /// </summary>
    internal enum AfterSatisfactionTrying
    {
        RequestAccepted,
        RemoveRequest
    }

    internal enum SynchronizationRequestState
    {
        /// <summary>
        /// Binding moves a request out of Unbinded; Unbind returns it there.
        /// </summary>
        Unbinded, //Newly created or after operation that invalidate binding
        BindedNewlyRecovered, //Freshly binded. Needs to be updated on transfer group to take effect
        BindedPending, //Has pending carrier, hopefully with some result.
        Completed,
        Disposed
    }
}
