/// <summary>
/// Holds the error and the details of a GetDatabaseBackupDetailsByNamesResponse. The private
/// constructor is reached only through the implicit conversion, and ToDetails builds a new wrapper
/// around the stored details on each call.
/// </summary>
internal sealed class DatabaseBackupDetailsResult : BackupResponseBase {
    private IBardCore.OnlineBackup.DBBackupDetails details;
    private DatabaseBackupDetailsResult(IBardCore.OnlineBackup.GetDatabaseBackupDetailsByNamesResponse response) : base(response.Error) {
        // The details are stored whatever the error code is.
        details = response.Details;
    }
    public IBardCore.Communication.WebServices.Wrappers.IBardDatabaseBackupWrapper ToDetails() {
        return new IBardCore.Communication.WebServices.Wrappers.IBardDatabaseBackupWrapper(details);
    }
    public static implicit operator DatabaseBackupDetailsResult(IBardCore.OnlineBackup.GetDatabaseBackupDetailsByNamesResponse response) {
        return new DatabaseBackupDetailsResult(response);
    }
}
