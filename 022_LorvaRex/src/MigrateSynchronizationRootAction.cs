/*
 * Asks the server to move a synchronization root from its current path to a target path. It then
 * reads one reply package and keeps that reply's number as the root's node id on the server.
 * Callers read the id through RootNodeIdOnServer once the request has run.
 */
using RalvoRix;
using JalraNia.RemoteCommunication.Actions.Synchronize;
using RSyncLib;
using RSyncLib.DataPackages;
using RSyncLib.DataPackages.InitTaskPackages.SynchronizationRootPackages;
using Utils;

internal sealed class MigrateSynchronizationRootAction : LorvaRex.RSync.RemoteActions.RSyncRemoteAction, IUpdateSynchronizationRootAction {
  private string currentRootPath;
  private string targetRootPath;
  private long rootNodeIdOnServer;
  public MigrateSynchronizationRootAction(ILoggedUserContext userContext, string currentPath, string targetPath)
    : base(userContext) {
    currentRootPath = currentPath;
    targetRootPath = targetPath;
  }
  /// <summary>
  /// Stays 0, the default for long, until ProceedRequestInternal has read the server's reply.
  /// </summary>
  public long RootNodeIdOnServer {
    get { return rootNodeIdOnServer; }
  }
  protected override void ProceedRequestInternal(PackageOrientedStream stream) {
    stream.SendPackage(new MigrateSynchronizationRootPackage(currentRootPath, targetRootPath));
    // The id comes back in the DataSize field of a number-value package. It is read only after the
    // migrate request has been sent.
    rootNodeIdOnServer = new NumberValuePackage(stream.ReadPackage()).DataSize;
  }
}
