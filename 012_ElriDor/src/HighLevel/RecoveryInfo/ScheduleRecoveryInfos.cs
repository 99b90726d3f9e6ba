using System;
using IBardHighLevel.TaskScheduler;
using JalraNia.CrashRecovery;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.TaskScheduler;
using RalvoRix.Paths;
using Utils;

namespace IBardHighLevel.RecoveryInfo
{
    /// <summary>
    /// A schedule being saved to the local store (database and system tasks) and to the server:
    /// recovery saves it again in both.
    /// </summary>
    [Serializable]
    public class SchedulePersistCrashRecoveryInfo : HighLevelRecoveryInfo
    {
        public SchedulePersistCrashRecoveryInfo(Schedule schedule)
        {
            Schedule = (Schedule)schedule.Clone();
        }

        public Schedule Schedule { get; private set; }

        public override BehaviourAfterRecovery Recover(ICrashRecoveryInfoHandle crashRecoveryHandle)
        {
            Configuration.ScheduleFacade.PersistWithoutRecoveryInfo(Schedule);
            return BehaviourAfterRecovery.RemoveCompletely;
        }
    }

    /// <summary>
    /// A schedule being deleted from both stores: recovery deletes it again.
    /// </summary>
    [Serializable]
    public class ScheduleDeleteCrashRecoveryInfo : IBardCrashRecovery.IBardCrashRecoveryInfo
    {
        [NonSerialized]
        private WindowsTasksPersistance _localStore;

        [NonSerialized]
        private RsyncSchedulesPersistance _remoteStore;

        public ScheduleDeleteCrashRecoveryInfo(long scheduleId, string scheduleName)
        {
            ScheduleId = scheduleId;
            ScheduleName = scheduleName;
        }

        public long ScheduleId { get; private set; }

        public string ScheduleName { get; private set; }

        public void Initialize(WindowsTasksPersistance localStore, RsyncSchedulesPersistance remoteStore)
        {
            _localStore = localStore;
            _remoteStore = remoteStore;
        }

        void IBardCrashRecovery.IBardCrashRecoveryInfo.Initialize(IBardCrashRecovery.IBardRecoveryConfiguration configuration, ILoggedUserContext loggedUserContext)
        {
        }

        public BehaviourAfterRecovery Recover(ICrashRecoveryInfoHandle crashRecoveryHandle)
        {
            if (_localStore.GetSchedule(ScheduleId) != null)
            {
                _localStore.DeleteById(ScheduleId);
            }
            _remoteStore.Delete(ScheduleName);
            return BehaviourAfterRecovery.RemoveCompletely;
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// A file backup task being moved to another schedule (locally and on the server): recovery
    /// sets the schedule again.
    /// </summary>
    [Serializable]
    public class TaskScheduleUpdateCrashRecoveryInfo : HighLevelRecoveryInfo
    {
        public TaskScheduleUpdateCrashRecoveryInfo(IBardLocalPath rootLocalPath, long scheduleId)
        {
            RootLocalPath = rootLocalPath;
            ScheduleId = scheduleId;
        }

        public IBardLocalPath RootLocalPath { get; private set; }

        public long ScheduleId { get; private set; }

        public override BehaviourAfterRecovery Recover(ICrashRecoveryInfoHandle crashRecoveryHandle)
        {
            ISynchronizationRoot root;
            if (Configuration.SynchronizationDatabase.TryToGetRootNode(RootLocalPath, out root))
            {
                Configuration.ScheduleFacade.SetScheduleForTask(root, ScheduleId, false);
            }
            return BehaviourAfterRecovery.RemoveCompletely;
        }
    }

    /// <summary>
    /// A file backup task of the previous version being bound to its schedule on the server (by
    /// path, which gives the task its server id): recovery binds it again.
    /// </summary>
    [Serializable]
    public class MigrateTaskCrashRecoveryInfo : HighLevelRecoveryInfo
    {
        public MigrateTaskCrashRecoveryInfo(IBardLocalPath rootLocalPath, long scheduleId)
        {
            RootLocalPath = rootLocalPath;
            ScheduleId = scheduleId;
        }

        public IBardLocalPath RootLocalPath { get; private set; }

        public long ScheduleId { get; private set; }

        public override BehaviourAfterRecovery Recover(ICrashRecoveryInfoHandle crashRecoveryHandle)
        {
            ISynchronizationRoot root;
            if (Configuration.SynchronizationDatabase.TryToGetRootNode(RootLocalPath, out root))
            {
                Configuration.ScheduleFacade.SetScheduleForTaskWithMigration(root, ScheduleId, false);
            }
            return BehaviourAfterRecovery.RemoveCompletely;
        }
    }
}
