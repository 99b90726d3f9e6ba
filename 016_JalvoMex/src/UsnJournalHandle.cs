using System;
using ReaderData = JalvoMex.PassiveObservers.UsnReader.UsnJournalData;
using ReaderFilter = JalvoMex.PassiveObservers.UsnReader.UsnFilter;
using ReaderReason = JalvoMex.PassiveObservers.UsnReader.UsnReason;
using ReaderRecord = JalvoMex.PassiveObservers.UsnReader.UsnRecord;
using UsnJournalReader = JalvoMex.PassiveObservers.UsnReader.UsnJournalReader;

/// <summary>
/// The change journal of one NTFS volume as UsnJournalTracker reads it. The reading itself is done
/// by the journal reader of JalvoMex.PassiveObservers.UsnReader (Windows only).
/// </summary>
internal sealed class UsnJournalHandle : IDisposable
{
    public delegate void RecordCallback(UsnRecord record);

    private readonly UsnJournalReader _reader;

    /// <summary>
    /// The volume is named without its trailing separator, for example "C:".
    /// </summary>
    public UsnJournalHandle(string unslashedRoot)
    {
        _reader = new UsnJournalReader(unslashedRoot);
    }

    public JournalData QueryJournal()
    {
        return new JournalData(_reader.QueryJournal());
    }

    public JournalData CreateJournal(ulong sizeInMegabytes, ulong allocationDeltaInMegabytes)
    {
        return new JournalData(_reader.CreateJournal(sizeInMegabytes, allocationDeltaInMegabytes));
    }

    /// <summary>
    /// Reads the records of the filter's USN range and reasons; each record whose path passes the
    /// filter goes to the callback.
    /// </summary>
    public void EnumerateRecords(RecordCallback callback, SyncPathFilter filter)
    {
        ExtendedFlags? reasons = filter.GetLastSyncState();
        ReaderFilter range = new ReaderFilter(null, null, reasons.HasValue ? (ReaderReason)(uint)reasons.Value : (ReaderReason?)null,
            filter.GetLastAttemptTicks(), filter.GetLastSuccessTicks(), filter.GetNextRetryTicks());

        _reader.ReadJournal(readerRecord =>
        {
            UsnRecord record = new UsnRecord(readerRecord);
            if (filter.IsPathSynchronizable(record))
                callback(record);
        }, range);
    }

    public void Dispose()
    {
        _reader.Dispose();
    }
}

/// <summary>
/// Position and identity of a volume's change journal.
/// </summary>
internal sealed class JournalData
{
    private readonly ReaderData _data;

    public JournalData(ReaderData data)
    {
        _data = data;
    }

    public long GetFirstUSN()
    {
        return _data.FirstUsn;
    }

    public long GetNextUSNToRead()
    {
        return _data.NextUsn;
    }

    public ulong GetCurrentJournalID()
    {
        return _data.UsnJournalID;
    }
}

/// <summary>
/// One journal record: the full path includes the drive, the unrooted path does not.
/// </summary>
internal sealed class UsnRecord
{
    private readonly ReaderRecord _record;

    public UsnRecord(ReaderRecord record)
    {
        _record = record;
    }

    public string GetFullPath()
    {
        return _record.FullRootedPath;
    }

    public string GetUnrootedPath()
    {
        return _record.FullPath;
    }

    public string GetFileName()
    {
        return _record.FileName;
    }

    public uint GetReason()
    {
        return _record.Reason;
    }
}

/// <summary>
/// The journal reasons UsnJournalTracker asks for (the values of the USN_REASON flags).
/// </summary>
[Flags]
internal enum ExtendedFlags : uint
{
    DataOverwrite = ReaderReason.UsnReasonDataOverwrite,
    DataExtend = ReaderReason.UsnReasonDataExtend,
    DataTruncation = ReaderReason.UsnReasonDataTruncation,
    FileCreate = ReaderReason.UsnReasonFileCreate,
    FileDelete = ReaderReason.UsnReasonFileDelete,
    RenameOldName = ReaderReason.UsnReasonRenameOldName,
    RenameNewName = ReaderReason.UsnReasonRenameNewName,
    Close = ReaderReason.UsnReasonClose,
}
