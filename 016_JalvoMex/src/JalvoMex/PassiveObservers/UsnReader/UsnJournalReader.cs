using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace JalvoMex.PassiveObservers.UsnReader
{
    internal class UsnJournalReader : IDisposable
    {
        public delegate void UsnJournalReadingCallback(UsnRecord extendedRecord);

        public UsnJournalReader(DriveInfo driveInfo)
        {
            string unslashedRoot = driveInfo.RootDirectory.FullName.TrimEnd(new char[] { Path.DirectorySeparatorChar });
            String volumeName = String.Format(@"\\.\{0}", unslashedRoot);

            _unslashedRoot = unslashedRoot;
            Initialize(volumeName);
        }

        public UsnJournalReader(string unslashedRoot)
        {
            _unslashedRoot = unslashedRoot;
            Initialize(String.Format(@"\\.\{0}", unslashedRoot));
        }

        private readonly string _unslashedRoot;

        private void Initialize(String volumeName)
        {

            _volumeHandle = NativeMethods.CreateFile(volumeName, FileAccess.ReadWrite, FileShare.ReadWrite, IntPtr.Zero, CreationDisposition.OpenExisting, 0, IntPtr.Zero);

            // volume handle is actually SIGNED, not unsigned, we check it here
            if (_volumeHandle.ToInt64() < 0)
            {
                _volumeHandle = IntPtr.Zero;
                int lastError = Marshal.GetLastWin32Error();
                if (lastError == NativeMethods.ERROR_ACCESS_DENIED)
                {
                    throw new DeviceAccessDeniedException(lastError, "CreateFile");
                }
                if (lastError == NativeMethods.ERROR_FILE_NOT_FOUND ||
                    lastError == NativeMethods.ERROR_PATH_NOT_FOUND ||
                    lastError == NativeMethods.ERROR_INVALID_NAME)
                {
                    throw new NotSuchDeviceException(lastError, "CreateFile");
                }
                else
                {
                    throw new UnexpectedErrorException(lastError, "CreateFile");
                }
            }

            try
            {
                QueryJournal();
            }
            catch (JournalNotSupportedException)
            {
                throw;
            }
            catch (UsnJournalReaderException)
            {
                // cool, in this case we don't care
                // as it's neither open nor close and 
                // we will ensure it's existance via create command further
            }
        }

        private IntPtr _volumeHandle = IntPtr.Zero;

        public void Dispose()
        {
            if (_volumeHandle != IntPtr.Zero)
                NativeMethods.CloseHandle(_volumeHandle);
        }

        public IEnumerable<UsnRecord> ReadJournal(UsnFilter filter)
        {
            var result = new List<UsnRecord>();
            ReadJournal(result.Add, filter);
            return result;
        }

        public Int64 ReadJournal(UsnJournalReadingCallback callback, UsnFilter filter)
        {
            var statistics = new UsnJournalStatistics();
            return ReadJournal(callback, filter, statistics);
        }

        public Int64 ReadJournal(UsnJournalReadingCallback callback, UsnFilter filter, UsnJournalStatistics statistics)
        {
            const int READ_BUFFER_SIZE = 1024 * 1024;
            UsnJournalData journalData = QueryJournal();
            var nativeBufferPtr = Marshal.AllocHGlobal(READ_BUFFER_SIZE);

            try
            {
                Int64 curUsn = filter.StartFrom ?? journalData.FirstUsn;
                Int64 entryCount = 0;
                Int64 maxCount = filter.MaxAmount ?? Int64.MaxValue;
                Int64 maxUsn = filter.StopAt ?? Int64.MaxValue;
                uint reasonForCheck = filter.Reasons.HasValue ? (uint)filter.Reasons.Value : 0xFFFFffff;

                Int64? lastUsn = null;

                READ_USN_JOURNAL_DATA readParameters = new READ_USN_JOURNAL_DATA
                {
                    ReasonMask = reasonForCheck,
                    ReturnOnlyOnClose = 0,
                    Timeout = 0,
                    BytesToWaitFor = 0,
                    StartUsn = curUsn,
                    UsnJournalID = journalData.UsnJournalID
                };

                // cache for file reference numbers to filenames conversion
                var refNumCache = new FilePathCache(_volumeHandle, _unslashedRoot);
                Int64 entriesReceived = 0;
                while (curUsn < journalData.NextUsn && entryCount < maxCount)
                {
                    readParameters.StartUsn = curUsn;

                    int bytesRead;
                    int lastResult = NativeMethods.PerformDeviceIOControl(_volumeHandle, NativeMethods.FSCTL_READ_USN_JOURNAL, readParameters,
                        nativeBufferPtr, READ_BUFFER_SIZE, out bytesRead);
                    statistics.BytesReceived += bytesRead;

                    if (lastResult != 0)
                    {
                        throw new UnableToReadJournal(lastResult, "PerformDeviceIOControl");
                    }

                    IntPtr movingBuffer = nativeBufferPtr;
                    curUsn = Marshal.ReadInt64(movingBuffer);
                    NativeMethods.IncreasePointer(ref movingBuffer, typeof(UInt64));

                    // como a documentacao da microsoft estah errada! http://msdn.microsoft.com/en-us/library/aa365736(VS.85).aspx
                    // os valores de MajorVersion e MinorVersion nao vem antes de FilenameOffset e
                    // portanto a condicao while adiante nao estah de acordo com a documentacao
                    while ((bytesRead - (movingBuffer.ToInt64() - nativeBufferPtr.ToInt64()) + 1) > Marshal.SizeOf(typeof(USN_RECORD)))
                    {
                        entriesReceived++;
                        // apesar de chamarmos de "record" aqui, nem sempre eh uma mudança no fs, pode ser uma mudança no gde esta o record (pasta ou disco)
                        var record = new UsnRecord(movingBuffer, refNumCache);
                        NativeMethods.IncreasePointer(ref movingBuffer, (int)record.RecordSize);
                        lastUsn = lastUsn == null ? record.Usn : lastUsn.Value;

                        if (filter.Match(record) && entryCount < maxCount)
                        {
                            if (record.Usn <= maxUsn)
                            {
                                callback(record);
                                entryCount++;
                            }
                        }
                    }
                }

                statistics.EntriesReceived = entriesReceived;

                return lastUsn ?? Int64.MaxValue;
            }
            finally
            {
                Marshal.FreeHGlobal(nativeBufferPtr);
            }
        }

        private void TranslateToException(int errorCode, string phase)
        {
            if (errorCode == NativeMethods.ERROR_SUCCESS)
                return;
            if (errorCode == NativeMethods.ERROR_INVALID_FUNCTION)
                throw new JournalNotSupportedException(errorCode, phase);
            else if (errorCode == NativeMethods.ERROR_JOURNAL_DELETE_IN_PROGRESS)
                throw new JournalDeleteInProgressException(errorCode, phase);
            else if (errorCode == NativeMethods.ERROR_JOURNAL_NOT_ACTIVE)
                throw new JournalNotActiveException(errorCode, phase);
            else if (errorCode == NativeMethods.ERROR_INVALID_PARAMETER)
                throw new UnexpectedErrorException(errorCode, phase);
            else
                throw new UnexpectedErrorException(errorCode, phase);
        }
        public UsnJournalData CreateJournal(UInt64 sizeInMegabytes, UInt64 allocationDeltaInMegabytes)
        {
            CREATE_USN_JOURNAL_DATA journalData = new CREATE_USN_JOURNAL_DATA();
            journalData.MaximumData = sizeInMegabytes * 1024 * 1024;
            journalData.AllocationDelta = allocationDeltaInMegabytes * 1024 * 1024;

            object allwaysNull = null;
            int result = NativeMethods.PerformDeviceIOControl(_volumeHandle, NativeMethods.FSCTL_CREATE_USN_JOURNAL, journalData, ref allwaysNull);
            TranslateToException(result, "PerformDeviceIOControl");
            // gets updated journal data
            return QueryJournal();
        }
        public void DeleteJournal(UsnJournalData journal)
        {
            DELETE_USN_JOURNAL_DATA deleteParameters = new DELETE_USN_JOURNAL_DATA();
            deleteParameters.UsnJournalID = journal.UsnJournalID;
            deleteParameters.DeleteFlags = (uint)(UsnDeleteJournalFlags.Delete | UsnDeleteJournalFlags.NotifyManagementApp);

            object allwaysNull = null;
            int result = NativeMethods.PerformDeviceIOControl(_volumeHandle, NativeMethods.FSCTL_DELETE_USN_JOURNAL, deleteParameters, ref allwaysNull);
            TranslateToException(result, "PerformDeviceIOControl");
        }
        public UsnJournalData QueryJournal()
        {
            object outdata = new USN_JOURNAL_DATA();

            int result = NativeMethods.PerformDeviceIOControl(_volumeHandle, NativeMethods.FSCTL_QUERY_USN_JOURNAL, null, ref outdata);
            TranslateToException(result, "PerformDeviceIOControl");

            return new UsnJournalData((USN_JOURNAL_DATA)outdata);
        } 
    }
}
