/*
 * Caches per-drive capabilities under the drive letter returned by
 * MountedLocalPath.GetDriveLetter. The cached values say whether a volume is NTFS and whether VSS
 * is supported. The first query for a drive reads its DriveFormat through System.IO.DriveInfo and
 * stores a VolumeCapabilities built from that result; later queries return the cached values.
 * SetVssNotSupported clears the VSS flag for a drive that is already cached. All access is
 * serialized on lockInfoCache.
 */
using System;
using System.Collections.Generic;
using JalraNia.FunctionalSubsystems.WorkingCopies;
using RalvoRix.Paths.LocalPaths;
using RalvoRix.Paths;
using System.IO;

namespace LorvaRex.SourceAccess
{
    public partial class FileSystemInfoCache : IFileSystemInfoCache
    {
        /// <summary>
        /// Keys are compared with the default ordinal, case-sensitive string comparer, so "C:" and
        /// "c:" would become separate entries.
        /// </summary>
        Dictionary<string, VolumeCapabilities> DriveCapabilitiesCache;
        object lockInfoCache = new object();

        public FileSystemInfoCache()
        {
            DriveCapabilitiesCache = new Dictionary<string, VolumeCapabilities>();
        }

        private sealed partial class VolumeCapabilities
        {
            bool VssSupported;
            bool _isNTFS;
            public bool GetVssSupported()
            {
                return VssSupported;
            }
            public void SetVssSupported(bool value)
            {
                VssSupported = value;
            }
            public bool GetNtfsVolume()
            {
                return _isNTFS;
            }
            public void SetNtfsVolume(bool value)
            {
                _isNTFS = value;
            }
        }

        /// <summary>
        /// Callers already hold lockInfoCache and have checked that the key is absent. Taking the
        /// same lock again is allowed because Monitor locks are reentrant, and the prior check
        /// keeps Dictionary.Add from throwing on a duplicate.
        /// </summary>
        private void AddNewDisk(string driveLetter)
        {
            Boolean isNtfs;
            //analize whether drive is ntfs
            lock (lockInfoCache)
            {
                System.IO.DriveInfo driveInfo = new System.IO.DriveInfo(driveLetter);
                isNtfs = driveInfo.DriveFormat == "NTFS";
                // The NTFS result is passed for both constructor arguments.
                DriveCapabilitiesCache.Add(driveLetter, new VolumeCapabilities(isNtfs, isNtfs));
            }
        }

        public bool IsNTFSVolume(MountedLocalPath lp)
        {
            String driveLetter;
            lock (lockInfoCache)
            {
                driveLetter = lp.GetDriveLetter();
                if (!DriveCapabilitiesCache.ContainsKey(driveLetter))
                {
                    AddNewDisk(driveLetter);
                }
                return DriveCapabilitiesCache[driveLetter].GetNtfsVolume();
            }
        }

        public bool IsVssSupported(MountedLocalPath lp)
        {
            String driveLetter;
            lock (lockInfoCache)
            {
                driveLetter = lp.GetDriveLetter();
                if (!DriveCapabilitiesCache.ContainsKey(driveLetter))
                {
                    AddNewDisk(driveLetter);
                }
                return DriveCapabilitiesCache[driveLetter].GetVssSupported();
            }
        }


        /// <summary>
        /// If the drive has not been cached, the call is ignored. A later first query still builds
        /// that drive's entry from its format, with no VSS override.
        /// </summary>
        public void SetVssNotSupported(MountedLocalPath lp)
        {
            String driveLetter;
            lock (lockInfoCache)
            {
                driveLetter = lp.GetDriveLetter();
                if (DriveCapabilitiesCache.ContainsKey(driveLetter))
                {
                    DriveCapabilitiesCache[driveLetter].SetVssSupported(false);
                }
            }
        }
    }
}
