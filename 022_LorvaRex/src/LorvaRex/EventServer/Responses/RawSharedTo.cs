/*
 * Holds share recipients as two parallel lists, user ids and emails, under the JSON keys userIds
 * and emails. RawRemoteFileData appends one entry to each list per user.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using JalraNia.RemoteCommunication;

namespace LorvaRex.EventServer.Responses
{
  [Serializable]
  public partial class RawSharedTo: IRawSharedTo
  {
    [JsonProperty("userIds")]
    public List<long> UserIds { get; set; }

    [JsonProperty("emails")]
    public List<string> Emails { get; set; }
  }
}
