/// <summary>
/// The columns of the server task table (BackupTaskStore maps each one to its SQLite name).
/// </summary>
internal sealed partial class BackupTaskStore
{
    private enum BackupTaskColumn
    {
        ServerId,
        ScheduleId,
        Server,
        WindowsAuthentication,
        Login,
        Password,
        TargetRemotePath,
        MaxIncrementalBackupsAmount,
        Compression,
        Encrypted,
        AutoAdd,
        UpdateScheduleId,
        UpdateFilterId,
        MaxBackupsAmount,
        CredentialsId
    }
}
