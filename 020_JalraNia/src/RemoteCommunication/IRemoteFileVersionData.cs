/*
 * One stored file version: id, size, local and server dates, and IsMainVersion.
 */
using System;

namespace JalraNia.RemoteCommunication
{
    public interface IRemoteFileVersionData
    {
        Int64 Id { get; }
        Int64 Size { get; }
        DateTime LocalModificationDate { get; }
        DateTime ServerCreationDate { get; }
        Boolean IsMainVersion { get; }
    }
}
