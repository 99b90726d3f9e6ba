/*
 * Records, for each backup task, whether email and SMS notifications are on. It also wraps a list
 * of those records under the notificationTasks key. Both types are filled from JSON by Newtonsoft.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using JalraNia.RemoteCommunication;

// ReSharper disable once CheckNamespace
namespace LorvaRex.EventServer.Responses
{
    [Serializable]
    public class BackupNotificationsSetting : IBackupNotificationsSetting
    {
        [JsonProperty("taskId")]
        public long TaskId { get; set; }
        
        [JsonProperty("taskType")]
        public int TaskType { get; set; }

        [JsonProperty("taskTime")]
        public int TaskTime { get; set; }

        [JsonProperty("isMailNotification")]
        public bool IsEmailNotification { get; set; }
        [JsonProperty("isSmsNotification")]
        public bool IsSmsNotification { get; set; }
        [JsonProperty("dbId")]
        public long DbId { get; set; }
    }

    [Serializable]
    public class BackupNotificationsSettings
    {
        /// <summary>
        /// The items are typed as the interface IBackupNotificationsSetting, so deserializing needs
        /// a converter or type-name handling that maps to a concrete class. The list stays null if
        /// the key is absent.
        /// </summary>
        [JsonProperty("notificationTasks")]
        public List<IBackupNotificationsSetting> NotificationTasks { get; set; }
    }
}
