/*
 * Abstract base for serializable transfer recovery records. It holds the local and remote paths,
 * the action, the trial number and the GUI context, and it rejects null paths at construction.
 * Subclasses supply the task manager through InitializeTask and do the work in RecoverInternal.
 * Recover turns that boolean into a recovery behaviour.
 */
using System;
using System.Runtime.Serialization;
using JalraNia.CrashRecovery;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using RalvoRix.Paths;
using JalraNia.FunctionalSubsystems.TransferTasksManagement.TransferTasksRestore;
using JalraNia.HighLevelLogic.GUI;

namespace LorvaRex.TransferTasksResore
{
    [Serializable]
    public abstract class TransferTaskRecoveryInfo : ITransferTaskRecoveryInfo
    {
        readonly IBardLocalPath _localPath;
        readonly IBardVisualRemotePath _remotePath;
        readonly TransferAction _action;
        /// <summary>
        /// Not serialized, so it is null after loading until a subclass calls InitializeTask.
        /// </summary>
        [NonSerialized]
        ITransferTasksManager _tasksManager;
        /// <summary>
        /// Optional fields let data saved without them still deserialize, leaving the context null
        /// and the trial number 0.
        /// </summary>
        [OptionalField]
        GuiProviderContext _guiCtx;
        [OptionalField]
        readonly int _trialNumber;

        /// <summary>
        /// Local file path
        /// </summary>
        public IBardLocalPath LocalPath { get { return _localPath; } }
        /// <summary>
        /// Remote file path
        /// </summary>
        public IBardVisualRemotePath RemotePath { get { return _remotePath; } }
        public TransferAction Action { get { return _action; } }

        protected ITransferTasksManager TasksManager { get { return _tasksManager; } }
        public GuiProviderContext GuiContext { get { return _guiCtx; } }
        public int TrialNumber { get { return _trialNumber; } }


        /// <summary>
        /// Only the two paths are checked; a null GUI context is accepted.
        /// </summary>
        protected TransferTaskRecoveryInfo(IBardLocalPath localPath, IBardVisualRemotePath remotePath, TransferAction action, int trialNumber, GuiProviderContext guiContext)
        {
            if (localPath == null)
                throw new ArgumentNullException("localPath");

            if (remotePath == null)
                throw new ArgumentNullException("remotePath");

            _localPath = localPath;
            _remotePath = remotePath;
            _action = action;
            _guiCtx = guiContext;
            _trialNumber = trialNumber;
        }
        
        protected void InitializeTask(ITransferTasksManager tasksManager)
        {
            _tasksManager = tasksManager;
        }

        /// <summary>
        /// Recover. 
        /// </summary>
        /// <returns>
        /// Returns "true" if ICrashRecoveryInfo must be removed after a recovery, otherwise "false".
        /// If this method's result is "false" - be surely that you invoked crashRecoveryHandle.MarkRecovered(), 
        /// otherwise deadlock will occure.
        /// </returns>
        public BehaviourAfterRecovery Recover(ICrashRecoveryInfoHandle crashRecoveryHandle)
        {
            // True removes the stored record; false keeps it and returns ChangePosition.
            bool recovered = RecoverInternal(crashRecoveryHandle);
            if (recovered)
                return BehaviourAfterRecovery.RemoveContext;
            else return BehaviourAfterRecovery.ChangePosition;
        }
                
        protected abstract bool RecoverInternal(ICrashRecoveryInfoHandle crashRecoveryHandle);
        #region IDisposable Members

        public void Dispose()
        {
            
        }
               
        #endregion
    }
}
