/*
 * Resolves the owner of a Windows process, given its process id, to its SID string by calling
 * Win32 through P/Invoke. GetProcessOwnerByPID opens the process with query-information access.
 * GetProcessNativeSID opens that process's token for query. ProcessTokenToSid reads the TokenUser
 * information and returns a copy of the user SID in unmanaged memory. Each step releases what it
 * opened in a finally block: the process handle, the token handle and the token-information
 * buffer. The copied SID passes to the caller, who frees it with Marshal.FreeHGlobal, and Win32
 * failures surface as plain Exception objects carrying the last Win32 error code.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Principal;

namespace ElriDor.API
{
    class ProcessSidUtil
    {
        /// <summary>
        /// Win32 error reported by the first GetTokenInformation call when the buffer is too small;
        /// ProcessTokenToSid then retries with the byte count that call wrote back.
        /// </summary>
        public const uint ERROR_INSUFFICIENT_BUFFER = 122;
        private enum TOKEN_INFORMATION_CLASS
        {
            TokenUser = 1,
        }
        /// <summary>
        /// Managed view of the TokenUser result: a SID pointer plus attribute flags, read from the
        /// start of the token-information buffer.
        /// </summary>
        struct TOKEN_USER
        {
            public _SID_AND_ATTRIBUTES User;
        }
        public struct _SID_AND_ATTRIBUTES
        {
            public IntPtr Sid;

            [MarshalAs(UnmanagedType.I4)]
            public int Attributes;
        }
        public const int TOKEN_QUERY = 0x0008;
        public const uint OPEN_PROCESS_QUERYINFORMATION = 0x00000400;
        public const uint OPEN_PROCESS_READCONTROL = 0x00020000;

        [DllImport("advapi32", SetLastError = true)]
        private static extern bool OpenProcessToken(IntPtr ProcessHandle, int DesiredAccess, ref IntPtr TokenHandle);
        [DllImport("advapi32", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern Boolean GetTokenInformation(IntPtr hToken, TOKEN_INFORMATION_CLASS tokenInfoClass,
           IntPtr TokenInformation, int tokeInfoLength, ref int reqLength);
        [DllImport("kernel32")]
        private static extern bool CloseHandle(IntPtr handle);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern IntPtr OpenProcess(uint dwDesiredAccess, [MarshalAs(UnmanagedType.Bool)] bool bInheritHandle, int dwProcessId);

        /// <summary>
        /// Opens the token of an already opened process handle with query access and passes it to
        /// ProcessTokenToSid. On success hSid points to a newly allocated SID copy that the caller
        /// must free with Marshal.FreeHGlobal. If the token cannot be opened it throws, and hSid
        /// stays IntPtr.Zero.
        /// </summary>
        public static void GetProcessNativeSID(IntPtr hProcess, out IntPtr hSid)
        {
            IntPtr hToken = IntPtr.Zero;
            hSid = IntPtr.Zero;
            if (OpenProcessToken(hProcess, TOKEN_QUERY, ref hToken))
            {
                try
                {
                    ProcessTokenToSid(hToken, out hSid);
                }
                finally
                {
                    CloseHandle(hToken);
                }
            }
            else
            {
                throw new Exception(String.Format("Unable to open process token, errorCode = {0}", Marshal.GetLastWin32Error()));
            }
        }
        private static void ProcessTokenToSid(IntPtr token, out IntPtr SID)
        {
            // Sizing probe: a 2-byte buffer is too small for a TOKEN_USER, so the first call fails
            // with ERROR_INSUFFICIENT_BUFFER and writes the required size into cbUser.
            IntPtr pUser = Marshal.AllocHGlobal(2);
            SID = IntPtr.Zero;
            try
            {
                int cbUser = 2;
                GetTokenInformation(token, TOKEN_INFORMATION_CLASS.TokenUser, pUser, cbUser, ref cbUser);
                int err = Marshal.GetLastWin32Error();
                if (err == ERROR_INSUFFICIENT_BUFFER)
                {
                    // The probe buffer is freed before pUser is reassigned, because the finally
                    // block frees only the buffer pUser holds at that point.
                    Marshal.FreeHGlobal(pUser);
                    pUser = Marshal.AllocHGlobal(cbUser);
                    if (!GetTokenInformation(token, TOKEN_INFORMATION_CLASS.TokenUser, pUser, cbUser, ref cbUser))
                    {
                        throw new Exception(String.Format("Unable to get token user, error = {0}", Marshal.GetLastWin32Error()));
                    }
                }
                // The SID pointer refers to memory inside pUser, which the finally block frees, so
                // the SID is copied into its own allocation that the caller releases with FreeHGlobal.
                TOKEN_USER tokUser = (TOKEN_USER)Marshal.PtrToStructure(pUser, typeof(TOKEN_USER));
                var tokSid = new SecurityIdentifier(tokUser.User.Sid);
                byte[] sidBytes = new byte[tokSid.BinaryLength];
                tokSid.GetBinaryForm(sidBytes, 0);
                SID = Marshal.AllocHGlobal(sidBytes.Length);
                Marshal.Copy(sidBytes, 0, SID, sidBytes.Length);
            }
            finally
            {
                Marshal.FreeHGlobal(pUser);
            }
        }
        /// <summary>
        /// Returns the owner SID of the process with the given id in its string form, beginning
        /// with S-1-. Throws if the process cannot be opened or its token cannot be read.
        /// </summary>
        public static string GetProcessOwnerByPID(int pid)
        {
            IntPtr hProc = OpenProcess(OPEN_PROCESS_QUERYINFORMATION, false, pid);


            if (0 >= hProc.ToInt32())
            {
                throw new Exception(String.Format("Unable to find such a process, pid = {0}, error = {1}", pid, Marshal.GetLastWin32Error()));
            }
            try
            {
                IntPtr sidBin;
                GetProcessNativeSID(hProc, out sidBin);
                SecurityIdentifier sid;
                try
                {
                    // SecurityIdentifier copies the binary SID into a managed object, so the
                    // unmanaged copy can be freed right after, and the finally block frees it even
                    // if construction throws.
                    sid = new SecurityIdentifier(sidBin);
                }
                finally
                {
                    Marshal.FreeHGlobal(sidBin);
                }
                string sidStr = sid.Value;

                return sidStr;
            }
            finally
            {
                CloseHandle(hProc);
            }
        }
    }
}
