/*
 * A share by link: SharedId, UrlHash, password flag and expiration date, all settable.
 */
using System;

namespace JalraNia.RemoteCommunication
{
    public interface ISharedByLink
    {
        long SharedId { get; set; }
        string UrlHash { get; set; }
        bool HasPassword { get; set; }
        DateTime ExpirationDate { get; set; }
    }
}
