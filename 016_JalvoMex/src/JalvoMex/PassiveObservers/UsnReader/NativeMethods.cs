using System;
using System.IO;
using System.Runtime.InteropServices;


namespace JalvoMex.PassiveObservers.UsnReader
{
    /// <summary>
    /// PInvoke on native methods with a bunch of helper constants.
    /// </summary>
    internal static class NativeMethods
    {
        #region CONSTANTS
        #region OPEN
        public const UInt32 FILE_OPEN_FOR_BACKUP_INTENT = 0x00004000;
        public const UInt32 FILE_OPEN_BY_FILE_ID = 0x00002000;
        public const UInt32 FILE_OPEN = 0x00000001;

        public const UInt32 OBJ_CASE_INSENSITIVE = 0x00000040;
        #endregion

        #region QUERY INFORMATION
        public const int FILE_NAME_INFORMATION = 9;
        #endregion


        #region ERRORCASES
        public const int ERROR_SUCCESS = 0;
        public const int ERROR_ACCESS_DENIED = 0x00000005;
        public const int ERROR_FILE_NOT_FOUND = 2;
        public const int ERROR_PATH_NOT_FOUND = 3;
        public const int ERROR_INVALID_FUNCTION = 0x1;
        public const int ERROR_INVALID_PARAMETER = 0x00000057;
        public const int ERROR_JOURNAL_NOT_ACTIVE = 0x0000049B;
        public const int ERROR_JOURNAL_DELETE_IN_PROGRESS = 0x0000049A;
        public const int ERROR_INVALID_NAME = 0x0000007B;
        #endregion //ERRORCASES

        #region DEVICEIOCTLS
        public const int FSCTL_QUERY_USN_JOURNAL = 0x000900F4;
        public const int FSCTL_CREATE_USN_JOURNAL = 0x000900E7;
        public const int FSCTL_DELETE_USN_JOURNAL = 0x000900F8;
        public const int FSCTL_READ_USN_JOURNAL = 0x000900BB;
        #endregion //DEVICEIOCTLS
        #endregion

        #region PINVOKE
        [DllImport("ntdll.dll", ExactSpelling = true, SetLastError = true)]
        public static extern int NtQueryInformationFile(
            IntPtr fileHandle,
            ref IO_STATUS_BLOCK IoStatusBlock,
            IntPtr pInfoBlock,
            uint length,
            int fileInformation);

        [DllImport("ntdll.dll", ExactSpelling = true, SetLastError = true)]
        public static extern int NtCreateFile(
           out IntPtr handle,
           FileAccess access,
          ref OBJECT_ATTRIBUTES objectAttributes,
          ref IO_STATUS_BLOCK ioStatus,
          ref Int64 allocSize,
          UInt32 fileAttributes,
          FileShare share,
          UInt32 createDisposition,
          UInt32 createOptions,
          IntPtr eaBuffer,
          UInt32 eaLength);


        [DllImport("kernel32.dll", ExactSpelling = true, CharSet = CharSet.Auto, SetLastError = true)]
        public static extern Boolean DeviceIoControl(
            IntPtr hDevice,
            UInt32 dwIoControlCode,
            IntPtr lpInBuffer,
            UInt32 nInBufferSize,
            IntPtr lpOutBuffer,
            UInt32 nOutBufferSize,
            out UInt32 lpBytesReturned,
            IntPtr lpOverlapped
        );

        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern IntPtr CreateFile(
          string lpFileName,
          FileAccess dwDesiredAccess,
          FileShare dwShareMode,
          IntPtr lpSecurityAttributes,
          CreationDisposition dwCreationDisposition,
          UInt32 dwFlagsAndAttributes,
          IntPtr hTemplateFile);

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool CloseHandle(IntPtr handle);

        [DllImport("Kernel32.dll", EntryPoint = "RtlZeroMemory")]
        public static extern void ZeroMemory(IntPtr dest, IntPtr size);
        #endregion

        /// <summary>
        /// Simple helper method to increment a native memory pointer by given size in bytes.
        /// Using current pointer
        /// </summary>
        /// <param name="currentPointer">Current pointer that will be incremented (you will get new pointer in ref param)</param>
        /// <param name="type">A type in memory</param>
        public static void IncreasePointer(ref IntPtr currentPointer, Type type)
        {
            currentPointer = new IntPtr(currentPointer.ToInt64() + Marshal.SizeOf(type));
        }

        public static void IncreasePointer(ref IntPtr currentPointer, int size)
        {
            currentPointer = new IntPtr(currentPointer.ToInt64() + size);
        }

        public static int PerformDeviceIOControl(IntPtr deviceHandle, UInt32 controlCode, Object bufferIn, IntPtr bufferOutPtr, int bufferOutSize, out int receivedBytes)
        {
            receivedBytes = 0;

            IntPtr pBufferIn = IntPtr.Zero;
            int inputSize = 0;

            try
            {
                if (bufferIn != null)
                {
                    inputSize = Marshal.SizeOf(bufferIn);
                    pBufferIn = Marshal.AllocHGlobal(inputSize);
                    NativeMethods.ZeroMemory(pBufferIn, new IntPtr(inputSize));
                    Marshal.StructureToPtr(bufferIn, pBufferIn, true);
                }

                UInt32 bytesReturned;
                bool succeeded = DeviceIoControl(deviceHandle, controlCode, pBufferIn, (UInt32)inputSize,
                    bufferOutPtr, (UInt32)bufferOutSize, out bytesReturned, IntPtr.Zero);
                receivedBytes = (int)bytesReturned;
                if (!succeeded)
                {
                    int lastError = Marshal.GetLastWin32Error();
                    return lastError;
                }
                return NativeMethods.ERROR_SUCCESS;
            }
            finally
            {
                if (pBufferIn != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(pBufferIn);
                }
            }
        }

        public static int PerformDeviceIOControl(IntPtr deviceHandle, UInt32 controlCode, Object bufferIn, ref Object bufferOut)
        {
            IntPtr pBufferOut = IntPtr.Zero;
            int sizeOut = 0;
            try
            {
                if (bufferOut != null)
                {
                    sizeOut = Marshal.SizeOf(bufferOut);
                    pBufferOut = Marshal.AllocHGlobal(sizeOut);
                    NativeMethods.ZeroMemory(pBufferOut, new IntPtr(sizeOut));
                }

                int bytesReturned;
                int controlResult = PerformDeviceIOControl(deviceHandle, controlCode, bufferIn, pBufferOut, sizeOut, out bytesReturned);

                if (controlResult != NativeMethods.ERROR_SUCCESS)
                {
                    return controlResult;
                }

                if (pBufferOut != IntPtr.Zero)
                {
                    bufferOut = Marshal.PtrToStructure(pBufferOut, bufferOut.GetType());
                }

                return controlResult;
            }
            finally
            {
                if (pBufferOut != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(pBufferOut);
                }
            }
        }
    }
}
