using System;
using System.Collections.Generic;
using System.Linq;
using JalraNia.CrashRecovery;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.HighLevelLogic.BGSynchronizationManagement;
using JalraNia.HighLevelLogic.SynchronizationDatabaseWrapper;
using JalraNia.TaskScheduler;
using LorvaRex.UserActionsFactory;
using RalvoRix.Paths;
using Utils;

namespace IBardHighLevel.RecoveryInfo
{
    /// <summary>
    /// A file backup task being added (remote folder, root in the database, root on the server,
    /// root in the synchronization engine). Once the root is in the database, recovery registers
    /// it on the server again and hands it to the engine.
    /// </summary>
    [Serializable]
    public class BackupToIBardRecoveryInfo : HighLevelRecoveryInfo
    {
        public BackupToIBardRecoveryInfo(IBardLocalPath localPath, IBardVisualRemotePath remotePath, string scheduleName)
        {
            LocalPath = localPath;
            RemotePath = remotePath;
            ScheduleName = scheduleName;
        }

        public IBardLocalPath LocalPath { get; private set; }

        public IBardVisualRemotePath RemotePath { get; private set; }

        public string ScheduleName { get; private set; }

        public override BehaviourAfterRecovery Recover(ICrashRecoveryInfoHandle crashRecoveryHandle)
        {
            ISynchronizationRoot root;
            if (Configuration.SynchronizationDatabase.TryToGetRootNode(LocalPath, out root) && root.DatabaseID.HasValue)
            {
                RemoteActionRunner.Perform(Configuration.RsyncConnector,
                    Configuration.ActionsAbstractFactory.CreateAddSynchronizationRootAction(root.DatabaseID.Value, Configuration.RsyncConnector.Sid, ScheduleName));
                Configuration.BackgroundSynchronizationManager.AddSynchronizationRoot(LocalPath, true, SynchronizationType.OneWay);
            }
            return BehaviourAfterRecovery.RemoveCompletely;
        }
    }

    /// <summary>
    /// A two-way synchronization root being added: as BackupToIBardRecoveryInfo, with the server's
    /// two-way root.
    /// </summary>
    [Serializable]
    public class TwoWaySynchronizationRecoveryInfo : HighLevelRecoveryInfo
    {
        public TwoWaySynchronizationRecoveryInfo(IBardLocalPath localPath, IBardVisualRemotePath remotePath, bool attach)
        {
            LocalPath = localPath;
            RemotePath = remotePath;
            Attach = attach;
        }

        public IBardLocalPath LocalPath { get; private set; }

        public IBardVisualRemotePath RemotePath { get; private set; }

        /// <summary>The remote folder existed: the root is attached to it, not created.</summary>
        public bool Attach { get; private set; }

        public override BehaviourAfterRecovery Recover(ICrashRecoveryInfoHandle crashRecoveryHandle)
        {
            ISynchronizationRoot root;
            if (Configuration.SynchronizationDatabase.TryToGetRootNode(LocalPath, out root) && root.DatabaseID.HasValue)
            {
                long id = root.DatabaseID.Value;
                RemoteActionRunner.Perform(Configuration.RsyncConnector,
                    Attach ? Configuration.ActionsAbstractFactory.AttachTwoWaySynchronizationRootAction(id)
                           : Configuration.ActionsAbstractFactory.CreateAddTwoWaySynchronizationRootAction(id));
                Configuration.BackgroundSynchronizationManager.AddSynchronizationRoot(LocalPath, true, SynchronizationType.TwoWay);
            }
            return BehaviourAfterRecovery.RemoveCompletely;
        }
    }

    /// <summary>
    /// The backup of an ignored element being turned on again: recovery turns it on and
    /// synchronizes it.
    /// </summary>
    [Serializable]
    public class SynchronizationToIBardRecoveryInfo : HighLevelRecoveryInfo
    {
        public SynchronizationToIBardRecoveryInfo(IBardLocalPath localPath, IBardVisualRemotePath remotePath)
        {
            LocalPath = localPath;
            RemotePath = remotePath;
        }

        public IBardLocalPath LocalPath { get; private set; }

        public IBardVisualRemotePath RemotePath { get; private set; }

