/*
 * Holds a partner's display name and email, read from the JSON keys nameAndSurname and email.
 */
using System;
using Newtonsoft.Json;
using JalraNia.RemoteCommunication;

namespace LorvaRex.EventServer.Responses
{
  [Serializable]
  public class PartnerProfile : IPartnerProfile
  {
    [JsonProperty("nameAndSurname")]
    public string NameAndSurname { get; set; }

    [JsonProperty("email")]
    public string Email { get; set; }
  }
}
