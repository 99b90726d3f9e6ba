internal sealed partial class DatabaseBackupFileResult : BackupResponseBase
{
    /// <summary>
    /// Set only through the private SetDatabaseFile, so outside code can read the wrapper but not
    /// replace it.
    /// </summary>
    private IBardCore.Communication.WebServices.Wrappers.IBardDatabaseFileWrapper databaseFile;

    public IBardCore.Communication.WebServices.Wrappers.IBardDatabaseFileWrapper GetDatabaseFile() {
        return databaseFile;
    }

    private void SetDatabaseFile(IBardCore.Communication.WebServices.Wrappers.IBardDatabaseFileWrapper value) { databaseFile = value; }

    /// <summary>
    /// Lets a GetDatabaseBackupFileResponse be assigned straight to this type by wrapping it in a
    /// new result.
    /// </summary>
    public static implicit operator DatabaseBackupFileResult(IBardCore.OnlineBackup.GetDatabaseBackupFileResponse response) {
        return new DatabaseBackupFileResult(response);
    }
}