        public override BehaviourAfterRecovery Recover(ICrashRecoveryInfoHandle crashRecoveryHandle)
        {
            if (Configuration.SynchronizationDatabase.IsIgnored(LocalPath))
            {
                Configuration.SynchronizationDatabase.TurnOnSynchronizationOnIgnoredElement(LocalPath, RemotePath, LastTransferStatus.NotTransferredYet, DateTime.MinValue);
            }
            Configuration.BackgroundSynchronizationManager.StopIgnoringFile(LocalPath);
            Configuration.BackgroundSynchronizationManager.SynchronizeNow(JalraNia.HighLevelLogic.GUI.GuiProviderContext.Empty, LocalPath);
            return BehaviourAfterRecovery.RemoveCompletely;
        }
    }

    /// <summary>
    /// Remote elements being deleted: recovery deletes those still there and drops them from the
    /// synchronization database.
    /// </summary>
    [Serializable]
    public class DeleteFromIBardRecoveryInfo : HighLevelRecoveryInfo
    {
        public DeleteFromIBardRecoveryInfo(ICollection<IBardVisualRemotePath> remotePaths, ICollection<long> elementIds)
        {
            RemotePaths = remotePaths.ToArray();
            ElementIds = elementIds.ToArray();
        }

        public IBardVisualRemotePath[] RemotePaths { get; private set; }

        public long[] ElementIds { get; private set; }

        public override BehaviourAfterRecovery Recover(ICrashRecoveryInfoHandle crashRecoveryHandle)
        {
            var existing = RemotePaths.Where(p => Configuration.UserQueriesFacade.IsExists(p)).ToList();
            if (existing.Count > 0)
            {
                RemoteActionRunner.Perform(Configuration.RsyncConnector, Configuration.ActionsAbstractFactory.CreateRemoveAction(ElementIds));
            }
            foreach (IBardVisualRemotePath path in RemotePaths)
            {
                if (Configuration.SynchronizationDatabase.IsSynchronized(path))
                {
                    Configuration.SynchronizationDatabase.RemoveFromSynchronization(path);
                }
            }
            return BehaviourAfterRecovery.RemoveCompletely;
        }
    }

    /// <summary>
    /// A synchronized element being deleted on the server only if it is still at the revision the
    /// client knows: recovery asks again (the server refuses a newer revision).
    /// </summary>
    [Serializable]
    public class DeleteFromIBardWithRevisionCheckRecoveryInfo : HighLevelRecoveryInfo
    {
        public DeleteFromIBardWithRevisionCheckRecoveryInfo(IBardVisualRemotePath remotePath, long elementId, long revision)
        {
            RemotePath = remotePath;
            ElementId = elementId;
            Revision = revision;
        }

        public IBardVisualRemotePath RemotePath { get; private set; }

        public long ElementId { get; private set; }

        public long Revision { get; private set; }

        public override BehaviourAfterRecovery Recover(ICrashRecoveryInfoHandle crashRecoveryHandle)
        {
            if (Configuration.UserQueriesFacade.IsExists(RemotePath))
            {
                RemoteActionRunner.Perform(Configuration.RsyncConnector, Configuration.ActionsAbstractFactory.CreateDeleteWithRevisionCheckAction(ElementId, Revision));
            }
            if (Configuration.SynchronizationDatabase.IsSynchronized(RemotePath))
            {
                Configuration.SynchronizationDatabase.RemoveFromSynchronization(RemotePath);
            }
            return BehaviourAfterRecovery.RemoveCompletely;
        }
    }

    /// <summary>
    /// A remote element being renamed, with its synchronized local copy. The subtree locks are held
    /// by the running operation (and released by the service when the local rename fails).
    /// Recovery completes the local move and the database's rename once the server has the new name and not the old one.
    /// </summary>
    [Serializable]
    public class RenameRecoveryInfo : HighLevelRecoveryInfo
    {
        [NonSerialized]
        private ISynchronizationDatabaseSubtreeHandle _sourceSubtreeHandle;

        [NonSerialized]
        private ISynchronizationDatabaseSubtreeHandle _targetSubtreeHandle;

        public RenameRecoveryInfo(IBardVisualRemotePath oldRemotePath, IBardVisualRemotePath newRemotePath,
                                  ISynchronizationDatabaseSubtreeHandle sourceSubtreeHandle, ISynchronizationDatabaseSubtreeHandle targetSubtreeHandle)
        {
            OldRemotePath = oldRemotePath;
            NewRemotePath = newRemotePath;
            _sourceSubtreeHandle = sourceSubtreeHandle;
            _targetSubtreeHandle = targetSubtreeHandle;
        }

