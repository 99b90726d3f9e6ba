using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using Alphaleonis.Win32.Vss;

namespace LorvaRex.SourceAccess.VSS
{
    /// <summary>
    /// Contains some methods for shadow copy manager needs. For example, they return names of local buffers.
    /// </summary>
    static class SCMPathsHelper
    {
        private const string WorkingCopyNameFormat = "{0}-{1}.tmp";

        public static String GetNotRootedPath(String filePath)
        {
            // Whatever follows the root is kept, so "C:\data\a.txt" yields "data\a.txt" and the
            // result never starts with a separator.
            String pathWithoutDrive = filePath.Substring(Path.GetPathRoot(filePath).Length);

            return pathWithoutDrive;
        }

        public static bool SnapshotExists(VssSnapshotProperties snapshotId)
        {
            // The snapshot counts as present only when its device object can be opened for
            // reading.
            IntPtr result = NativeMethods.CreateFile(
                snapshotId.SnapshotDeviceObject,
                FileAccess.Read,
                FileShare.ReadWrite,
                IntPtr.Zero,
                FileMode.Open,
                0,
                IntPtr.Zero
                );
            int transformedHandle = result.ToInt32();
            NativeMethods.CloseHandle(result);

            // The handle is tested as a signed 32-bit number, so any value that reads as zero or
            // negative counts as missing.
            if (transformedHandle > 0)
                return true;

            return false;
        }

        /// <summary>
        /// Gets path to shadow copy containing specified file copy. 
        /// </summary>
        /// <param name="rootedFilePath"></param>
        /// <param name="snapshotPath">path to shadow copy snapshot</param>
        /// <returns></returns>
        public static String GetShadowCopyPathInSnapshot(String rootedFilePath, String snapshotPath)
        {
            String pathWithoutDrive = GetNotRootedPath(rootedFilePath);
            // The relative part is appended under the snapshot device path, so "C:\data\a.txt"
            // maps to the same relative path inside the shadow copy.
            String newPath = Path.Combine(snapshotPath, pathWithoutDrive);

            return newPath;
        }
         
        /// <summary>
        /// Gets the UUID of logical drive.
        /// </summary>
        /// <param name="rootDir"></param>
        /// <returns></returns>
        public static String GetVolumeUUIDFromRoot(String rootDir)
        {
            StringBuilder result = new StringBuilder(100);
            // The buffer holds 100 characters; a volume GUID path fits in that length.
            NativeMethods.GetVolumeNameForVolumeMountPoint(rootDir, result, 100);

            String resultString = result.ToString();
            return resultString;
        }

        /// <summary>
        /// Gets the logical drive root which UUID is specified.
        /// </summary>
        /// <param name="volumeUUID"></param>
        /// <returns></returns>
        public static String GetRootDirFromVolumeUUID(String volumeUUID)
        {
            DriveInfo[] drives = DriveInfo.GetDrives();

            foreach (var drive in drives)
            {
                // Drives are scanned in the order DriveInfo.GetDrives returns them and the first
                // match wins; null means no drive maps to that volume name.
                if (GetVolumeUUIDFromRoot(drive.RootDirectory.FullName).Equals(volumeUUID))
                    return drive.RootDirectory.FullName;
            }

            return null;
        }

        public static String GetSlashTerminatedRoot(String rootString)
        {
            // A bare drive like "C:" becomes "C:\"; any other string comes back unchanged.
            if (rootString.EndsWith(":"))
                return rootString + "\\";

            return rootString;
        }

        /// <summary>
        /// Gets the path to the local buffer file based on specified transfer id.
        /// </summary>
        /// <param name="workingCopyArea">Root directory where a local buffer should be.</param>
        /// <param name="transferGroupId"></param>
        /// <param name="copyId"></param>
        /// <returns></returns>
        public static String GetWorkingCopyFileName(string workingCopyArea, Guid transferGroupId, long copyId)
        {
            // The name takes the form "<group guid>-<copy id>.tmp", so one group can hold many
            // copies and the same pair always gives the same file.
            String fileName = String.Format(WorkingCopyNameFormat, transferGroupId.ToString(), copyId);
            String fullFileName = Path.Combine(workingCopyArea, fileName);

            return fullFileName;
        }

        public static DateTime GetLastModificationTime(IntPtr fileHandle)
        {

            FILETIME fileCreationTime = new FILETIME();
            FILETIME fileLastAccessTime = new FILETIME();
            FILETIME fileLastWriteTime = new FILETIME();

            // The arguments are passed by position, so the returned value depends on which
            // FILETIME lands in which slot of the native call.
            bool fileIsOpen = NativeMethods.GetFileTime(fileHandle, ref fileLastAccessTime, ref fileLastWriteTime, ref fileCreationTime);

            // The two 32-bit halves are joined into one 64-bit FILETIME; the low half is cast to
            // uint so that a set top bit does not sign-extend over the high half.
            if (fileIsOpen)
                return DateTime.FromFileTime((((long)fileCreationTime.dwHighDateTime) << 32) | (uint)fileCreationTime.dwLowDateTime);

            // When the call fails the result is DateTime.MinValue, not an exception.
            return DateTime.MinValue;
        }
    }
}
