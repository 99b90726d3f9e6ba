using System;
using System.Collections.Generic;
using JalraNia.HighLevelLogic;
using JalraNia.RemoteCommunication;
using LorvaRex.EventServer.Responses;
using Newtonsoft.Json;

namespace LorvaRex.EventServer
{
    /// <summary>
    /// A link that shares a file with anyone who has it, optionally with a password and an
    /// expiration date.
    /// </summary>
    [Serializable]
    public class SharingOutside : ISharingOutside
    {
        public SharingOutside(long fileId, long sharingId, string sharingLink, bool isPasswordSet, bool hasPasswordChanged,
            DateTime? expirationDate, string password, string sharedFileName)
        {
            FileId = fileId;
            SharingId = sharingId;
            SharingLink = sharingLink;
            IsPasswordSet = isPasswordSet;
            HasPasswordChanged = hasPasswordChanged;
            ExpirationDate = expirationDate;
            Password = password;
            SharedFileName = sharedFileName;
        }

        public long FileId { get; private set; }
        public long SharingId { get; private set; }
        public string SharingLink { get; private set; }
        public bool IsPasswordSet { get; set; }
        public bool HasPasswordChanged { get; set; }
        public DateTime? ExpirationDate { get; set; }
        public string Password { get; set; }
        public string SharedFileName { get; set; }
    }

    /// <summary>
    /// The request that creates a sharing link for a file.
    /// </summary>
    internal sealed class SharingOutsidePost
    {
        public SharingOutsidePost(long fileId, string fileName)
        {
            FileId = fileId;
            FileName = fileName;
        }

        [JsonProperty("fileId")]
        public long FileId { get; private set; }

        [JsonProperty("name")]
        public string FileName { get; private set; }
    }

    /// <summary>
    /// The server's answer to a new sharing link: its id and the hash the link is made of.
    /// </summary>
    internal sealed class SharingOutsidePostResponse
    {
        [JsonProperty("sharedId")]
        public long SharedId { get; set; }

        [JsonProperty("urlHash")]
        public string UrlHash { get; set; }
    }

    /// <summary>
    /// The request that changes a sharing link; the password is sent only when it changed.
    /// </summary>
    internal sealed class SharingOutsidePut
    {
        public SharingOutsidePut(string name, string password, long fileId, string expirationDate, bool passwordChanged)
        {
            Name = name;
            Password = passwordChanged ? password : null;
            FileId = fileId;
            ExpirationDate = expirationDate;
            PasswordChanged = passwordChanged;
        }

        [JsonProperty("name")]
        public string Name { get; private set; }

        [JsonProperty("password")]
        public string Password { get; private set; }

        [JsonProperty("fileId")]
        public long FileId { get; private set; }

        [JsonProperty("expirationDate")]
        public string ExpirationDate { get; private set; }

        [JsonProperty("passwordChanged")]
        public bool PasswordChanged { get; private set; }
    }

    /// <summary>
    /// The notification settings of one backup task, as the server takes them.
    /// </summary>
    internal sealed class BackupNotificationsSettings
    {
        [JsonProperty("notificationTasks")]
        public List<IBackupNotificationsSetting> NotificationTasks { get; set; }
    }

    /// <summary>
    /// One shared element's data from the sharers or shared-with-me answer, which has the shape of
    /// the shared-by-me answer with a single file; null when it has none.
    /// </summary>
    internal sealed class RemoteFileDataJsonConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(IRemoteFileData);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var files = (List<IRemoteFileData>)new SharedByMeJsonConverter().ReadJson(reader, typeof(List<IRemoteFileData>), null, serializer);
            return files.Count > 0 ? files[0] : null;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
        }
    }

    /// <summary>
    /// File backup notification settings, in the same shape as the database backup ones.
    /// </summary>
    internal sealed class FileBackupNotificationsDeserializer : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(List<IBackupNotificationsSetting>);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            return new BackupNotificationsSettingListConverter().ReadJson(reader, objectType, existingValue, serializer);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
        }
    }

    /// <summary>
    /// File backup logs, in the same shape as the database backup ones.
    /// </summary>
    internal sealed class FileBackupLogsDeserializer : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(List<IBackupLog>);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            return new BackupLogListConverter().ReadJson(reader, objectType, existingValue, serializer);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
        }
    }
}
