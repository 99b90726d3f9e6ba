/*
 * Settable lists of ISharingInfo entries and plain email addresses.
 */
using System.Collections.Generic;

namespace JalraNia.RemoteCommunication
{
    public interface ISharedTo
    {
        List<ISharingInfo> SharedToInfos { get; set; }
        List<string> Emails { get; set; }
    }
}
