/*
 * Reads a list of remote file entries from beneath a wrapper key in a JSON object and hands
 * Json.NET back a List<IRemoteFileData>.
 */
using Newtonsoft.Json;
using RSyncLib.DataPackages;
using System;
using System.Collections.Generic;
using System.Text;
using JalraNia.RemoteCommunication;

internal sealed class RemoteFileDataListConverter : JsonConverter
{
  public override bool CanConvert(Type objectType)
  {
    return (objectType == typeof(List<IRemoteFileData>)) ;
  }

  public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
  {
    // JObject.Load needs the reader to be positioned at a JSON object, so an array or a scalar at
    // this position makes it throw.
    var JsonObject = Newtonsoft.Json.Linq.JObject.Load(reader);
    var list = (List<LorvaRex.EventServer.Responses.RemoteFileData>) JsonObject.SelectToken(StringLookup.GetString(-1084482999)).ToObject<List<LorvaRex.EventServer.Responses.RemoteFileData>>();
    return new List<IRemoteFileData>((IEnumerable<IRemoteFileData>)list);
  }

  public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
  {
  }
}
