// Stand-in for the AlphaVSS library (Alphaleonis.Win32.Vss), which is not available here.
// It keeps the names and the members that the first commit calls. There is no Volume Shadow Copy
// service: a snapshot of a volume is a record whose device object is the volume's root folder, so
// a path "inside the snapshot" reads the live file. Snapshots live as long as this process.
using System;
using System.Collections.Generic;
using System.IO;

namespace Alphaleonis.Win32.Vss
{
    public enum VssSnapshotContext
    {
        Backup = 0,
        FileShareBackup = 16,
        NasRollback = 25,
        AppRollback = 9,
        ClientAccessible = 29,
        ClientAccessibleWriters = 13,
        All = -1,
    }

    public enum VssBackupType
    {
        Unknown = 0,
        Full = 1,
        Incremental = 2,
        Differential = 3,
        Log = 4,
        Copy = 5,
        Other = 6,
    }

    [Serializable]
    public class VssException : Exception
    {
        public VssException() { }
        public VssException(string message) : base(message) { }
        public VssException(string message, Exception innerException) : base(message, innerException) { }
    }

    [Serializable]
    public class VssObjectNotFoundException : VssException
    {
        public VssObjectNotFoundException() { }
        public VssObjectNotFoundException(string message) : base(message) { }
    }

    [Serializable]
    public class VssUnexpectedProviderErrorException : VssException
    {
        public VssUnexpectedProviderErrorException() { }
        public VssUnexpectedProviderErrorException(string message) : base(message) { }
    }

    /// <summary>
    /// What is known of one snapshot.
    /// </summary>
    public class VssSnapshotProperties
    {
        public VssSnapshotProperties(Guid snapshotId, Guid snapshotSetId, string originalVolumeName, string snapshotDeviceObject, DateTime creationTimestamp)
        {
            SnapshotId = snapshotId;
            SnapshotSetId = snapshotSetId;
            OriginalVolumeName = originalVolumeName;
            SnapshotDeviceObject = snapshotDeviceObject;
            CreationTimestamp = creationTimestamp;
        }

        public Guid SnapshotId { get; private set; }
        public Guid SnapshotSetId { get; private set; }
        /// <summary>The volume as it was named when the snapshot was added (its root folder here).</summary>
        public string OriginalVolumeName { get; private set; }
        /// <summary>Where the snapshot's files are read: the live root folder of the volume.</summary>
        public string SnapshotDeviceObject { get; private set; }
        public DateTime CreationTimestamp { get; private set; }
    }

    public interface IVssBackupComponents : IDisposable
    {
        void InitializeForBackup(string bemXmlDocument);
        void SetContext(VssSnapshotContext context);
        void SetBackupState(bool selectComponents, bool backupBootableSystemState, VssBackupType backupType, bool partialFileSupport);
        Guid StartSnapshotSet();
        Guid AddToSnapshotSet(string volumeName);
        void PrepareForBackup();
        void DoSnapshotSet();
        VssSnapshotProperties GetSnapshotProperties(Guid snapshotId);
        void DeleteSnapshot(Guid snapshotId, bool forceDelete);
    }

    public interface IVssImplementation
    {
        IVssBackupComponents CreateVssBackupComponents();
    }

    public static class VssUtils
    {
        private static readonly IVssImplementation implementation = new LiveFilesVssImplementation();

        public static IVssImplementation LoadImplementation()
        {
            return implementation;
        }
    }

    /// <summary>
    /// Snapshots that read the live files; every backup components object shares one table.
    /// </summary>
    internal sealed class LiveFilesVssImplementation : IVssImplementation
    {
        internal readonly Dictionary<Guid, VssSnapshotProperties> Snapshots = new Dictionary<Guid, VssSnapshotProperties>();

        public IVssBackupComponents CreateVssBackupComponents()
        {
            return new LiveFilesBackupComponents(this);
        }
    }

    internal sealed class LiveFilesBackupComponents : IVssBackupComponents
    {
        private readonly LiveFilesVssImplementation implementation;
        private readonly List<VssSnapshotProperties> pending = new List<VssSnapshotProperties>();
        private Guid snapshotSetId;
        private bool initialized;
        private bool disposed;

        public LiveFilesBackupComponents(LiveFilesVssImplementation implementation)
        {
            this.implementation = implementation;
        }

        public void InitializeForBackup(string bemXmlDocument)
        {
            CheckNotDisposed();
            initialized = true;
        }

        public void SetContext(VssSnapshotContext context)
        {
            CheckInitialized();
        }

        public void SetBackupState(bool selectComponents, bool backupBootableSystemState, VssBackupType backupType, bool partialFileSupport)
        {
            CheckInitialized();
        }

        public Guid StartSnapshotSet()
        {
            CheckInitialized();
            snapshotSetId = Guid.NewGuid();
            pending.Clear();
            return snapshotSetId;
        }

        public Guid AddToSnapshotSet(string volumeName)
        {
            CheckInitialized();
            if (snapshotSetId == Guid.Empty)
                throw new InvalidOperationException("No snapshot set was started.");
            if (!Directory.Exists(volumeName))
                throw new VssObjectNotFoundException(volumeName);
            var properties = new VssSnapshotProperties(Guid.NewGuid(), snapshotSetId, volumeName, volumeName, DateTime.Now);
            pending.Add(properties);
            return properties.SnapshotId;
        }

        public void PrepareForBackup()
        {
            CheckInitialized();
        }

        public void DoSnapshotSet()
        {
            CheckInitialized();
            lock (implementation.Snapshots)
            {
                foreach (var properties in pending)
                    implementation.Snapshots[properties.SnapshotId] = properties;
            }
            pending.Clear();
        }

        public VssSnapshotProperties GetSnapshotProperties(Guid snapshotId)
        {
            CheckInitialized();
            lock (implementation.Snapshots)
            {
                VssSnapshotProperties properties;
                if (!implementation.Snapshots.TryGetValue(snapshotId, out properties))
                    throw new VssObjectNotFoundException(snapshotId.ToString());
                return properties;
            }
        }

        public void DeleteSnapshot(Guid snapshotId, bool forceDelete)
        {
            CheckInitialized();
            lock (implementation.Snapshots)
            {
                if (!implementation.Snapshots.Remove(snapshotId))
                    throw new VssObjectNotFoundException(snapshotId.ToString());
            }
        }

        public void Dispose()
        {
            disposed = true;
        }

        private void CheckNotDisposed()
        {
            if (disposed)
                throw new ObjectDisposedException(GetType().Name);
        }

        private void CheckInitialized()
        {
            CheckNotDisposed();
            if (!initialized)
                throw new InvalidOperationException("InitializeForBackup was not called.");
        }
    }
}
