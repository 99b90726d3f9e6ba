using IBardCore.OnlineBackup;
using JalraNia.RemoteCommunication;

/// <summary>
/// Wraps a permissions reply, copying the short server field names into an IFilePermissions object
/// once at construction.
/// </summary>
sealed class FilePermissionsResult : BackupResponseBase {
    IFilePermissions permissions;
    
    /// <summary>
    /// Unlike the other results, permissions are read even when the error code is non-zero, whenever
    /// the reply carries them.
    /// </summary>
    public FilePermissionsResult(GetFilePermissionsResponse response) : base(response.Error) {
        var details = response.Permissions;
        if (details != null)
        permissions = new FilePermissions {
            GroupName = details.gn,
            GroupRead = details.gr,
            GroupWrite = details.gw,
            OthersRead = details.or,
            OthersWrite = details.ow,
            IsOwner = details.iso,
            Owner = details.ownn
        };
    }
    
    public IFilePermissions GetPermissions() {
        return permissions;
    }
    
    public static implicit operator FilePermissionsResult(GetFilePermissionsResponse response) {
        return new FilePermissionsResult(response);
    }
}
