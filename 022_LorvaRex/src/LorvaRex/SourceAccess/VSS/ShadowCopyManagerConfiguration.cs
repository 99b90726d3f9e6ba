using System;
using JalraNia.Configuration;
using JalraNia.FunctionalSubsystems.WorkingCopies;

namespace LorvaRex.SourceAccess.VSS
{
    /// <summary>
    /// Contains some configurations.
    /// </summary>
    class ShadowCopyManagerConfiguration
    {
        public ShadowCopyManagerConfiguration()
        {}

        public ShadowCopyManagerConfiguration(ProfileConfiguration profileConfiguration)
        {
            // Settings are read once here; LoadFromProfileConfiguration can be called again later
            // to refresh them.
            LoadFromProfileConfiguration(profileConfiguration);
        }

        public void LoadFromProfileConfiguration(ProfileConfiguration profileConfiguration)
        {
            // The three fields change under one lock, so a reader never sees a mix of old and new
            // values.
            lock (_fieldAccessLock)
            {
                _workingCopyArea = profileConfiguration.TemporaryPath;
                // The value stored is a percentage of free space, even though the field name
                // speaks of megabytes.
                _maxWorkingAreaSizeInMegabytes = profileConfiguration.WorkingCopyAreaInPercentOfFreeSpace;
                _lockedFilesAction = profileConfiguration.ActionWhenFileLocked;
            }
        }

        /// <summary>
        /// The root where working copies (and shadow copy cache) will be stored.
        /// </summary>
        public string WorkingCopyArea
        {
            get {
                lock (_fieldAccessLock)
                    return _workingCopyArea; 
            }
        }

        /// <summary>
        /// The maximum size of working copies.
        /// </summary>
        public long MaxWorkingAreaSizeInPercentOfFreeSpace
        {
            get
            {
                lock (_fieldAccessLock)
                    return _maxWorkingAreaSizeInMegabytes;                                                     
            }
        }

        /// <summary>
        /// What to do if file is locked: panic or move file into storage though.
        /// </summary>
        public LockedFilesAction WhenFileLockedAction
        {
            get
            {
                lock (_fieldAccessLock)
                    return _lockedFilesAction;
            }
        }

        private string _workingCopyArea;
        private long _maxWorkingAreaSizeInMegabytes;
        private LockedFilesAction _lockedFilesAction;

        /// <summary>
        /// Guards every field read and write so settings can be reloaded while other threads read
        /// them.
        /// </summary>
        private Object _fieldAccessLock = new Object();
    }
}
