/*
 * Converts an IsTwoWaySyncResponse implicitly into a TwoWaySyncResult by constructing one from it.
 */
using IBardCore.OnlineBackup;

sealed partial class TwoWaySyncResult : FlaggedResultBase {
    public static implicit operator TwoWaySyncResult(IsTwoWaySyncResponse response) {
        return new TwoWaySyncResult(response);
    }
}
