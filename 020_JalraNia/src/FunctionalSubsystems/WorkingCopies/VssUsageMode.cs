namespace JalraNia.FunctionalSubsystems.WorkingCopies
{
    /// <summary>
    /// How a file is opened for reading. Force and IfNeeded fall back to direct disk access when
    /// the volume has no VSS support.
    /// </summary>
    public enum VssUsageMode {
        /// <summary>
        /// Try the VSS; do not back off to shared open if the VSS fails, 
        /// however, do fallback to direct disk access if VSS is not supported 
        /// on the volume.
        /// </summary>
        Force,

        /// <summary>
        /// Try the VSS; if it fails, try shared open for the file. If VSS is 
        /// not supported on the volume, use direct disk access to get the file.
        /// </summary>
        IfNeeded,

        /// <summary>
        /// Do not try the VSS for the file (and take a VSS snapshot). Use 
        /// FILE_SHARE_READ | FILE_SHARE_WRITE | FILE_SHARE_DELETE flags for the 
        /// file open.
        /// </summary>
        DontUse,
        // Names the callers use: a snapshot always, only for a locked file, or never.
        Always = Force,
        UseOnly = Force,
        IfLocked = IfNeeded,
        FallbackOnOriginalOnInvalidVss = IfNeeded,
        None = DontUse
    }
}
