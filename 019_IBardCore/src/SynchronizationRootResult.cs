/*
 * Converts an IsSynchronizationRootResponse implicitly into a SynchronizationRootResult by
 * constructing one from it.
 */
using IBardCore.OnlineBackup;

sealed partial class SynchronizationRootResult : FlaggedResultBase {
    public static implicit operator SynchronizationRootResult(IsSynchronizationRootResponse response) {
        return new SynchronizationRootResult(response);
    }
}
