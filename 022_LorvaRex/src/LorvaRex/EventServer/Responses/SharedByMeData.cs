/*
 * Holds the files the user has shared, as RawRemoteFileData entries, plus a users dictionary with
 * string keys and SharingUserInfo values.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace LorvaRex.EventServer.Responses
{
  [Serializable]
  public class SharedByMeData
  {
    [JsonProperty("files")]
    public List<RawRemoteFileData> Files { get; set; }

    [JsonProperty("users")]
    public Dictionary<string, SharingUserInfo> Users { get; set; }
  }
}
