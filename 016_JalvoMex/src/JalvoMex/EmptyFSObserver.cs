/*
 * Placeholder link in the observer chain. It refuses every root, so AddSynchronizationRoot always
 * forwards roots to Next, and it reports that it should not be started.
 */
using RalvoRix.Paths;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;

namespace JalvoMex
{
    internal class EmptyFSObserver : FSObserver
    {
        public override bool ShouldBeStarted { get { return false; } }

        protected override void OnSynchronizeNow(IBardLocalPath localPathToElement, ITransferGroup group)
        {
        }

        protected override bool CanObserve(ObservedRoot localPath)
        {
            return false;
        }
    }
}
