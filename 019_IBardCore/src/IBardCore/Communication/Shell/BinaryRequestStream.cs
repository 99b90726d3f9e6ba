/*
 * Decodes shell requests from a raw byte stream by layering typed reads over one BinaryReader.
 * Each call consumes bytes in the exact order the client wrote them, so a misordered read shifts
 * every later field. The id path, reference base and pidl reads are built from the primitive
 * reads.
 */
using System.Collections.Generic;
using System.IO;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using Utils;

namespace IBardCore.Communication.Shell {
  /// <summary>
  /// Derivative of the <see cref="IRequestStream"/> for binary requests.
  /// </summary>
  /// <seealso cref="IRequestStream"/>
  internal class BinaryRequestStream : IRequestStream {
    private readonly BinaryReader _primitivesReader;

    public BinaryRequestStream(Stream rawStream) {
      if (rawStream == null) {
        throw new System.ArgumentNullException("rawStream");
      }

      // Code page 0 selects the platform's default encoding. The reader applies it to the
      // length-prefixed strings returned by ReadString.
      var wideCharEncoding = System.Text.Encoding.GetEncoding(0);
      _primitivesReader = new BinaryReader(rawStream, wideCharEncoding);
    }

    /// <summary>
    /// Read Id path from stream.
    /// </summary>
    /// <returns>Path as internal path.</returns>
    public InternalPath ReadFullInternalIdPath() {
      List<ulong> innerIdsList = new List<ulong>();
      // The wire layout is a uint32 count followed by that many 8-byte ids. A count of 2 consumes
      // 4 + 16 = 20 bytes, and a count of 0 yields an empty path.
      uint nodesListLength = ReadUint32();
      for (int currentIndex = 0; currentIndex < nodesListLength; ++currentIndex) {
        innerIdsList.Add(ReadShellFileId());
      }

      return new InternalPath(innerIdsList);
    }

    /// <summary>
    /// Reads reference base to the some FS directory.
    /// </summary>
    /// <returns>Reference.</returns>
    public FileSystemHandleReference ReadReferenceBase() {
      uint refCount = ReadUint32();
      uint revCount = ReadUint32();
      return new FileSystemHandleReference(refCount, revCount);
    }

    public PidlData ReadPidl() {
      // The field order is fixed: an 8-byte id, a one-byte flag, a length-prefixed name, then one
      // ItemType byte.
      ulong id = ReadShellFileId();
      var isSpecialFile = _primitivesReader.ReadBoolean();
      var name = ReadString();
      var itemType = (ItemType) _primitivesReader.ReadByte();

      return new PidlData(id, isSpecialFile, name, itemType);
    }

    public int ReadInt32() {
      return _primitivesReader.ReadInt32();
    }

    public uint ReadUint32() {
      return _primitivesReader.ReadUInt32();
    }

    public byte ReadByte() {
      return _primitivesReader.ReadByte();
    }

    public string ReadString() {
      return _primitivesReader.ReadString();
    }

    public bool ReadBool() {
      // Only the exact byte 1 yields true, so a byte of 2 reads as false. The ReadBoolean used in
      // ReadPidl instead treats any non-zero byte as true.
      return ReadByte() == 1;
    }

    public long ReadInt64() {
      return _primitivesReader.ReadInt64();
    }

    private ulong ReadUInt64() {
      return _primitivesReader.ReadUInt64();
    }

    public ulong ReadShellFileId() {
      return ReadUInt64();
    }
  }
}
