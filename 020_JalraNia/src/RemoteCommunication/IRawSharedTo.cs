/*
 * Settable lists of user ids and emails.
 */
using System.Collections.Generic;

namespace JalraNia.RemoteCommunication
{
    public interface IRawSharedTo
    {
        List<long> UserIds { get; set; }
        List<string> Emails { get; set; }
    }
}
