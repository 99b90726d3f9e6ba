/*
 * Converts a ChangePasswordResponse implicitly into a PasswordChangeResult by constructing one
 * from it.
 */
using IBardCore.OnlineBackup;

sealed partial class PasswordChangeResult : BackupResponseBase {
    public static implicit operator PasswordChangeResult(ChangePasswordResponse response) {
        return new PasswordChangeResult(response);
    }
}
