/*
 * Adds to a transfer task the remote parent path, the remote file description and the transfer
 * group it belongs to.
 */
using RalvoRix.Paths;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.RemoteCommunication;


namespace JalraNia.FunctionalSubsystems.TransferTasksManagement
{
    /// <summary>
    /// Represents a single upload task
    /// </summary>
    public interface IUploadTransferTask : ITransferTask
    {
        IBardVisualRemotePath RemotePathToParent { get; }

        RemoteFileDescription RemoteFileDescription { get; }

        ITransferGroup TransferGroup { get; }
    }
}
