/// <summary>
/// Upload action that targets an existing remote element by its file id and builds the init package
/// that opens the upload, choosing a directory or a file package.
/// </summary>
internal sealed class OverwriteUploadAction : LorvaRex.RSync.RemoteActions.Upload.UploadRemoteAction {
    public OverwriteUploadAction(Utils.ILoggedUserContext userContext, long fileId, System.DateTime localModificationDate, byte attributes, bool folder, string contentType, System.IO.Stream source, JalraNia.RemoteCommunication.RemoteFileDescription remoteFileDescription, JalraNia.FunctionalSubsystems.Crypt.StreamDecoratorProvider decoratorProvider) : base(userContext, localModificationDate, attributes, folder, contentType, source, remoteFileDescription, decoratorProvider) {
        // Stored for GenerateInitPackage, which sends it in either package.
        _fileId = fileId;
    }
    protected override RSyncLib.DataPackages.InitTaskPackages.UploadRequestPackage GenerateInitPackage() {
        // Folders send a directory package with no size, content type or compression; files add
        // FileSize, the content type and GZip compression.
        if (Folder) {
            return new RSyncLib.DataPackages.InitTaskPackages.OverwriteDirectoryPackageV4(_fileId, _localModificationDate, _attributes, (byte)RemoteFileDescription.Encryption);
        }
        return new RSyncLib.DataPackages.InitTaskPackages.UploadElementPackages.OverwriteFilePackages.OverwriteFilePackageV6(_fileId, FileSize, _localModificationDate, _attributes, _contentType, (byte)RemoteFileDescription.Encryption, RSyncLib.DataPackages.InitTaskPackages.CompressionType.GZip);
    }
    /// <summary>
    /// Overridden with an empty body, so nothing extra happens when the upload stream starts.
    /// </summary>
    protected override void HandleUploadStarted(RSyncLib.PackageOrientedStream stream) {
    }
}
