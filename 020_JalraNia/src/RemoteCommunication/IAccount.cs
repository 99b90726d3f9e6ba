/*
 * Read-only account figures: total and used space, ReversedSize, and an expiration date with a
 * HasExpirationDate flag.
 */
using System;

namespace JalraNia.RemoteCommunication
{
    public interface IAccount
    {
        Int64 TotalSpace { get; }
        Int64 UsedSpace { get; }
        DateTime ExpirationDate { get; }
        Boolean HasExpirationDate { get; }
        Int64 ReversedSize { get; }
    }
}
