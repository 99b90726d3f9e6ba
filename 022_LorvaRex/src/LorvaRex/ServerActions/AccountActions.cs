using System;
using JalraNia.RemoteCommunication.Actions.Synchronize;
using LorvaRex.RSync.RemoteActions;
using RSyncLib;
using RSyncLib.DataPackages;
using RSyncLib.DataPackages.InitTaskPackages.SQLBackupPackages;
using RSyncLib.DataPackages.InitTaskPackages.SynchronizationRootPackages;
using RSyncLib.DataPackages.InitTaskPackages.SynchronizationSatisfactionNeed;
using RSyncLib.DataPackages.InitTaskPackages.UserAccount;
using Utils;

namespace LorvaRex.ServerActions
{
    /// <summary>
    /// Names this computer on the server for the given machine sid.
    /// </summary>
    internal sealed class SetComputerNameAction : SendSinglePackageRSyncAction
    {
        public SetComputerNameAction(ILoggedUserContext userContext, string sid, string computerName)
            : base(userContext, new SetComputerNamePackage(sid, computerName))
        {
        }
    }

    /// <summary>
    /// Allows or forbids logging this client out from the web site.
    /// </summary>
    internal sealed class SetAllowRemoteLogoutAction : SendSinglePackageRSyncAction
    {
        public SetAllowRemoteLogoutAction(ILoggedUserContext userContext, bool allowRemoteLogout)
            : base(userContext, new SetAllowRemoteLogoutPackage(allowRemoteLogout))
        {
        }
    }

    /// <summary>
    /// Stores a schedule on the server under its name, replacing one of the same name.
    /// </summary>
    internal sealed class UpdateOrCreateScheduleAction : SendSinglePackageRSyncAction
    {
        public UpdateOrCreateScheduleAction(ILoggedUserContext userContext, string scheduleName, string serializedSchedule, string type)
            : base(userContext, new UpdateOrCreateSchedulePackage(scheduleName, serializedSchedule, type))
        {
        }
    }

    internal sealed class RemoveScheduleAction : SendSinglePackageRSyncAction
    {
        public RemoveScheduleAction(ILoggedUserContext userContext, string scheduleName)
            : base(userContext, new RemoveSchedulePackage(scheduleName))
        {
        }
    }

    /// <summary>
    /// Gives a files backup task another schedule.
    /// </summary>
    internal sealed class UpdateSynchronizationRootAction : SendSinglePackageRSyncAction
    {
        public UpdateSynchronizationRootAction(ILoggedUserContext userContext, long fileTaskId, string scheduleName)
            : base(userContext, new UpdateSynchronizationRootPackage(fileTaskId, scheduleName))
        {
        }
    }

    /// <summary>
    /// Gives a database backup task another schedule.
    /// </summary>
    internal sealed class UpdateDbBackupScheduleAction : SendSinglePackageRSyncAction
    {
        public UpdateDbBackupScheduleAction(ILoggedUserContext userContext, long dbTaskId, string scheduleName)
            : base(userContext, new UpdateDatabaseBackupSchedulePackage(dbTaskId, scheduleName))
        {
        }
    }

    /// <summary>
    /// Makes an element that is already on the server a root of two-way synchronization.
    /// </summary>
    internal sealed class AttachTwoWaySynchronizationRootAction : SendSinglePackageRSyncAction
    {
        public AttachTwoWaySynchronizationRootAction(ILoggedUserContext userContext, long elementId)
            : base(userContext, new AttachTwoWaySynchronizationRootPackage(elementId))
        {
        }
    }

    /// <summary>
    /// Adds a new root of two-way synchronization.
    /// </summary>
    internal sealed class AddTwoWaySynchronizationRootAction : SendSinglePackageRSyncAction
    {
        public AddTwoWaySynchronizationRootAction(ILoggedUserContext userContext, long elementId)
            : base(userContext, new AddTwoWaySynchronizationRootPackage(elementId))
        {
        }
    }

    /// <summary>
    /// Asks which file and database backups of this machine wait for their fulfillment report.
    /// </summary>
    internal sealed class QuerySsnRemoteAction : RSyncRemoteAction, IQuerySSNRemoteAction
    {
        private readonly string _sid;

        public QuerySsnRemoteAction(ILoggedUserContext userContext, string sid)
            : base(userContext)
        {
            _sid = sid;
            PendingFileBackups = new Guid[0];
            PendingDbBackups = new Guid[0];
        }

        public Guid[] PendingFileBackups { get; private set; }

        public Guid[] PendingDbBackups { get; private set; }

        protected override void ProceedRequestInternal(PackageOrientedStream stream)
        {
            stream.SendPackage(new QuerySSNPackage(_sid));
            var response = new ResponseQuerySSNPackage(stream.ReadPackage());
            PendingFileBackups = response.PendingFilesBackups;
            PendingDbBackups = response.PendingDbBackups;
        }
    }
}
