/*
 * Full file data that adds the recipients a file is shared to, as an ISharedTo, on top of the base
 * fields.
 */
using System;
using Newtonsoft.Json;
using JalraNia.RemoteCommunication;

namespace LorvaRex.EventServer.Responses
{
  [Serializable]
  public partial class RemoteFileData : BaseRemoteFileData, IRemoteFileData
  {
    public ISharedTo SharedTo { get; set; }
  }
}
