/*
 * Holds an account's feature flags, quotas and notification permissions as read from a JSON
 * response. Each property is bound to its wire key through JsonProperty, so the C# names need not
 * match the keys. Callers can use it through IAccountDetails.
 */
namespace LorvaRex.EventServer.Responses
{

    #region using

    using System;
    using Newtonsoft.Json;
    using JalraNia.RemoteCommunication;

    #endregion using

    [Serializable]
    public class AccountDetails : IAccountDetails
    {
        /// <summary>
        /// Nullable flags and counters stay null when their key is missing from the JSON, so a
        /// caller can tell "not reported" apart from false or zero.
        /// </summary>
        [JsonProperty("sharingPasswordAllowed")]
        public bool? SharingPasswordAvailable { get; set; }
        [JsonProperty("companyLogoAllowed")]
        public bool? CompanyLogoAvailable { get; set; }
        /// <summary>
        /// Each quota comes as a separate "left" key and "limit" key (SharingLinksLimit is bound
        /// further down), and nothing here checks that left stays within limit.
        /// </summary>
        [JsonProperty("sharingLinksLeft")]
        public long? SharingLinksLeft { get; set; }
        [JsonProperty("networkBackupTasks")]
        public long? NetworkBackupTasks { get; set; }
        [JsonProperty("maxFileSize")]
        public long? MaxFileSize { get; set; }
        [JsonProperty("synchronizationTasksLimit")]
        public long? SynchronizationTasksLimit { get; set; }
        [JsonProperty("userGroups")]
        public bool? UserGroupsAvailable { get; set; }
        [JsonProperty("dbBackupTasksLeft")]
        public long? DbBackupTasksLeft { get; set; }
        [JsonProperty("synchronizationTasksLeft")]
        public long? SynchronizationTasksLeft { get; set; }
        [JsonProperty("sharingLinksLimit")]
        public long? SharingLinksLimit { get; set; }
        [JsonProperty("subAccountsLeft")]
        public long? SubAccountsLeft { get; set; }
        [JsonProperty("subAccountsLimit")]
        public long? SubAccountsLimit { get; set; }
        [JsonProperty("sharingExpirationDateAllowed")]
        public bool? SharingExpirationDateAvailable { get; set; }
        [JsonProperty("dbBackupTasksLimit")]
        public long? DbBackupTasksLimit { get; set; }
        /// <summary>
        /// From here on the flags are plain bool, so a missing key reads as false rather than null.
        /// </summary>
        [JsonProperty("accountNotifySms")]
        public bool CanNotifyBySms { get; set; }
        [JsonProperty("accountNotifyMail")]
        public bool CanNotifyByEmail { get; set; }
        /// <summary>
        /// The wire key is hasPartner. Renaming the property leaves the JSON format unchanged, but
        /// editing the attribute changes it.
        /// </summary>
        [JsonProperty("hasPartner")]
        public bool CanNotifyPartner { get; set; }
        [JsonProperty("accountTypeDailyReportSms")]
        public bool CanNotifyDailyBySms { get; set; }
        [JsonProperty("accountTypeDailyReportMail")]
        public bool CanNotifyDailyByEmail { get; set; }
    }
}
