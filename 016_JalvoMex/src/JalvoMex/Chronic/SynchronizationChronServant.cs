/*
 * Periodic daemon task that drives two-way synchronization through SynchronizationManager at the
 * local-sync interval, with its first run one interval after construction. Each run counts itself,
 * and every Nth run asks for a regular sync instead of a local-only one. N is the two-way-both
 * interval divided by the local interval.
 */
using System;
using Utils.Chronic;
using JalraNia.HighLevelLogic.BGSynchronizationManagement;
using Utils;
using JalraNia.HighLevelLogic.GUI;
namespace JalvoMex.Chronic
{
    public class SynchronizationChronServant : ChronServant
    {
        readonly private SynchronizationManager synchronizationManager;
        readonly int _everyTwoWaySynchro;
        long _serveCount;

        public SynchronizationChronServant(SynchronizationManager synchronizationManager)
            : base(DateTime.UtcNow + TimeSpan.FromSeconds(SynchronizationConstants.TwoWayLocalSynchroIntervalSec),
                TimeSpan.FromSeconds(SynchronizationConstants.TwoWayLocalSynchroIntervalSec),
                ChronType.Daemon,ServantRestDelayStrategy.Preciese, "{13cf63ff-f2f8-4fcb-9bf8-75d6e9e8055d}")
        {
            this.synchronizationManager = synchronizationManager;
            // This is integer division: with intervals of 300 s and 60 s it gives 5, so runs 0, 5,
            // 10 and so on are regular. The both interval must be at least the local one;
            // otherwise this is 0 and the modulo in Serve divides by zero.
            _everyTwoWaySynchro = SynchronizationConstants.TwoWayBothSynchroIntervalSec / SynchronizationConstants.TwoWayLocalSynchroIntervalSec;
        }

        public override void Serve()
        {
            // The count is read before the increment, so the first run (count 0) is a regular
            // sync.
            long serveCount = _serveCount;
            System.Threading.Interlocked.Increment(ref _serveCount);
            if (serveCount % _everyTwoWaySynchro == 0)
                synchronizationManager.SynchronizeAllNow(GuiProviderContext.InteractiveGui, SynchronizationType.TwoWay, SyncNowMode.Regular);
            else
                synchronizationManager.SynchronizeAllNow(GuiProviderContext.InteractiveGui, SynchronizationType.TwoWay, SyncNowMode.OnlyLocal);
        }

    }
}
