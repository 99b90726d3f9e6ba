/*
 * Builds the summary package for a synchronization satisfaction need of one init task. The
 * constructor chosen sets the package shape. With a backup id, SendSummary includes that id.
 * Without one, backupOid stays null and the shorter package form is sent.
 */
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.RemoteCommunication.Actions;
using JalraNia.RemoteCommunication.Actions.Synchronize;
using System;
using RSyncLib;
using RSyncLib.DataPackages;
using RSyncLib.DataPackages.InitTaskPackages.SynchronizationSatisfactionNeed;
using Utils;

internal sealed class SsnFulfillmentRemoteAction : SummaryTransferRemoteAction, IRemoteAction, ISSNFulfillmentRemoteAction, IDisposable
{
  private Guid initTaskOid;

  /// <summary>
  /// Null means no backup id was supplied, and SendSummary tests HasValue to pick the package
  /// constructor.
  /// </summary>
  private long? backupOid;

  public SsnFulfillmentRemoteAction(ILoggedUserContext iLoggedUserContext, Guid initTaskOid, long backupOid, ITransferGroupLog transferGroupLog)
    : base(iLoggedUserContext, transferGroupLog)
  {
    this.initTaskOid = initTaskOid;
    this.backupOid = new long?(backupOid);
    this.transferGroupLog = transferGroupLog;
  }

  public SsnFulfillmentRemoteAction(ILoggedUserContext iLoggedUserContext, Guid initTaskOid, ITransferGroupLog transferGroupLog)
    : base(iLoggedUserContext, transferGroupLog)
  {
    this.initTaskOid = initTaskOid;
    this.backupOid = default(long?);
    this.transferGroupLog = transferGroupLog;
  }

  protected override void SendSummary(PackageOrientedStream packageOrientedStream, ITransferGroupLog transferer, SSNOutcome satisfactionStatus, ulong serverProcessedSize)
  {
    if (this.backupOid.HasValue)
    {
      packageOrientedStream.SendPackage((DataPackage)new FilesSSNFulfillmentPackage(this.initTaskOid, this.backupOid.Value, satisfactionStatus, serverProcessedSize));
    }
    else
      packageOrientedStream.SendPackage((DataPackage)new FilesSSNFulfillmentPackage(this.initTaskOid, serverProcessedSize, satisfactionStatus));
  }
}
