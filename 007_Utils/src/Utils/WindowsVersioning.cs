/*
 * Reports the Windows version in two ways. One way fills a sequential OsVersionInfo through
 * kernel32's GetVersionEx; the other reads Environment.OSVersion. The size field must be set
 * before the native call.
 */
using System;
using System.Runtime.InteropServices;

namespace Utils
{
    public static class WindowsVersioning
    {
        [DllImport("kernel32")]
        private static extern bool GetVersionEx([In, Out] OsVersionInfo osVersionInfo);

        public static bool IsRunningOnWindows2008Server()
        {
            // Initialize the OSVERSIONINFOEX structure.
            OsVersionInfo osVersionInfo = new OsVersionInfo();
            // Without this size GetVersionEx rejects the structure, the fields stay zero, and the
            // method returns false.
            osVersionInfo.structSize = (uint)Marshal.SizeOf(osVersionInfo);

            // Get Versioning.
            GetVersionEx(osVersionInfo);

            // The minor version is not checked, so any 6.x non-workstation returns true.
            if (osVersionInfo.majorVersion == 6) // Windows Vista / Windows 2008 Server.
            {
                if (osVersionInfo.productType != 1) // ProductType : 1-Workstation, 2-Domain Controller, 3-Server.
                {
                    return true;
                }
            }

            return false;
        }

        public static bool IsSystemHigherThanWindowsXP()
        {
            OperatingSystem os_info = System.Environment.OSVersion;
            // On NT, major version 6 or higher means Vista or later; XP, which is 5.1, returns
            // false.
            if (os_info.Platform == PlatformID.Win32NT)
            {
                // Bit higher than XP.
                if (os_info.Version.Major >= 6)
                    return true;
            }

            return false;
        }
    }
}

/// <summary>
/// Managed layout of OSVERSIONINFOEX; field order and sizes must match it for marshaling.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
internal sealed class OsVersionInfo
{
    // The structSize field must be set to Marshal.SizeOf(this)

    public uint structSize;
    public uint majorVersion;
    public uint minorVersion;
    public uint buildNumber;
    public uint platformId;
    /// <summary>
    /// Fixed 128-character buffer, matching the native field.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
    public string csdVersion;
    public short servicePackMajor;
    public short servicePackMinor;
    public short suiteMask;
    public byte productType;
    public byte reserved;
}
