using System;
using System.IO;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.FunctionalSubsystems.WorkingCopies;
using JalraNia.RemoteCommunication.RSync;
using RalvoRix.Paths;
using RalvoRix.Paths.LocalPaths;

// The constructor halves of partial classes whose other half is in the first commit.

namespace LorvaRex.TransferTasksResore
{
    public partial class TaskCreatedEventArgs
    {
        public TaskCreatedEventArgs(IDownloadTransferTask task)
        {
            Task = task;
        }
    }

    public partial class DownloadTaskRecoveryInfoInitializedEventArgs
    {
        public DownloadTaskRecoveryInfoInitializedEventArgs(DownloadTransferTaskRecoveryInfo recoveryInfo)
        {
            RecoveryInfo = recoveryInfo;
        }
    }
}

namespace LorvaRex.TransferTasksManagement
{
    public partial class DownloadTransferSessionController
    {
        public DownloadTransferSessionController(IRSyncConnector rsyncConnector)
            : base(rsyncConnector)
        {
        }
    }
}

namespace LorvaRex.SourceAccess
{
    public partial class FileSystemInfoCache
    {
        private sealed partial class VolumeCapabilities
        {
            public VolumeCapabilities(bool vssSupported, bool isNtfs)
            {
                VssSupported = vssSupported;
                _isNTFS = isNtfs;
            }
        }
    }
}

namespace LorvaRex.SourceAccess.MountedDriveConnections
{
    internal sealed partial class MountedDirectoryInfo
    {
        public MountedDirectoryInfo(IBardLocalPath path, LocalElementStatus status, FileSystemInfo directoryInfo, MountedDriveConnection connection)
            : base(path, status, directoryInfo, connection)
        {
        }
    }
}

namespace LorvaRex.SourceAccess.WindowsNetworkConnections
{
    internal sealed partial class NetworkDirectoryInfo
    {
        public NetworkDirectoryInfo(SmbLocalPath connectionName, FileSystemInfo raw, LocalElementStatus status)
            : base(connectionName, raw, status)
        {
        }
    }
}

internal partial class NotifyingFileStream
{
    public NotifyingFileStream(string path, FileMode mode, FileAccess access)
        : base(path, mode, access)
    {
    }
}
