/*
 * Wraps the daily notification flags under the JSON key info in a response body.
 */
using System;
using Newtonsoft.Json;

namespace LorvaRex.EventServer.Responses
{
  [Serializable]
  public class DailyNotificationsSettings
  {
    [JsonProperty("info")]
    public DailyNotificationsSetting DailyNotificationsSetting { get; set; }
  }
}
