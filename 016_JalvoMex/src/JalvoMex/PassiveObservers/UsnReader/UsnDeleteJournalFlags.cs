using System;

namespace JalvoMex.PassiveObservers.UsnReader
{
    /// <summary>
    /// Flags of FSCTL_DELETE_USN_JOURNAL (USN_DELETE_FLAG_DELETE and USN_DELETE_FLAG_NOTIFY).
    /// </summary>
    [Flags]
    internal enum UsnDeleteJournalFlags : uint
    {
        Delete = 0x1,
        NotifyManagementApp = 0x2,
    }
}
