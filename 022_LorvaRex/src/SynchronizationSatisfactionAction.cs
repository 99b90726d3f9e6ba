/*
 * Sends one package that carries the local transfer group GUID and the server-side group id. It
 * reads no reply on the stream.
 */
using System;
using JalraNia.RemoteCommunication.Actions.Synchronize;
using LorvaRex.RSync.RemoteActions;
using RSyncLib;
using RSyncLib.DataPackages.InitTaskPackages.SynchronizationSatisfactionNeed;
using Utils;

sealed class SynchronizationSatisfactionAction : RSyncRemoteAction, ISSNActRemoteAction {
  System.Guid transferGroupId;
  long remoteGroupId;
  public SynchronizationSatisfactionAction(ILoggedUserContext userContext, Guid groupId, long remoteId)
    : base(userContext) {
    transferGroupId = groupId;
    remoteGroupId = remoteId;
  }
  protected override void ProceedRequestInternal(PackageOrientedStream stream) {
    // A single send with nothing read back, so any closing OK is left to whoever runs the action.
    stream.SendPackage(new DbSSActPackage(transferGroupId, remoteGroupId));
  }
}
