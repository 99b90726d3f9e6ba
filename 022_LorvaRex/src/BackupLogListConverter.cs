/*
 * Reads a JSON object and turns the array found under a configured property name into a list of
 * backup-log interfaces. Each item is built as a concrete BackupLog. Writing is a no-op.
 */
using System;
using System.Collections.Generic;
using JalraNia.RemoteCommunication;
using LorvaRex.EventServer.Responses;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using LorvaRex.Properties;

sealed class BackupLogListConverter : JsonConverter {
    public override bool CanConvert(Type objectType) {
        return objectType == typeof(List<IBackupLog>);
    }

    public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) {
        JObject jObject = JObject.Load(reader);
        var objects = jObject.SelectToken(Texts.BackupLogs).ToObject<List<BackupLog>>();
        // The items are copied into a new List<IBackupLog>, because a List<BackupLog> cannot be
        // cast to that type.
        return new List<IBackupLog>(objects);
    }

    public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
    {

    }
}
