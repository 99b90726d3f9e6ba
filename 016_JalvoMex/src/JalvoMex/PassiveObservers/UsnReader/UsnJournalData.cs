using System;

namespace JalvoMex.PassiveObservers.UsnReader
{
    internal class UsnJournalData
    {
        public Int64 AllocationDelta => _decoratedJournalData.AllocationDelta;

        public Int64 FirstUsn => _decoratedJournalData.FirstUsn;

        public Int64 LowestValidUsn => _decoratedJournalData.LowestValidUsn;

        public Int64 MaximumSize => _decoratedJournalData.MaximumSize;

        public Int64 NextUsn => _decoratedJournalData.NextUsn;
        public Int64 MaxUsn => _decoratedJournalData.MaxUsn;

        public UInt64 UsnJournalID => _decoratedJournalData.UsnJournalID;

        private USN_JOURNAL_DATA _decoratedJournalData;

        internal UsnJournalData(USN_JOURNAL_DATA usnJournalDataNative)
        {
            this._decoratedJournalData = usnJournalDataNative;
        }
    }
}
