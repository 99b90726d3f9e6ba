/*
 * Sends one request to the server to act on the synchronization need of a project branch,
 * identified by project id and branch id. Nothing is read back, so the action ends once the
 * package is sent.
 */
using System;
using JalraNia.RemoteCommunication.Actions.Synchronize;
using LorvaRex.RSync.RemoteActions;
using RSyncLib;
using Utils;
using RSyncLib.DataPackages.InitTaskPackages;
using RSyncLib.DataPackages.InitTaskPackages.SynchronizationSatisfactionNeed;

internal sealed class FilesSynchronizationRemoteAction : RSyncRemoteAction, ISSNActRemoteAction
{
    private readonly Guid _projectId;
    private readonly long _branchId;

    public FilesSynchronizationRemoteAction(ILoggedUserContext userContext, Guid projectId, long branchId)
        : base(userContext)
    {
        _projectId = projectId;
        _branchId = branchId;
    }

    protected override void ProceedRequestInternal(PackageOrientedStream stream)
    {
        stream.SendPackage(new FilesSSActPackage(_projectId, _branchId));
    }
}
