using System.IO;
using JalraNia.FunctionalSubsystems.CachedFileSystem;

namespace IBardCore.Communication.Shell
{
  /// <summary>
  /// Derivative of the <see cref="IResponseStream"/> for system responses.
  /// </summary>
  /// <seealso cref="IResponseStream"/>
  internal sealed class ResponseStream : IResponseStream
  {
    private readonly BinaryWriter _primitivesWriter;

    public Stream Data {
      get { return _primitivesWriter.BaseStream; }
    }

    public ResponseStream(Stream rawStream)
    {
      if (rawStream == null)
      {
        throw new System.ArgumentNullException("rawStream");
      }

      // Strings are written length-prefixed in ShellInformationProvider.StringsEncoding. The
      // reader on the other side must use the same encoding.
      _primitivesWriter = new BinaryWriter(rawStream, ShellInformationProvider.StringsEncoding);
    }

    /// <summary>
    /// With no stream given, output collects in a MemoryStream that can be reached through Data.
    /// </summary>
    public ResponseStream()
      :this(new MemoryStream())
    {
    }

    /// <summary>
    /// Writes an id + some other data about Pidl.
    /// </summary>
    /// <param name="item">An item that needs to be stored in Pidl.</param>
    public void WritePidl(PidlData item)
    {
      // Only id, special flag and name are written. The item type is not, so this layout is
      // shorter than the one ReadPidl expects.
      _primitivesWriter.Write(item.Id);
      _primitivesWriter.Write(item.IsSpecialItem);
      _primitivesWriter.Write(item.Name);
    }

    /// <summary>
    /// Writes Id path - list of ids of elements that should be passed.
    /// </summary>
    /// <param name="idPath">List of elements to visit.</param>
    public void WriteFullInternalPidl(InternalPath idPath) {
      // The count is written as a four-byte Int32 and each id as eight bytes, so a two-element
      // path takes 4 + 16 = 20 bytes.
      _primitivesWriter.Write(idPath.IdPath.Count);
      for (int currentIndex = 0; currentIndex < idPath.IdPath.Count; currentIndex++) {
        _primitivesWriter.Write(idPath.IdPath[currentIndex]);
      }
    }

    /// <summary>
    /// Writes a single byte, 0 or 1, which BinaryRequestStream.ReadBool reads back correctly.
    /// </summary>
    public void WriteBool(bool value) {
      _primitivesWriter.Write(value);
    }

    public void WriteInt32(int value)
    {
      _primitivesWriter.Write(value);
    }

    public void Write(uint value) {
      _primitivesWriter.Write(value);
    }

    public void WriteByte(byte value)
    {
      _primitivesWriter.Write(value);
    }

    public void WriteByteArray(byte[] buffer) {
      _primitivesWriter.Write(buffer);
    }

    public void WriteMessageId(byte id)
    {
      WriteByte(id);
    }

    public void WriteInt64(long value)
    {
      _primitivesWriter.Write(value);
    }

    public void WriteString(string value)
    {
      _primitivesWriter.Write(value);
    }
    
  }
}
