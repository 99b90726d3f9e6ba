/*
 * Per-volume answers keyed by MountedLocalPath: whether VSS is supported and whether the volume is
 * NTFS. SetVssNotSupported is the only member that records anything.
 */
using System;
using RalvoRix.Paths;
using RalvoRix.Paths.LocalPaths;

namespace JalraNia.FunctionalSubsystems.WorkingCopies
{
    public interface IFileSystemInfoCache
    {
        Boolean IsVssSupported(MountedLocalPath lp);
        Boolean IsNTFSVolume(MountedLocalPath lp);
        void SetVssNotSupported(MountedLocalPath lp);
    }
}
