/// <summary>
/// Builds a GetDatabaseBackupDetailsList request from an optional last id and hands that same
/// request object out by implicit conversion.
/// </summary>
internal sealed class DatabaseBackupDetailsRequest {
    private IBardCore.OnlineBackup.GetDatabaseBackupDetailsList request;
    public DatabaseBackupDetailsRequest(System.Nullable<long> lastId) {
        request = new IBardCore.OnlineBackup.GetDatabaseBackupDetailsList();
        // With no last id, lastId stays 0 and lastIdSpecified is false, which marks the field as
        // absent.
        request.lastId = lastId.HasValue ? lastId.Value : 0L;
        request.lastIdSpecified = lastId.HasValue;
    }
    public static implicit operator IBardCore.OnlineBackup.GetDatabaseBackupDetailsList(DatabaseBackupDetailsRequest source) {
        return source.request;
    }
}
