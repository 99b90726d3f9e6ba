/*
 * Serializes item fields into a stream through a BinaryWriter that uses the shell's string
 * encoding, with one method per field kind. Values are written without tags or framing, so a
 * reader must consume them in exactly the order and types the caller wrote them.
 */
using System;
using System.IO;
using IBardCore.Communication.Shell;
using JalraNia.FunctionalSubsystems.CachedFileSystem;

internal sealed partial class BinaryStreamWriter : IItemWriter
{
    private readonly BinaryWriter writer;

    public BinaryStreamWriter(Stream stream)
    {
        if (stream == null)
        {
            throw new ArgumentNullException(StringResolver.GetString(627457988));
        }

        writer = new BinaryWriter(stream, ShellInformationProvider.StringsEncoding);
    }

    public Stream GetStream()
    {
        return writer.BaseStream;
    }

    public void SetPidl(PidlData pidl)
    {
        // Id, special-item flag, then name, and the reader must use this same order; Write(string)
        // adds a length prefix and throws on a null Name.
        writer.Write(pidl.Id);
        writer.Write(pidl.IsSpecialItem);
        writer.Write(pidl.Name);
    }

    public void SetInternalPath(InternalPath path)
    {
        // The count goes first as a 4-byte int so a reader knows how many ids follow; an empty
        // path writes just 0.
        writer.Write(path.IdPath.Count);
        for (int i = 0; i < path.IdPath.Count; i++)
        {
            writer.Write(path.IdPath[i]);
        }
    }

    public void WriteBool(bool value)
    {
        writer.Write(value);
    }

    public void SetIndex(int index)
    {
        writer.Write(index);
    }

    public void WriteUInt32(uint value)
    {
        writer.Write(value);
    }

    public void SetKind(byte kind)
    {
        writer.Write(kind);
    }

    public void SetData(byte[] data)
    {
        // Raw bytes with no length prefix, so the reader must already know the size.
        writer.Write(data);
    }

    public void WriteByte(byte value)
    {
        // Writes the same single byte as SetKind.
        SetKind(value);
    }

    public void SetLength(long length)
    {
        writer.Write(length);
    }

    public void SetLabel(string label)
    {
        writer.Write(label);
    }
}
