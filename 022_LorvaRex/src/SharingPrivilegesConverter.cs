/*
 * Turns a JSON response into a List<ISharingPrivileges>. It reads the array at data.inside as
 * ShareInsideUser items and returns them as that interface type.
 */
using System;
using System.Collections.Generic;
using JalraNia.RemoteCommunication;
using LorvaRex.EventServer.Responses;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

sealed class SharingPrivilegesConverter : JsonConverter
{
    public override bool CanConvert(Type objectType)
    {
        return objectType == typeof(List<ISharingPrivileges>);
    }

    public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
    {
        var jsonObject = JObject.Load(reader);
        // Both levels are required. A response without data would make the second SelectToken call
        // fail on null.
        var inside = jsonObject.SelectToken("data").SelectToken("inside");
        var result = inside.ToObject<List<ShareInsideUser>>();
        return new List<ISharingPrivileges>(result);
    }

    public override void WriteJson(JsonWriter writer, object value, Newtonsoft.Json.JsonSerializer serializer)
    {
    }
}
