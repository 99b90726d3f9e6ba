using System;
using System.Threading;
using IBardHighLevel;
using JalraNia.CrashRecovery;
using JalraNia.HighLevelLogic.BGSynchronizationManagement;
using LorvaRex;
using LorvaRex.TransferTasksResore;
using Utils;

namespace IBardHighLevel.AgentFacadeHelpers
{
    /// <summary>
    /// Starts the parts of a logged-on user's stack that pick up the previous session: the
    /// recovery infos left in the crash-recovery database are loaded (the transfer tasks among
    /// them are rebuilt by the transfer recovery factory, which needs the synchronization
    /// manager), then the removed-roots check and the user messages are served once in the
    /// background. The service registers the servants with its chron master and starts the
    /// synchronization after this.
    /// </summary>
    public class AgentStartHelper
    {
        private readonly ISynchronizationManager _backgroundSynchronization;
        private readonly TransferTasksRecoveryFactory _transferTasksRecoveryFactory;
        private readonly ICrashRecoveryManager _crashRecoveryManager;
        private readonly RemovedSynchronizationChronServant _synchronizationRemovalManager;
        private readonly UserMessagesChronServant _userMessagesManager;
        private readonly CrashRecoveryChronServant _crashRecoveryServant;

        public AgentStartHelper(ISynchronizationManager backgroundSynchronization, TransferTasksRecoveryFactory transferTasksRecoveryFactory,
                                ICrashRecoveryManager crashRecoveryManager, RemovedSynchronizationChronServant synchronizationRemovalManager,
                                UserMessagesChronServant userMessagesManager, CrashRecoveryChronServant crashRecoveryServant)
        {
            _backgroundSynchronization = backgroundSynchronization;
            _transferTasksRecoveryFactory = transferTasksRecoveryFactory;
            _crashRecoveryManager = crashRecoveryManager;
            _synchronizationRemovalManager = synchronizationRemovalManager;
            _userMessagesManager = userMessagesManager;
            _crashRecoveryServant = crashRecoveryServant;
        }

        public void Run()
        {
            _transferTasksRecoveryFactory.SynchronizationManager = _backgroundSynchronization;
            _crashRecoveryManager.Load();
            ThreadPool.QueueUserWorkItem(a =>
            {
                ServeOnce(_synchronizationRemovalManager.Serve);
                ServeOnce(_userMessagesManager.Serve);
            });
        }

        private static void ServeOnce(Action serve)
        {
            try
            {
                serve();
            }
            catch (Exception e)
            {
                Logger.WriteException(e);
            }
        }
    }
}
