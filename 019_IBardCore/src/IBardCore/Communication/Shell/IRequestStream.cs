using JalraNia.FunctionalSubsystems.CachedFileSystem;

namespace IBardCore.Communication.Shell {
  /// <summary>
  /// Types used for sending and receiving primitives - succh as int, string, byte etc.
  /// </summary>
  internal interface IRequestStream {
    /// <summary>
    /// Each call consumes bytes from the stream, so calls must follow the client's write order
    /// exactly.
    /// </summary>
    PidlData ReadPidl();
    int ReadInt32();
    uint ReadUint32();
    byte ReadByte();
    string ReadString();
    bool ReadBool();
    long ReadInt64();
    ulong ReadShellFileId();
    InternalPath ReadFullInternalIdPath();
    FileSystemHandleReference ReadReferenceBase();
  }
}
