/*
 * Adds a transfer-group Guid to the transfer-task recovery contract. Unlike every other member of
 * these recovery interfaces it has a setter, so recovery code can assign the group after the
 * record exists.
 */
using System;
using RalvoRix.Paths;
using JalraNia.HighLevelLogic.GUI;
using JalraNia.RemoteCommunication;
using JalraNia.CrashRecovery;

namespace JalraNia.FunctionalSubsystems.TransferTasksManagement.TransferTasksRestore
{
    public interface IUploadTransferTaskRecoveryInfo : ICrashRecoveryInfo, ITransferTaskRecoveryInfo
    {
        Guid TransferGroup { get; set; }
    }
}
