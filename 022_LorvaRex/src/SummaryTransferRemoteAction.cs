/*
 * The base for actions that upload a transfer group's summary. The summary bytes and outcome come
 * from the group log. The subclass sends the header, including the byte length, through
 * SendSummary. The bytes then follow in chunks, and the method waits for the server's
 * confirmation.
 */
using System;
using JalraNia;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.FunctionalSubsystems.WorkingCopies;
using JalraNia.HighLevelLogic.GUI;
using JalraNia.RemoteCommunication.Actions;
using JalraNia.RemoteCommunication.RSync;
using RSyncLib;
using RSyncLib.DataPackages;
using RSyncLib.DataPackages.InitTaskPackages.SynchronizationSatisfactionNeed;
using RSyncLib.Exceptions;
using Utils;

internal abstract class SummaryTransferRemoteAction : LorvaRex.RSync.RemoteActions.RSyncRemoteAction {
  protected ITransferGroupLog transferGroupLog;
  public SummaryTransferRemoteAction(ILoggedUserContext userContext, ITransferGroupLog log)
    : base(userContext) {
    transferGroupLog = log;
  }
  protected override void ProceedRequestInternal(PackageOrientedStream stream) {
    SSNOutcome outcome;
    // Starting with an empty array means the length sent is 0 whenever there is no log or no
    // summary to send.
    var summaryData = new byte[0];
    if (transferGroupLog != null) {
      var summary = transferGroupLog.PrepareSummary();
      // A successful run in which zero items succeeded sends no summary bytes. Every other case
      // sends the compressed summary.
      summaryData = summary.Outcome == SSNOutcome.Successfull && summary.Succeeded == 0 ? summaryData : summary.CompressedSummary;
      outcome = summary.Outcome;
    } else {
      outcome = SSNOutcome.Default;
    }
    SendSummary(stream, transferGroupLog, outcome, (ulong)summaryData.Length);
    // With a length of 0, nothing follows the header and no confirmation is read back.
    if (summaryData.Length != 0) {
      var offset = 0;
      while (offset < summaryData.Length) {
        // Chunks are at most 1024 bytes. For example, 2500 bytes go out as 1024, 1024 and 452.
        var chunkLength = Math.Min(summaryData.Length - offset, 1024);
        stream.SendPackage(new FileDataPackage(summaryData, offset, chunkLength));
        offset += chunkLength;
      }
      stream.SendOk();
      try {
        // Building the package from the reply checks that it is a success package. An error reply
        // surfaces as ErrorPackageRecievedException, which propagates to the caller.
        new OperationSuccessfulPackage(stream.ReadPackage());
      } catch (ErrorPackageRecievedException) {
        throw;
      }
    }
  }
  protected abstract void SendSummary(PackageOrientedStream stream, ITransferGroupLog log, SSNOutcome outcome, ulong summaryLength);
}
