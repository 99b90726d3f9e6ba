/*
 * A transfer group that also reports two confirmations to the server. Each confirmation opens its
 * own single-action session. It then performs an action built by the factory from the local group
 * id and the remote group id, sends OK, and disposes the session. Both methods turn any failure
 * into a logged exception and a false result, so callers only need to check the bool.
 */
using System;
using RalvoRix.Tracing;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.FunctionalSubsystems.WorkingCopies;
using JalraNia.HighLevelLogic.GUI;
using JalraNia.LowLevelLogic;
using JalraNia.RemoteCommunication.Actions;
using JalraNia.RemoteCommunication.RSync;
using Utils;

internal sealed class SatisfactionReportingTransferGroup : LorvaRex.TransferTasksManagement.TransferGrouping.TransferGroup {
  /// <summary>
  /// The server-side id of this group. Every report sends it together with the local
  /// _transferGroupId.
  /// </summary>
  private readonly long remoteGroupId;
  private readonly IRSyncConnector connector;
  private readonly IActionsAbstractFactory actionsFactory;
  public SatisfactionReportingTransferGroup(ILoggedUserContext userContext, Guid groupId, LorvaRex.TransferTasksManagement.TransferGrouping.TransferTaskManagerStatistics statistics, string name, long remoteId, ITransferGroupLog log, ISourceConnection sourceConnection, IRSyncConnector rsyncConnector, IActionsAbstractFactory factory, GuiProviderContext guiContext)
    : base(userContext, groupId, statistics, name, log, sourceConnection, guiContext) {
    connector = rsyncConnector;
    actionsFactory = factory;
    remoteGroupId = remoteId;
  }
  public long GetRemoteGroupId() {
    return remoteGroupId;
  }
  public override bool OnReportSSNActConfirmed() {
    try {
      var session = connector.CreateSingleActionSession();
      try {
        session.PerformAction(actionsFactory.CreateDbSSNActRemoteAction(_transferGroupId, remoteGroupId));
        // OK is sent only after the action has finished on the same stream. This closes the
        // exchange before the session is disposed.
        session.BaseStream.SendOk();
      } finally {
        if (session != null) {
          session.Dispose();
        }
      }
      return true;
    } catch (Exception exception) {
      Logger.WriteException(_userContext, exception);
      return false;
    }
  }
  public override bool OnReportSSNFulfillmentConfirmed() {
    try {
      var session = connector.CreateSingleActionSession();
      try {
        // Unlike the act report, the fulfillment report also hands the group's Log to the action.
        session.PerformAction(actionsFactory.CreateDbSSNFulfillmentRemoteAction(_transferGroupId, remoteGroupId, Log));
        session.BaseStream.SendOk();
      } finally {
        if (session != null) {
          session.Dispose();
        }
      }
      return true;
    } catch (Exception exception) {
      Logger.WriteException(_userContext, exception);
      return false;
    }
  }
}
