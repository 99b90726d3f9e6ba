/*
 * Reads request fields one after another from a stream through a BinaryReader. Each getter
 * consumes bytes, so callers must call them in the order the sender wrote the fields. Composite
 * reads are built from the primitive ones: an internal path is a uint count followed by that many
 * ulong handles, a handle reference is two uints, and a PIDL is a ulong id, a bool, a
 * length-prefixed string and a type byte.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using IBardCore.Communication.Pipes;
using IBardCore.Communication.Shell;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using Utils;

sealed partial class BinaryPayloadReader : PipeRequestContext {
    readonly BinaryReader reader;
    
    public BinaryPayloadReader(Stream stream) {
        if (stream == null) {
            throw new ArgumentNullException(StringResolver.GetString(627457988));
        }
        // Encoding.GetEncoding(0) gives the platform's default encoding, which GetLabel uses to
        // decode strings.
        Encoding encoding = Encoding.GetEncoding(0);
        reader = new BinaryReader(stream, encoding);
    }
    
    public InternalPath GetInternalPath() {
        var elements = new List<ulong>();
        uint count = GetCookie();
        // For example, a count of 2 reads two 8-byte values, so the whole path takes 20 bytes
        // including the count.
        for (int index = 0; index < count; index++) {
            elements.Add(GetHandleValue());
        }
        return new InternalPath(elements);
    }
    
    public FileSystemHandleReference GetHandleReference() {
        uint first = GetCookie();
        uint second = GetCookie();
        return new FileSystemHandleReference(first, second);
    }
    
    public PidlData GetPidl() {
        var id = GetHandleValue();
        var flag = reader.ReadBoolean();
        var name = GetLabel();
        var type = (ItemType)reader.ReadByte();
        return new PidlData(id, flag, name, type);
    }
    
    public int GetIndex() {
        return reader.ReadInt32();
    }
    
    public uint GetCookie() {
        return reader.ReadUInt32();
    }
    
    public byte GetKind() {
        return reader.ReadByte();
    }
    
    public string GetLabel() {
        return reader.ReadString();
    }
    
    public bool IsPinned() {
        // Consumes one byte; only the value 1 counts as pinned, and any other value as not pinned.
        return GetKind() == 1;
    }
    
    public long GetOffset() {
        return reader.ReadInt64();
    }
    
    ulong ReadUInt64() {
        return reader.ReadUInt64();
    }
    
    public ulong GetHandleValue() {
        return ReadUInt64();
    }
}
