/*
 * Extends IFSInfo for directories. GetDirectories returns the same interface, so a caller can walk
 * a tree recursively and collect GetFiles at each level.
 */
using System;
using RalvoRix.Paths;

namespace JalraNia.FunctionalSubsystems.WorkingCopies
{
    public interface IFSDirectoryInfo : IFSInfo
    {
        Boolean IsEmpty { get; }
        IFSDirectoryInfo[] GetDirectories();
        IFSInfo[] GetFiles();
    }
}
