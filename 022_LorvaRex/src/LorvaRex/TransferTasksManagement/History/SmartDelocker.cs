/*
 * Releases a monitor on the wrapped lock object when disposed, so the caller must already hold it
 * on the same thread; otherwise Monitor.Exit throws SynchronizationLockException.
 */
using System.Threading;

using JalraNia.FunctionalSubsystems.TransferTasksManagement;

namespace LorvaRex.TransferTasksManagement.History {
    internal class SmartDelocker : ISmartDelocker {
        private readonly object _lockObject;
        public SmartDelocker(object lockObject) {
            _lockObject = lockObject;
        }
        public void Dispose() {
            Monitor.Exit(this._lockObject);
        }
    }
}
