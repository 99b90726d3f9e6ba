using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media.Imaging;

namespace selriFen.WPF_VIEW.Helpers.Icons
{
    /// <summary>
    /// The shell's icon sizes (SHGetFileInfo's SHGFI_LARGEICON and SHGFI_SMALLICON).
    /// </summary>
    public enum ShellIconSize
    {
        LargeIcon = 0x0,
        SmallIcon = 0x1
    }

    /// <summary>
    /// The shell's icons of files and file types (Windows only), and their conversion for WPF.
    /// </summary>
    internal static class IconsHelper
    {
        private const uint SHGFI_ICON = 0x100;
        private const uint SHGFI_USEFILEATTRIBUTES = 0x10;
        private const uint FILE_ATTRIBUTE_NORMAL = 0x80;

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private struct SHFILEINFO
        {
            public IntPtr hIcon;
            public int iIcon;
            public uint dwAttributes;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string szTypeName;
        }

        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, ref SHFILEINFO psfi, uint cbFileInfo, uint uFlags);

        /// <summary>The icon of the file (null when the shell has none).</summary>
        public static System.Drawing.Icon GetIconForFile(string path, ShellIconSize size)
        {
            return GetIcon(path, 0, SHGFI_ICON | (uint)size);
        }

        /// <summary>The icon of files with the extension (null when the shell has none).</summary>
        public static System.Drawing.Icon GetIconForExtension(string extension, ShellIconSize size)
        {
            return GetIcon("file" + extension, FILE_ATTRIBUTE_NORMAL, SHGFI_ICON | SHGFI_USEFILEATTRIBUTES | (uint)size);
        }

        public static BitmapSource IconToBitmapSource(System.Drawing.Icon icon)
        {
            return Imaging.CreateBitmapSourceFromHIcon(icon.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        }

        private static System.Drawing.Icon GetIcon(string path, uint attributes, uint flags)
        {
            var info = new SHFILEINFO();
            SHGetFileInfo(path, attributes, ref info, (uint)Marshal.SizeOf(info), flags);
            if (info.hIcon == IntPtr.Zero)
            {
                return null;
            }
            // The icon is copied, so that the shell's handle can be released at once.
            var icon = (System.Drawing.Icon)System.Drawing.Icon.FromHandle(info.hIcon).Clone();
            NativeMethods.DestroyIcon(info.hIcon);
            return icon;
        }
    }
}
