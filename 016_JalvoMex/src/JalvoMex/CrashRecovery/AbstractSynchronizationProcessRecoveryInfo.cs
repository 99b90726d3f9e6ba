/*
 * Shared base for serializable crash-recovery records of synchronization work. It holds the
 * synchronization manager and the GUI context that subclasses use when they recover. The manager
 * is set through Init, which the recovery factory calls in Initialize, so Recover depends on Init
 * having run first. Dispose does nothing here and may be overridden.
 */
using System;
using JalraNia.CrashRecovery;
using JalraNia.HighLevelLogic.BGSynchronizationManagement;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using UsnJorunalReader.Exceptions;
using JalraNia.HighLevelLogic.GUI;
using RalvoRix;
using RalvoRix.Paths;

namespace JalvoMex.CrashRecovery
{
    [Serializable]
    abstract partial class AbstractSynchronizationProcessRecoveryInfo : ISynchronizationProcessRecoveryInfo
    {
        private ISynchronizationManager _synchronizationManager;
        private GuiProviderContext _guiProviderContext;

        /// <summary>
        /// Subclasses carry out their recovery and return what the crash-recovery system should do
        /// with the record afterwards.
        /// </summary>
        public abstract BehaviourAfterRecovery Recover(ICrashRecoveryInfoHandle crashInfoHandle);

        protected ISynchronizationManager GetSynchronizationManager()
        {
            return _synchronizationManager;
        }

        protected void SetSynchronizationManager(ISynchronizationManager synchronizationManager)
        {
            _synchronizationManager = synchronizationManager;
        }

        public GuiProviderContext GuiContext
        {
            get
            {
                return _guiProviderContext;
            }
        }

        /// <summary>
        /// The setter is private, so GuiContext is read-only outside this class.
        /// </summary>
        private void SetGuiContext(GuiProviderContext guiProviderContext)
        {
            _guiProviderContext = guiProviderContext;
        }

        public void Init(ISynchronizationManager synchronizationManager)
        {
            SetSynchronizationManager(synchronizationManager);
        }

        #region IDisposable Members

        public virtual void Dispose()
        {
        }

        #endregion
    }
}
