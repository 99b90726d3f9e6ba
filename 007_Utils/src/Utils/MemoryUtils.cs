using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace Utils
{
    public static class MemoryUtils
    {
        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool SetProcessWorkingSetSize(IntPtr process, IntPtr minimumWorkingSetSize, IntPtr maximumWorkingSetSize);

        /// <summary>
        /// Collects garbage and lets Windows page out as much of this process's working set as it
        /// can (both limits -1). Windows only: under Mono there is no kernel32.
        /// </summary>
        public static void ReleaseCurrProcWorkingSet()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
            using (Process process = Process.GetCurrentProcess())
            {
                SetProcessWorkingSetSize(process.Handle, new IntPtr(-1), new IntPtr(-1));
            }
        }
    }
}
