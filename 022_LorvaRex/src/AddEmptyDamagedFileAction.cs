/*
 * Declares an upload action that asks the server to create an empty file marked as damaged in a
 * given parent folder. It reuses the regular add-file action flow and changes only the init
 * package that is sent.
 */
using JalraNia.RemoteCommunication.Actions;
using JalraNia.RemoteCommunication;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.RemoteCommunication.RSync;
using JalraNia.FunctionalSubsystems.Crypt;
using Utils;
using RSyncLib.DataPackages.InitTaskPackages;
using RSyncLib.DataPackages;
using RSyncLib.DataPackages.InitTaskPackages.UploadElementPackages.AddFilePackages;
using RSyncLib.DataPackages.InitTaskPackages.UploadElementPackages;
using LorvaRex.RSync;
using JalraNia.FunctionalSubsystems;
using JalraNia.RemoteCommunication.Actions.Upload;
using LorvaRex.RSync.TransferRates;
using JalraNia.HighLevelLogic.SynchronizationDatabaseWrapper;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using RalvoRix.Paths;
using JalraNia.HighLevelLogic;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.RemoteCommunication.Actions.Synchronize;
using JalraNia.HighLevelLogic.BGSynchronizationManagement;
using LorvaRex.TransferTasksResore;
using LorvaRex.RSync.RemoteActions.Upload;

sealed class AddEmptyDamagedFileAction : AddFileRemoteAction
{
    /// <summary>
    /// Only parent id, name, file description and decorator provider vary; the base receives
    /// DateTime.MinValue, zero, false and two nulls for its other arguments.
    /// </summary>
    public AddEmptyDamagedFileAction(ILoggedUserContext userContext, long parentId, string fileName, RemoteFileDescription remoteFileDescription, StreamDecoratorProvider decoratorProvider)
        : base(userContext, parentId, fileName, System.DateTime.MinValue, 0, false, null, null, remoteFileDescription, decoratorProvider)
    {
    }

    /// <summary>
    /// Replaces the base init package, so the request carries just the parent id, the file name and
    /// the encryption type as a byte.
    /// </summary>
    protected override UploadRequestPackage GenerateInitPackage()
    {
        return new AddEmptyDamagedFilePackage(ParentId, FileName, (byte)RemoteFileDescription.Encryption);
    }
}
