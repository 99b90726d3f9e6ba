using System;
using System.IO;
using System.Xml.Serialization;
using JalraNia.FunctionalSubsystems.DatabaseBackup;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.RemoteCommunication.Actions;
using JalraNia.RemoteCommunication.Actions.Synchronize;
using JalraNia.RemoteCommunication.RSync;
using JalraNia.TaskScheduler;

namespace IBardHighLevel.TaskScheduler
{
    /// <summary>
    /// The remote store of the schedules: the server keeps each schedule by name (as its XML) and
    /// which schedule each backup task runs on, so that its reports know when a backup was due.
    /// </summary>
    public class RsyncSchedulesPersistance : IRemoteSchedulesStore
    {
        private static readonly XmlSerializer ScheduleSerializer = new XmlSerializer(typeof(Schedule));

        private readonly IActionsAbstractFactory _actionsFactory;
        private readonly IRSyncConnector _rsyncConnector;

        public RsyncSchedulesPersistance(IActionsAbstractFactory actionsFactory, IRSyncConnector rsyncConnector)
        {
            _actionsFactory = actionsFactory;
            _rsyncConnector = rsyncConnector;
        }

        public static string Serialize(Schedule schedule)
        {
            using (var writer = new StringWriter())
            {
                ScheduleSerializer.Serialize(writer, schedule);
                return writer.ToString();
            }
        }

        public void Persist(Schedule schedule)
        {
            Perform(_actionsFactory.CreateUpdateOrCreateScheuldeAction(schedule.Name, Serialize(schedule), schedule.Type.ToString()));
        }

        public void Delete(string scheduleName)
        {
            Perform(_actionsFactory.CreateRemoveScheduleAction(scheduleName));
        }

        /// <summary>
        /// Binds a root that the server knows only by path (from the previous version) to the
        /// schedule; returns the root's id on the server.
        /// </summary>
        public long SetScheduleForTaskWithMigration(ISynchronizationRoot syncRoot, string scheduleName)
        {
            using (IUpdateSynchronizationRootAction action = _actionsFactory.CreateMigrateSynchronizationRootAction(syncRoot.TargetRemotePath.FullPath, scheduleName))
            {
                Perform(action);
                return action.RootNodeIdOnServer;
            }
        }

        public void SetScheduleForTask(ISynchronizationRoot syncRoot, string scheduleName)
        {
            if (!syncRoot.DatabaseID.HasValue)
            {
                throw new InvalidOperationException("The synchronization root has no id on the server: " + syncRoot.LocalPath);
            }
            Perform(_actionsFactory.CreateUpdateSynchronizationRootAction(syncRoot.DatabaseID.Value, scheduleName));
        }

        public void SetScheduleForTask(IDatabaseBackupTask syncRoot, string scheduleName)
        {
            Perform(_actionsFactory.CreateUpdateDatabaseRootAction(syncRoot.BackupInfoIdOnServer ?? syncRoot.BackupTaskId, scheduleName));
        }

        private void Perform(IRemoteAction action)
        {
            using (IRemoteActionSession session = _rsyncConnector.CreateSingleActionSession())
            {
                session.PerformAction(action);
            }
        }
    }
}
