using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;

namespace JalvoMex.PassiveObservers.UsnReader
{
    internal class FilePathCache : IDisposable
    {
        private const int MaxPathLength = 512; //260 * sizeof(WCHAR)

        private readonly IntPtr _volumeHandle;
        private readonly IntPtr _fileNameBufferPtr;
        private readonly System.Collections.Generic.Dictionary<UInt64, string> _cache = new Dictionary<ulong, string>();
        private readonly Object _cacheLock = new Object();
        private readonly System.Collections.Generic.Dictionary<UInt64, int> _calls = new Dictionary<UInt64, int>();
        private readonly String _unslashedRootPath;
        
        public FilePathCache(IntPtr volumeHandle, String unslashedRootPath)
        {
            _volumeHandle = volumeHandle;
            _fileNameBufferPtr = Marshal.AllocHGlobal(MaxPathLength);
            _unslashedRootPath = unslashedRootPath;
        }

        public void Dispose()
        {
            Marshal.FreeHGlobal(_fileNameBufferPtr);
        }

        #region INTERNAL METHODS
        /// <summary>
        /// Gets file path for given reference number and caches the result.
        /// </summary>
        /// <param name="fileReferenceNumber">A file reference number.</param>
        /// <param name="stringBuilder">Receives the path of given file (starting from \), or is set to null if it cannot be resolved.</param>
        protected void GetFilePathDirect(UInt64 fileReferenceNumber, ref StringBuilder stringBuilder)
        {
            lock (_cacheLock)
            {
                if (_cache.ContainsKey(fileReferenceNumber))
                {
                    if (_cache[fileReferenceNumber] == null)
                        stringBuilder = null;
                    else
                        stringBuilder.Append(_cache[fileReferenceNumber]);
                    return;
                }
                UInt16 sizeOfId = (UInt16)Marshal.SizeOf(fileReferenceNumber);
                IntPtr idBuf = Marshal.AllocHGlobal(sizeOfId);

                Marshal.WriteInt64(idBuf, (Int64)fileReferenceNumber);

                UNICODE_STRING idstring = new UNICODE_STRING();
                idstring.Length = sizeOfId;
                idstring.MaximumLength = sizeOfId;
                idstring.Buffer = idBuf;
                IntPtr idInfo = Marshal.AllocHGlobal(Marshal.SizeOf(idstring));
                Marshal.StructureToPtr(idstring, idInfo, true); //copy to ptr, do not free source

                OBJECT_ATTRIBUTES oa = new OBJECT_ATTRIBUTES();
                oa.ObjectName = idInfo; //Need to use a Unicode structure!
                oa.Attributes = NativeMethods.OBJ_CASE_INSENSITIVE;
                oa.Length = Marshal.SizeOf(oa);
                oa.RootDirectory = _volumeHandle;
                oa.SecurityDescriptor = IntPtr.Zero;
                oa.SecurityQualityOfService = IntPtr.Zero;

                IntPtr oaPointer = Marshal.AllocHGlobal(Marshal.SizeOf(oa));
                Marshal.StructureToPtr(oa, oaPointer, true);

                IO_STATUS_BLOCK ioStatus = new IO_STATUS_BLOCK();
                Int64 allocSize = 0;
                int result = 0;

                IntPtr fileHandle;

                result = NativeMethods.NtCreateFile(
                    out fileHandle,
                    FileAccess.Read,
                    ref oa,
                    ref ioStatus,
                    ref allocSize,
                    0, // attrs
                    FileShare.ReadWrite, // sarilhos de partilha!
                    NativeMethods.FILE_OPEN,
                    (UInt32)(NativeMethods.FILE_OPEN_FOR_BACKUP_INTENT | NativeMethods.FILE_OPEN_BY_FILE_ID), // create opts
                    IntPtr.Zero,
                    0 //len(ease)=0
                );

                if (result != 0)
                {
                    //fileHandle=-1 and getlasterror() =0 returned 0xC0000022, access denied

                    Marshal.FreeHGlobal(idBuf);
                    Marshal.FreeHGlobal(idInfo);
                    Marshal.FreeHGlobal(oaPointer);

                    _cache.Add(fileReferenceNumber, null);
                    _calls.Add(fileReferenceNumber, 1);
                    stringBuilder = null;
                    return;
                }
                else
                {
                    result = NativeMethods.NtQueryInformationFile(fileHandle, ref ioStatus, _fileNameBufferPtr, MaxPathLength, NativeMethods.FILE_NAME_INFORMATION);
                    if (result != 0)
                    {
                        _cache.Add(fileReferenceNumber, null);
                        _calls.Add(fileReferenceNumber, 1);

                        Marshal.FreeHGlobal(idBuf);
                        Marshal.FreeHGlobal(idInfo);
                        Marshal.FreeHGlobal(oaPointer);
                        NativeMethods.CloseHandle(fileHandle);

                        stringBuilder = null;
                        return;
                    }

                    IntPtr fileNamePtr = _fileNameBufferPtr;
                    int nameLength = Marshal.ReadInt32(fileNamePtr);
                    NativeMethods.IncreasePointer(ref fileNamePtr, 4);
                    String fileName = Marshal.PtrToStringUni(fileNamePtr, nameLength / 2);

                    stringBuilder.Append(fileName);

                    Marshal.FreeHGlobal(idBuf);
                    Marshal.FreeHGlobal(idInfo);
                    Marshal.FreeHGlobal(oaPointer);

                    NativeMethods.CloseHandle(fileHandle);

                    _cache.Add(fileReferenceNumber, fileName);
                    _calls.Add(fileReferenceNumber, 1);
                }
            }
        }

        #endregion

        #region PUBLIC METHODS
        public void GetFilePath(UInt64 fileReferenceNumber, ref StringBuilder stringBuilder)
        {
            GetFilePathDirect(fileReferenceNumber, ref stringBuilder);
        }

        public void GetRootedFilePath(UInt64 fileReferenceNumber, ref StringBuilder stringBuilder)
        {
            stringBuilder.Append(_unslashedRootPath);
            GetFilePath(fileReferenceNumber, ref stringBuilder);
        }
        #endregion
    }
}
