/// <summary>
/// Base for replies that carry one remote file. The first constructor stores the converted FileV2
/// only when ErrorCode is 0. Subclasses that use the second constructor set the file through the
/// Directory setter. GetFile returns null when nothing was set.
/// </summary>
internal abstract class FileResultBase : BackupResponseBase {
    protected IBardCore.Communication.WebServices.Wrappers.IBardFileWrapper file;
    protected FileResultBase(IBardCore.OnlineBackup.IBardWSError error, IBardCore.OnlineBackup.FileV2 remoteFile) : base(error) {
        if (ErrorCode == 0) {
            file = (IBardCore.Communication.WebServices.Wrappers.IBardFileWrapper)remoteFile;
        }
    }
    // ChildFileResult sets the file itself, only when the reply carries one.
    protected FileResultBase(IBardCore.OnlineBackup.IBardWSError error) : base(error) {
    }
    protected IBardCore.Communication.WebServices.Wrappers.IBardFileWrapper Directory {
        set { file = value; }
    }
    public IBardCore.Communication.WebServices.Wrappers.IBardFileWrapper GetFile() {
        return file;
    }
}
