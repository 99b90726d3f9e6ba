using RSyncLib.DataPackages.InitTaskPackages.SQLBackupPackages;
using Utils;

namespace LorvaRex.RSync.RemoteActions.Synchronization
{
    /// <summary>
    /// Gives a database backup on the server another schedule (by the schedule's name). 011's
    /// DBBackupRemoteActionsFactory names it in this namespace; 022 has the same action, internal,
    /// as LorvaRex.ServerActions.UpdateDbBackupScheduleAction.
    /// </summary>
    public sealed class UpdateDbBackupScheduleAction : SendSinglePackageRSyncAction
    {
        public UpdateDbBackupScheduleAction(ILoggedUserContext userContext, long dbTaskId, string scheduleName)
            : base(userContext, new UpdateDatabaseBackupSchedulePackage(dbTaskId, scheduleName))
        {
        }
    }
}
