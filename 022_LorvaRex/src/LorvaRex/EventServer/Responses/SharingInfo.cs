/*
 * Identifies one user in a share by id, SSO hash and email. The avatar modification date is a
 * long, not a DateTime.
 */
using System;
using JalraNia.RemoteCommunication;

namespace LorvaRex.EventServer.Responses
{
  [Serializable]
  public partial class SharingInfo : ISharingInfo
  {
    public long UserId { get; set; }
    public string SSOUserHash { get; set; }
    public string Email { get; set; }
    public long AvatarModificationDate { get; set; }
  }
}
