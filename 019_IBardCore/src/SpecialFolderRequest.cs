/// <summary>
/// Builds a GetSpecialFolder request. typeOptions is copied as given, and the type enum is mapped
/// to a string looked up through StringResolver. Only enum values 5, 2, 1 and 4 are accepted, and
/// the finished request is returned as the same object through the implicit conversion.
/// </summary>
internal sealed class SpecialFolderRequest {
    private readonly IBardCore.OnlineBackup.GetSpecialFolder request;
    public SpecialFolderRequest(JalraNia.RemoteCommunication.SpecialFileType type, string typeOptions) {
        request = new IBardCore.OnlineBackup.GetSpecialFolder();
        request.typeOptions = typeOptions;
        // Each accepted value sets type and returns at once, so only one branch ever applies.
        if (type == (JalraNia.RemoteCommunication.SpecialFileType)5) {
            request.type = StringResolver.GetString(627446992);
            return;
        }
        if (type == (JalraNia.RemoteCommunication.SpecialFileType)2) {
            request.type = StringResolver.GetString(627446984);
            return;
        }
        if (type == (JalraNia.RemoteCommunication.SpecialFileType)1) {
            request.type = StringResolver.GetString(627446976);
            return;
        }
        if (type == (JalraNia.RemoteCommunication.SpecialFileType)4) {
            request.type = StringResolver.GetString(627447032);
            return;
        }
        // Any other type value throws ArgumentException, and the half-built request is never
        // handed out.
        throw new System.ArgumentException(StringResolver.GetString(627447024));
    }
    public static implicit operator IBardCore.OnlineBackup.GetSpecialFolder(SpecialFolderRequest source) {
        return source.request;
    }
}
