/*
 * Describes a public share link: its share id, URL hash, a password flag and an expiration date.
 * These are read from the JSON keys shown. RawRemoteFileData receives instances of it for the base
 * data.
 */
using System;
using Newtonsoft.Json;
using JalraNia.RemoteCommunication;

namespace LorvaRex.EventServer.Responses
{
  [Serializable]
  public class SharedByLink: ISharedByLink
  {
    [JsonProperty("sharedId")]
    public long SharedId { get; set; }

    [JsonProperty("urlHash")]
    public string UrlHash { get; set; }

    [JsonProperty("hasPassword")]
    public bool HasPassword { get; set; }

    [JsonProperty("expirationDate")]
    public DateTime ExpirationDate { get; set; }
  }
}
