/*
 * Path and volume helpers for shadow-copy snapshots: stripping or replacing a path root, mapping
 * volumes to drive roots, checking that a snapshot device opens, naming snapshot folders and
 * reading a file time.
 */
using System;
using System.Text;
using Alphaleonis.Win32.Vss;
using System.IO;
using LorvaRex.SourceAccess.VSS;


static class VssPathUtilities
{
    public static string GetRelativePath(string path)
    {
        // Example: "C:\a\b.txt" has root "C:\", so the result is "a\b.txt".
        string pathWithoutRoot = path.Substring(Path.GetPathRoot(path).Length);
        return pathWithoutRoot;
    }

    public static bool IsSnapshotAccessible(VssSnapshotProperties prop)
    {
        // The handle is converted to a number and closed either way; only a positive value counts
        // as accessible.
        IntPtr handle = NativeMethods.CreateFile(prop.SnapshotDeviceObject, FileAccess.Read, FileShare.ReadWrite, IntPtr.Zero, FileMode.Open, 0, IntPtr.Zero);
        long num = handle.ToInt64();
        NativeMethods.CloseHandle(handle);
        if (num > 0)
            return true;
        else
            return false;
    }

    public static string RebasePath(string originalPath, string SnapDishPath)
    {
        string pathWithoutRoot = VssPathUtilities.GetRelativePath(originalPath);
        // Example: "C:\a\b.txt" with snapshot path "D:\snap" becomes "D:\snap\a\b.txt".
        string Path = System.IO.Path.Combine(SnapDishPath, pathWithoutRoot);
        return Path;
    }

    public static String GetVolumeName(String pathName)
    {
        // The builder's capacity of 100 characters is the same size that is passed to the native
        // call.
        StringBuilder volumeName = new StringBuilder(100);
        NativeMethods.GetVolumeNameForVolumeMountPoint(pathName, volumeName, 100u);
        String result = volumeName.ToString();
        return result;
    }

    public static String FindDriveByVolumeName(String volumeName)
    {
        DriveInfo[] allDrives = DriveInfo.GetDrives();
        foreach (var driveInfo in allDrives)
        {
            // Each drive's volume name is compared exactly; the first matching root directory is
            // returned, or null when none matches.
            if (GetVolumeName(driveInfo.RootDirectory.FullName).Equals(volumeName))
            {
                return driveInfo.RootDirectory.FullName;
            }
        }
        return null;
    }

    public static string EnsureTrailingBackslash(string path)
    {
        if (!path.EndsWith("\\"))
        {
            return path + "\\";
        }
        else
        {
            return path;
        }
    }

    public static String BuildSnapshotFolderName(string storagePath, Guid projectId, long branchId)
    {
        // Example: branch 7 gives "project_<guid>_branch_7" under storagePath.
        String snapDishName = String.Format("project_{0}_branch_{1}", projectId.ToString(), branchId);
        String nameToReturn = System.IO.Path.Combine(storagePath, snapDishName);
        return nameToReturn;
    }

    public static DateTime ConvertFileTime(IntPtr handle)
    {
        FILETIME creationTime = new FILETIME();
        FILETIME lastAccessTime = new FILETIME();
        FILETIME lastWrittenTime = new FILETIME();
        // The value filled into the third ref argument is joined from its high and low 32-bit
        // halves into one 64-bit file time and converted to local time; DateTime.MinValue is
        // returned on failure.
        bool success = NativeMethods.GetFileTime(handle, ref lastAccessTime, ref lastWrittenTime, ref creationTime);
        if (success)
        {
            return DateTime.FromFileTime(((long)creationTime.dwHighDateTime) << 32 | creationTime.dwLowDateTime);
        }
        else
        {
            return DateTime.MinValue;
        }
    }
}
