/// <summary>
/// Wraps a GetSpecialFolderResponse. The base takes the reply's err, and the file is stored as a
/// wrapper only when ErrorCode is 0. On an error GetFile returns null, and the implicit conversion
/// builds a new result from each reply.
/// </summary>
internal sealed class SpecialFolderResult : BackupResponseBase {
    private readonly IBardCore.Communication.WebServices.Wrappers.IBardFileWrapper file;
    public SpecialFolderResult(IBardCore.OnlineBackup.GetSpecialFolderResponse response) : base(response.err) {
        if (ErrorCode == 0) {
            file = (IBardCore.Communication.WebServices.Wrappers.IBardFileWrapper)(IBardCore.OnlineBackup.FileV2)response.@file;
        }
    }
    public IBardCore.Communication.WebServices.Wrappers.IBardFileWrapper GetFile() {
        return file;
    }
    public static implicit operator SpecialFolderResult(IBardCore.OnlineBackup.GetSpecialFolderResponse response) {
        return new SpecialFolderResult(response);
    }
}
