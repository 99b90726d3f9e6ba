/*
 * Lists the users a file is shared with inside the service, under the JSON key users.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace LorvaRex.EventServer.Responses
{
  [Serializable]
  public class ShareInside
  {
    [JsonProperty("users")]
    public IEnumerable<ShareInsideUser> Users { get; set; }
  }
}
