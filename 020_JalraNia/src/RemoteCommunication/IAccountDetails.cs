/*
 * Holds an account's limits and available features. The fourteen limit and availability values are
 * nullable, so each may be null as well as a value. The five notification flags are plain bools
 * that default to false.
 */
namespace JalraNia.RemoteCommunication
{
    public interface IAccountDetails
    {
        bool? SharingPasswordAvailable { get; set; }
        bool? CompanyLogoAvailable { get; set; }
        /// <summary>
        /// Limits and remaining counts come in pairs, for example SharingLinksLimit with
        /// SharingLinksLeft and SubAccountsLimit with SubAccountsLeft.
        /// </summary>
        long? SharingLinksLeft { get; set; }
        long? NetworkBackupTasks { get; set; }
        long? MaxFileSize { get; set; }
        long? SynchronizationTasksLimit { get; set; }
        bool? UserGroupsAvailable { get; set; }
        long? DbBackupTasksLeft { get; set; }
        long? SynchronizationTasksLeft { get; set; }
        long? SharingLinksLimit { get; set; }
        long? SubAccountsLeft { get; set; }
        long? SubAccountsLimit { get; set; }
        bool? SharingExpirationDateAvailable { get; set; }
        long? DbBackupTasksLimit { get; set; }
        bool CanNotifyBySms { get; set; }
        bool CanNotifyByEmail { get; set; }
        bool CanNotifyPartner { get; set; }
        bool CanNotifyDailyBySms { get; set; }
        bool CanNotifyDailyByEmail { get; set; }
    }
}
