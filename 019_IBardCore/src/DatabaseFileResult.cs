/*
 * Converts an IsDatabaseFileResponse implicitly into a DatabaseFileResult by constructing one from
 * it.
 */
using IBardCore.OnlineBackup;

sealed partial class DatabaseFileResult : FlaggedResultBase {
    public static implicit operator DatabaseFileResult(IsDatabaseFileResponse response) {
        return new DatabaseFileResult(response);
    }
}
