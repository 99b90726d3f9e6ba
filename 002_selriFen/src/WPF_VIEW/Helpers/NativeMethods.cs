/*
 * Win32 declarations for the WPF view. They cover window messages, window-handle checks, tick
 * counts, and icon extraction and release. The constants are the values those calls take.
 */
using System;
using System.Windows.Interop;
using System.Runtime.InteropServices;

namespace selriFen.WPF_VIEW.Helpers
{
	internal static class NativeMethods
	{
        /// <summary>
        /// Sending WM_NCLBUTTONDOWN with HT_CAPTION after ReleaseCapture makes Windows treat a
        /// mouse press as one on the title bar, which starts a window drag.
        /// </summary>
        public const int WM_NCLBUTTONDOWN = 0xA1;
        public const int HT_CAPTION = 0x2;

        public static uint WM_APP = 0x8000;
        /// <summary>
        /// WM_APP begins the application-defined message range, so this value, 0x8001, cannot clash
        /// with system messages.
        /// </summary>
        public static uint WM_FORCE_REFRESH = WM_APP + 1;

        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd,
                     int Msg, int wParam, int lParam);

        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();

	    [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	    public static extern bool IsWindow(IntPtr hWnd);

        [DllImport("User32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int PostMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

        [DllImport("kernel32.dll", ExactSpelling = true, CharSet = CharSet.Auto)]
	    public static extern uint GetTickCount();

        /// <summary>
        /// Icon handles filled in by ExtractIconEx must each be released with DestroyIcon.
        /// </summary>
        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        public static extern uint ExtractIconEx(string lpszFile, int nIconIndex, IntPtr[] phiconLarge, IntPtr[] phiconSmall, uint nIcons);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool DestroyIcon(IntPtr hIcon);
        
    }
}
