/*
 * One sharing recipient with a login and separate read and write flags.
 */
using System;
using Newtonsoft.Json;
using JalraNia.RemoteCommunication;

namespace LorvaRex.EventServer.Responses
{
  [Serializable]
  public class ShareInsideUser: ISharingPrivileges
  {
    /// <summary>
    /// The JSON key email fills UserLogin, so the login is the user's email.
    /// </summary>
    [JsonProperty("email")]
    public string UserLogin { get; set; }

    [JsonProperty("writePrivilege")]
    public bool WritePrivilege { get; set; }

    [JsonProperty("readPrivilege")]
    public bool ReadPrivilege { get; set; }
  }
}
