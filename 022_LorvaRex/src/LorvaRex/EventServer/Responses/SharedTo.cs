/*
 * Holds the recipients of a share as ISharingInfo entries and emails. Neither list has a JSON
 * attribute.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using JalraNia.RemoteCommunication;

namespace LorvaRex.EventServer.Responses
{
  [Serializable]
  public partial class SharedTo : ISharedTo
  {
    public List<ISharingInfo> SharedToInfos { get; set; }
    public List<string> Emails { get; set; }
  }
}
