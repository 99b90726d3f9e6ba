/*
 * A synchronized root: id, sid, name, IBardPath and whether synchronization is two-way.
 */
using System;

namespace JalraNia.RemoteCommunication
{
    public interface IRemoteSynchronizedFileData
    {
        Int64 Id { get; }
        String Sid { get; }
        String Name { get; }
        String IBardPath { get; }
        Boolean IsTwoWaySynchronization { get; }
    }
}
