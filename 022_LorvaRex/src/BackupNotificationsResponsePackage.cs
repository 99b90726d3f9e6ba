/*
 * Deserializes a list of backup notification settings that sits under a key of a JSON object, and
 * returns it typed as a list of the interface.
 */
using Newtonsoft.Json;
using RSyncLib.DataPackages;
using System;
using System.Collections.Generic;
using System.Text;
using JalraNia.RemoteCommunication;

internal sealed class BackupNotificationsSettingListConverter : JsonConverter
{
  public override bool CanConvert(Type objectType)
  {
    return (objectType == typeof(List<IBackupNotificationsSetting>)) ;
  }

  public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
  {
    var JsonObject = Newtonsoft.Json.Linq.JObject.Load(reader);
    var list = (List<LorvaRex.EventServer.Responses.BackupNotificationsSetting>) JsonObject.SelectToken(StringLookup.GetString(-1084482693)).ToObject<List<LorvaRex.EventServer.Responses.BackupNotificationsSetting>>();
    // List<T> is invariant, so the concrete list is copied into a new interface-typed list through
    // IEnumerable covariance. The cast relies on the element type implementing
    // IBackupNotificationsSetting.
    return new List<IBackupNotificationsSetting>((IEnumerable<IBackupNotificationsSetting>)list);
  }

  public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
  {
  }
}
