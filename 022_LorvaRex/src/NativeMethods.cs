using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Text;
using LorvaRex.SourceAccess.VSS;
using RalvoRix.Paths;
using RalvoRix.Paths.LocalPaths;

/// <summary>
/// The Windows API calls of this part (kernel32, shlwapi, netapi32). They exist only on Windows:
/// under Mono each call fails with an EntryPointNotFoundException or DllNotFoundException.
/// </summary>
internal static class NativeMethods
{
    [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
    private static extern IntPtr CreateFileW(string fileName, uint desiredAccess, uint shareMode, IntPtr securityAttributes,
        uint creationDisposition, int flagsAndAttributes, IntPtr templateFile);

    /// <summary>
    /// Opens a file or device with the given .NET access, share and mode values turned into their
    /// Windows flags; an invalid handle is -1.
    /// </summary>
    public static IntPtr CreateFile(string fileName, FileAccess access, FileShare share, IntPtr securityAttributes,
        FileMode mode, int flagsAndAttributes, IntPtr templateFile)
    {
        uint desiredAccess = 0;
        if ((access & FileAccess.Read) != 0)
            desiredAccess |= 0x80000000; // GENERIC_READ
        if ((access & FileAccess.Write) != 0)
            desiredAccess |= 0x40000000; // GENERIC_WRITE
        // FILE_FLAG_BACKUP_SEMANTICS lets the call open directories and volume devices too.
        return CreateFileW(fileName, desiredAccess, (uint)share, securityAttributes, (uint)mode, flagsAndAttributes | 0x02000000, templateFile);
    }

    [DllImport("kernel32.dll", SetLastError = true)]
    public static extern bool CloseHandle(IntPtr handle);

    [DllImport("kernel32.dll", SetLastError = true)]
    public static extern bool GetFileTime(IntPtr handle, ref LorvaRex.SourceAccess.VSS.FILETIME creationTime, ref LorvaRex.SourceAccess.VSS.FILETIME lastAccessTime, ref LorvaRex.SourceAccess.VSS.FILETIME lastWriteTime);

    [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
    public static extern bool GetVolumeNameForVolumeMountPoint(string volumeMountPoint, StringBuilder volumeName, uint bufferLength);

    [DllImport("shlwapi.dll", CharSet = CharSet.Unicode)]
    public static extern bool PathIsDirectoryEmpty(string path);

    [DllImport("netapi32.dll", CharSet = CharSet.Unicode)]
    public static extern int NetUseAdd2(string serverName, int level, ref USE_INFO_2 buffer, out int parameterError);

    [DllImport("netapi32.dll", CharSet = CharSet.Unicode)]
    public static extern int NetUseDel(string serverName, string useName, uint forceCondition);

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct USE_INFO_2
    {
        public string ui2_local;
        public string ui2_remote;
        public string ui2_password;
        public uint ui2_status;
        public uint ui2_asg_type;
        public uint ui2_refcount;
        public uint ui2_usecount;
        public string ui2_username;
        public string ui2_domainname;
    }
}

/// <summary>
/// File system helpers of the source connections; the network and logon ones call the Windows API
/// (netapi32, advapi32) and fail under Mono.
/// </summary>
internal static class FileSystemUtilities
{
    /// <summary>
    /// Connects the share with the given user (empty for the current one); 0 or a Windows error
    /// code.
    /// </summary>
    public static int NetUseAdd2(SmbLocalPath share, string user, string password)
    {
        var info = new NativeMethods.USE_INFO_2();
        info.ui2_remote = share.FullPath;
        info.ui2_asg_type = 0xFFFFFFFF; // USE_WILDCARD
        info.ui2_username = string.IsNullOrEmpty(user) ? null : user;
        info.ui2_password = string.IsNullOrEmpty(user) ? null : password;
        int parameterError;
        return NativeMethods.NetUseAdd2(null, 2, ref info, out parameterError);
    }

    /// <summary>
    /// Drops the connection to the share; forced drops close the files opened through it.
    /// </summary>
    public static int NetUseDel(SmbLocalPath share, bool force)
    {
        return NativeMethods.NetUseDel(null, share.FullPath, force ? 2u : 1u); // USE_LOTS_OF_FORCE : USE_FORCE
    }

    /// <summary>
    /// The path and each of its parents up to the share root, deepest first.
    /// </summary>
    public static IEnumerable<SmbLocalPath> SharePathHierarchy(SmbLocalPath path)
    {
        var result = new List<SmbLocalPath>();
        IBardLocalPath current = path;
        IBardLocalPath root = path.GetRoot();
        while (current is SmbLocalPath)
        {
            result.Add((SmbLocalPath)current);
            if (current.Equals(root))
                break;
            current = current.GetParent();
        }
        return result;
    }

    [DllImport("advapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
    public static extern bool LogonUser(string userName, string domain, string password, int logonType, int logonProvider, out IntPtr token);

    [DllImport("advapi32.dll", SetLastError = true)]
    public static extern bool ImpersonateLoggedOnUser(IntPtr token);

    [DllImport("advapi32.dll", SetLastError = true)]
    public static extern bool RevertToSelf();

    [DllImport("kernel32.dll", SetLastError = true)]
    public static extern bool CloseHandle(IntPtr handle);

    /// <summary>
    /// True when the folder has neither files nor subfolders.
    /// </summary>
    public static bool IsDirectoryEmpty(string path)
    {
        using (var entries = Directory.EnumerateFileSystemEntries(path).GetEnumerator())
        {
            return !entries.MoveNext();
        }
    }
}
