/*
 * Builds file data from a server listing whose type, recovery state and attributes arrive in raw
 * form. It passes these to the base constructor and collects the users the file is shared with
 * into RawSharedTo.
 */
using System.Collections.Generic;
using JalraNia.RemoteCommunication;

namespace LorvaRex.EventServer.Responses
{
  public class RawRemoteFileData : BaseRemoteFileData
  {
    public RawRemoteFileData(string type, string recoveryState, int attributes, RawSharedTo sharedTo, SharedByLink sharedByLink,
      long? sharedBy = null, List<User> users = null, SharedByLink link = null) 
      : base(type, recoveryState, attributes, sharedByLink, link)
    {
      // A null sharedTo becomes a new RawSharedTo, so the RawSharedTo getter does not return null.
      rawSharedTo = sharedTo ?? new RawSharedTo();
      SharedBy = sharedBy.HasValue ? new SharingInfo(sharedBy.Value) : null;
      if (users != null)
      {
        // Each user appends one email and one id, so both lists grow by the same count.
        foreach (var user in users)
        {
          RawSharedTo.Emails.Add(user.email);
          RawSharedTo.UserIds.Add((long) user.sharedUserId);
        }
      }
    }

    private IRawSharedTo rawSharedTo;

    public IRawSharedTo RawSharedTo
    {
      get { return rawSharedTo; }
    }
  }
}
