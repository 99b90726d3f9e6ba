using IBardCore.Communication.Shell;
using JalraNia.FunctionalSubsystems.CachedFileSystem;

/// <summary>
/// The request-stream names of the same reads, for the handlers that read an IRequestStream.
/// </summary>
sealed partial class BinaryPayloadReader {
    /// <summary>
    /// The path fields some commands read under these names.
    /// </summary>
    public InternalPath GetPath() {
        return GetInternalPath();
    }

    public InternalPath CorrespondingTargetFolderInternalPath {
        get { return GetInternalPath(); }
    }

    PidlData IRequestStream.ReadPidl() {
        return GetPidl();
    }

    int IRequestStream.ReadInt32() {
        return GetIndex();
    }

    uint IRequestStream.ReadUint32() {
        return GetCookie();
    }

    byte IRequestStream.ReadByte() {
        return GetKind();
    }

    string IRequestStream.ReadString() {
        return GetLabel();
    }

    bool IRequestStream.ReadBool() {
        return IsPinned();
    }

    long IRequestStream.ReadInt64() {
        return GetOffset();
    }

    ulong IRequestStream.ReadShellFileId() {
        return GetHandleValue();
    }

    InternalPath IRequestStream.ReadFullInternalIdPath() {
        return GetInternalPath();
    }

    FileSystemHandleReference IRequestStream.ReadReferenceBase() {
        return GetHandleReference();
    }
}
