/*
 * Declares a background synchronizer. It keeps synchronization roots for local paths, runs
 * on-demand synchronization of a path and reports its start and end through two events. It can
 * also try to resume from crash-recovery information, and has Start and Stop calls.
 */
using System;
using RalvoRix.Paths;
using JalraNia.CrashRecovery;
using JalraNia.HighLevelLogic.GUI;

namespace JalraNia.HighLevelLogic.BGSynchronizationManagement
{
    public interface IBackgroundSynchronizationPerformer
    {
        void AddSynchronizationRoot(IBardLocalPath localPathToElement, bool userNewRoot, SynchronizationType synchronizationType);
        void RemoveSynchronizationRoot(IBardLocalPath localPathToElement, bool onlyFromThisObserver = false);
        /// <summary>
        /// mode defaults to Normal, so callers that leave it out run a Normal synchronization.
        /// </summary>
        void SynchronizeNow(GuiProviderContext guiCtx, IBardLocalPath localPath, SyncNowMode mode = SyncNowMode.Normal);
        event EventHandler<SynchronizeNowChangedEventArgs> SynchronizeNowStarted;
        event EventHandler<SynchronizeNowChangedEventArgs> SynchronizeNowEnded;
        Boolean TryRecover(ICrashRecoveryInfo crashRecovery, ICrashRecoveryInfoHandle handle);
        void SynchronizeNowActively( IBardLocalPath localPathToElement );
        void Start();
        void Stop();
    }
}
