using System;
using System.Runtime.InteropServices;

// ReSharper disable InconsistentNaming

namespace JalvoMex.PassiveObservers.UsnReader
{


    /// <summary>
    /// The native block: two pointer-sized fields, so 8 bytes in a 32-bit process and 16 in a
    /// 64-bit one.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct IO_STATUS_BLOCK
    {
        public IntPtr status;
        public UIntPtr information;
    }

    /// <summary>
    /// Default sequential layout, so IntPtr fields follow platform pointer size and alignment.
    /// </summary>
    internal struct OBJECT_ATTRIBUTES
    {
        public Int32 Length;
        public IntPtr RootDirectory;
        public IntPtr ObjectName;
        public UInt32 Attributes;
        public IntPtr SecurityDescriptor;
        public IntPtr SecurityQualityOfService;
    }

    /// <summary>
    /// Length and MaximumLength are byte counts, not character counts.
    /// </summary>
    internal struct UNICODE_STRING
    {
        public UInt16 Length;
        public UInt16 MaximumLength;
        public IntPtr Buffer;
    }

    /// <summary>
    /// Values mirror the Win32 creation dispositions and are passed through unchanged.
    /// </summary>
    internal enum CreationDisposition : uint
    {
        New = 1,
        CreateAlways = 2,
        OpenExisting = 3,
        OpenAlways = 4,
        TruncateExisting = 5
    };

    /// <summary>
    /// The field order and widths of these structs must match the native journal structures byte
    /// for byte; reordering breaks interop.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct CREATE_USN_JOURNAL_DATA
    {
        public UInt64 MaximumData;
        public UInt64 AllocationDelta;
    }

    internal struct DELETE_USN_JOURNAL_DATA
    {
        public UInt64 UsnJournalID;
        public UInt32 DeleteFlags;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct USN_JOURNAL_DATA
    {
        public UInt64 UsnJournalID;
        public Int64 FirstUsn;
        public Int64 NextUsn;
        public Int64 LowestValidUsn;
        public Int64 MaxUsn;
        public Int64 MaximumSize;
        public Int64 AllocationDelta;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct READ_USN_JOURNAL_DATA
    {
        public Int64 StartUsn;
        public UInt32 ReasonMask;
        public UInt32 ReturnOnlyOnClose;
        public UInt64 Timeout;
        public UInt64 BytesToWaitFor;
        public UInt64 UsnJournalID;
    }

    /// <summary>
    /// Fixed header only; the file name follows inside the record at FileNameOffset, FileNameLength
    /// bytes long, and RecordLength gives the step to the next record.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct USN_RECORD
    {
        public uint RecordLength;
        public ushort MajorVersion;
        public ushort MinorVersion;
        public ulong FileReferenceNumber;
        public ulong ParentFileReferenceNumber;
        public long Usn;
        public long TimeStamp;
        public uint Reason;
        public uint SourceInfo;
        public uint SecurityId;
        public uint FileAttributes;
        public ushort FileNameLength;
        public ushort FileNameOffset;
    }


    /// <summary>
    /// Bit flags, so a record's Reason can combine several values; test with a bitwise AND.
    /// </summary>
    [Flags]
    internal enum UsnReason : uint
    {
        UsnReasonClose = 0x80000000,
        UsnReasonBasicInfoChange = 0x00008000,  // One or more file or directory attributes or time stamps have been changed.
        UsnReasonDataExtend = 0x00000002,  // The file or directory is extended (added to).
        UsnReasonDataOverwrite = 0x00000001,  // The data is overwritten. No information about  the range or how much data is overwritten is recorded to the USN journal.
        UsnReasonDataTruncation = 0x00000004,  // The data is truncated.
        UsnReasonEAChange = 0x00000400,  // The NTFS extended attributes for a file or directory have changed.
        UsnReasonEncryptionChange = 0x00040000,  // A user changed the encryption attribute on a file or directory.
        UsnReasonFileCreate = 0x00000100,  // A file or directory is created.
        UsnReasonFileDelete = 0x00000200,  // The file or directory is deleted.
        UsnReasonHardLinkChange = 0x00010000,  // A hard link is added to or removed from the file or directory.
        UsnReasonIndexableChange = 0x00004000,  // The content indexed attribute of the file or directory has changed.
        UsnReasonNamedDataExtend = 0x00000020,  // A named data is extended (added to). For example: if file has two streams, then either may report this  as an individual stream.
        UsnReasonNamedDataOverwrite = 0x00000010,  // The data is replaced. For example: if file has two streams, then either may report this as an individual stream.
        UsnReasonNamedDataTruncation = 0x00000040,  // The named data is truncated.
        UsnReasonObjectIdChange = 0x00080000,  // The object ID of a file or directory is changed.
        UsnReasonRenameNewName = 0x00002000,  // A file or directory is renamed, and this record contains the new name.
        UsnReasonRenameOldName = 0x00001000,  // The file or directory is renamed, and this record contains the previous name.
        UsnReasonReparsePointChange = 0x00100000,  // The reparse point that is contained in a file or directory has changed, or a reparse point is added to or deleted from a file or directory.
        UsnReasonSecurityChange = 0x00000800,  // A change is made in the access rights to a file or directory.
        UsnReasonStreamChange = 0x00200000,  // A named stream is added to or removed from a file, or a named stream is renamed.
        /// <summary>
        /// All bits set, used as a mask that accepts every reason.
        /// </summary>
        UsnReasonAll = 0xFFFFFFFF,
    }

    /// <summary>
    /// User-facing Polish messages for journal failures.
    /// </summary>
    internal static class UsnMessages
    {
        public const string AccessDeniedMessage = "Próba dostępu do wolumenu nie powiodła się, gdyż proces nie posiada do niego wystarczających uprawnień.";

        public const string NotSuchDeviceMessage = "Próba dostępu do wolumenu nie powiodła się, gdyż wolumen nie istnieje.";

        public const string UnexpectedErrorMessage = "Wystąpił nieokreślony błąd.";

        public const string JournalNotActiveMessage = "Kronikowanie wolumenu NTFS jest nieaktywne.";

        public const string JournalNotSupportedMessage = "Wolumen lub system operacyjny nie wspiera kronikowania.";

        public const string JournalDeleteInProgressMessage = "Operacja na kronice systemu NTFS nie powiodła się, ponieważ jest ona obecnie usuwana.";

        public const string UnableToDetermineFilePathMessage = "Nie powiodło się ustalanie ścieżki pliku na podstawie jego numeru referencyjnego.";

        public const string UnableToReadJournal = "Wystąpił błąd podczas czytania kroniki NTFS.";
    }

}
