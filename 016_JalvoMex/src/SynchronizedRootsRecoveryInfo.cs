/*
 * Transfer task that schedules synchronization for a list of roots while keeping no recovery data
 * of its own. Registering, replacing and creating recovery info do nothing, and creation returns
 * null. Construction builds a tree that marks each root for removal. Running the transfer enqueues
 * the whole list with the registry entry closest to the task's local path, the token and the
 * transfer group, then reports success.
 */
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;


using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.HighLevelLogic.BGSynchronizationManagement;
using JalraNia.HighLevelLogic.GUI;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;

using RalvoRix.Paths;

using JalvoMex.CrashRecovery;

using Utils;
using RalvoRix;
using JalraNia.CrashRecovery;
using Utils.Chronic;
using JalraNia;

internal sealed class SynchronizedRootsRecoveryInfo : RecoverableTransferTask<ISynchronizationProcessRecoveryInfo>
{
    readonly private IList<ISynchronizedElement> _itemsToSynchronize;

    public SynchronizedRootsRecoveryInfo(CymeVelLocalPath cymevelDrivePath, IList <ISynchronizedElement> itemsToSynchronize,
            SyncEventSink fileSystemWidget,
            PathCache<SyncJob> queue,
            ICrashRecoveryManager manager,
            SynchronizationProcessRecoveryInfoFactory factory,
            GuiProviderContext guiProviderContext,
            Utils.SmartTraceHandle smartTrace)
        : base(cymevelDrivePath, queue, manager, factory, guiProviderContext, fileSystemWidget, smartTrace)
    {
        _itemsToSynchronize = itemsToSynchronize;
        // The tree is built only here, and SetFsTree below is empty, so any tree supplied later is
        // ignored.
        FsTree = new UsnJorunalReader.Exceptions.QuickFSTree();

        foreach (var i in itemsToSynchronize)
            FsTree.AddRootedPath(i.LocalPath, QuickTreeAction.Remove, null);
    }

    public override void RegisterRecovery()
    {
    }

    protected override void ReplaceRecoveryInfo()
    {
    }

    protected override ISynchronizationProcessRecoveryInfo CreateRecoveryInfo()
    {
        return null;
    }

    public override TransferOutcome ExecuteTransfer(ITransferToken token)
    {
        // Success is returned whenever EnqueueTask returns without throwing. The queued items are
        // not inspected.
        Context.EnqueueTask(_itemsToSynchronize, Registry.FindClosestEntry(GetLocalPath()), token, GetTransferGroup());
        return TransferOutcome.Success;
    }
    /// <summary>
    /// Always true, so this task never reports that it must stop.
    /// </summary>
    public override bool CanContinue()
    {
        return true;
    }
    public override void SetFsTree(IQuickFSTree resolvedPaths)
    {
    }
}
