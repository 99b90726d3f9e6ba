using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;
using JalraNia.HighLevelLogic.GUI;


namespace ElriDor.API
{
    /// <summary>
    /// Authenticates the program that uses one API connection. StartAuthentication names the
    /// calling process: its image and the Windows user who runs it (the owner of its token) are
    /// read. ProcessAuthentication, when the caller uses it, proves that the caller is that
    /// process: the handle number it passes must be open in that process. EndAuthentication asks
    /// the trusted applications whether the program may act for its user; a program that is not
    /// trusted is refused with SecurityException and the connection stays unauthenticated.
    /// </summary>
    internal class ApiAuthenticationHandle
    {
        private readonly TrustedApplicationsManager _trustedApplications;
        private int _processId;
        private string _imagePath;

        public ApiAuthenticationHandle(TrustedApplicationsManager trustedApplications)
        {
            _trustedApplications = trustedApplications;
        }

        public bool IsAuthenticated { get; private set; }

        /// <summary>
        /// The Windows user of the authenticated process (null before StartAuthentication).
        /// </summary>
        public string UserSid { get; private set; }

        public void StartAuthentication(int processId)
        {
            IsAuthenticated = false;
            using (Process process = Process.GetProcessById(processId))
            {
                _imagePath = process.MainModule.FileName;
            }
            UserSid = ProcessSidUtil.GetProcessOwnerByPID(processId);
            _processId = processId;
        }

        public void ProcessAuthentication(int handleId)
        {
            if (_imagePath == null)
            {
                throw new InvalidOperationException("Authentication not started");
            }
            if (!IsHandleOfProcess(_processId, handleId))
            {
                throw new SecurityException("The caller is not the process it named");
            }
        }

        public void EndAuthentication()
        {
            if (_imagePath == null)
            {
                throw new InvalidOperationException("Authentication not started");
            }
            Authenticate(_imagePath, UserSid);
        }

        /// <summary>
        /// The trust decision for a program and its Windows user.
        /// </summary>
        internal void Authenticate(string imagePath, string userSid)
        {
            _imagePath = imagePath;
            UserSid = userSid;
            ApplicationTrustLevel level = _trustedApplications.CheckApplication(imagePath, userSid);
            IsAuthenticated = TrustedApplicationsManager.IsTrusted(level);
            if (!IsAuthenticated)
            {
                throw new SecurityException("Application " + imagePath + " is not trusted");
            }
        }

        /// <summary>
        /// Whether the process holds an open handle with this number, from the system's handle
        /// table (NtQuerySystemInformation, SystemHandleInformation).
        /// </summary>
        private static bool IsHandleOfProcess(int processId, int handleId)
        {
            uint size = 0x10000;
            while (true)
            {
                IntPtr buffer = NativeMethods.VirtualAlloc(IntPtr.Zero, size, NativeMethods.MEM_COMMIT, NativeMethods.PAGE_READWRITE);
                if (buffer == IntPtr.Zero)
                {
                    throw new OutOfMemoryException();
                }
                try
                {
                    int returned;
                    uint status = NativeMethods.NtQuerySystemInformation(NativeMethods.SystemHandleInformation, buffer, (int)size, out returned);
                    if (status == NativeMethods.STATUS_INFO_LENGTH_MISMATCH)
                    {
                        size *= 2;
                        continue;
                    }
                    if (status != 0)
                    {
                        throw new SecurityException(String.Format("Handle table not available, status = {0:X}", status));
                    }
                    // A count, then the records.
                    long count = Marshal.ReadInt32(buffer);
                    int recordSize = Marshal.SizeOf(typeof(NativeMethods.SYSTEM_HANDLE_INFORMATION));
                    IntPtr record = new IntPtr(buffer.ToInt64() + IntPtr.Size);
                    for (long i = 0; i < count; i++)
                    {
                        var info = (NativeMethods.SYSTEM_HANDLE_INFORMATION)Marshal.PtrToStructure(record, typeof(NativeMethods.SYSTEM_HANDLE_INFORMATION));
                        if (info.ProcessId == processId && (ushort)info.Handle == handleId)
                        {
                            return true;
                        }
                        record = new IntPtr(record.ToInt64() + recordSize);
                    }
                    return false;
                }
                finally
                {
                    NativeMethods.VirtualFree(buffer, 0, NativeMethods.MEM_DECOMMIT);
                }
            }
        }
    }
}
