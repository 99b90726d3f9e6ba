/*
 * Runs as a repetitive ChronServant named "QSSNWorker", started now with a 60-second retry
 * interval. Each Serve call is one tick. On due ticks it asks the statistics object to check
 * transfer-group consistency and schedules the next check 1 tick later if the result is true, 15
 * if false. Independently, it runs the log-obsoletion check during the first ten minutes of every
 * even local hour.
 */
using System;
using JalraNia.Configuration;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using RSyncLib.DataPackages.InitTaskPackages;
using Utils;
using Language;
using Utils.Chronic;

namespace LorvaRex.TransferTasksManagement.TransferGrouping {
    internal class TransferStatisticsQSSN : ChronServant {
        private const int RetryTimeoutInSeconds = 60;
        private const int LogObsoletionCheckInHours = 2;
        private const int IdleStateNextQSSNInterval = 15;
        private const int ActiveStateNextQSSNInterval = 1;

        private readonly TransferTaskManagerStatistics _statistics;
        /// <summary>
        /// Counts Serve calls rather than time; _nextQSSN is a target on this same counter.
        /// </summary>
        private long _internalTimer;
        private long _nextQSSN;

        public TransferStatisticsQSSN(TransferTaskManagerStatistics statistics)
            : base(DateTime.UtcNow, TimeSpan.FromSeconds(RetryTimeoutInSeconds), ChronType.Repetitive, ServantRestDelayStrategy.Period, "QSSNWorker") {
            if(statistics == null) {
                throw new ArgumentNullException("statistics");
            }
            this._statistics = statistics;
        }

        public override void Serve() {
            this._internalTimer++;

            // _nextQSSN starts at 0, so the first Serve call, with the timer at 1, always checks.
            // For example, a false result at tick 5 sets the next check for tick 20.
            if(this._nextQSSN <= this._internalTimer) {
                bool isCheckedTransferGroupConsistentEnough = this._statistics.CheckTransferGroupsConsistency();
                if(isCheckedTransferGroupConsistentEnough) {
                    this._nextQSSN = this._internalTimer + (ActiveStateNextQSSNInterval);
                }
                else {
                    this._nextQSSN = this._internalTimer + (IdleStateNextQSSNInterval);
                }
            }

            var now = DateTime.Now;
            // Fires at local hours 0, 2, 4 and so on during minutes 0 to 9. The check can
            // therefore run on every Serve call that falls inside that window.
            if(now.Hour % LogObsoletionCheckInHours == 0) {
                if(DateTime.Now.Minute < 10) {
                    this._statistics.CheckTransferLogObsoletion();
                }
            }
        }
    }
}
