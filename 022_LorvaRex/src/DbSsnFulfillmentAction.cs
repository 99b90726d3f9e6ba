/*
 * Sends a DbSSNFulfillmentPackage summary for one file object, using the outcome and timestamp
 * that the summary base class passes in. The constructor that was used decides whether a shared
 * file ID goes into the package.
 */
using System;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.RemoteCommunication.Actions.Synchronize;
using RSyncLib;
using RSyncLib.DataPackages.DataCommunicationPackages;
using RSyncLib.DataPackages.InitTaskPackages.SynchronizationSatisfactionNeed;
using Utils;

sealed class DbSsnFulfillmentAction : SummaryTransferRemoteAction, ISSNFulfillmentRemoteAction {
    readonly Guid fileObjectID;
    /// <summary>
    /// Null when built through the three-argument constructor. SendSummary checks this to choose
    /// which package constructor to call.
    /// </summary>
    readonly long? sharedFileID;
    readonly ITransferGroupLog transferGroupLog;

    public DbSsnFulfillmentAction(
        ILoggedUserContext luc, Guid p_fileObjectID, long p_sharedFileID, ITransferGroupLog p_transferGroupLog)
        : base(luc, p_transferGroupLog) {

        this.fileObjectID = p_fileObjectID;
        this.sharedFileID = p_sharedFileID;
        this.transferGroupLog = p_transferGroupLog;
    }

    public DbSsnFulfillmentAction(
        ILoggedUserContext luc, Guid p_fileObjectID, ITransferGroupLog p_transferGroupLog)
        : base(luc, p_transferGroupLog) {

        this.fileObjectID = p_fileObjectID;
        this.sharedFileID = null;
        this.transferGroupLog = p_transferGroupLog;
    }

    protected override void SendSummary(PackageOrientedStream p_stream, ITransferGroupLog p_transferGroupLog,
        SSNOutcome p_outcome, ulong p_timestamp)
    {
        // The two package constructors take outcome and timestamp in opposite orders, so keep the
        // argument order as written.
        if (sharedFileID.HasValue)
            p_stream.SendPackage(new DbSSNFulfillmentPackage(fileObjectID, sharedFileID.Value, p_outcome, p_timestamp));
        else
            p_stream.SendPackage(new DbSSNFulfillmentPackage(fileObjectID, p_timestamp, p_outcome));
    }
}
