using System;
using System.Runtime.InteropServices;

/// <summary>
/// Pack = 1 with these field types gives the 60-byte header shown by the offsets. The file name is
/// stored after the header, at FileNameOffset, and is FileNameLength bytes long.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
internal struct UsnRecordHeader
{
    public uint RecordLength;            //  0    4 bytes
    public ushort MajorVersion;         //  4    2 bytes
    public ushort MinorVersion;         //  6    2 bytes
    public ulong FileReferenceNumber;   //  8    8 bytes
    public ulong ParentFileReferenceNumber; // 16   8 bytes
    public long Usn;                    // 24   8 bytes
    public long TimeStamp;              // 32   8 bytes - A 64-bit signed integer that represents the number of 100-nanosecond intervals since January 1, 1601.
    public uint Reason;                 // 40   4 bytes
    public uint SourceInfo;             // 44   4 bytes
    public uint SecurityId;             // 48   4 bytes
    public uint FileAttributes;         // 52   4 bytes
    public ushort FileNameLength;       // 56   2 bytes
    public ushort FileNameOffset;       // 58   2 bytes
}

/// <summary>
/// The field order and widths must match the native layout, because instances are filled by copying
/// raw bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
internal struct JournalInfo
{
    public ulong UsnJournalID;
    public long FirstUsn;
    public long NextUsn;
    public long LowestValidUsn;
    public long MaxUsn;
    public long MaximumSize;
    public long AllocationDelta;
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
internal struct JournalCreateInput
{
    public ulong MaximumSize;
    public ulong AllocationDelta;
}

/// <summary>
/// With default packing, the uint after the ulong is padded, so the struct takes 16 bytes.
/// </summary>
internal struct JournalDeleteInput
{
    public ulong UsnJournalID;
    public uint DeleteFlags;
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
internal struct ReadJournalInput
{
    public long StartUsn;
    public uint ReasonMask;
    public uint ReturnOnlyOnClose;
    public ulong Timeout;
    public ulong BytesToWaitFor;
    public ulong UsnJournalID;
}

/// <summary>
/// The native IO_STATUS_BLOCK: two pointer-sized fields, so 8 bytes in a 32-bit process and 16 in a 64-bit one.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
internal struct StatusBlock
{
    public IntPtr Status;
    public UIntPtr Information;
}

/// <summary>
/// Length and MaximumLength count bytes, not characters. The pointer size, and so the struct size,
/// depends on the process bitness.
/// </summary>
internal struct UnicodeStringHeader
{
    public ushort Length;
    public ushort MaximumLength;
    public IntPtr Buffer;
}

internal struct ObjectAttributes
{
    /// <summary>
    /// Length is expected to hold the size of this struct, which differs between 32-bit and 64-bit
    /// processes.
    /// </summary>
    public int Length;
    public IntPtr RootDirectory;
    public IntPtr ObjectName;
    public uint Attributes;
    public IntPtr SecurityDescriptor;
    public IntPtr SecurityQualityOfService;
}
