using System;
using System.IO;
using Alphaleonis.Win32.Vss;
using JalraNia.Configuration;
using JalraNia.DataElements;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.FunctionalSubsystems.TransferTaskMangement.WorkingCopies.Exceptions;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.FunctionalSubsystems.WorkingCopies;
using JalraNia.HighLevelLogic.GUI;
using LorvaRex.SourceAccess.VSS.CopyDescriptors;
using Utils;

namespace LorvaRex.SourceAccess.VSS
{
    /// <summary>
    /// Gives uploads a working copy of a file taken from a shadow copy (snapshot) of its volume, so
    /// that a locked or changing file is sent as it was at one moment. A transfer group shares one
    /// snapshot per volume; the working copies go to the profile's temporary folder, and their and
    /// the snapshots' descriptions to the synchronization database, so that SnapshotManager can
    /// remove what no live transfer needs any more (at Initialize and later runs).
    /// </summary>
    public class ShadowCopyManager : MarshalByRefObject, IShadowCopyManager
    {
        private readonly ILoggedUserContext _userContext;
        private readonly WorkingCopySettings _settings;
        private readonly DescriptionsStorage _storage;
        private readonly IUploadTasksStatistics _statistics;
        private readonly IGuiDispatcher _guiDispatcher;
        private readonly IVssImplementation _vssImplementation;
        private readonly object _sync = new object();
        private SnapshotManager _snapshots;

        /// <summary>
        /// With the feature on, the shadow copy support is loaded here, and a failure raises
        /// VSSSupportLoadingException (the service then builds a manager with the feature off).
        /// </summary>
        public ShadowCopyManager(ILoggedUserContext userContext, bool featureModeOn, ISynchronizationDatabase database,
            ProfileConfiguration configuration, IUploadTasksStatistics statistics, IGuiDispatcher guiDispatcher)
        {
            _userContext = userContext;
            _settings = new WorkingCopySettings(configuration);
            _storage = new DescriptionsStorage(database);
            _statistics = statistics;
            _guiDispatcher = guiDispatcher;
            if (featureModeOn)
            {
                try
                {
                    _vssImplementation = VssUtils.LoadImplementation();
                }
                catch (Exception ex)
                {
                    throw new VSSSupportLoadingException(ex);
                }
            }
        }

        public bool IsVssSupported
        {
            get { return _vssImplementation != null; }
        }

        internal WorkingCopySettings GetSettings()
        {
            return _settings;
        }

        /// <summary>
        /// Loads the known snapshots and removes those and the working copies that no live transfer
        /// uses.
        /// </summary>
        public void Initialize()
        {
            if (!IsVssSupported)
                return;
            lock (_sync)
            {
                if (_snapshots == null)
                    _snapshots = new SnapshotManager(_statistics, _storage, _vssImplementation, _settings);
                else
                    _snapshots.RunCleanup();
            }
        }

        /// <summary>
        /// Releases the shadow copy components that keep snapshots alive.
        /// </summary>
        public void Stop()
        {
            lock (_sync)
            {
                if (_snapshots != null)
                    _snapshots.ReleaseAllComponents();
            }
        }

        /// <summary>
        /// A working copy of the file for one transfer: copied from the snapshot of its volume that
        /// the transfer group uses (made now when the group has none yet) into the temporary
        /// folder; its modification time is the file's in the snapshot.
        /// </summary>
        public WorkingCopyHandle GetShadowFileStream(string filePath, Guid transferId, ITransferGroup transferGroup, ITransferToken token)
        {
            if (!IsVssSupported)
                throw new NotVSSRelatedFileStreamException(filePath, "Volume Shadow Copy is not available");
            lock (_sync)
            {
                if (_snapshots == null)
                    _snapshots = new SnapshotManager(_statistics, _storage, _vssImplementation, _settings);
            }

            VssSnapshotProperties snapshot = GetOrCreateSnapshot(Path.GetPathRoot(filePath), transferGroup.TransferGroupId);
            string snapshotFilePath = VssPathUtilities.RebasePath(filePath, snapshot.SnapshotDeviceObject);
            var fileInfo = new FileInfo(snapshotFilePath);
            if (!fileInfo.Exists)
                throw new SnapshotDoesntContainFileException(filePath);
            string workingArea = _settings.GetTemporaryPath();
            Directory.CreateDirectory(workingArea);
            long allowedBytes = new DriveInfo(Path.GetPathRoot(Path.GetFullPath(workingArea))).AvailableFreeSpace * _settings.GetWorkingCopyPercent() / 100;
            if (fileInfo.Length > allowedBytes)
                throw new LorvaRex.SourceAccess.Exceptions.VSS.NotEnoughSpaceInWorkingSpaceArea();

            var workingCopy = new WorkingCopyData(0, transferId, null, filePath, snapshot.SnapshotId, DateTime.Now, transferGroup.TransferGroupId);
            _storage.ExclusivelyForStorageOrCacheVoid(() => _storage.AddWorkingCopy(workingCopy));
            string workingCopyPath = VssPathUtilities.BuildSnapshotFolderName(workingArea, transferGroup.TransferGroupId, workingCopy.Id);
            File.Copy(snapshotFilePath, workingCopyPath, true);

            var stream = new FileStream(workingCopyPath, FileMode.Open, FileAccess.Read, FileShare.Read | FileShare.Delete);
            workingCopy.CopyHashSum = VssFileTools.ComputeMd5AndRewind(stream);
            _storage.ExclusivelyForStorageOrCacheVoid(() => _storage.UpdateWorkingCopy(workingCopy));
            Logger.WriteText(_userContext, string.Format("Working copy of {0} made from snapshot {1}", filePath, snapshot.SnapshotId));
            return new WorkingCopyHandle(stream, fileInfo.LastWriteTime);
        }

        private VssSnapshotProperties GetOrCreateSnapshot(string volumeRoot, Guid transferGroupId)
        {
            return _storage.ExclusivelyForStorageOrCache(delegate
            {
                Guid used = _storage.GetSnapshotUsedByGroup(transferGroupId);
                if (used != default(Guid))
                {
                    VssSnapshotProperties properties = _snapshots.GetSnapshotProperties(used);
                    if (properties != null && string.Equals(properties.OriginalVolumeName, volumeRoot, StringComparison.OrdinalIgnoreCase))
                        return properties;
                }

                IVssBackupComponents components = _vssImplementation.CreateVssBackupComponents();
                VssSnapshotProperties created;
                try
                {
                    components.InitializeForBackup(null);
                    VssFileTools.ApplySnapshotContext(components);
                    components.StartSnapshotSet();
                    Guid snapshotId = components.AddToSnapshotSet(volumeRoot);
                    components.PrepareForBackup();
                    components.DoSnapshotSet();
                    created = components.GetSnapshotProperties(snapshotId);
                }
                catch
                {
                    components.Dispose();
                    throw;
                }
                _snapshots.AddSnapshot(created.SnapshotId, new SnapshotData(0, created.SnapshotId, DateTime.Now), created);
                _snapshots.RegisterBackupComponents(created.SnapshotId, components);
                _storage.AddSnapshotUsage(new SnapshotUsageData(0, _storage.GetSnapshotByGuid(created.SnapshotId).Id, transferGroupId));
                return created;
            });
        }
    }
}
