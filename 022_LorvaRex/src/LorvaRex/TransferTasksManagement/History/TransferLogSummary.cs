/*
 * Carries the outcome counts and compressed log of a transfer and derives an overall SSNOutcome
 * from them. Errors outrank warnings, and Enqueued and Succeeded never affect the result.
 */
using JalraNia.FunctionalSubsystems.TransferTasksManagement;

namespace LorvaRex.TransferTasksManagement.History {
    internal class TransferLogSummary : ITransferLogSummary {
        private readonly byte[] _log;
        /// <summary>
        /// The errors argument comes before warnings, so a call with swapped arguments would still
        /// compile and mix up the two counts.
        /// </summary>
        public TransferLogSummary(int enqueued, int succeeded, int failed, int erros,  int warnings, int unspecified, byte[] compressed) {
            this.Enqueued = enqueued;
            this.Succeeded = succeeded;            
            this.Failed = failed;
            this.Warnings = warnings;
            this.Unspecified = unspecified;
            this.Errors = erros;
            this._log = compressed;
        }

        public int Enqueued { get; private set; }

        public int Errors { get; private set; }

        public int Succeeded { get; private set; }

        public int Failed { get; private set; }

        public int Warnings { get; private set; }

        public int Unspecified { get; private set; }

        public byte[] CompressedSummary {
            get {
                return this._log;
            }
        }

        /// <summary>
        /// Any nonzero Unspecified, Failed or Errors gives Error. Otherwise any Warnings gives
        /// Warning, and only then Success. For example, counts of 0, 0, 0 and 2 warnings give
        /// Warning.
        /// </summary>
        public RSyncLib.DataPackages.InitTaskPackages.SynchronizationSatisfactionNeed.SSNOutcome Outcome {
            get {
                if (this.Unspecified != 0 || this.Failed != 0 || this.Errors != 0) {
                    return RSyncLib.DataPackages.InitTaskPackages.SynchronizationSatisfactionNeed.SSNOutcome.Error;
                }else if (this.Warnings != 0) {
                    return RSyncLib.DataPackages.InitTaskPackages.SynchronizationSatisfactionNeed.SSNOutcome.Warning;
                }
                return RSyncLib.DataPackages.InitTaskPackages.SynchronizationSatisfactionNeed.SSNOutcome.Success;
            }
        }
    }
}
