/*
 * Wraps the partner profile under the JSON key details in a response body.
 */
using System;
using Newtonsoft.Json;

namespace LorvaRex.EventServer.Responses
{
  [Serializable]
  public class PartnerProfileResponse
  {
    [JsonProperty("details")]
    public PartnerProfile PartnerProfile { get; set; }
  }
}
