/*
 * Describes a recoverable transfer by its local path, visual remote path, TransferAction and
 * GuiProviderContext. Every member is get-only, so recovery code reads them but cannot reassign
 * them through this interface.
 */
using System;
using RalvoRix.Paths;
using JalraNia.HighLevelLogic.GUI;
using JalraNia.CrashRecovery;

namespace JalraNia.FunctionalSubsystems.TransferTasksManagement.TransferTasksRestore
{
    public interface ITransferTaskRecoveryInfo : ICrashRecoveryInfo
    {
        IBardLocalPath LocalPath { get; }
        IBardVisualRemotePath RemotePath { get; }
        TransferAction Action { get; }
        GuiProviderContext GuiContext { get; }
    }
}
