using System;

namespace JalraNia.FunctionalSubsystems.LocalDBManagement
{
    /// <summary>
    /// Flags: states combine with OR, for example ModifiedLocally | ModifiedRemotelly = 0x11 marks
    /// a conflict; Synchronized is zero, meaning no flag set.
    /// </summary>
    [Serializable]
    [Flags]
    public enum LastTransferStatus
    {
        Synchronized = 0x00,
        ModifiedLocally = 0x01,
        DeletedLocally = 0x02,
        DeletedRemotelly = 0x04,
        CreatedRemotelly = 0x08,
        ModifiedRemotelly = 0x10,
        // States the callers name: a failed transfer and an element not transferred yet. A failed
        // transfer is stored as 1 (021's SQL selects failed rows with `LastTransferStatus = 1`): a
        // local change still to upload.
        Failed = ModifiedLocally,
        Failure = Failed,
        NotTransferredYet = 0x40,
        Undefined = NotTransferredYet,
        Unknown = NotTransferredYet
    }
}
