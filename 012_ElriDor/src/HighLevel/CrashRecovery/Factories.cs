using System;
using IBardCrashRecovery;
using IBardHighLevel.RecoveryInfo;
using IBardHighLevel.TaskScheduler;
using JalraNia.CrashRecovery;
using JalraNia.HighLevelLogic.BGSynchronizationManagement;
using JalraNia.TaskScheduler;
using LorvaRex.TransferTasksResore;
using Utils;

namespace IBardHighLevel.CrashRecovery.Factories
{
    /// <summary>
    /// Adding a two-way synchronization root; also a two-way file's commit that met another computer's edit
    /// (022's CommitConflictRecoveryInfo), whose infos also need the synchronization manager.
    /// </summary>
    public class TwoWaySynchronizationRecoveryInfoFactory : GenericCrashRecoveryFactory<TwoWaySynchronizationRecoveryInfo>
    {
        private readonly ISynchronizationManager _synchronizationManager;

        public TwoWaySynchronizationRecoveryInfoFactory(IBardRecoveryConfiguration configuration, ISynchronizationManager synchronizationManager)
            : base(configuration, null)
        {
            _synchronizationManager = synchronizationManager;
        }

        public override bool CanHandleType(Type t)
        {
            return t == typeof(CommitConflictRecoveryInfo) || base.CanHandleType(t);
        }

        public override void Initialize(ICrashRecoveryInfo crashRecoveryInfo)
        {
            var conflict = crashRecoveryInfo as CommitConflictRecoveryInfo;
            if (conflict != null)
                conflict.Initialize(Configuration, _synchronizationManager);
            else
                base.Initialize(crashRecoveryInfo);
        }
    }

    /// <summary>Adding a file backup task.</summary>
    public class BackupToIBardRecoveryInfoFactory : GenericCrashRecoveryFactory<BackupToIBardRecoveryInfo>
    {
        public BackupToIBardRecoveryInfoFactory(IBardRecoveryConfiguration configuration, ILoggedUserContext loggedUserContext)
            : base(configuration, loggedUserContext)
        {
        }
    }

    /// <summary>Turning the backup of an ignored element back on.</summary>
    public class SynchronizationToIBardRecoveryFactory : GenericCrashRecoveryFactory<SynchronizationToIBardRecoveryInfo>
    {
        public SynchronizationToIBardRecoveryFactory(IBardRecoveryConfiguration configuration, ILoggedUserContext loggedUserContext)
            : base(configuration, loggedUserContext)
        {
        }
    }

    /// <summary>Deleting remote elements.</summary>
    public class DeleteFromIBardRecoveryInfoFactory : GenericCrashRecoveryFactory<DeleteFromIBardRecoveryInfo>
    {
        public DeleteFromIBardRecoveryInfoFactory(IBardRecoveryConfiguration configuration, ILoggedUserContext loggedUserContext)
            : base(configuration, loggedUserContext)
        {
        }
    }

    /// <summary>Renaming a remote element (and its synchronized local copy).</summary>
    public class RenameRecoveryInfoFactory : GenericCrashRecoveryFactory<RenameRecoveryInfo>
    {
        public RenameRecoveryInfoFactory(IBardRecoveryConfiguration configuration, ILoggedUserContext loggedUserContext)
            : base(configuration, loggedUserContext)
        {
        }
    }

    /// <summary>Saving a schedule to both stores.</summary>
    public class SchedulePersistCrashRecoveryFactory : GenericCrashRecoveryFactory<SchedulePersistCrashRecoveryInfo>
    {
        public SchedulePersistCrashRecoveryFactory(IBardRecoveryConfiguration configuration, ILoggedUserContext loggedUserContext)
            : base(configuration, loggedUserContext)
        {
        }
    }

    /// <summary>Disabling a backup: the info marks the operation only (see DisableBackupRecoveryInfo).</summary>
    public class DisableBackupRecoveryFactory : GenericCrashRecoveryFactory<DisableBackupRecoveryInfo>
    {
        public DisableBackupRecoveryFactory()
            : base(null, null)
        {
        }
    }

    /// <summary>Moving remote elements: the info marks the operation only (see MoveInIBardRecoveryInfo).</summary>
    public class MoveInIBardRecoveryFactory : GenericCrashRecoveryFactory<MoveInIBardRecoveryInfo>
    {
        public MoveInIBardRecoveryFactory()
            : base(null, null)
        {
        }
    }

    /// <summary>Version-control infos of earlier versions: they are dropped.</summary>
    public class DummyVersionControlRecoveryFactory : GenericCrashRecoveryFactory<VersionControlRecoveryInfo>
    {
        public DummyVersionControlRecoveryFactory()
            : base(null, null)
        {
        }
    }

    /// <summary>The fake info the hot tests register to see a recovery cycle run.</summary>
    public class FakeCRFactory : GenericCrashRecoveryFactory<FakeCRInfo>
    {
        public FakeCRFactory()
            : base(null, null)
        {
        }
    }

    /// <summary>
    /// Deleting a schedule from both stores: its infos get the two stores.
    /// </summary>
    public class ScheduleDeleteCrashRecoveryFactory : ICrashRecoveryFactory
    {
        private readonly WindowsTasksPersistance _localStore;
        private readonly RsyncSchedulesPersistance _remoteStore;

        public ScheduleDeleteCrashRecoveryFactory(WindowsTasksPersistance localStore, RsyncSchedulesPersistance remoteStore,
                                                  IScheduler scheduleFacade, ILoggedUserContext loggedUserContext)
        {
            _localStore = localStore;
            _remoteStore = remoteStore;
        }

        public bool CanHandleType(Type t)
        {
            return t == typeof(ScheduleDeleteCrashRecoveryInfo);
        }

        public void Initialize(ICrashRecoveryInfo crashRecoveryInfo)
        {
            ((ScheduleDeleteCrashRecoveryInfo)crashRecoveryInfo).Initialize(_localStore, _remoteStore);
        }
    }
}
