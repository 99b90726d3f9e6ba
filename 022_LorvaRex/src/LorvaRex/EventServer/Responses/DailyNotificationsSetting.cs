/*
 * Holds a user's daily notification flags: SMS, email, and whether the partner gets a daily
 * report.
 */
using System;
using Newtonsoft.Json;
using JalraNia.RemoteCommunication;

namespace LorvaRex.EventServer.Responses
{
  [Serializable]
  public class DailyNotificationsSetting : IDailyNotificationsSetting
  {
    [JsonProperty("dailySms")]
    public bool IsDailyNotificationBySms { get; set; }

    [JsonProperty("dailyMail")]
    public bool IsDailyNotificationByEmail { get; set; }

    /// <summary>
    /// The JSON key partnerDailyReport maps to NotifyPartner, not to a same-named property.
    /// </summary>
    [JsonProperty("partnerDailyReport")]
    public bool NotifyPartner { get; set; }
  }
}
