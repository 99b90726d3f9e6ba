/*
 * Metadata for one local element, shaped like System.IO.FileSystemInfo with its Refresh, times,
 * attributes and Int64 Length. It adds the element's IBardLocalPath and a LocalElementStatus;
 * ISourceConnection.GetInfo and GetFiles hand out this type.
 */
using System;
using RalvoRix.Paths;
using System.IO;

namespace JalraNia.FunctionalSubsystems.WorkingCopies
{
    public interface IFSInfo
    {
        IBardLocalPath LocalPath { get; }
        String Name { get; }
        FileAttributes Attributes { get; }
        LocalElementStatus Status { get; }
        DateTime LastWriteTime { get; }
        DateTime LastAccessTime { get; }
        DateTime CreationTime { get; }
        Int64 Length { get; }
        void Refresh();
    }
}
