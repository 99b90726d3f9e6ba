/*
 * Sends one request to change a path's read, write, execute and delete permissions for a task,
 * then waits for the reply. The constructor only stores the values, and nothing goes over the wire
 * until ProceedRequestInternal runs.
 */
using LorvaRex.RSync.RemoteActions;
using RSyncLib;
using RSyncLib.DataPackages;
using RSyncLib.DataPackages.InitTaskPackages;
using Utils;

internal sealed class AlterFilePrivilegesRemoteAction : RSyncRemoteAction
{
  private long taskOid;

  private string path;

  private bool readAllowed;

  private bool writeAllowed;

  private bool executeAllowed;

  private bool deleteAllowed;

  public AlterFilePrivilegesRemoteAction(ILoggedUserContext iLoggedUserContext, long taskOid, string path, bool readAllowed, bool writeAllowed, bool executeAllowed, bool deleteAllowed)
    : base(iLoggedUserContext)
  {
    this.taskOid = taskOid;
    this.path = path;
    this.readAllowed = readAllowed;
    this.writeAllowed = writeAllowed;
    this.executeAllowed = executeAllowed;
    this.deleteAllowed = deleteAllowed;
  }

  protected override void ProceedRequestInternal(PackageOrientedStream packageOrientedStream)
  {
    packageOrientedStream.SendPackage((DataPackage)new AlterFilePrivilegesPackageV1(this.taskOid, this.path, this.readAllowed, this.writeAllowed, this.executeAllowed, this.deleteAllowed));
    // Reading the reply here keeps each request paired with its response on the stream. The
    // wrapped reply is not kept.
    new OperationSuccessfulPackage(packageOrientedStream.ReadPackage());
  }
}
