/// <summary>
/// Builds a GetFileSharingInfo request from a file id and last login, and hands it out through an
/// implicit conversion to the request type.
/// </summary>
internal sealed class FileSharingInfoBuilder
{
    private IBardCore.OnlineBackup.GetFileSharingInfo request;
    public FileSharingInfoBuilder(long fileId, string lastLogin) { request = new IBardCore.OnlineBackup.GetFileSharingInfo(); request.fileId = fileId; request.lastLogin = lastLogin; }
    public static implicit operator IBardCore.OnlineBackup.GetFileSharingInfo(FileSharingInfoBuilder builder) {
        return builder.request;
    }
}
