using System;
using IBardCore.Communication.Shell.Messages;
using JalraNia.HighLevelLogic;

/// <summary>
/// Error codes of the CommandBase handlers, numbered as the RequestErrorCodes that the same branches
/// of BasicRequestHandler send.
/// </summary>
internal enum ResponseCode
{
    InvalidParent = 1,
    ElementNotFound = 3,
    ChunkReadFailed = 4,
    Error = 4,
    ParentFolderNotExists = 5,
    UnknownError = 1000
}

/// <summary>
/// The error reply (ExceptionResponse) followed by the error's message, empty when there is none.
/// </summary>
internal sealed class ErrorItem : ExceptionResponse
{
    public ErrorItem(ResponseCode code, string message)
        : base((RequestErrorCodes)code)
    {
        InternalData.WriteString(message ?? string.Empty);
    }
}

/// <summary>
/// A chunk of file data (GetFileChunkResponse); without data, an empty chunk.
/// </summary>
internal sealed class ByteDataItem : GetFileChunkResponse
{
    public ByteDataItem()
        : base(new byte[0])
    {
    }

    public ByteDataItem(byte[] data)
        : base(data)
    {
    }
}

internal enum CreateFolderStatus : byte
{
    Created,
    AlreadyExists,
    InvalidName,
    PathTooLong,
    InsideSynchronizedDirectory
}

/// <summary>
/// Reply with message ID 111 and the folder creation status as one byte.
/// </summary>
internal sealed class CreateFolderResult : BasicResponse
{
    public CreateFolderResult(CreateFolderStatus status)
        : base(111)
    {
        InternalData.WriteByte((byte)status);
    }
}

/// <summary>
/// Message ID 128.
/// </summary>
internal sealed class SpecialFolderItem : BasicBoolResponse
{
    public SpecialFolderItem(bool isSpecialFolder)
        : base(128, isSpecialFolder)
    {
    }
}

/// <summary>
/// Message ID 129.
/// </summary>
internal sealed class DownloadableItem : BasicBoolResponse
{
    public DownloadableItem(bool isDownloadable)
        : base(129, isDownloadable)
    {
    }
}

/// <summary>
/// Message ID 132.
/// </summary>
internal sealed class TwoWayStatusResult : BasicBoolResponse
{
    public TwoWayStatusResult(bool isTwoWay)
        : base(132, isTwoWay)
    {
    }
}

/// <summary>
/// Reply with message ID 130 and the whole descriptor: size (8 bytes, -1 when unknown), creation,
/// last write and last access time (8-byte UTC file times, 0 when unknown), attributes (4 bytes), then
/// one byte each for downloadable, writable, shared, damaged, special folder, versioned, the
/// encryption type and restorable.
/// </summary>
internal sealed class ElementDescriptorItem : BasicResponse
{
    public ElementDescriptorItem(IExtendedElementDescriptor descriptor)
        : base(130)
    {
        InternalData.WriteInt64(descriptor.FileSize ?? -1L);
        InternalData.WriteInt64(ToFileTime(descriptor.CreationTime));
        InternalData.WriteInt64(ToFileTime(descriptor.LastWriteTime));
        InternalData.WriteInt64(ToFileTime(descriptor.LastAccessTime));
        InternalData.WriteInt32((int)descriptor.Attributes);
        InternalData.WriteBool(descriptor.IsDownloadable);
        InternalData.WriteBool(descriptor.IsWritable);
        InternalData.WriteBool(descriptor.IsShared);
        InternalData.WriteBool(descriptor.IsDamaged);
        InternalData.WriteBool(descriptor.IsSpecialFolder);
        InternalData.WriteBool(descriptor.IsVersioned);
        InternalData.WriteByte((byte)descriptor.EncryptionAlgorithm);
        InternalData.WriteBool(descriptor.IsRestorable);
    }

    private static long ToFileTime(DateTime? time)
    {
        return time.HasValue ? time.Value.ToFileTimeUtc() : 0L;
    }
}