        public IBardVisualRemotePath OldRemotePath { get; private set; }

        public IBardVisualRemotePath NewRemotePath { get; private set; }

        public ISynchronizationDatabaseSubtreeHandle SourceSubtreeHandle
        {
            get { return _sourceSubtreeHandle; }
        }

        public ISynchronizationDatabaseSubtreeHandle TargetSubtreeHandle
        {
            get { return _targetSubtreeHandle; }
        }

        public override BehaviourAfterRecovery Recover(ICrashRecoveryInfoHandle crashRecoveryHandle)
        {
            // The server renamed only when it has the new name and no longer the old one.
            if (Configuration.UserQueriesFacade.IsExists(NewRemotePath) && !Configuration.UserQueriesFacade.IsExists(OldRemotePath))
            {
                ISynchronizedElement element;
                if (Configuration.SynchronizationDatabase.TryGetElementData(OldRemotePath, out element))
                {
                    // A local copy still under the old name moves as the live rename moves it; a new name taken by then keeps the rows.
                    IBardLocalPath newLocalPath = element.LocalPath.GetParent().Combine(NewRemotePath.GetFileName());
                    if (UserActionsFacade.ExistsLocally(element.LocalPath))
                    {
                        if (UserActionsFacade.ExistsLocally(newLocalPath))
                            return BehaviourAfterRecovery.RemoveCompletely;
                        UserActionsFacade.MoveLocally(element.LocalPath, newLocalPath);
                    }
                    using (ISynchronizationDatabaseSubtreeHandle source = Configuration.SynchronizationHandlesManager.AcquireSubtreeOperationLock(OldRemotePath))
                    using (ISynchronizationDatabaseSubtreeHandle target = Configuration.SynchronizationHandlesManager.AcquireSubtreeOperationLock(NewRemotePath))
                    {
                        source.RenameTo(target, newLocalPath);
                    }
                }
            }
            return BehaviourAfterRecovery.RemoveCompletely;
        }
    }

    /// <summary>
    /// Marks a backup being disabled. Its factory gives it no services: an interrupted disabling is
    /// logged and the info dropped (the removed-roots servant finds a root the server no longer has).
    /// </summary>
    [Serializable]
    public class DisableBackupRecoveryInfo : HighLevelRecoveryInfo
    {
        public DisableBackupRecoveryInfo(IBardVisualRemotePath remotePath)
        {
            RemotePath = remotePath;
        }

        public IBardVisualRemotePath RemotePath { get; private set; }

        public override BehaviourAfterRecovery Recover(ICrashRecoveryInfoHandle crashRecoveryHandle)
        {
            Logger.WriteText("Disabling of the backup of {0} was interrupted", RemotePath);
            return BehaviourAfterRecovery.RemoveCompletely;
        }
    }

    /// <summary>
    /// Marks remote elements being moved. Its factory gives it no services: an interrupted move is
    /// logged and the info dropped (the cache shows the server's state).
    /// </summary>
    [Serializable]
    public class MoveInIBardRecoveryInfo : HighLevelRecoveryInfo
    {
        public MoveInIBardRecoveryInfo(IEnumerable<long> elementIds, long newParentId)
        {
            ElementIds = elementIds.ToArray();
            NewParentId = newParentId;
        }

        public long[] ElementIds { get; private set; }

        public long NewParentId { get; private set; }

        public override BehaviourAfterRecovery Recover(ICrashRecoveryInfoHandle crashRecoveryHandle)
        {
            Logger.WriteText("Moving of {0} element(s) to {1} was interrupted", ElementIds.Length, NewParentId);
            return BehaviourAfterRecovery.RemoveCompletely;
        }
    }

    /// <summary>A version-control info of an earlier version: dropped.</summary>
    [Serializable]
    public class VersionControlRecoveryInfo : HighLevelRecoveryInfo
    {
        public override BehaviourAfterRecovery Recover(ICrashRecoveryInfoHandle crashRecoveryHandle)
        {
            return BehaviourAfterRecovery.RemoveCompletely;
        }
    }

    /// <summary>The hot tests' fake info: recovering it only removes it.</summary>
    [Serializable]
    public class FakeCRInfo : HighLevelRecoveryInfo
    {
        public override BehaviourAfterRecovery Recover(ICrashRecoveryInfoHandle crashRecoveryHandle)
        {
            return BehaviourAfterRecovery.RemoveCompletely;
        }
    }
}
