using JalraNia.FunctionalSubsystems.CachedFileSystem;

namespace IBardCore.Communication.Shell {
  /// <summary>
  /// Interface for the response stream - see the <see cref="Messages.BasicResponse"/>.
  /// </summary>
  internal interface IResponseStream {
    /// <summary>
    /// Fields are written in call order. The client must read them back in the same order and with
    /// the same widths.
    /// </summary>
    void WritePidl(PidlData item);
    void WriteFullInternalPidl(InternalPath idPath);
    void WriteInt32(int value);
    void WriteByte(byte value);
    void WriteByteArray(byte[] buffer);
    void WriteMessageId(byte id);
    void WriteInt64(long value);
    void WriteString(string value);
  }
}
