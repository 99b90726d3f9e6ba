/*
 * Declares P/Invoke entry points for querying system information through ntdll and for committing
 * and releasing virtual memory through kernel32. It also defines the flag values and the
 * handle-table entry layout those calls use.
 */
using System;
using System.Runtime.InteropServices;
namespace ElriDor.API
{
    /// <summary>
    /// Windows API wrapper
    /// </summary>
    class NativeMethods
    {
        /// <summary>
        /// Returns an NTSTATUS code. STATUS_INFO_LENGTH_MISMATCH means the buffer passed was too
        /// small, and returnLength reports a size.
        /// </summary>
        [DllImport("ntdll.dll", EntryPoint = "NtQuerySystemInformation", CharSet = CharSet.Auto)]
        public static extern uint NtQuerySystemInformation(int systemInformationClass, IntPtr systemInformation, int systemInformationLength, out int returnLength);

        /// <summary>
        /// SetLastError lets callers read the Win32 error with Marshal.GetLastWin32Error when
        /// IntPtr.Zero comes back.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern IntPtr VirtualAlloc(IntPtr address, uint numBytes, uint commitOrReserve, uint pageProtectionMode);

        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern bool VirtualFree(IntPtr address, uint numBytes, uint pageFreeMode);


        /// <summary>
        /// These are public static fields rather than constants, so their values can be reassigned
        /// at run time.
        /// </summary>
        public static uint MEM_COMMIT = 0x00001000;
        public static uint PAGE_READWRITE = 0x04;
        public static uint MEM_DECOMMIT = 0x00004000;
        /// <summary>
        /// This is the information class value passed as the first argument of
        /// NtQuerySystemInformation.
        /// </summary>
        public static int SystemHandleInformation = 0x00000010;
        public static uint STATUS_INFO_LENGTH_MISMATCH = 0xC0000004;

        /// <summary>
        /// Field order and sizes follow the native entry layout. Object is pointer-sized, so the
        /// struct's size differs between 32-bit and 64-bit processes.
        /// </summary>
        public struct SYSTEM_HANDLE_INFORMATION
        {
            public int ProcessId;
            public byte ObjectTypeNumber;
            public byte Flags;
            public short Handle;
            public IntPtr Object;
            public int GrantedAccess;
        }
    }
}
