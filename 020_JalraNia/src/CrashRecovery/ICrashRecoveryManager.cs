using System;

namespace JalraNia.CrashRecovery
{
    /// <summary>
    /// Recovery works in cycles. An exception thrown by any Recover call propagates out of
    /// DoRecovery, so callers must be ready to catch it. CrashRecoveryFinished is raised after each
    /// cycle.
    /// </summary>
    public interface ICrashRecoveryManager : IDisposable
    {
        /// <summary>
        /// Registers a new factory that can create CrashRecoveryInfo objects of supported type 
        /// </summary>
        /// <param name="factory"></param>
        void RegisterFactory(ICrashRecoveryFactory factory);

        /// <summary>
        /// Registers a specific CrashRecoveryInfo and does not keep in its memory after recovery.
        /// </summary>
        /// <param name="crashRecoveryInfo">Represents a state that will be recovered when DoRecovery() method is called.</param>
        ICrashRecoveryInfoHandle Register(ICrashRecoveryInfo crashRecoveryInfo);

        /// <summary>
        /// Registers a specific CrashRecoveryInfo
        /// </summary>
        /// <param name="crashRecoveryInfo"></param>
        /// <param name="keepInMemory">If item should be kept in memory after recovery.</param>
        ICrashRecoveryInfoHandle Register(ICrashRecoveryInfo crashRecoveryInfo, bool keepInMemory);
        /// <summary>
        /// Invokes a cascade of CrashRecoveryInfo.Recover() calls that should cause the registered crashRecoveryInfo
        /// objects to restore the recorded state and publish a required information, if any, to the GUI. Additionally,
        /// attempts to create crashRecoveryInfo objects using factories for unknown context of any remnants in the database
        /// from a previous crashed session, recovers and publishes them analogously.
        /// Important! This method may cause an unhandled exception in case a call to one of the CrashRecoveryInfo.Recover()
        /// methods failed. It'll be propagated to the caller of DoRecovery() then.
        /// </summary>
        /// <param name="cycleType">Identifies if recovery removes that were stored in database only (not in memory) should be recovered. </param>
        void DoRecovery(CrashRecoveryCycleType cycleType);
        /// <summary>
        /// Invokes a cascade of CrashRecoveryInfo.Recover() calls that should cause the registered crashRecoveryInfo
        /// objects to restore the recorded state and publish a required information, if any, to the GUI. Additionally,
        /// attempts to create crashRecoveryInfo objects using factories for unknown context of any remnants in the database
        /// from a previous crashed session, recovers and publishes them analogously.
        /// Important! This method may cause an unhandled exception in case a call to one of the CrashRecoveryInfo.Recover()
        /// methods failed. It'll be propagated to the caller of DoRecovery() then.
        /// </summary>
        /// <param name="cycleType">Identifies if recovery removes that were stored in database only (not in memory) should be recovered. </param>
        /// <param name="CRType">Type of CrashRecoveryInfo to be recovered</param>
        void DoRecovery(CrashRecoveryCycleType cycleType, Type CRType);

        /// <summary>
        /// Loads all remembered CrashRecoveryInfos to memory.
        /// </summary>
        void Load();

        /// <summary>
        /// Occurs when there is not enough information to properly initialize given recovery handle.
        /// </summary>
        event EventHandler<CrashRecoveryErrorEventArgs> CrashRecoveryInfoLoadingFailed;

        /// <summary>
        /// Occurs when recovering of any CRI has failed.
        /// </summary>
        event EventHandler<CrashRecoveryErrorEventArgs> CrashRecoveryFailed;

        /// <summary>
        /// Occurs after each cycle. 
        /// </summary>
        event EventHandler<CrashRecoveryFinishedEventArgs> CrashRecoveryFinished;
    }
}
