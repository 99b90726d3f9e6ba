/*
 * Unwraps an AccountDetails value nested inside a JSON object, so Json.NET can deserialize
 * responses where the payload sits under a wrapper key.
 */
using Newtonsoft.Json;
using RSyncLib.DataPackages;
using System;
using System.Text;

internal sealed class AccountDetailsConverter : JsonConverter
{
  public override bool CanConvert(Type objectType)
  {
    return (objectType == typeof(LorvaRex.EventServer.Responses.AccountDetails)) ;
  }

  public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
  {
    var JsonObject = Newtonsoft.Json.Linq.JObject.Load(reader);
    // Only the token at the looked-up path is deserialized, and the wrapper's sibling properties
    // are ignored.
    var accountDetails = (LorvaRex.EventServer.Responses.AccountDetails) JsonObject.SelectToken(StringLookup.GetString(-1084482807)).ToObject<LorvaRex.EventServer.Responses.AccountDetails>();
    return accountDetails;
  }

  public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
  {
  }
}
