using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LorvaRex.EventServer
{
    /// <summary>
    /// The envelope of every web API answer: a response code (0 for success), a message and the
    /// parameters, which the callers read as the type they expect.
    /// </summary>
    public class SpringApiResponse
    {
        [JsonProperty("responseCode")]
        public int ResponseCode { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }

        [JsonProperty("params")]
        public JToken Params { get; set; }

        public T ParamsAs<T>()
        {
            return Params == null ? default(T) : Params.ToObject<T>();
        }

        /// <summary>
        /// Reads the parameters through a converter that picks the wanted part out of them.
        /// </summary>
        public T ParamsAsWithCustomDeserializer<T, TConverter>() where TConverter : JsonConverter, new()
        {
            return Params == null ? default(T) : JsonConvert.DeserializeObject<T>(Params.ToString(Formatting.None), new TConverter());
        }
    }

    /// <summary>
    /// The web API's resources, relative to the Spring address; {0} and {1} take ids and names.
    /// </summary>
    public static class SpringApiActions
    {
        public const string User = "/user";
        public const string UserAvatar = "/user/avatar";
        public const string UserLogo = "/user/logo";
        public const string UserLogoGet = "/user/logo";
        public const string Partner = "/partner";
        public const string Account = "/account";
        public const string Files = "/files";
        public const string Sharing = "/sharing";
        public const string SharingActions = "/sharing/{0}";
        public const string ExpirationDateFormat = "yyyy-MM-dd";
        public const string SharersGetById = "/sharers?fileId={0}";
        public const string SharersGetByName = "/sharers?name={0}";
        public const string SharedByMe = "/shared-by-me";
        public const string SharedWithMe = "/shared-with-me";
        public const string SharedWithMeGetById = "/shared-with-me?fileId={0}";
        public const string SharedWithMeGetByName = "/shared-with-me?name={0}";
        public const string BackupNotificationsBase = "/notifications/{0}/{1}";
        public const string DatabaseBackupNotifications = "database-backups";
        public const string FileBackupNotifications = "file-backups";
        public const string DailyNotifications = "/notifications/daily";
        public const string DatabaseBackupLogs = "/logs/database-backups/{0}";
        public const string FileBackupLogs = "/logs/file-backups/{0}";
    }
}
