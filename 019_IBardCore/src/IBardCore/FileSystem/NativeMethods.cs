using System;
using System.Runtime.InteropServices;
using System.Text;

namespace IBardCore.FileSystem
{
    /// <summary>
    /// user32 calls CoreSettings.KillIBardWindows makes (Windows only; under Mono on Linux they throw
    /// EntryPointNotFoundException or DllNotFoundException).
    /// </summary>
    internal static class NativeMethods
    {
        public const int WM_CLOSE = 0x0010;

        public delegate bool EnumWindowsProc(IntPtr hwnd, IntPtr lParam);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool EnumWindows(EnumWindowsProc callback, IntPtr lParam);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int GetClassName(IntPtr hwnd, StringBuilder className, int maxCount);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr FindWindowEx(IntPtr parent, IntPtr childAfter, string className, IntPtr windowTitle);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool PostMessage(IntPtr hwnd, int message, int wParam, int lParam);
    }
}
