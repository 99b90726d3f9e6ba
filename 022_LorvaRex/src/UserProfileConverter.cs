/*
 * Unwraps a UserProfile from a JSON object by deserializing only the child token at a looked-up
 * path. CanConvert accepts that exact type alone, so subclasses fall back to default handling.
 */
using Newtonsoft.Json;
using RSyncLib.DataPackages;
using System;
using System.Text;

internal sealed class UserProfileConverter : JsonConverter
{
  public override bool CanConvert(Type objectType)
  {
    return (objectType == typeof(JalraNia.RemoteCommunication.UserProfile)) ;
  }

  public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
  {
    var JsonObject = Newtonsoft.Json.Linq.JObject.Load(reader);
    var userProfile = (JalraNia.RemoteCommunication.UserProfile) JsonObject.SelectToken(StringLookup.GetString(-1084481539)).ToObject<JalraNia.RemoteCommunication.UserProfile>();
    return userProfile;
  }

  public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
  {
  }
}
